// Stand-in for the POS client's WPF kit: a page shown inside the client's navigation window.
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class WindowPage : Page
    {
    }
}
