// Stand-in for the POS client (PosTouch): its member services (the calls the client makes to its server).
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface ICustomerServices
    {
        /// <summary>The member's privilege cards (refunded ones excluded); null and a message on failure.</summary>
        List<CustomerPrivilegeCard> GetCustomerPrivilegeCards(long customerUid, out string msg);

        /// <summary>The privilege card rules, on sale or not (cards sold earlier name theirs); null and a message on failure.</summary>
        List<PrivilegeCardRule> GetPrivilegeCardRules(out string msg);

        bool ActivatePrivilegeCard(ActivatePrivilegeCardRequestModel requestModel, out string msg);

        bool BuyPrivilegeCard(BuyPrivilegeCardRequestModel requestModel, out string msg);

        bool ExtendPrivilegeCard(ExtendPrivilegeCardRequestModel requestModel, out string msg);

        bool RefundPrivilegeCard(RefundPrivilegeCardRequestModel requestModel, out string msg);
    }
}
