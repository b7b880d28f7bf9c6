// Stand-in for the POS client's WPF kit: a combo box that shows several chosen items (SelectedItems) at once; a click
// toggles IsChecked, to which a page binds the popup where the items are chosen.
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeltaLin.UIKit.Controls
{
    public class MultiComboBox : ComboBox
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IEnumerable), typeof(MultiComboBox),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      (d, e) => ((MultiComboBox)d).ShowSelectedItems()));

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(MultiComboBox),
                                        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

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

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            IsChecked = !IsChecked;
        }

        private void ShowSelectedItems()
        {
            var path = DisplayMemberPath;
            Text = SelectedItems == null ? "" : string.Join(",", SelectedItems.Cast<object>().Select(item =>
                string.IsNullOrEmpty(path) ? item?.ToString() : item?.GetType().GetProperty(path)?.GetValue(item)?.ToString()));
        }
    }
}
