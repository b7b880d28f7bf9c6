using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeltaLin.CustomerPrivilegeCardModule.ViewModels
{
    /// <summary>
    /// 会员权益卡VIEW数据模型：当前会员的权益卡，以及可购买的权益卡
    /// </summary>
    public class CustomerPrivilegeCardViewModel : Bindable
    {
        /// <summary>
        /// The list being shown; the items, the detail and the window reach it through here.
        /// </summary>
        public static CustomerPrivilegeCardViewModel Current { get; private set; }

        /// <summary>
        /// Set by the list window once it has loaded.
        /// </summary>
        public INavigationWindowService navigationWindowService;
        private Customer currentCustomer;
        private string message;

        public CustomerPrivilegeCardViewModel(Customer customer)
        {
            CurrentCustomer = customer;
            PrivilegeCards = new ObservableCollection<CustomerPrivilegeCardItemViewModel>();
            PrivilegeCardRules = new ObservableCollection<PrivilegeCardRuleViewModel>();
            CloseCommand = new ActionCommand(() => { Close(); });
            Current = this;
        }

        /// <summary>
        /// 当前会员
        /// </summary>
        public Customer CurrentCustomer
        {
            get { return currentCustomer; }
            set
            {
                currentCustomer = value;
                RaiseNotifyPropertyChanged("CurrentCustomer");
            }
        }

        /// <summary>
        /// 会员的权益卡
        /// </summary>
        public ObservableCollection<CustomerPrivilegeCardItemViewModel> PrivilegeCards { get; }

        /// <summary>
        /// 可购买的权益卡
        /// </summary>
        public ObservableCollection<PrivilegeCardRuleViewModel> PrivilegeCardRules { get; }

        /// <summary>
        /// 加载失败的提示
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                RaiseNotifyPropertyChanged("Message");
            }
        }

        public IViewCommand CloseCommand { get; }

        /// <summary>
        /// 重新获取会员权益卡和权益卡规则。Each card is shown with the rule it was sold under; only the
        /// enabled rules within their sale period are offered for sale.
        /// </summary>
        public void Refresh()
        {
            var customerService = ObjectsContainer.GetObject<ICustomerServices>();
            string msg;
            var rules = customerService.GetPrivilegeCardRules(out msg) ?? new List<PrivilegeCardRule>();
            string cardsMsg = "";
            var cards = CurrentCustomer == null
                ? new List<CustomerPrivilegeCard>()
                : customerService.GetCustomerPrivilegeCards(CurrentCustomer.UId, out cardsMsg) ?? new List<CustomerPrivilegeCard>();

            PrivilegeCards.Clear();
            foreach (var card in cards)
            {
                var rule = rules.FirstOrDefault(r => r.uid == card.cardRuleUid);
                PrivilegeCards.Add(new CustomerPrivilegeCardItemViewModel(card, rule) { ActionRefresh = Refresh });
            }

            var now = DateTime.Now;
            PrivilegeCardRules.Clear();
            foreach (var rule in rules.Where(r => r.enable == 1
                                                  && (!r.sellStartTime.HasValue || r.sellStartTime <= now)
                                                  && (!r.sellEndTime.HasValue || r.sellEndTime >= now)))
            {
                PrivilegeCardRules.Add(new PrivilegeCardRuleViewModel(rule, CurrentCustomer) { IsBuy = true, ActionRefresh = Refresh });
            }

            Message = string.IsNullOrEmpty(cardsMsg) ? msg : cardsMsg;
        }

        private void Close()
        {
            if (navigationWindowService != null)
            {
                navigationWindowService.CloseWindow();
            }
        }
    }
}
