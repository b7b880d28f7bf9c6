using System.Windows;
using System.Windows.Controls;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.PetFosterageModule.Views
{
    /// <summary>
    /// 寄养打印类型选择：0 寄养协议，2 寄养小票；关闭或不打印为 -1
    /// </summary>
    public partial class PetFosteragePrintTypePage : WindowPage
    {
        public PetFosteragePrintTypePage()
        {
            InitializeComponent();
            SelectedPrintType = -1;
        }

        public int SelectedPrintType { get; private set; }

        private void PrintType_Click(object sender, RoutedEventArgs e)
        {
            SelectedPrintType = int.Parse((string)((Button)sender).Tag);
            Close(true);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            SelectedPrintType = -1;
            Close(false);
        }

        private void Close(bool result)
        {
            if (NavigationWindowService != null && !NavigationWindowService.IsWindowClosed())
            {
                NavigationWindowService.CurrentWindow.DialogResult = result;
                NavigationWindowService.CloseWindow();
            }
        }
    }
}
