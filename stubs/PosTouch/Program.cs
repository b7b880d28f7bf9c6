// Stand-in for the POS client (PosTouch.exe): the console that starts the host and takes typed commands.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;
using PeltaLin.Infrastructure;
using PeltaLin.PluginManage;
using PeltaLinApi;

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
            // The PeltaLin API stand-in serves this process's appointments on its configured address.
            new PeltaLinApiServer(new AreaDomainServices().DispatchAreaDomains("/peltalinapi/")[0], AppointmentServices.Appointments).Start();
            // The store's plain data the modules' screens read: a member and a privilege card on sale.
            var members = new CustomerServices();
            members.Customers.Add(new Customer { UId = 9001, Number = "9001", Name = "张三", Tel = "13900009001" });
            members.PrivilegeCardRules.Add(new PrivilegeCardRule { uid = 1, name = "月卡", sellPrice = 100m, avaliableDays = 30, enable = 1 });
            InstanceFactory.Current.MapDelegate<ICustomerServices>(() => members);
            var host = new PosTouchHost();
            host.Load(paths);
            host.Start();
            foreach (var menu in MenuRegisterManager.Menus)
            {
                Console.WriteLine("menu {0}: {1}", (int)menu.MenuId, menu.Caption);
            }
            Console.WriteLine("commands: menu <caption> | module <{0}> [member] | notice <type> [content] | quit", string.Join("|", PosTouchHost.ModuleEvents.Keys));
            UiThread ui = null;
            // On the UI thread, as a click in the client would; the console stays free meanwhile.
            void OnUi(Action action)
            {
                try
                {
                    ui = ui ?? new UiThread();
                    ui.Post(action);
                }
                catch (InvalidOperationException)
                {
                    // No display for windows: it runs on the console thread.
                    action();
                }
            }
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(new[] { ' ' }, 3);
                switch (parts[0])
                {
                    case "menu" when parts.Length > 1:
                        var caption = string.Join(" ", parts.Skip(1));
                        OnUi(() => Console.WriteLine(host.RunMenu(caption) ? "menu done" : "no such menu"));
                        break;
                    case "module" when parts.Length > 1:
                        // The member: one of the stand-in's customers, by card number or phone.
                        var member = parts.Length > 2 ? ObjectsContainer.GetObject<ICustomerServices>().SearchCustomers(parts[2], out _).FirstOrDefault() : null;
                        if (!PosTouchHost.ModuleEvents.TryGetValue(parts[1], out var raise) || (parts.Length > 2 && member == null))
                        {
                            Console.WriteLine("no such module or member");
                            break;
                        }
                        OnUi(() =>
                        {
                            try
                            {
                                raise(member);
                                Console.WriteLine("module done");
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("module failed: {0}: {1}", ex.GetType().FullName, ex.Message);
                            }
                        });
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
