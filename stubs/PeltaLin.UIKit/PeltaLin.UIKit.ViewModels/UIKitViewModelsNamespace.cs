// Stand-in for the POS client's WPF kit: its view-model namespace, which the parts import but take nothing from.
namespace PeltaLin.UIKit.ViewModels
{
    internal static class UIKitViewModelsNamespace
    {
    }
}
