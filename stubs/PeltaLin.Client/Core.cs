// Stand-in for the POS client (PosTouch): its instance factory, logger and helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using PeltaLin.Core.Log;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;

namespace PeltaLin.Core
{
    /// <summary>The client's service locator: a factory delegate per type, created on first use.</summary>
    public class InstanceFactory
    {
        public static InstanceFactory Current { get; } = new InstanceFactory();

        private readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        private InstanceFactory()
        {
            MapDelegate<ILogger>(() => new FileLogger());
            MapDelegate<IAreaDomainServices>(() => new AreaDomainServices());
            MapDelegate<ICustomerServices>(() => new CustomerServices());
            MapDelegate<ICashierServices>(() => new CashierServices());
            MapDelegate<ILocalDeviceServices>(() => new LocalDeviceServices());
            MapDelegate<IUserConfigRepository>(() => new UserConfigRepository());
            MapDelegate<ISystemSettingRepository>(() => new SystemSettingRepository());
            InstanceFactoryDefaults.Map(this);
        }

        public void MapDelegate<T>(Func<T> factory, string name = null, bool isSingleton = true)
        {
            lock (factories)
            {
                factories[typeof(T)] = () => factory();
                instances.Remove(typeof(T));
            }
        }

        public void MapDelegateIfNotExit<T>(Func<T> factory, string name = null, bool isSingleton = true)
        {
            lock (factories)
            {
                if (factories.ContainsKey(typeof(T)))
                {
                    return;
                }
            }
            MapDelegate(factory, name, isSingleton);
        }

        /// <summary>The instance mapped for T, or null when nothing is mapped.</summary>
        public T GetInstance<T>(string name = null)
        {
            lock (factories)
            {
                if (instances.TryGetValue(typeof(T), out var instance))
                {
                    return (T)instance;
                }
                if (!factories.TryGetValue(typeof(T), out var factory))
                {
                    return default(T);
                }
                instance = factory();
                instances[typeof(T)] = instance;
                return (T)instance;
            }
        }
    }
}

namespace PeltaLin.Core.Log
{
    public interface ILogger
    {
        void ErrorAsync(string message, Exception exception = null);
        void DebugAsync(string message, Exception exception = null);
        void InfoAsync(string message, Exception exception = null);
    }

    /// <summary>Appends to Logs\yyyyMMdd.log under the client's folder; errors are shown on the console too.</summary>
    public class FileLogger : ILogger
    {
        private static readonly object fileLock = new object();

        public void ErrorAsync(string message, Exception exception = null) => Write("ERROR", message, exception);

        public void DebugAsync(string message, Exception exception = null) => Write("DEBUG", message, exception);

        public void InfoAsync(string message, Exception exception = null) => Write("INFO", message, exception);

        private static void Write(string level, string message, Exception exception)
        {
            var folder = Path.Combine(PosClientContext.ApplicationPath, "Logs");
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}{4}", DateTime.Now, level, message,
                                     exception == null ? "" : " ", exception);
            lock (fileLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
                if (level == "ERROR")
                {
                    Console.Error.WriteLine(line);
                }
            }
        }
    }
}

namespace PeltaLin.Infrastructure.Data.Log
{
    public static class LoggerFactory
    {
        public static ILogger GetLogger()
        {
            return PeltaLin.Core.InstanceFactory.Current.GetInstance<ILogger>();
        }
    }
}

namespace PeltaLin.Infrastructure.Helpers
{
    public static class ZipHelper
    {
        /// <summary>Zips the folder's files, sub-folders included, into zipFileName (replacing it).</summary>
        public static void CompressFolder(string folder, string zipFileName)
        {
            if (File.Exists(zipFileName))
            {
                File.Delete(zipFileName);
            }
            ZipFile.CreateFromDirectory(folder, zipFileName);
        }
    }
}

namespace PeltaLin.Core.Utils
{
    internal static class CoreUtilsNamespace
    {
    }
}

namespace PeltaLin.Infrastructure.Sync
{
    internal static class InfrastructureSyncNamespace
    {
    }
}
