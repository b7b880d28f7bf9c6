// Stand-in for the POS client's WPF kit: a combo box that shows several chosen items (SelectedItems) at once.
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class MultiComboBox : ComboBox
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IEnumerable), typeof(MultiComboBox),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      (d, e) => ((MultiComboBox)d).ShowSelectedItems()));

        public MultiComboBox()
        {
            IsEditable = true;
            IsReadOnly = true;
        }

        public IEnumerable SelectedItems
        {
            get { return (IEnumerable)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        private void ShowSelectedItems()
        {
            var path = DisplayMemberPath;
            Text = SelectedItems == null ? "" : string.Join(",", SelectedItems.Cast<object>().Select(item =>
                string.IsNullOrEmpty(path) ? item?.ToString() : item?.GetType().GetProperty(path)?.GetValue(item)?.ToString()));
        }
    }
}
