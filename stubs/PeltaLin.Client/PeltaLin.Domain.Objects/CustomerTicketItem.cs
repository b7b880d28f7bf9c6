// Stand-in for the POS client (PosTouch): one product line of a member's purchase ticket.
namespace PeltaLin.Domain.Objects
{
    public class CustomerTicketItem
    {
        public string ProductName { get; set; }
        public string ProductBarcode { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal Amount { get; set; }
        public string ProductImagePath { get; set; }
        public string GuiderName { get; set; }
    }
}
