// Stand-in for the POS client (PosTouch): its global state.
namespace PosTouch
{
    public static class GlobalProperty
    {
        /// <summary>Whether the cashier switched the on-screen keyboard on; pages reopen it when they load.</summary>
        public static bool IsKeyboard { get; set; }
    }
}
