// Stand-in for the POS client (PosTouch): a command a view binds to.
using System.Windows.Input;

namespace PeltaLin.Core
{
    public interface IViewCommand : ICommand
    {
    }
}
