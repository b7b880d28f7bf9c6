// Stand-in for the POS client (PosTouch): the base of its view models, raising PropertyChanged by name.
using System.ComponentModel;

namespace PeltaLin.Core
{
    public class Bindable : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaiseNotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
