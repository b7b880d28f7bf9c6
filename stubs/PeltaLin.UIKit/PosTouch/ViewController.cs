// Stand-in for the POS client (PosTouch): the client's screen controller, which modules call to show messages and
// to go to the client's screens (member search, cashier, held orders, cart). The stand-in keeps the messages and
// answers each question with DefaultAnswer instead of showing a window, and its "screens" act at once.
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.UIKit.Controls;

namespace PosTouch
{
    public class ViewController
    {
        public static ViewController Current { get; set; } = new ViewController();

        /// <summary>The messages shown, oldest first.</summary>
        public List<string> Messages { get; } = new List<string>();

        /// <summary>The answer to a two-button question: true for the right-hand (confirming) button.</summary>
        public bool DefaultAnswer { get; set; } = true;

        /// <summary>The client's appointment window (where the boarding boards are shown), while it is open.</summary>
        public INavigationWindowService AppointmentWindowService { get; set; }

        /// <summary>The last held order opened: appointment uid and mode (1 hold, 2 pick up).</summary>
        public Tuple<long, int> LastHangOrder { get; private set; }

        public void ShowMessage(string message)
        {
            lock (Messages)
            {
                Messages.Add(message);
            }
            Console.WriteLine("message: " + message);
        }

        /// <summary>Asks a question with a cancel (left) and a confirm (right) button; true when confirmed.</summary>
        public bool ShowMessage(string message, string leftButton, string rightButton)
        {
            ShowMessage(message);
            return DefaultAnswer;
        }

        /// <summary>The client's member search: finds the member by the key and hands it to the handler.</summary>
        public void SearchCustomer(string key, Customer current, ICustomerSelectorActionHander handler, int searchStatus)
        {
            string msg;
            var found = CustomerManagerEx.QueryCustomer(SecurityContext.Account, key, out msg, false)?.result?.FirstOrDefault();
            if (found == null)
            {
                ShowMessage(string.IsNullOrEmpty(msg) ? "遗憾，查找不到相关会员！" : msg);
                return;
            }
            if (!handler.OnCustomerChanging(current, found))
            {
                return;
            }
            if (!handler.ChangeCustomer(found, out msg))
            {
                ShowMessage(msg);
                return;
            }
            handler.OnCustomerChanged(current, found);
        }

        public void GotoAddCustomer(string number)
        {
            ShowMessage("新增会员：" + number);
        }

        /// <summary>The client's cashier for an appointment's deposit; true when it was paid.</summary>
        public bool GotoCashierDeposit(AppointmentModel appointment, Customer customer)
        {
            string msg;
            if (CashierDeposit.Pay(appointment, customer, out msg))
            {
                return true;
            }
            ShowMessage(msg);
            return false;
        }

        public void GotoHangOrder(long appointmentUid, int mode)
        {
            LastHangOrder = Tuple.Create(appointmentUid, mode);
        }

        /// <summary>Puts a product on the current ticket; returns the new line.</summary>
        public V_TicketItem SetItem(Product product, decimal quantity, List<ProductAttribute> attributes, long? comboGroupUid, long? groupBatchUid)
        {
            var item = new V_TicketItem { BelongProduct = product, Quantity = quantity, Attributes = attributes, GroupUId = comboGroupUid, GroupBatchUId = groupBatchUid };
            if (GlobalProperty.CURRENTTICKET == null)
            {
                GlobalProperty.CURRENTTICKET = new V_Ticket();
            }
            if (GlobalProperty.CURRENTTICKET.Items == null)
            {
                GlobalProperty.CURRENTTICKET.Items = new List<V_TicketItem>();
            }
            GlobalProperty.CURRENTTICKET.Items.Add(item);
            return item;
        }
    }
}
