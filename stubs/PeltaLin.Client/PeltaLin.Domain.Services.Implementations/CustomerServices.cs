// Stand-in for the POS client (PosTouch): the member services. The client asks its server; the stand-in answers from the lists it
// holds (filled by the host or a test), with the server's paging and order.
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
    public class CustomerServices : ICustomerServices
    {
        public List<Customer> Customers { get; } = new List<Customer>();
        public List<CustomerKinShip> KinShips { get; } = new List<CustomerKinShip>();
        public List<CustomerRechargeLog> RechargeLogs { get; } = new List<CustomerRechargeLog>();
        public List<CustomerTicket> Tickets { get; } = new List<CustomerTicket>();
        public List<CustomerPayUpgradeLog> PayUpgradeLogs { get; } = new List<CustomerPayUpgradeLog>();
        public List<PrivilegeCardRule> PrivilegeCardRules { get; } = new List<PrivilegeCardRule>();
        /// <summary>The privilege cards by member uid.</summary>
        public Dictionary<long, List<CustomerPrivilegeCard>> CustomerPrivilegeCards { get; } = new Dictionary<long, List<CustomerPrivilegeCard>>();

        public List<Customer> SearchCustomers(string key, out string errorMessage)
        {
            errorMessage = null;
            return Customers.Where(c => !string.IsNullOrEmpty(key) && (c.Number == key || c.Tel == key)).ToList();
        }

        public Customer AddCustomer(Customer customer, out string errorMessage)
        {
            if (Customers.Any(c => c.Number == customer.Number))
            {
                errorMessage = "会员卡号已存在";
                return null;
            }
            errorMessage = null;
            customer.UId = Customers.Count == 0 ? 1 : Customers.Max(c => c.UId) + 1;
            Customers.Add(customer);
            return customer;
        }

        public bool SaveCustomerKinShip(CustomerKinShip kinShip, out string errorMessage)
        {
            errorMessage = null;
            KinShips.RemoveAll(k => kinShip.Uid != 0 && k.Uid == kinShip.Uid);
            if (kinShip.Uid == 0)
            {
                kinShip.Uid = KinShips.Count == 0 ? 1 : KinShips.Max(k => k.Uid) + 1;
            }
            KinShips.Add(kinShip);
            return true;
        }

        public List<CustomerRechargeLog> QueryRechargeLogs(long customerUid, DateTime? startDate, int pageIndex, int pageSize, out string errorMessage)
        {
            errorMessage = null;
            return Page(RechargeLogs.Where(l => l.CustomerUid == customerUid && (startDate == null || l.DateTime >= startDate))
                                    .OrderByDescending(l => l.DateTime), pageIndex, pageSize);
        }

        public List<CustomerTicket> QueryTickets(long customerUid, DateTime? startDate, int pageIndex, int pageSize, out string errorMessage)
        {
            errorMessage = null;
            return Page(Tickets.Where(t => t.CustomerUid == customerUid && (startDate == null || t.DateTime >= startDate))
                               .OrderByDescending(t => t.DateTime), pageIndex, pageSize);
        }

        public List<CustomerPayUpgradeLog> QueryPayUpgradeLogs(long customerUid, out string errorMessage)
        {
            errorMessage = null;
            return PayUpgradeLogs.Where(l => l.CustomerUid == customerUid).OrderByDescending(l => l.DateTime).ToList();
        }

        public bool QueryAttachedInfo(QueryAttachedInfoRequestModel request, out CustomerAttachedInfo attachedInfo, out string msg)
        {
            msg = null;
            attachedInfo = Customers.FirstOrDefault(c => c.UId == request.CustomerUid)?.AttachedInfoResult ?? (Customers.Any(c => c.UId == request.CustomerUid) ? new CustomerAttachedInfo() : null);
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
            var customer = Customers.FirstOrDefault(c => c.UId == customerUid);
            return new ServiceResult<Customer> { success = customer != null, data = customer };
        }

        public List<CustomerPrivilegeCard> GetCustomerPrivilegeCards(long customerUid, out string msg)
        {
            msg = null;
            lock (CustomerPrivilegeCards)
            {
                return CustomerPrivilegeCards.TryGetValue(customerUid, out var cards) ? cards.ToList() : new List<CustomerPrivilegeCard>();
            }
        }

        public List<PrivilegeCardRule> GetPrivilegeCardRules(out string msg)
        {
            msg = null;
            return PrivilegeCardRules.ToList();
        }

        /// <summary>Status 5 is activated.</summary>
        public bool ActivatePrivilegeCard(ActivatePrivilegeCardRequestModel requestModel, out string msg)
        {
            var card = FindPrivilegeCard(requestModel.privilegeCardUid, out msg);
            if (card == null)
            {
                return false;
            }
            card.status = 5;
            return true;
        }

        /// <summary>A new, not yet activated card of the rule, valid from today for the rule's days.</summary>
        public bool BuyPrivilegeCard(BuyPrivilegeCardRequestModel requestModel, out string msg)
        {
            msg = null;
            var rule = PrivilegeCardRules.FirstOrDefault(r => r.uid == requestModel.privilegeCardRuleUid);
            if (rule == null)
            {
                msg = "权益卡不存在！";
                return false;
            }
            var card = new CustomerPrivilegeCard
            {
                cardRuleUid = rule.uid,
                buyPrice = requestModel.payAmount,
                avaliableStartTime = DateTime.Now.Date,
                avaliableEndTime = rule.avaliableDays.HasValue ? DateTime.Now.Date.AddDays(rule.avaliableDays.Value) : (DateTime?)null,
                status = 0
            };
            lock (CustomerPrivilegeCards)
            {
                card.uid = CustomerPrivilegeCards.Values.SelectMany(c => c).Select(c => c.uid).DefaultIfEmpty(0).Max() + 1;
                if (!CustomerPrivilegeCards.TryGetValue(requestModel.customerUid, out var cards))
                {
                    CustomerPrivilegeCards[requestModel.customerUid] = cards = new List<CustomerPrivilegeCard>();
                }
                cards.Add(card);
            }
            return true;
        }

        public bool ExtendPrivilegeCard(ExtendPrivilegeCardRequestModel requestModel, out string msg)
        {
            var card = FindPrivilegeCard(requestModel.privilegeCardUid, out msg);
            if (card == null)
            {
                return false;
            }
            card.avaliableStartTime = requestModel.avaliableStartTime;
            card.avaliableEndTime = requestModel.avaliableEndTime;
            return true;
        }

        /// <summary>A refunded card is gone from the member's cards.</summary>
        public bool RefundPrivilegeCard(RefundPrivilegeCardRequestModel requestModel, out string msg)
        {
            msg = null;
            lock (CustomerPrivilegeCards)
            {
                if (CustomerPrivilegeCards.TryGetValue(requestModel.customerUid, out var cards)
                    && cards.RemoveAll(c => c.uid == requestModel.privilegeCardUid) > 0)
                {
                    return true;
                }
            }
            msg = "权益卡不存在！";
            return false;
        }

        private CustomerPrivilegeCard FindPrivilegeCard(long privilegeCardUid, out string msg)
        {
            msg = null;
            lock (CustomerPrivilegeCards)
            {
                var card = CustomerPrivilegeCards.Values.SelectMany(c => c).FirstOrDefault(c => c.uid == privilegeCardUid);
                if (card == null)
                {
                    msg = "权益卡不存在！";
                }
                return card;
            }
        }

        private static List<T> Page<T>(IEnumerable<T> items, int pageIndex, int pageSize)
        {
            return items.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
        }
    }
}
