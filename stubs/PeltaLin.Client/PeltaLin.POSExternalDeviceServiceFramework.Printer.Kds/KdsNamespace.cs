// Stand-in for the POS client (PosTouch): its kitchen-display printer namespace, which the parts import but whose
// types they do not call.
namespace PeltaLin.POSExternalDeviceServiceFramework.Printer.Kds
{
    internal static class KdsNamespace
    {
    }
}
