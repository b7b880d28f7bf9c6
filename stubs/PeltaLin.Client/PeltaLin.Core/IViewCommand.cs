// Stand-in for the POS client (PosTouch): the command a view binds to.
using System.Windows.Input;

namespace PeltaLin.Core
{
    public interface IViewCommand : ICommand
    {
    }
}
