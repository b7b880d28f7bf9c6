// Stand-in for the POS client (PosTouch): a page request for appointments matching a condition.
namespace PeltaLin.Domain.Objects
{
    public class QueryAppointmentRequestModel
    {
        public int currentPage { get; set; }
        public int pageSize { get; set; }
        public AppointmentModel condition { get; set; }
    }
}
