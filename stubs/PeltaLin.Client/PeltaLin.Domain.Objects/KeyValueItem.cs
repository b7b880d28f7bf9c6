// Stand-in for the POS client (PosTouch): a key and its shown value, as the client's option lists hold them.
namespace PeltaLin.Domain.Objects
{
    public class KeyValueItem
    {
        public string key { get; set; }
        public string value { get; set; }
    }
}
