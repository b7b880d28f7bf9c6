// Stand-in for the POS client's WPF kit: the date and time pickers: a window with a calendar over the offered years and
// months, and hour and minute lists.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public static class SelectDateTimeService
    {
        /// <summary>The day picked, or null when the picker was closed without one.</summary>
        public static DateTime? SelectDay(DateTime? now, DateTimeRange.Year DataRange, DateTimeRange.Month monthRange,
                                          Func<DateTime, bool> filter, Window parent, string style, string title = null)
        {
            var calendar = NewCalendar(now, DataRange, monthRange);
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

        /// <summary>A time of the day (the value's day is kept), or null when closed without one.</summary>
        public static DateTime? SelectTime(DateTime? now, DateTimeRange.Hour hourRange, DateTimeRange.Minute minuteRange, Window parent, string style)
        {
            return Show(now, null, hourRange, minuteRange, parent);
        }

        /// <summary>A day and a time of it, or null when closed without one.</summary>
        public static DateTime? SelectDayTime(DateTime? now, DateTimeRange.Year dataRange, DateTimeRange.Month monthRange, Func<DateTime, bool> filter,
                                              DateTimeRange.Hour hourRange, DateTimeRange.Minute minuteRange, Window parent, string style)
        {
            return Show(now, NewCalendar(now, dataRange, monthRange), hourRange, minuteRange, parent);
        }

        /// <summary>A calendar over the offered years and months, on the given day.</summary>
        private static Calendar NewCalendar(DateTime? now, DateTimeRange.Year yearRange, DateTimeRange.Month monthRange)
        {
            return new Calendar
            {
                DisplayDateStart = new DateTime(yearRange.From, monthRange.From, 1),
                DisplayDateEnd = new DateTime(yearRange.To, monthRange.To, 1).AddMonths(1).AddDays(-1),
                SelectedDate = now?.Date,
                DisplayDate = now ?? DateTime.Now
            };
        }

        private static DateTime? Show(DateTime? now, Calendar calendar, DateTimeRange.Hour hourRange, DateTimeRange.Minute minuteRange, Window parent)
        {
            var start = now ?? DateTime.Now;
            var hours = new ComboBox { ItemsSource = hourRange.Values.ToList(), SelectedItem = start.Hour, MinWidth = 60 };
            var minutes = new ComboBox { ItemsSource = minuteRange.Values.ToList(), SelectedItem = minuteRange.Values.LastOrDefault(m => m <= start.Minute), MinWidth = 60 };
            var ok = new Button { Content = "确定", IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 8, 0, 0) };
            var time = new StackPanel { Orientation = Orientation.Horizontal };
            time.Children.Add(hours);
            time.Children.Add(new TextBlock { Text = ":", Margin = new Thickness(4, 0, 4, 0) });
            time.Children.Add(minutes);
            var panel = new StackPanel { Margin = new Thickness(12) };
            if (calendar != null)
            {
                panel.Children.Add(calendar);
            }
            panel.Children.Add(time);
            panel.Children.Add(ok);
            var window = new Window { Content = panel, SizeToContent = SizeToContent.WidthAndHeight, Owner = parent, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            ok.Click += (sender, e) => window.DialogResult = true;
            if (window.ShowDialog() != true)
            {
                return null;
            }
            var day = calendar?.SelectedDate ?? start.Date;
            return day.AddHours((int)(hours.SelectedItem ?? 0)).AddMinutes((int)(minutes.SelectedItem ?? 0));
        }
    }
}
