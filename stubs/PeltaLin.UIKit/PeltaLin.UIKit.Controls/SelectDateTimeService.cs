// Stand-in for the POS client's WPF kit: the date picker: a window with a calendar over the offered years and months.
using System;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public static class SelectDateTimeService
    {
        /// <summary>The day picked, or null when the picker was closed without one.</summary>
        public static DateTime? SelectDay(DateTime? now, DateTimeRange.Year DataRange, DateTimeRange.Month monthRange,
                                          Func<DateTime, bool> filter, Window parent, string style, string title)
        {
            var calendar = new Calendar
            {
                DisplayDateStart = new DateTime(DataRange.From, monthRange.From, 1),
                DisplayDateEnd = new DateTime(DataRange.To, monthRange.To, 1).AddMonths(1).AddDays(-1),
                SelectedDate = now,
                DisplayDate = now ?? DateTime.Now
            };
            var window = new Window { Title = title ?? "", Content = calendar, SizeToContent = SizeToContent.WidthAndHeight, Owner = parent };
            if (!string.IsNullOrEmpty(style) && Application.Current?.TryFindResource(style) is Style windowStyle)
            {
                window.Style = windowStyle;
            }
            DateTime? picked = null;
            calendar.SelectedDatesChanged += (sender, e) =>
            {
                if (calendar.SelectedDate != null && (filter == null || filter(calendar.SelectedDate.Value)))
                {
                    picked = calendar.SelectedDate;
                    window.DialogResult = true;
                }
            };
            window.ShowDialog();
            return picked;
        }
    }
}
