// Stand-in for the POS client (PosTouch): its member services, plain: the server's privilege cards and rules are
// kept in memory (PrivilegeCardRules, CustomerPrivilegeCards) instead of being asked of the server.
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
    public class CustomerServices : ICustomerServices
    {
        private long nextCardUid = 1;

        public List<PrivilegeCardRule> PrivilegeCardRules { get; } = new List<PrivilegeCardRule>();

        /// <summary>The cards by member uid.</summary>
        public Dictionary<long, List<CustomerPrivilegeCard>> CustomerPrivilegeCards { get; } = new Dictionary<long, List<CustomerPrivilegeCard>>();

        public List<CustomerPrivilegeCard> GetCustomerPrivilegeCards(long customerUid, out string msg)
        {
            msg = "";
            lock (CustomerPrivilegeCards)
            {
                return CustomerPrivilegeCards.TryGetValue(customerUid, out var cards) ? cards.ToList() : new List<CustomerPrivilegeCard>();
            }
        }

        public List<PrivilegeCardRule> GetPrivilegeCardRules(out string msg)
        {
            msg = "";
            return PrivilegeCardRules.ToList();
        }

        public bool ActivatePrivilegeCard(ActivatePrivilegeCardRequestModel requestModel, out string msg)
        {
            var card = FindCard(requestModel.privilegeCardUid, out msg);
            if (card == null)
            {
                return false;
            }
            card.status = 5;
            return true;
        }

        public bool BuyPrivilegeCard(BuyPrivilegeCardRequestModel requestModel, out string msg)
        {
            msg = "";
            var rule = PrivilegeCardRules.FirstOrDefault(r => r.uid == requestModel.privilegeCardRuleUid);
            if (rule == null)
            {
                msg = "权益卡不存在！";
                return false;
            }
            var card = new CustomerPrivilegeCard
            {
                cardRuleUid = rule.uid,
                originalPrice = rule.sellPrice,
                buyPrice = requestModel.payAmount,
                avaliableStartTime = DateTime.Now.Date,
                avaliableEndTime = rule.avaliableDays.HasValue ? DateTime.Now.Date.AddDays(rule.avaliableDays.Value) : (DateTime?)null,
                status = 0
            };
            lock (CustomerPrivilegeCards)
            {
                card.uid = nextCardUid++;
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
            var card = FindCard(requestModel.privilegeCardUid, out msg);
            if (card == null)
            {
                return false;
            }
            card.avaliableStartTime = requestModel.avaliableStartTime;
            card.avaliableEndTime = requestModel.avaliableEndTime;
            return true;
        }

        public bool RefundPrivilegeCard(RefundPrivilegeCardRequestModel requestModel, out string msg)
        {
            msg = "";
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

        private CustomerPrivilegeCard FindCard(long privilegeCardUid, out string msg)
        {
            msg = "";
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
    }
}
