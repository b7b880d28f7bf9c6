// Stand-in for the POS client (PosTouch): the store's options.
namespace PeltaLin.Domain.Repositories
{
    public class UserOption
    {
        /// <summary>0 hides members' private data on the till.</summary>
        public int? showcustomersecretinfoatterminal { get; set; }
    }
}
