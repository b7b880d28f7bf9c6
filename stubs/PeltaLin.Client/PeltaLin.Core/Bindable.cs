// Stand-in for the POS client (PosTouch): the base of its view models (property change notification).
using System.ComponentModel;

namespace PeltaLin.Core
{
    public class Bindable : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaiseNotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
