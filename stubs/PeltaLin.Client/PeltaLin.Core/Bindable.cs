// Stand-in for the POS client (PosTouch): the base of its view models, which tells bound views of changed values.
using System.ComponentModel;

namespace PeltaLin.Core
{
    public abstract class Bindable : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaiseNotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
