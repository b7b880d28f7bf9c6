using PeltaLin.PetFosterageModule.ViewModels;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.PetFosterageModule.Views
{
    /// <summary>
    /// 预约项目选择页面：项目列表（滚动到底加载下一页）、会员次卡、搜索
    /// </summary>
    public partial class AppointmentSearchProductPage : WindowPage
    {
        private readonly AppointmentSearchProductViewModel viewModel;

        public AppointmentSearchProductPage(AppointmentSearchProductViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The window that closes with Sure/Back is known only once the page is shown.
            viewModel.navigationWindowService = NavigationWindowService;
            viewModel.EnsureFirstPageProductsBound();
        }
    }
}
