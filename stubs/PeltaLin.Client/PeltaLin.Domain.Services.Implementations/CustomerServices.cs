// Stand-in for the POS client (PosTouch): its member service over an in-memory list of members.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
    public class CustomerServices : ICustomerServices
    {
        public static List<Customer> Customers { get; } = new List<Customer>
        {
            new Customer
            {
                UId = 9001, Name = "张三", Tel = "13812345678",
                AttachedInfoResult = new CustomerAttachedInfo
                {
                    customerPets = new List<CustomerPet> { new CustomerPet { uid = 71, petName = "咪咪", petSex = 2, petType = 1 } },
                    customerPassProducts = new List<CustomerPassProduct>()
                }
            }
        };

        public bool QueryAttachedInfo(QueryAttachedInfoRequestModel request, out CustomerAttachedInfo attachedInfo, out string msg)
        {
            msg = string.Empty;
            attachedInfo = Customers.FirstOrDefault(o => o.UId == request.CustomerUid)?.AttachedInfoResult;
            if (attachedInfo == null)
            {
                msg = "会员不存在";
                return false;
            }
            return true;
        }

        public void RefreshAttachedInfo(Customer customer)
        {
        }

        public ServiceResult<Customer> QueryCustomerByUid(long customerUid, int queryType)
        {
            var customer = Customers.FirstOrDefault(o => o.UId == customerUid);
            return new ServiceResult<Customer> { success = customer != null, data = customer };
        }
    }
}
