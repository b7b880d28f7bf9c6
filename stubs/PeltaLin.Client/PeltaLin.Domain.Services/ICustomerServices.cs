// Stand-in for the POS client (PosTouch): the member services (the client asks its server; each call reports failure through errorMessage).
using System;
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface ICustomerServices
    {
        /// <summary>The members whose card number or phone is the key.</summary>
        List<Customer> SearchCustomers(string key, out string errorMessage);

        /// <summary>Saves a new member; returns it with its uid, or null.</summary>
        Customer AddCustomer(Customer customer, out string errorMessage);

        bool SaveCustomerKinShip(CustomerKinShip kinShip, out string errorMessage);

        /// <summary>One page (pageIndex from 1) of the member's recharges since startDate, newest first.</summary>
        List<CustomerRechargeLog> QueryRechargeLogs(long customerUid, DateTime? startDate, int pageIndex, int pageSize, out string errorMessage);

        /// <summary>One page (pageIndex from 1) of the member's purchase tickets since startDate, newest first.</summary>
        List<CustomerTicket> QueryTickets(long customerUid, DateTime? startDate, int pageIndex, int pageSize, out string errorMessage);

        /// <summary>The member's paid level upgrades, newest first.</summary>
        List<CustomerPayUpgradeLog> QueryPayUpgradeLogs(long customerUid, out string errorMessage);

        /// <summary>Loads what the request asks of the member (pets, passes, ...).</summary>
        bool QueryAttachedInfo(QueryAttachedInfoRequestModel request, out CustomerAttachedInfo attachedInfo, out string msg);

        /// <summary>Refreshes the client's cache of the member's attached data.</summary>
        void RefreshAttachedInfo(Customer customer);

        ServiceResult<Customer> QueryCustomerByUid(long customerUid, int queryType);

        /// <summary>The member's privilege cards; null and a message on failure.</summary>
        List<CustomerPrivilegeCard> GetCustomerPrivilegeCards(long customerUid, out string msg);

        /// <summary>The privilege card rules, on sale or not (cards sold earlier name theirs); null and a message on failure.</summary>
        List<PrivilegeCardRule> GetPrivilegeCardRules(out string msg);

        bool ActivatePrivilegeCard(ActivatePrivilegeCardRequestModel requestModel, out string msg);

        bool BuyPrivilegeCard(BuyPrivilegeCardRequestModel requestModel, out string msg);

        bool ExtendPrivilegeCard(ExtendPrivilegeCardRequestModel requestModel, out string msg);

        bool RefundPrivilegeCard(RefundPrivilegeCardRequestModel requestModel, out string msg);
    }
}
