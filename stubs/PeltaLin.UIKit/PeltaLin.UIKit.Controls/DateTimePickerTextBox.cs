// Stand-in for the POS client's WPF kit: a read-only box showing a date (plain: the date as yyyy-MM-dd).
using System;
using System.Windows;

namespace PeltaLin.UIKit.Controls
{
    public class DateTimePickerTextBox : TextBoxEx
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
