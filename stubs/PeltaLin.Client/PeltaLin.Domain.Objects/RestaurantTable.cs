// Stand-in for the POS client (PosTouch): a room (table) in an area.
namespace PeltaLin.Domain.Objects
{
    public class RestaurantTable
    {
        public long UId { get; set; }
        public string Name { get; set; }
        public long RestaurantAreaUId { get; set; }
    }
}
