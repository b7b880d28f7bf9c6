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

    public class PrintedTicket
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public int Copies { get; set; }
    }

    /// <summary>A text receipt.</summary>
    public class TextTemp
    {
        public TextTemp(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>The printer's font switches (ESC/POS: ESC ! n).</summary>
    public static class TicketPrinter
    {
        public static string bigFont = "\u001b!\u0030";
        public static string normalFont = "\u001b!\u0000";
        public static string blodFont = "\u001b!\u0008";
    }

    public static class AppConvert
    {
        public static string ToString(decimal value)
        {
            return value.ToString("0.00");
        }

        public static string ToMoney(decimal value, bool withSymbol)
        {
            return (withSymbol ? "¥" : "") + value.ToString("0.00");
        }
    }
}
