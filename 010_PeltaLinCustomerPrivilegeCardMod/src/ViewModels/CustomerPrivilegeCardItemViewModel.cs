/*
 * Backs one customer privilege card entry in a list, pairing the customer's card with its rule.
 * The constructor copies the rule name and the card's dates, derives IsActivate, and binds each
 * command to a private handler. Every handler relies on the shared
 * CustomerPrivilegeCardViewModel.Current, whose window parents the messages and dialogs and whose
 * customer is handed on. Handlers that may change the card call ActionRefresh afterwards so the
 * owner can reload. Using a card writes it into GlobalProperty.CURRENTTICKET and closes the parent
 * window.
 */
using PeltaLin.Core;
using PeltaLin.CustomerPrivilegeCardModule.Views;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;
using PosTouch;
using System;
using System.Collections.Generic;

namespace PeltaLin.CustomerPrivilegeCardModule.ViewModels
{
    public class CustomerPrivilegeCardItemViewModel : Bindable
    {
        /// <summary>
        /// Kept so ShowDetail can build the detail view from the rule as well as the card.
        /// </summary>
        PrivilegeCardRule privilegeCardRule;
        CustomerPrivilegeCard _customerPirvilegeCard;
        private string name;
        private DateTime? avaliableStartTime;
        private DateTime? avaliableEndTime;
        private int type;
        private CardStatus status;
        private bool isActivate;
        /// <summary>
        /// Each window service is filled by ShowDialogWindow through an out parameter and is
        /// checked before opening, so each kind of window is opened only when none of that kind is
        /// open.
        /// </summary>
        public INavigationWindowService navigationWindowService;
        private INavigationWindowService navigationPrivilegeCardExtendService;
        private INavigationWindowService navigationRefundPrivilegeCardService;

        /// <summary>
        /// Set by the owner to reload the cards; it is invoked null-safely, so leaving it unset
        /// only skips the refresh.
        /// </summary>
        public Action ActionRefresh { get; set; }

        public CustomerPrivilegeCardItemViewModel(CustomerPrivilegeCard customerPirvilegeCard, PrivilegeCardRule privilegeCardRule)
        {
            this.privilegeCardRule = privilegeCardRule;
            // A null rule or card leaves the matching fields null instead of throwing.
            this.Name = privilegeCardRule?.name;
            _customerPirvilegeCard = customerPirvilegeCard;
            AvaliableEndTime = customerPirvilegeCard?.avaliableEndTime;
            AvaliableStartTime = customerPirvilegeCard?.avaliableStartTime;
            // True only when the card's status equals 5; a null card gives false, so selecting it
            // goes down the activation path.
            IsActivate = customerPirvilegeCard?.status == 5;
            SelectCommand = new ActionCommand(() =>
            {
                SelectPrivilegeCard();
            });
            ExtendPrivilegeCardCommand = new ActionCommand(() =>
            {
                ExtendPrivilegeCard();
            });
            RefundPrivilegeCardCommand = new ActionCommand(() =>
            {
                RefundPrivilegeCard();
            });
            ShowDetailCommand = new ActionCommand(() =>
            {
                ShowDetail();
            });
            ShengKaCommand = new ActionCommand(() =>
            {
                ShengKa();
            });
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaiseNotifyPropertyChanged("Name");
            }
        }
        public DateTime? AvaliableStartTime
        {
            get { return avaliableStartTime; }
            set
            {
                avaliableStartTime = value;
                RaiseNotifyPropertyChanged("AvaliableStartTime");
            }
        }

        public DateTime? AvaliableEndTime
        {
            get { return avaliableEndTime; }
            set
            {
                avaliableEndTime = value;
                RaiseNotifyPropertyChanged("AvaliableEndTime");
            }
        }
        public int Type
        {
            get { return type; }
            set
            {
                type = value;
                RaiseNotifyPropertyChanged("Type");
            }
        }
        public CardStatus Status
        {
            get { return status; }
            set
            {
                status = value;
                RaiseNotifyPropertyChanged("Status");
            }
        }
        public bool IsActivate
        {
            get { return isActivate; }
            set
            {
                isActivate = value;
                RaiseNotifyPropertyChanged("IsActivate");
            }
        }

        public IViewCommand SelectCommand { get; }

        public IViewCommand ExtendPrivilegeCardCommand { get; }
        public IViewCommand RefundPrivilegeCardCommand { get; }
        public IViewCommand ShengKaCommand { get; }
        public IViewCommand ShowDetailCommand { get; }

        /// <summary>
        /// Does nothing while an earlier detail window is still open.
        /// </summary>
        private void ShowDetail()
        {
            if (navigationWindowService == null || navigationWindowService.IsWindowClosed())
            {
                var viewModel = new PrivilegeCardRuleViewModel(privilegeCardRule, CustomerPrivilegeCardViewModel.Current.CurrentCustomer);
                var win = new PrivilegeCardDetailWindow(viewModel);
                // Set after the window is built; the window holds the same view model instance, so
                // it still sees the change.
                viewModel.IsBuy = false;
                NavigationWindowService.ShowDialogWindow(win, CustomerPrivilegeCardViewModel.Current?.navigationWindowService?.CurrentWindow, out navigationWindowService);
            }
        }

