/*
 * A second selectable entry type with the same shape: Uid, Name and IsSelect notify on set, and
 * SelectCommand toggles IsSelect.
 */
using PeltaLin.Core;

namespace PeltaLin.AddCustomerModule.ViewModels
{
    public class PaperDiaperViewModel : Bindable
    {
        private long uid;
        public long Uid
        {
            get { return uid; }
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
            // Notification fires on each set, even when the value does not change.
            set { isSelect = value; RaiseNotifyPropertyChanged("IsSelect"); }
        }

        public IViewCommand SelectCommand
        {
            get
            {
                // The obj parameter is ignored; each execution inverts the current selection, true
                // to false and back.
                return new ActionCommand(obj => 
                    {
                        IsSelect = !IsSelect;
                    }
                );
            }
        }
    }
}
