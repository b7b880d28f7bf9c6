// Stand-in for the POS client's WPF kit: a box showing several chosen items (plain: a toggle button whose text
// joins the chosen items; IsChecked is on while its drop-down should show).
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace PeltaLin.UIKit.Controls
{
    public class MultiComboBox : ToggleButton
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IEnumerable), typeof(MultiComboBox),
                                        new PropertyMetadata(null, (d, e) => ((MultiComboBox)d).ShowSelectedItems()));

        public MultiComboBox()
        {
            HorizontalContentAlignment = HorizontalAlignment.Left;
            MinWidth = 120;
        }

        public IEnumerable SelectedItems
        {
            get { return (IEnumerable)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        private void ShowSelectedItems()
        {
            Content = SelectedItems == null ? "" : string.Join(", ", SelectedItems.Cast<object>());
        }
    }
}