        /// <summary>
        /// Replaces any earlier selection on the current ticket with this single card.
        /// </summary>
        private void UsedPrivilegeCard()
        {
            GlobalProperty.CURRENTTICKET.SelectedCustomerPirvilegeCards = new List<CustomerPrivilegeCard>();
            GlobalProperty.CURRENTTICKET.SelectedCustomerPirvilegeCards.Add(_customerPirvilegeCard);

            // Setting DialogResult to true before closing lets the code that opened the parent
            // window tell a chosen card from a cancel.
            if (CustomerPrivilegeCardViewModel.Current.navigationWindowService != null)
            {
                CustomerPrivilegeCardViewModel.Current.navigationWindowService.CurrentWindow.DialogResult = true;
                CustomerPrivilegeCardViewModel.Current.navigationWindowService.CloseWindow();
            }
        }

        /// <summary>
        /// An inactive card is only activated here; using it takes a second select after the
        /// refresh.
        /// </summary>
        private void SelectPrivilegeCard()
        {
            string msg = "";

            if (!IsActivate)
            {
                //激活
                var customerService = ObjectsContainer.GetObject<ICustomerServices>();
                ActivatePrivilegeCardRequestModel requestModel = new ActivatePrivilegeCardRequestModel();
                requestModel.privilegeCardUid = _customerPirvilegeCard.uid;
                requestModel.cashierUid = Cashier.Current.UId;
                // On failure the service's message is shown as it is, and nothing is refreshed.
                if (!customerService.ActivatePrivilegeCard(requestModel, out msg))
                {
                    MessageBox.Show(CustomerPrivilegeCardViewModel.Current?.navigationWindowService?.CurrentWindow, msg, "提醒".Localize());
                    return;
                }
                MessageBox.Show(CustomerPrivilegeCardViewModel.Current?.navigationWindowService?.CurrentWindow, "激活成功!".Localize(), "提醒".Localize());
                //重新获取客户权益卡，刷新信息
                ActionRefresh?.Invoke();
            }
            else
            {
                UsedPrivilegeCard();
            }
        }

        /// <summary>
        /// The result comes from whatever handler of RequestCashierManagerEvent sets IsSuccessed on
        /// the shared args object; the first argument is passed on as EnableUseCashierManagerAuth.
        /// </summary>
        private bool CashierAuthentication(bool enableChangeCashier, CashierAuthVerify cashierAuthKey)
        {
            var requestArgs = new RequestCashierManagerEventArgs() { CashierAuthVerify = cashierAuthKey, EnableUseCashierManagerAuth = enableChangeCashier };
            new RequestCashierManagerEvent().RaiseEvent(requestArgs);
            return requestArgs.IsSuccessed;
        }

        private void ExtendPrivilegeCard()
        {
            //权限校验
            if (!CashierAuthentication(false, new CashierAuthVerify(CashierAuthKey.OpPrivilegeCardValidity, false)))
            {
                MessageBox.Show(CustomerPrivilegeCardViewModel.Current?.navigationWindowService?.CurrentWindow, "您没有权益卡延期权限！".Localize(), "提醒".Localize());
                return;
            }
            // Built and named before the open-window check, so it is discarded when an extend
            // window is already open.
            var viewModel = new PrivilegeCardExtendViewModel(_customerPirvilegeCard);
            viewModel.Name = Name;
            if (navigationPrivilegeCardExtendService == null || navigationPrivilegeCardExtendService.IsWindowClosed())
            {
                var win = new PrivilegeCardExtendWindow(viewModel);
                NavigationWindowService.ShowDialogWindow(win, CustomerPrivilegeCardViewModel.Current?.navigationWindowService?.CurrentWindow, out navigationPrivilegeCardExtendService);
                // Runs once ShowDialogWindow returns, and only when a new window was opened by
                // this call.
                ActionRefresh?.Invoke();
            }
        }

        private void RefundPrivilegeCard()
        {
            //权限校验
            if (!CashierAuthentication(false, new CashierAuthVerify(CashierAuthKey.RefundPrivilegeCard, false)))
            {
                MessageBox.Show(CustomerPrivilegeCardViewModel.Current?.navigationWindowService?.CurrentWindow, "您没有权益卡退卡权限！".Localize(), "提醒".Localize());
                return;
            }

            var viewModel = new PrivilegeCardRefundViewModel(_customerPirvilegeCard);
            viewModel.Name = Name;
            // The refund view model also receives the current customer, which the extend view
            // model does not.
            viewModel.CurrentCustomer = CustomerPrivilegeCardViewModel.Current?.CurrentCustomer;

            if (navigationRefundPrivilegeCardService == null || navigationRefundPrivilegeCardService.IsWindowClosed())
            {
                var win = new PrivilegeCardRefundWindow(viewModel);
                NavigationWindowService.ShowDialogWindow(win, CustomerPrivilegeCardViewModel.Current?.navigationWindowService?.CurrentWindow, out navigationRefundPrivilegeCardService);
                // As with extending, the refresh is skipped when a refund window is already open.
                ActionRefresh?.Invoke();
            }
        }

        private void ShengKa()
        {
            // Passes the current customer and this card to handlers of RequestRechargeEvent, then
            // refreshes unconditionally.
            var request = new RequestRechargeEvent();
            request.RaiseEvent(new RequestRechargeArgs() { Customer = CustomerPrivilegeCardViewModel.Current.CurrentCustomer, customerPirvilegeCard = _customerPirvilegeCard });
            ActionRefresh?.Invoke();
        }
    }
}
