/*
 * Holds one selectable brand entry for binding; SelectCommand flips IsSelect, whose setter raises
 * a change notification so bound views refresh.
 */
using PeltaLin.Core;

namespace PeltaLin.AddCustomerModule.ViewModels
{
    /// <summary>
    /// 奶粉品牌
    /// </summary>
    public class DriedMilkViewModel : Bindable
    {
        private long uid;
        public long Uid
        {
            get { return uid; }
            // The string passed to RaiseNotifyPropertyChanged must match the property name, or
            // bindings miss the update.
            set { uid = value; RaiseNotifyPropertyChanged("Uid"); }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; RaiseNotifyPropertyChanged("Name"); }
        }

        private bool isSelect;
        public bool IsSelect
        {
            get { return isSelect; }
            set { isSelect = value; RaiseNotifyPropertyChanged("IsSelect"); }
        }

        public IViewCommand SelectCommand
        {
            get
            {
                // A new command is built on each read of SelectCommand, capturing this instance.
                return new ActionCommand(obj=>
                {
                    IsSelect =!IsSelect;
                });
            }
        }

    }
}
