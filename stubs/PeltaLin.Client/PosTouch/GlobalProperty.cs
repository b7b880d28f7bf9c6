// Stand-in for the POS client (PosTouch): its global state.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    public static class GlobalProperty
    {
        /// <summary>Whether the cashier switched the on-screen keyboard on; pages reopen it when they load.</summary>
        public static bool IsKeyboard { get; set; }

        /// <summary>The current sale's member, ticket (shopping cart) and ticket line.</summary>
        public static Customer CURRENTCUSTOMER { get; set; } = new Customer();
        public static V_Ticket CURRENTTICKET { get; set; } = new V_Ticket();
        public static V_TicketItem CURRENTTICKETITEM { get; set; }
        /// <summary>The combos of the catalogue.</summary>
        public static List<Product> CURRENTCOMBOGROPRODUCTLIST { get; set; } = new List<Product>();
        /// <summary>Characters per line of the receipt printer (80 mm paper).</summary>
        public static int TicketPrintSize { get; set; } = 48;
    }
}
