// Stand-in for the POS client's WPF kit: date/time pickers shown as a small modal window (a calendar and/or
// hour and minute lists from the given ranges).
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public static class SelectDateTimeService
    {
        public static DateTime? SelectTime(DateTime? value, DateTimeRange hours, DateTimeRange minutes, Window owner, string style)
        {
            return Show(value, false, true, hours, minutes, owner);
        }

        public static DateTime? SelectDayTime(DateTime? value, DateTimeRange years, DateTimeRange months, DateTimeRange days,
                                              DateTimeRange hours, DateTimeRange minutes, Window owner, string style)
        {
            return Show(value, true, true, hours, minutes, owner);
        }

        public static DateTime? SelectDay(DateTime? value, DateTimeRange years, DateTimeRange months, DateTimeRange days, Window owner, string style)
        {
            var picked = Show(value, true, false, null, null, owner);
            return picked?.Date;
        }

        private static DateTime? Show(DateTime? value, bool withDay, bool withTime, DateTimeRange hours, DateTimeRange minutes, Window owner)
        {
            var start = value ?? DateTime.Now;
            var calendar = new Calendar { SelectedDate = start.Date, DisplayDate = start.Date };
            var hourBox = new ComboBox { ItemsSource = hours?.Values, SelectedItem = start.Hour, MinWidth = 60 };
            var minuteBox = new ComboBox { ItemsSource = minutes?.Values, SelectedItem = minutes?.Values.LastOrDefault(m => m <= start.Minute), MinWidth = 60 };
            var ok = new Button { Content = "确定", IsDefault = true, MinWidth = 80 };
            var panel = new StackPanel { Margin = new Thickness(12) };
            if (withDay)
            {
                panel.Children.Add(calendar);
            }
            if (withTime)
            {
                var time = new StackPanel { Orientation = Orientation.Horizontal };
                time.Children.Add(hourBox);
                time.Children.Add(new TextBlock { Text = ":", Margin = new Thickness(4, 0, 4, 0) });
                time.Children.Add(minuteBox);
                panel.Children.Add(time);
            }
            panel.Children.Add(ok);
            var window = new Window { Content = panel, Owner = owner, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            ok.Click += (s, e) => window.DialogResult = true;
            if (window.ShowDialog() != true)
            {
                return null;
            }
            var day = calendar.SelectedDate ?? start.Date;
            return withTime ? day.AddHours((int)(hourBox.SelectedItem ?? 0)).AddMinutes((int)(minuteBox.SelectedItem ?? 0)) : day;
        }
    }
}
