// Stand-in for the POS client (PosTouch): the keys of the back-office switches of the account.
namespace PeltaLin.Domain.Repositories
{
    public enum UserConfigKeys
    {
        /// <summary>The back-office switch "allow adding members": "0" forbids it.</summary>
        IsDisableAddCustomer
    }
}
