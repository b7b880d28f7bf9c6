// Stand-in for the POS client (PosTouch): the keys of the settings of this machine.
namespace PeltaLin.Domain.Repositories
{
    public enum SystemSettingKey
    {
        IsCustomerCardReaderDirectRead,
        IsEnableScreenKeyboard,
        /// <summary>The columns the member's purchase history shows, comma-separated.</summary>
        CustomerTicketHistoryColumns
    }
}
