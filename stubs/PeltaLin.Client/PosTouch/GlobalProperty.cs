// Stand-in for the POS client (PosTouch): the client's current sale state (member, ticket, line) and print width.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    public static class GlobalProperty
    {
        public static Customer CURRENTCUSTOMER { get; set; } = new Customer();
        public static V_Ticket CURRENTTICKET { get; set; } = new V_Ticket();
        public static V_TicketItem CURRENTTICKETITEM { get; set; }
        /// <summary>The combos of the catalogue.</summary>
        public static List<Product> CURRENTCOMBOGROPRODUCTLIST { get; set; } = new List<Product>();
        /// <summary>Characters per line of the receipt printer (80 mm paper).</summary>
        public static int TicketPrintSize { get; set; } = 48;
    }
}
