using PeltaLin.Core;
using PeltaLin.Domain.Objects;

namespace PeltaLin.CustomerPrivilegeCardModule.ViewModels
{
    /// <summary>
    /// 导购选择项VIEW数据模型
    /// </summary>
    public class GuiderItemViewModel : Bindable
    {
        private bool isSelected;

        public GuiderItemViewModel(Guider guider)
        {
            UId = guider.UId;
            Name = guider.Name;
        }

        public long UId { get; }

        public string Name { get; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaiseNotifyPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// The item is itself the content of its check box and of the guider combo, so it shows as the name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
