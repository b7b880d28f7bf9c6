// Stand-in for the POS client (PosTouch): the receipt printer queue. The stand-in keeps what was printed (and
// writes it to the console) instead of driving a printer.
using System;
using System.Collections.Generic;

namespace PosTouch.P
{
    public class AppPrinter
    {
        private static readonly AppPrinter printer = new AppPrinter();

        public static AppPrinter getAppPrinter()
        {
            return printer;
        }

        public List<PrintedTicket> Printed { get; } = new List<PrintedTicket>();

        public void AddTicketItem(string title, TextTemp content, bool openCashBox, int copies, bool cut, string printerName)
        {
            lock (Printed)
            {
                Printed.Add(new PrintedTicket { Title = title, Text = content?.Text, Copies = copies });
            }
            Console.WriteLine("print {0} x{1}:{2}{3}", title, copies, Environment.NewLine, content?.Text);
        }
    }
}
