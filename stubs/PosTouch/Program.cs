// Stand-in for the POS client (PosTouch.exe): the console that starts the host and takes typed commands.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.PluginManage;

namespace PosTouch
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var plugins = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");
            var paths = (Directory.Exists(plugins) ? Directory.GetFiles(plugins, "*.dll") : new string[0]).Concat(args);
            SecurityContext.Account = new Owner { UserId = ConfigurationManager.AppSettings["userId"], Account = ConfigurationManager.AppSettings["account"] };
            var host = new PosTouchHost();
            host.Load(paths);
            host.Start();
            foreach (var menu in MenuRegisterManager.Menus)
            {
                Console.WriteLine("menu {0}: {1}", (int)menu.MenuId, menu.Caption);
            }
            Console.WriteLine("commands: menu <caption> | notice <type> [content] | quit");
            UiThread ui = null;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(new[] { ' ' }, 3);
                switch (parts[0])
                {
                    case "menu" when parts.Length > 1:
                        // On the UI thread, as a click in the client would; the console stays free meanwhile.
                        var caption = string.Join(" ", parts.Skip(1));
                        try
                        {
                            ui = ui ?? new UiThread();
                            ui.Post(() => Console.WriteLine(host.RunMenu(caption) ? "menu done" : "no such menu"));
                        }
                        catch (InvalidOperationException)
                        {
                            // No display for windows: the menu runs on the console thread.
                            Console.WriteLine(host.RunMenu(caption) ? "menu done" : "no such menu");
                        }
                        break;
                    case "notice" when parts.Length > 1 && int.TryParse(parts[1], out var type):
                        Console.WriteLine("notice {0} taken by {1} subscriber(s)", type, host.DeliverNotice(type, parts.Length > 2 ? parts[2] : ""));
                        break;
                    case "quit":
                        return 0;
                    case "":
                        break;
                    default:
                        Console.WriteLine("unknown command");
                        break;
                }
            }
            return 0;
        }
    }
}
