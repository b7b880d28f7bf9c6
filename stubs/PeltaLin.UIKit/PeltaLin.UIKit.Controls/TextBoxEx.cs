// Stand-in for the POS client's WPF kit: the client's text box (plain: a TextBox).
using System.Windows.Controls;

namespace PeltaLin.UIKit.Controls
{
    public class TextBoxEx : TextBox
    {
    }
}
