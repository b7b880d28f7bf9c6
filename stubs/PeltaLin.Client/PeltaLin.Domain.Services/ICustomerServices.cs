// Stand-in for the POS client (PosTouch): the member service.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface ICustomerServices
    {
        bool QueryAttachedInfo(QueryAttachedInfoRequestModel request, out CustomerAttachedInfo attachedInfo, out string msg);

        void RefreshAttachedInfo(Customer customer);

        ServiceResult<Customer> QueryCustomerByUid(long customerUid, int queryType);
    }

    public class ServiceResult<T>
    {
        public bool success { get; set; }
        public string msg { get; set; }
        public T data { get; set; }
    }
}
