// Stand-in for the POS client's WPF kit: a read-only box that shows a date; tapping it opens the client's date picker.
using System;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class DateTimePickerTextBox : TextBox
    {
        public static readonly DependencyProperty DateTimeProperty =
            DependencyProperty.Register("DateTime", typeof(DateTime?), typeof(DateTimePickerTextBox),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      (d, e) => ((DateTimePickerTextBox)d).Text = ((DateTime?)e.NewValue)?.ToString("yyyy-MM-dd")));

        public DateTimePickerTextBox()
        {
            IsReadOnly = true;
        }

        public DateTime? DateTime
        {
            get { return (DateTime?)GetValue(DateTimeProperty); }
            set { SetValue(DateTimeProperty, value); }
        }
    }
}
