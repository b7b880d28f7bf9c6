// Stand-in for the POS client (PosTouch): its PeltaLin.Persistence namespace, which the parts import but whose
// types they do not call.
namespace PeltaLin.Persistence
{
    internal static class PersistenceNamespace
    {
    }
}
