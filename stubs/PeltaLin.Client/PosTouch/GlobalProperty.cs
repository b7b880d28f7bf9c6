// Stand-in for the POS client (PosTouch): the client's current sale and state.
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    public static class GlobalProperty
    {
        /// <summary>The ticket being rung up.</summary>
        public static V_Ticket CURRENTTICKET { get; set; } = new V_Ticket();
    }
}
