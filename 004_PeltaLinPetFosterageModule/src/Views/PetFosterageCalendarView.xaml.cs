/*
 * Code-behind for the calendar view, whose only logic opens the pet-area filter drop-down when its
 * cell is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeltaLin.PetFosterageModule.Views
{
    public partial class PetFosterageCalendarView : UserControl
    {
        public PetFosterageCalendarView()
        {
            InitializeComponent();
        }

        private void petAreaFilterCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (PetAreaFilterComboBox == null)
                return;

            PetAreaFilterComboBox.Focus();
            PetAreaFilterComboBox.IsDropDownOpen = true;
            // Marked handled so the press goes no further.
            e.Handled = true;
        }
    }
}
