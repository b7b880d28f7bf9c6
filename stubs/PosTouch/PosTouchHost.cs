// Stand-in for the POS client (PosTouch.exe): loads the plug-in and module assemblies by reflection, initialises
// them, raises the application states, runs menus, raises the modules' events and hands server notices to their
// subscribers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.PluginManage;
using PeltaLinNetwork.Entity;

namespace PosTouch
{
    public class PosTouchHost
    {
        public List<object> Loaded { get; } = new List<object>();

        private static bool subscribed;

        /// <summary>The first host subscribes the client's own screens to the requests they answer.</summary>
        public PosTouchHost()
        {
            lock (typeof(PosTouchHost))
            {
                if (subscribed)
                {
                    return;
                }
                subscribed = true;
            }
            CashierManager.Subscribe();
            GuiderPicker.Subscribe();
            ThirdPaymentRefund.Subscribe();
            RechargeScreen.Subscribe();
        }

        /// <summary>Creates every IPlugin and IModule of the assemblies and calls Init on each.</summary>
        public void Load(IEnumerable<string> assemblyPaths)
        {
            foreach (var path in assemblyPaths)
            {
                var assembly = Assembly.LoadFrom(Path.GetFullPath(path));
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types.Where(IsPluginOrModule))
                {
                    var instance = Activator.CreateInstance(type);
                    var ok = instance is IPlugin plugin ? plugin.Init() : ((IModule)instance).Init();
                    Console.WriteLine("loaded {0}: Init {1}", type.FullName, ok);
                    Loaded.Add(instance);
                }
            }
        }

        /// <summary>
        /// Whether the type is an IPlugin or IModule the host can create. Under Mono, which has no WPF, a type
        /// with WPF fields cannot be inspected; it is no plug-in and is passed over.
        /// </summary>
        private static bool IsPluginOrModule(Type t)
        {
            try
            {
                return t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                       && (typeof(IPlugin).IsAssignableFrom(t) || typeof(IModule).IsAssignableFrom(t));
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>Takes the edition from the signed-in owner (when the client's folder has one), then raises
        /// AppLoaded, StartupFinished and AppMain in turn.</summary>
        public void Start()
        {
            var owner = new OwnerRepository().Get();
            if (owner != null)
            {
                PosClientContext.IndustryVersion = owner.IndustryVersion;
            }
            foreach (var state in new[] { ApplicationState.AppLoaded, ApplicationState.StartupFinished, ApplicationState.AppMain })
            {
                new ApplicationEvent().RaiseEvent(new ApplicationEventArgs { ApplicationState = state });
            }
        }

        public bool RunMenu(string caption)
        {
            var menu = MenuRegisterManager.Menus.FirstOrDefault(m => m.Caption == caption);
            if (menu?.Command == null)
            {
                return false;
            }
            menu.Command.Execute(null);
            return true;
        }

        /// <summary>The modules' events the client's screens raise, by name, each with the member it takes (AddCustomer:
        /// a family relation of the member, or a new member without one). Each is a method of its own, so that under
        /// Mono an event whose arguments are WPF types fails alone.</summary>
        public static readonly Dictionary<string, Action<Customer>> ModuleEvents = new Dictionary<string, Action<Customer>>
        {
            ["PetFosterage"] = member => new PetFosterageModuleEvent().RaiseEvent(new PetFosterageModuleArgs { Action = PetFosterageModuleAction.Open }),
            ["AddCustomer"] = member => AddCustomerModuleEvent.Current.RaiseEvent(new AddCustomerModuleArgs { AddType = member == null ? 0 : 1, CurrentCustomer = member }),
            ["CustomerHistory"] = member => CustomerHistoryModuleEvent.Current.RaiseEvent(new CustomerHistoryModuleArgs { CurrentCustomer = member }),
            ["CustomerPrivilegeCard"] = member => CustomerPrivilegeCardModuleEvent.Current.RaiseEvent(new CustomerPrivilegeCardModuleArgs { CurrentCustomer = member })
        };

        /// <summary>Delivers a server notice to the subscribers of its type; returns how many took it.</summary>
        public int DeliverNotice(int type, string content)
        {
            return NotifyConfiguration.Dispatch(new NotifyMessage { MessageType = type, MessageContent = content });
        }
    }
}
