/*
 * Provides an empty static Initialize hook marked NoInlining, so calling it does nothing.
 */
namespace ZenteNo
{
    internal class ModuleInitializer
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
    }
}
