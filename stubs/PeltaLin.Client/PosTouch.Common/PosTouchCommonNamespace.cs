// Stand-in for the POS client (PosTouch): the namespace PosTouch.Common, which the parts only import.
namespace PosTouch.Common
{
    internal static class PosTouchCommonNamespace
    {
    }
}
