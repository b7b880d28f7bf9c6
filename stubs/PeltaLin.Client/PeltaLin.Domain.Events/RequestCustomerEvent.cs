// Stand-in for the POS client (PosTouch): asks the client to open its member search/selector.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class RequestCustomerArgs
    {
        public string CustomerNumber { get; set; }
        public Customer Customer { get; set; }
        public int FromType { get; set; }
        public CustomerOperationType SelectorStyle { get; set; }
        public ICustomerSelectorActionHander CustomerSelectorActionHander { get; set; }
    }

    public class RequestCustomerEvent : PeltaLinEvent<RequestCustomerArgs>
    {
    }
}
