// Stand-in for the POS client (PosTouch): the keys of the back-office switches of the account.
namespace PeltaLin.Domain.Repositories
{
    public enum UserConfigKeys
    {
        /// <summary>The back-office switch "allow adding members": "0" forbids it.</summary>
        IsDisableAddCustomer,
        /// <summary>Mask members' phone numbers and names: "1" on.</summary>
        隐私信息加密开关,
        /// <summary>Adding members at the till: "0" forbids it.</summary>
        允许新增会员,
        /// <summary>Mask the member's data on appointment prints: "1" on.</summary>
        Appointment_Hide_Custom_Info
    }
}
