// Stand-in for the POS client (PosTouch): what the card reader reports on each read.
namespace PeltaLin.Domain.Objects
{
    public class ReadCardResponseModel
    {
        public bool State { get; set; }
        public string CardNo { get; set; }
    }
}
