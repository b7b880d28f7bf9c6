// Stand-in for the POS client's WPF kit: names of the kit's styles.
namespace PeltaLin.UIKit.Controls
{
    public static class DefaultStyle
    {
        public const string DateTimePickerWindow_SelectTime = "Theme.DateTimePickerWindow.SelectTimeStyle";
        public const string DateTimePickerWindow_SelectDayTime = "Theme.DateTimePickerWindow.SelectDayTimeStyle";
    }
}
