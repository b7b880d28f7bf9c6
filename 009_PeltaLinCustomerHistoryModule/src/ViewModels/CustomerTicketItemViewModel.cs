using System;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// 消费历史的一行: one product line of a purchase ticket, with the ticket's head.
    /// </summary>
    public class CustomerTicketItemViewModel : Bindable
    {
        public CustomerTicketItemViewModel(CustomerTicket ticket, CustomerTicketItem item, bool isFirstOfTicket)
        {
            Sn = ticket.Sn;
            DateTime = ticket.DateTime;
            TotalAmount = ticket.TotalAmount;
            PayMethod = ticket.PayMethod;
            CashierName = ticket.CashierName;
            ProductName = item.ProductName;
            ProductBarcode = item.ProductBarcode;
            Quantity = item.Quantity;
            Price = item.Price;
            Amount = item.Amount;
            GuiderName = item.GuiderName;
            ProductImagePath = item.ProductImagePath;
            IsFirstOfTicket = isFirstOfTicket;
        }

        /// <summary>
        /// Whether this is the ticket's first line, the one that shows the ticket's head.
        /// </summary>
        public bool IsFirstOfTicket { get; }

        public string Sn { get; }
        public DateTime DateTime { get; }
        public decimal TotalAmount { get; }
        public string PayMethod { get; }
        public string CashierName { get; }
        public string ProductName { get; }
        public string ProductBarcode { get; }
        public decimal Quantity { get; }
        public decimal Price { get; }
        public decimal Amount { get; }
        public string GuiderName { get; }

        /// <summary>
        /// 商品图片; tapping it shows the picture large.
        /// </summary>
        public string ProductImagePath { get; }
    }
}
