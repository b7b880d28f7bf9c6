using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using PeltaLin.Domain.Objects;
using PosUpdate;

namespace PosUpdateExample
{
    /// <summary>
    /// Does the installer's part of an upgrade: the new client has been unpacked into NewPath, the old one lies in
    /// BackupPath. Reads the account and domains, uploads the pending orders, upgrades, and reports the steps and
    /// the update log. Usage: PosUpdateExample.exe BackupPath NewPath
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: PosUpdateExample.exe BackupPath NewPath");
                return 2;
            }
            string backupPath = Path.GetFullPath(args[0]);
            string newPath = Path.GetFullPath(args[1]);

            // The installer runs in the new installation and logs to its Logs\PosUpdate.log.
            PosClientContext.ApplicationPath = newPath;
            var appender = new FileAppender
            {
                File = Path.Combine(newPath, "Logs", "PosUpdate.log"),
                LockingModel = new FileAppender.MinimalLock(),
                Layout = new PatternLayout("%date %-5level %message%newline"),
            };
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);

            var package = new InstallPackage();
            string toVersion = typeof(InstallPackage).Assembly.GetName().Version.ToString();
            string randomCode = Guid.NewGuid().ToString("N");
            string userId = "", account = "", fromVersion = "";

            package.GetCustomerInfo(backupPath, newPath, ref userId, ref account, ref fromVersion);
            string domain = package.GetDomain(backupPath);
            string upgradeDomain = package.GetNewUpgradeDomain(backupPath);
            Console.WriteLine("account {0} (user {1}) on {2}, upgrading to {3}", account, userId, fromVersion, toVersion);
            Console.WriteLine("store API {0}, upgrade API {1}", domain, upgradeDomain);

            package.UploadPendingData(backupPath, upgradeDomain, userId, fromVersion, toVersion);

            int start = Environment.TickCount;
            bool installed = package.Init(backupPath, newPath);
            int migrateCost = Environment.TickCount - start;
            Console.WriteLine("upgrade {0} in {1} ms", installed ? "succeeded" : "failed", migrateCost);

            package.UploadPosUpdateStepData(account, fromVersion, toVersion, installed ? 1 : 2, 0, migrateCost,
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), randomCode, " upgrade " + (installed ? "done" : "failed"), 2);
            package.UploadFile(backupPath, newPath, domain, toVersion, userId, account, fromVersion, randomCode);
            LogManager.Shutdown();
            return installed ? 0 : 1;
        }
    }
}
