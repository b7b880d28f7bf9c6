/*
 * Connects a CustomerSelectViewModel to the page's CardReaderBox in both directions. SetPageData
 * must run before loading: it binds the reader's card numbers to the view model's search and gives
 * the view model the reader's Read and StopAutoRead. OnLoaded picks the read mode from a system
 * setting and the cashier's permission and turns the reader on. OnUnloaded turns it off and clears
 * every link. The screen keyboard is allowed only when the setting and the same permission both
 * hold.
 */
using PeltaLin.AddCustomerModule.ViewModels;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Commands;
using PeltaLin.UIKit.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeltaLin.AddCustomerModule.Views
{
    /// <summary>
    /// SelectCustomerPage.xaml 的交互逻辑
    /// </summary>
    public partial class SelectCustomerPage : WindowPage
    {
        /// <summary>
        /// Defaults to false and is set only in SetPageData.
        /// </summary>
        public static readonly DependencyProperty AllowUseScreenKeyboardProperty =
            DependencyProperty.Register("AllowUseScreenKeyboard", typeof(bool), typeof(SelectCustomerPage),
                                        new PropertyMetadata(false));

        private CustomerSelectViewModel _customerSelectViewModel;

        public SelectCustomerPage()
        {
            // InitializeComponent creates ClearBtn and CardReader from the XAML, so it must run
            // before they are used.
            InitializeComponent();

            //清空按钮关联命令
            ClearBtn.Command = new ClearTextBoxCommand(CardReader);
        }

        /// <summary>
        /// 是否允许使用屏幕键盘
        /// </summary>
        public bool AllowUseScreenKeyboard
        {
            get { return (bool)GetValue(AllowUseScreenKeyboardProperty); }
            set { SetValue(AllowUseScreenKeyboardProperty, value); }
        }



        public void SetPageData(CustomerSelectViewModel customerSelectViewModel)
        {
            DataContext = _customerSelectViewModel = customerSelectViewModel;
            // Card numbers from the reader go to the view model's search; a true result stops the
            // reader's auto read.
            CardReader.OnReadCardNumber = _customerSelectViewModel.SearchCustomByCardReader;
            _customerSelectViewModel.CallCardReaderToSearchCustomerCallback = CardReader.Read;
            //停止自动读卡
            _customerSelectViewModel.StopCardReaderReadingCallback = CardReader.StopAutoRead;

            // Evaluated once for each SetPageData call; later permission changes are not picked
            // up.
            AllowUseScreenKeyboard = CheckUseScreenKeyboardPermission();
        }

        protected override void OnLoaded()
        {
            // If SetPageData has not run, the reader is never turned on for this load.
            if (_customerSelectViewModel == null)
            {
                return;
            }

            CardReadMode mode = CardReadMode.Normal;
            // Only the value "1" adds DirectRead; without it TurnOn disables the reader, so Read
            // and loop reading do nothing.
            if (ObjectsContainer.GetObject<ISystemSettingRepository>().EqualsValue(SystemSettingKey.IsCustomerCardReaderDirectRead, "1"))
            {
                mode = mode | CardReadMode.DirectRead;
            }
            //让读卡器闭合
            CardReader.TurnOff();
            bool cashierAuthenticationResult = ObjectsContainer.GetObject<ICashierServices>()
                .Authentication(CashierAuthKey.CreativeVirtualCardSwip);
            // KeyboardRead is added when the cashier lacks the permission. For example, setting
            // "1" without the permission gives Normal, DirectRead and KeyboardRead.
            if (!cashierAuthenticationResult)
            {
                mode = mode | CardReadMode.KeyboardRead;
            }
            CardReader.TurnOn(mode);
            _customerSelectViewModel.navigationWindowService = NavigationWindowService;
        }

        protected override void OnUnloaded()
        {
            CardReader.TurnOff();
            // Cleared after TurnOff, so no card number reaches the view model once the page is
            // unloaded.
            CardReader.OnReadCardNumber = null;
            if (_customerSelectViewModel == null)
            {
                return;
            }
            _customerSelectViewModel.CallCardReaderToSearchCustomerCallback = null;
            //解绑停止自动读卡
            _customerSelectViewModel.StopCardReaderReadingCallback = null;
            // Dropping the view model makes a later OnLoaded return early until SetPageData runs
            // again.
            _customerSelectViewModel = null;
        }

        /// <summary>
        /// 清空按钮
        /// </summary>
        private void ClearClick(object sender, RoutedEventArgs e)
        {
            // Moving focus back to the box lets OnGotKeyboardFocus re-enable raw input when
            // keyboard mode is active.
            CardReader.Text = "";
            Keyboard.Focus(CardReader);
        }

        /// <summary>
        /// 判断是否有打开屏幕键盘的权限
        /// </summary>
        /// <returns></returns>
        private bool CheckUseScreenKeyboardPermission()
        {
            //是否启用屏幕软键盘
            if (ObjectsContainer.GetObject<ISystemSettingRepository>().GetValue(
                SystemSettingKey.IsEnableScreenKeyboard, "") == "1"
                && ObjectsContainer.GetObject<ICashierServices>().Authentication(CashierAuthKey.CreativeVirtualCardSwip))
            {
                return true;
            }
            return false;
        }

        private void CardReaderGotKeyboardFocusHandler(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Closes the screen keyboard whenever the card box gets focus on a page where it is
            // not allowed.
            if (!AllowUseScreenKeyboard)
            {
                ScreenKeyboard.Close();
            }
        }


        
    }
}
