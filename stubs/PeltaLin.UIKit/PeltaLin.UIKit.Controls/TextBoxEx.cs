// Stand-in for the POS client's WPF kit: the client's text box.
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class TextBoxEx : TextBox
    {
    }
}
