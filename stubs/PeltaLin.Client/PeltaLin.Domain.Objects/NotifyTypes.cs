// Stand-in for the POS client (PosTouch): the types of the notices its server pushes.
namespace PeltaLin.Domain.Objects
{
    public enum NotifyTypes
    {
        /// <summary>The remote-diagnosis service sends a login certificate (LoginResponse JSON).</summary>
        WOODPECKER_LOGINNOTIFY = 3001
    }
}
