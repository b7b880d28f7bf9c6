using System.Windows.Controls;

namespace PeltaLin.PetFosterageModule.Views
{
    /// <summary>
    /// 实时房态：区域（已用/总数）、入住状态筛选、房间卡片；换笼、并单收银、寄养协议
    /// </summary>
    public partial class PetFosterageRealtimeView : UserControl
    {
        public PetFosterageRealtimeView()
        {
            InitializeComponent();
        }
    }
}
