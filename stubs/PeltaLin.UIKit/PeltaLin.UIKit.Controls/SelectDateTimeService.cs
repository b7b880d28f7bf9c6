// Stand-in for the POS client's WPF kit: the date picker dialog (plain: a calendar with OK and Cancel).
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public static class SelectDateTimeService
    {
        /// <summary>
        /// Lets the user pick a day within the years and months offered (and, when filter is given, one it accepts);
        /// returns it, or null when the picker was cancelled. style names the client's look and is not used here.
        /// </summary>
        public static DateTime? SelectDay(DateTime? now, DateTimeRange.Year DataRange, DateTimeRange.Month monthRange,
                                          Func<DateTime, bool> filter, Window parent, string style, string title = null)
        {
            var calendar = new Calendar { SelectedDate = now?.Date, DisplayDate = (now ?? DateTime.Now).Date };
            if (DataRange != null)
            {
                calendar.DisplayDateStart = new DateTime(DataRange.From, 1, 1);
                calendar.DisplayDateEnd = new DateTime(DataRange.To, 12, 31);
            }
            var ok = new Button { Content = "确定", MinWidth = 80, Margin = new Thickness(4), IsDefault = true };
            var cancel = new Button { Content = "取消", MinWidth = 80, Margin = new Thickness(4), IsCancel = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(cancel);
            buttons.Children.Add(ok);
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(calendar);
            panel.Children.Add(buttons);
            var window = new WindowEx
            {
                Title = title ?? "",
                Content = panel,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = parent != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
            };
            if (parent != null && parent.IsLoaded)
            {
                window.Owner = parent;
            }
            ok.Click += (sender, e) =>
            {
                var day = calendar.SelectedDate;
                if (day == null
                    || (monthRange?.Months != null && !monthRange.Months.Contains(day.Value.Month))
                    || (filter != null && !filter(day.Value)))
                {
                    return;
                }
                window.DialogResult = true;
            };
            return window.ShowDialog() == true ? calendar.SelectedDate : null;
        }
    }
}
