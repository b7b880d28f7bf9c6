using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// A history of the member since StartDateTime, newest first, a page at a time: the first time its list
    /// is shown the first page loads, and the view asks for the next page (SearchNext) when the list is
    /// scrolled to the bottom. TRecord is what the client's service returns a page of, TRow a row of the list.
    /// </summary>
    public abstract class PagedHistoryViewModel<TRecord, TRow> : Bindable
    {
        private readonly int pageSize;
        private int pageIndex;
        private bool isLoaded;

        protected PagedHistoryViewModel(Customer customer, int pageSize)
        {
            Customer = customer;
            this.pageSize = pageSize;
        }

        protected Customer Customer { get; }

        protected ObservableCollection<TRow> Rows { get; } = new ObservableCollection<TRow>();

        private DateTime? startDateTime;
        /// <summary>
        /// 开始日期; a new date loads the list again from its first page.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return startDateTime; }
            set
            {
                if (startDateTime == value)
                {
                    return;
                }
                startDateTime = value;
                RaiseNotifyPropertyChanged("StartDateTime");
                Search();
            }
        }

        private bool hasMore = true;
        /// <summary>
        /// False once a page came back short: there is nothing more to load.
        /// </summary>
        public bool HasMore
        {
            get { return hasMore; }
            private set { hasMore = value; RaiseNotifyPropertyChanged("HasMore"); }
        }

        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            private set { errorMessage = value; RaiseNotifyPropertyChanged("ErrorMessage"); }
        }

        /// <summary>
        /// The list is shown (or hidden): the first time it is shown, its first page loads.
        /// </summary>
        protected void OnShown(bool shown)
        {
            if (shown && !isLoaded)
            {
                Search();
            }
        }

        /// <summary>
        /// 查询: the list from its first page.
        /// </summary>
        public void Search()
        {
            isLoaded = true;
            pageIndex = 0;
            Rows.Clear();
            HasMore = true;
            SearchNext();
        }

        /// <summary>
        /// 下一页: appends the next page; a failed query keeps the page to ask for again.
        /// </summary>
        public void SearchNext()
        {
            if (Customer == null || !HasMore)
            {
                return;
            }
            var records = QueryPage(Customer.UId, StartDateTime, pageIndex + 1, pageSize, out string message);
            if (records == null)
            {
                ErrorMessage = message;
                return;
            }
            ErrorMessage = null;
            pageIndex++;
            foreach (var record in records)
            {
                foreach (var row in ToRows(record))
                {
                    Rows.Add(row);
                }
            }
            HasMore = records.Count == pageSize;
        }

        /// <summary>One page of the member's records through the client's services; null with message when it fails.</summary>
        protected abstract List<TRecord> QueryPage(long customerUid, DateTime? startDate, int pageIndex, int pageSize, out string message);

        /// <summary>The rows the list shows for a record.</summary>
        protected abstract IEnumerable<TRow> ToRows(TRecord record);
    }
}
