// Stand-in for the POS client (PosTouch): an area of rooms (tables); boarding areas have sort type 1.
namespace PeltaLin.Domain.Objects
{
    public class RestaurantArea
    {
        public long UId { get; set; }
        public string Name { get; set; }
        public int SortNo { get; set; }
    }
}
