// Stand-in for the POS client (PosTouch): what the client's member selector calls back when a member is picked.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public interface ICustomerSelectorActionHander
    {
        bool ChangeCustomer(Customer customer, out string msg);

        bool OnCustomerChanging(Customer currentCustomer, Customer newCustomer);

        void OnCustomerChanged(Customer previousCustomer, Customer currentCustomer);
    }
}
