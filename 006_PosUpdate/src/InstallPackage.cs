/*
 * Migrates a point-of-sale install from a backup folder into a newly installed folder during an
 * upgrade, and also sends upgrade data and logs to remote services. Init drives the main path. It
 * copies the listed components that the new install lacks, and it can fill a missing pos database
 * from the host backup. It then creates and upgrades the databases through the system services and
 * moves the old database files into a timestamped "_PreDB" folder next to the new install.
 * InitObjectMaps must run before systemServices and ownerRepository are resolved, because
 * UpdateDatabase and the upgrade helpers read both fields. The remaining public methods are used
 * on their own: they read the domain and owner from the backup database, upload pending-order
 * tables and the updater log, and post step logs.
 */
using log4net;
using Newtonsoft.Json;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;
using PeltaLin.Domain.Services.Implementations.PayPlugin;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Data.Sqlite;
using PeltaLin.Infrastructure.Extensions;
using PosUpdate.HttpModel;
using PosUpdate.HttpModel.RequestModel;
using PosUpdate.HttpModel.ResponseModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace PosUpdate
{
    /// <summary>
    /// Holds the two resolved services, the cached application version and two fixed name lists.
    /// The only fields assigned after construction are the two services, set by Init or
    /// TestUpgradeDb, and the cached version, set on first use.
    /// </summary>
    public class InstallPackage : IBaseServices
    {
        private ILog logger = LogManager.GetLogger(typeof(InstallPackage));

        /// <summary>
        /// Stays null until Init or TestUpgradeDb resolves it. If UpdateDatabase runs before that,
        /// the resulting exception is caught there and the method reports false.
        /// </summary>
        private ISystemServices systemServices;
        private IOwnerRepository ownerRepository;

        /// <summary>
        /// Each entry is a directory or file name relative to the backup root. CopyOldComponent
        /// copies it into the new install only where the new install has no file or directory of
        /// that name, so files shipped with the new install are kept. Entries missing from the
        /// backup are skipped.
        /// </summary>
        private string[] MigrateFiles = new string[] {
            "host",
            "CelForXp",
			"comboImage",
            "printerImage",
            "productImages",
			"Plugins",
			"Audios",
			"Mwic_32.dll",
			"mwrf32.dll",
			"BarcodeScaleDevice",
			"ElectronicScaleDevice",
            "DataReport",
            "AIPicture",
            "Logs",
            "TAIRecognizer",
            "OAIRecognizer",
            "UserInfo"
        };

        /// <summary>
        /// Native helper that moves the old database files into the timestamped backup folder. A
        /// false return is only logged, and the steps after it still run.
        /// </summary>
        [DllImport("SetupPackageTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool SetupRenameDirectory(string OldDirectory, string NewDirectory);

        /// <summary>
        /// Native helper used by CopyDatabase to copy a single database file. When it returns
        /// false, a managed overwrite copy is tried instead.
        /// </summary>
        [DllImport("SetupPackageTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool SetupCopyDirectory(string OldDirectory, string NewDirectory);

        /// <summary>
        /// Runs only the database step of Init: it does not copy components, does not copy the host
        /// database and does not move files into the backup folder. It resolves the services first
        /// because UpdateDatabase depends on them.
        /// </summary>
        public bool TestUpgradeDb(string OldDirectory,string NewPath, UpdateDbType type)
        {
            InitObjectMaps();
            systemServices = ObjectsContainer.GetObject<ISystemServices>(false);
            ownerRepository = ObjectsContainer.GetObject<IOwnerRepository>(false);
            return UpdateDatabase(OldDirectory,NewPath,type);
        }

        /// <summary>
        /// 初始化安装
        /// </summary>
        /// <returns></returns>
        public bool Init(string BackupPath, string NewPath)
        {
            // 初始化应用程序服务
            InitObjectMaps();

            // TickCount is in milliseconds; the log divides by 1000.0, so a difference of 2500 is
            // logged as 2.5 seconds.
            int startTick = System.Environment.TickCount;
            // 复制文件1,migateFiles
            if (!CopyOldComponent(BackupPath, NewPath, MigrateFiles))
            {
                // A component copy failure stops the install before any database is touched.
                logger.Warn($"复制旧组件:{BackupPath}到新目录:{NewPath}失败.");
                return false;
            }
            int costTick = System.Environment.TickCount - startTick;
            startTick = System.Environment.TickCount;
            logger.Info("复制组件完成, 耗时:" + costTick / 1000.0 + "秒");

            // The 16-digit stamp (two-digit year down to ten-thousandths of a second) names a
            // fresh folder for each run. The folder sits under a sibling of the new install: for
            // NewPath C:\App\New it is C:\App\New_PreDB\<stamp>.
            string currentTime = DateTime.Now.ToString("yyMMddHHmmssffff");
            string BackupFolderNewPath = Path.Combine(NewPath + "_PreDB", currentTime);

            string posDbDir = Path.Combine(BackupPath, "PosDB");//pos数据库的备份路径
            string posDbFilePath = Path.Combine(posDbDir, "posDB.db");

            string hostBackupPath = Path.Combine(BackupPath, "host");
            string hostBackupDBPath = Path.Combine(hostBackupPath, "PosDB");//host数据库的备份路径
            // Holds the result of CopyHostDbToPos, which is true only after a copy that finished;
            // DeleteDir acts on it after the upgrade.
            bool isNeedDeleteHostDbFolder = false;//是否需要删除host移动到pos下的db文件夹
            logger.Info($"posDbDir:{posDbDir}");
            logger.Info($"posDbFilePath:{posDbFilePath}");
            logger.Info($"hostBackupPath:{hostBackupPath}");
            logger.Info($"hostBackupDBPath:{hostBackupDBPath}");


            // Covers a backup where the pos database folder or file is missing but the host has a
            // PosDB folder. The host database files are copied into the backup's PosDB folder
            // before UpdateDatabase runs, so that the owner lookup in UpdateDatabase finds a
            // database.
            if (!Directory.Exists(posDbDir) || !File.Exists(posDbFilePath))//host架构，且pos数据库不存在的时候执行,API只拉上去host的数据库，现在要拿过来pos
            {
                //如果host的备份路径不需要，就不用复制，提起判断此处
                if (Directory.Exists(hostBackupPath) && Directory.Exists(hostBackupDBPath))
                {
                    logger.Info($"判断需要复制db到pos。");
                    // CopyHostDbToPos uses its fourth argument as the source folder, so the files
                    // come from host\PosDB and go into BackupPath\PosDB.
                    isNeedDeleteHostDbFolder = CopyHostDbToPos(posDbDir, posDbFilePath, hostBackupPath, hostBackupDBPath);//备份数据库
                }
            }

            // 初始化应用程序服务
            systemServices = ObjectsContainer.GetObject<ISystemServices>(false);
            ownerRepository = ObjectsContainer.GetObject<IOwnerRepository>(false);

            // A failed pos upgrade returns before the backup folder is created, so no old files
            // are moved away.
            if (!UpdateDatabase(BackupPath, NewPath, UpdateDbType.PosTouch))
            {
                logger.Warn($"升级旧数据库:{BackupPath}到新目录:{NewPath}失败");
                return false;
            }

            // Created only after the pos upgrade succeeds; the host branch below creates its own
            // subfolders inside it.
            Directory.CreateDirectory(BackupFolderNewPath);

            string preDbPath = "posDB.db";
            // Combining with "PosDB\\" gives BackupPath\PosDB\posDB.db, the same file that
            // posDbFilePath points to.
            string preDbfilefullpath = Path.Combine(BackupPath, "PosDB\\", preDbPath);//原文件路径
            string dbBackupPath = Path.Combine(BackupFolderNewPath, preDbPath);//备份文件路径
            if (!File.Exists(preDbfilefullpath))
            {
                logger.Warn($"文件不存在:{preDbfilefullpath}");

            }
            else
            {
                logger.Info($"备份文件夹PreDbPath：{preDbfilefullpath}");
                logger.Info($"备份文件夹DbBackupPath：{dbBackupPath}");

                // Moves the old pos database out of the backup folder into the stamped folder. A
                // failure is logged as a warning, and Init still returns true.
                if (SetupRenameDirectory(preDbfilefullpath, dbBackupPath))
                {
                    logger.Info($"备份旧数据库成功:{ dbBackupPath }");
                }
                else
                {
                    logger.Warn($"备份旧数据库失败.{preDbfilefullpath}, { dbBackupPath }，会在升级脚本中再次尝试备份.");
                }

            }

            logger.Info($"hostBackupPath:{hostBackupPath}");
            logger.Info($"hostBackupDBPath:{hostBackupDBPath}");
            // Runs only for a backup with a host folder that holds a PosDB folder. It upgrades the
            // host databases into NewPath\host first; after that succeeds, it moves poscomm.db and
            // the host posDB.db into host\Data and host\PosDB under the stamped folder.
            if (Directory.Exists(hostBackupPath) && Directory.Exists(hostBackupDBPath))//备份pptouch上host文件夹
            {
                logger.Info($"开始备份host文件夹数据库");
                //备份pptouch上host文件夹
                string hostNewPath = Path.Combine(NewPath, "host");
                logger.Info($"hostNewPath:{hostNewPath}");
                // Unlike the file moves below, a failed host upgrade makes Init return false,
                // after the pos database has already been upgraded and moved.
                if (!UpdateDatabase(hostBackupPath, hostNewPath, UpdateDbType.Host))
                {
                    logger.Info($"hostUpdateDatabase 失败");
                    logger.Warn($"升级旧数据库:{hostBackupPath}到新目录:{hostNewPath}失败");
                    return false;
                }
                logger.Info($"开始备份host文件夹成功");
                // Any exception while creating folders or moving the host files is logged here
                // only, so Init still ends with true.
                try
                {

                    // The layout under the stamped folder mirrors the backup layout: host\Data for
                    // poscomm.db and host\PosDB for posDB.db.
                    string hostDataBackupDir = Path.Combine(BackupFolderNewPath, "host\\Data");
                    Directory.CreateDirectory(hostDataBackupDir);

                    string hostPosCommDbPath = "poscomm.db";
                    string PreHostPoscommDbPath = Path.Combine(BackupPath, "host\\Data", hostPosCommDbPath);//原文件路径
                    string HostPoscommDbBackupPath = Path.Combine(hostDataBackupDir, hostPosCommDbPath);//备份文件路径

                    logger.Info($"hostPoscomm:{hostPosCommDbPath}");
                    logger.Info($"hostDataBackupDir:{hostDataBackupDir}");
                    logger.Info($"PreHostPoscommDbPath:{PreHostPoscommDbPath}");
                    if (!File.Exists(PreHostPoscommDbPath))
                    {
                        logger.Warn($"文件不存在:{PreHostPoscommDbPath}");

                    }
                    else
                    {

                        // A missing source file only logs a warning; the method is called only
                        // when the file exists.
                        if (SetupRenameDirectory(PreHostPoscommDbPath, HostPoscommDbBackupPath))
                        {
                            logger.Info($"备份旧数据库成功:{ HostPoscommDbBackupPath }");
                        }
                        else
                        {
                            logger.Warn($"备份旧poscomm数据库失败.{PreHostPoscommDbPath}, { HostPoscommDbBackupPath }，会在升级脚本中再次尝试备份.");
                        }
                    }

                    string hostPosDBDataBackupDir = Path.Combine(BackupFolderNewPath, "host\\PosDB");
                    Directory.CreateDirectory(hostPosDBDataBackupDir);

                    string hostPosDbPath = "posDB.db";
                    string PreHostDbDbPath = Path.Combine(BackupPath, "host\\PosDB", hostPosDbPath);//原文件路径
                    string HostPosDbBackupPath = Path.Combine(hostPosDBDataBackupDir, hostPosDbPath);//备份文件路径

                    logger.Info($"hostPosDb:{hostPosDbPath}");
                    logger.Info($"hostPosDBBackupDir:{hostPosDBDataBackupDir}");
                    logger.Info($"PreHostDbDbPath:{PreHostDbDbPath}");


                    if (!File.Exists(PreHostDbDbPath))
                    {
                        logger.Warn($"文件不存在:{PreHostDbDbPath}");

                    }
                    else
                    {

                        if (SetupRenameDirectory(PreHostDbDbPath, HostPosDbBackupPath))
                        {
                            logger.Info($"备份旧数据库成功:{ HostPosDbBackupPath }");
                        }
                        else
                        {
                            logger.Warn($"备份旧posDb数据库失败.{PreHostDbDbPath}, { HostPosDbBackupPath }，会在升级脚本中再次尝试备份.");
                        }

                    }


                }
                catch (Exception ex)
                {
                    logger.Error($"备份数据库时出错:{ex.Message}");
                }
            }


            // Measured from the end of the component copy, so this figure covers all database
            // steps and file moves together.
            costTick = System.Environment.TickCount - startTick;
            startTick = System.Environment.TickCount;

            // Runs after every database step, so the folder it may delete is no longer needed by
            // UpdateDatabase.
            DeleteDir(isNeedDeleteHostDbFolder, NewPath);

            logger.Info("升级数据库完成, 耗时:" + costTick / 1000.0 + "秒");

            // True means the component copy and both database upgrades succeeded. Failures in the
            // backup moves do not change it.
            return true;
        }


        /// <summary>
        /// 在CopyHostDbToPos中把host下的文件夹复制到pos后，就把host下Db文件夹删除
        /// </summary>
        /// <param name="isNeedDelete"></param>
        /// <param name="NewPath"></param>
        public void DeleteDir(bool isNeedDelete, string NewPath)
        {
            // Does nothing unless CopyHostDbToPos reported a full copy. When it did, it deletes
            // NewPath\PosDB together with all its contents, if that folder exists.
            if (isNeedDelete)
            {
                string PosDBPath = Path.Combine(NewPath, "PosDB");


                if (Directory.Exists(PosDBPath))//host下的db文件夹是否存在，存在就删除
                {
                    Directory.Delete(PosDBPath, true);
                }
            }
        }

        /// <summary>
        /// Copies only the top-level files of hostDbFilePath into posDbDir, overwriting files of
        /// the same name; subfolders are not copied. It returns false on the first exception, and
        /// files copied before that point stay in place.
        /// </summary>
        public bool CopyHostDbToPos(string posDbDir, string posDbFilePath, string hostDbDir, string hostDbFilePath)
        {
            try

            {
                // 如果目标目录不存在，则创建它
                if (!Directory.Exists(posDbDir))
                {
                    Directory.CreateDirectory(posDbDir);
                }

                // 获取原文件夹中的所有文件
                string[] files = Directory.GetFiles(hostDbFilePath);

                // 遍历每个文件，将其复制到目标文件夹
                foreach (string file in files)
                {
                    // 获取文件名
                    string fileName = Path.GetFileName(file);
                    // 构建目标文件的完整路径
                    string destFile = Path.Combine(posDbDir, fileName);
                    // 复制文件到目标文件夹
                    File.Copy(file, destFile, true);
                    logger.Info($"正在复制文件：{fileName}到{destFile}");
                }
            }
            catch (Exception ex) { logger.Error($"复制db到pos文件夹失败，原因：{ex.ToString()}"); return false; }

            return true;
        }

        /// <summary>
        /// Returns the domain of the first areaDomainConfig row for context path '/pos/' on port
        /// 8443 in the backup database. It falls back to a fixed default when the file is missing,
        /// the value is empty, or reading fails. UploadFile sends to this domain on port 8443.
        /// </summary>
        public string GetDomain(string bakPath)
        {
            // Path.Combine with a single element returns it unchanged, so this is plain
            // concatenation. Windows file names ignore case, so PosDB.db is the same file as
            // posDB.db.
            string dbPath = Path.Combine(new string[] { bakPath + @"\PosDB\PosDB.db" });
            if (!File.Exists(dbPath))
            {

                logger.Info("userInfo: no db to get userInfo");
                return "storeapi-area2.example";//旧版本没有areaDomain,默认storeapi-area2
            }
            try
            {
                logger.Info($"dbPath:{dbPath}");
                DataTable dt;
                using (SQLiteConnection dbConn = SqliteConnectionFactory.Create(dbPath, "<pos-db-password>", true, true))
                {
                    string sql = "select domain from areaDomainConfig where contextPath = '/pos/' and port = 8443 limit 1";
                    dt = dbConn.GetDataTable(sql);
                }

                // An empty result table makes Rows[0] throw; the catch below logs it, and the
                // default domain is returned.
                if (dt != null && !string.IsNullOrEmpty(dt.Rows[0]["domain"].ToString()))
                {
                    logger.Info($"domain:{dt.Rows[0]["domain"].ToString()}");
                    return dt.Rows[0]["domain"].ToString();
                }
            }
            catch (Exception ex)
            {
                logger.Info("\r\n areaDomain: get domain fail" + ex.ToString());
            }
            return "storeapi-area2.example";
        }

        /// <summary>
        /// Same lookup as GetDomain, but for the '/newupgrade' context path on port 443, with its
        /// own default domain.
        /// </summary>
        public string GetNewUpgradeDomain(string bakPath)
        {
            string dbPath = Path.Combine(new string[] { bakPath + @"\PosDB\PosDB.db" });
            if (!File.Exists(dbPath))
            {

                logger.Info("userInfo: no db to get userInfo");
                return "newupgrade2.example";//旧版本没有areaDomain,默认newupgrade2
            }
            try
            {
                logger.Info($"dbPath:{dbPath}");
                DataTable dt;
                using (SQLiteConnection dbConn = SqliteConnectionFactory.Create(dbPath, "<pos-db-password>", true, true))
                {
                    string sql = "select domain from areaDomainConfig where contextPath = '/newupgrade' and port = 443 limit 1";
                    dt = dbConn.GetDataTable(sql);
                }

                // An empty string or a missing row ends up at the default domain, in the same way
                // as in GetDomain.
                if (dt != null && !string.IsNullOrEmpty(dt.Rows[0]["domain"].ToString()))
                {
                    logger.Info($"domain:{dt.Rows[0]["domain"].ToString()}");
                    return dt.Rows[0]["domain"].ToString();
                }
            }
            catch (Exception ex)
            {
                logger.Info("\r\n areaDomain: get domain fail" + ex.ToString());
            }
            return "newupgrade2.example";
        }

        /// <summary>
        /// Fills the three ref values from the first owner row of the backup pos database. They
        /// keep the caller's values when the file is missing, the query fails or there is no row.
        /// NewPath is only logged. Every exception is caught and logged, so callers never see one.
        /// </summary>
        public void GetCustomerInfo(string backupPath, string NewPath, ref string userId, ref string account, ref string fromVersion)
        {
            try
            {
                logger.Info($"BackupPath 位置:{backupPath}");
                logger.Info($"NewPath 位置:{NewPath}");
                string dbPath = Path.Combine(new string[] { backupPath + @"\PosDB\PosDB.db" });
                if (!File.Exists(dbPath))
                {

                    logger.Info("userInfo: no db to get userInfo");
                    return;
                }

                DataTable dt;

                Owner owner = null;
                try
                {
                    using (SQLiteConnection dbConn = SqliteConnectionFactory.Create(dbPath, "<pos-db-password>", true, true))
                    {
                        string sql = "SELECT * FROM owner limit 1";
                        dt = dbConn.GetDataTable(sql);
                    }
                }
                catch (Exception ex)
                {
                    logger.Info("\r\n userInfo: get userInfo fail" + ex.ToString());
                    return;
                }
                // Maps the first row into an Owner, reading each column by name; flags without a
                // value default to false.
                owner = dt.FirstOrDefault(row => new Owner()
                {
                    Version = row.GetValue<string>("version"),
                    Account = row.GetValue<string>("account")?.Trim(),
                    IsMaster = row.GetValue<bool>("isMaster", false),
                    Password = row.GetValue<string>("password"),
                    UseFreeTrialMode = row.GetValue<bool>("UseFreeTrialMode", false),
                    UserId = row.GetValue<string>("UserId"),
                    IndustryVersion = row.GetValue<IndustryVersion>("type"),
                    Address = row.GetValue<string>("address"),
                    Enable = row.GetValue<int>("enable"),
                    Ip = row.GetValue<string>("ip"),
                    Company = row.GetValue<string>("company"),
                    CreatedDatetime = row.GetValue<DateTime>("createdDatetime"),
                    Email = row.GetValue<string>("email"),
                    IsChainStore = row.GetValue<bool>("IsChainStore"),
                    IsUserGroupParent = row.GetValue<int>("IsUserGroupParent"),
                    ManageSiteIndustry = row.GetValue<string>("industry"),
                    ParentUserId = row.GetValue<string>("ParentUserId"),
                    Tel = row.GetValue<string>("tel"),
                    Vip = row.GetValue<int>("vip"),
                    Number = row.GetValue<string>("number"),
                    SecondIndustry = row.GetValue<string>("secondIndustry"),
                }, true);

                if (owner == null)
                {
                    return;
                }

                // Copied straight from the row, so a null column gives a null value to the caller.
                userId = owner.UserId;
                account = owner.Account;
                fromVersion = owner.Version;

                if (!string.IsNullOrEmpty(owner.Account) || owner.Account != "")
                {

                    logger.Info($"userAccount: \r\n{owner.Account}");
                }
                logger.Info($"\r\n userInfomations:{owner.Account}(*){owner.Version}(*){owner.IsMaster.ToString()}(*){owner.UseFreeTrialMode.ToString()}(*){owner.UserId}(*){owner.IndustryVersion}(*){owner.Address}(*){owner.Enable}(*){owner.Ip}(*){owner.Company}(*){owner.CreatedDatetime}(*){owner.Email},{owner.IsChainStore.ToString()}(*){owner.IsUserGroupParent}(*){owner.ManageSiteIndustry}(*){owner.ParentUserId}(*){owner.Tel}(*){owner.Vip}(*){owner.Number}(*){owner.SecondIndustry}");
            }
            catch (Exception ex)
            {
                logger.Error("写入安装用户失败，失败原因：" + ex.ToString());
            }
        }

        //API参数:
        // account：账户名; fromVersion：升级前版本; toVersion：升级后版本; installSuccess：安装是否完成(1、成功; 2、失败); upgradeCost：下载耗时(ms);migrateCost：迁移数据库耗时(ms);
        //     upgradeTime：日志时间;
        //     randomCode：随机数;
        //     remark：备注，另追加： upgradeLogType upgradeLogContent （uploadFileStartTime、uploadFileStatus、uploadFileTime、upgradeFileTime）;
        // logType：日志类型，1、posUpdate.ErrorLog 2、第三步安装数据上传; 3、API错误信息


        /// <summary>
        /// 上传PosUpdate分步日志
        /// </summary>
        public void UploadPosUpdateStepData(string account, string fromVersion, string toVersion, int installSuccess, int upgradeCost, int migrateCost, string upgradeTime, string randomCode, string remark, int logType)
        {
            // Every step log is tagged with this prefix before it is sent; sending is left to
            // RequestUploadStep.
            remark = "PosUpdate分步日志：" + remark;
            RequestUploadStep(account, fromVersion, toVersion, installSuccess, upgradeCost, migrateCost, upgradeTime, randomCode, remark, logType);
        }


        /// <summary>
        /// 上传pos数据库中的挂单数据
        /// </summary>
        /// <param name="backupPath"></param>
        /// <param name="domain"></param>
        /// <param name="userId"></param>
        /// <param name="fromVersion"></param>
        /// <param name="toVersion"></param>
        public void UploadPendingData(string backupPath, string domain, string userId, string fromVersion, string toVersion)
        {
            // Passes isHost false, so only the backup's PosDB\posDB.db is read, with the pos key.
            UploadDataProcess(backupPath, domain, false, userId, fromVersion, toVersion);
        }

        /// <summary>
        /// Each name is checked against sqlite_master before reading, so tables missing from an
        /// older database are skipped without an error. Each table that is present and has rows is
        /// sent in one request.
        /// </summary>
        private string[] UploadTables = new string[]
         {
            "hangOrder",
            "hangOrderItem",
            "pendingorder",
            "pendingorderitem",
            "pendingorderpayment",
            "pendingorderrefunditem",
            "pendingordertemporary"
         };

        /// <summary>
        /// Chooses host\Data\poscomm.db or PosDB\posDB.db under the backup. If that file is
        /// missing, the method returns without sending anything. Otherwise it calls UploadTableData
        /// for every table name in order, and each call catches its own errors.
        /// </summary>
        private void UploadDataProcess(string backupPath, string domain, bool isHost, string userId, string fromVersion, string toVersion)
        {

            if (isHost)
            {

                string hostDbPath = Path.Combine(Path.Combine(backupPath, "host"), "Data") + @"\poscomm.db";


                if (!File.Exists(hostDbPath))
                {

                    logger.Info("upload data: no hostDb to upload");
                    return;
                }

                foreach (var table in UploadTables)
                {
                    UploadTableData(hostDbPath, domain, isHost, table, userId, fromVersion, toVersion);
                }
            }
            else
            {

                string posDbPath = Path.Combine(backupPath, "PosDB") + @"\posDB.db";
                if (!File.Exists(posDbPath))
                {

                    logger.Info("upload data: no posDb to upload");
                    return;
                }

                foreach (var table in UploadTables)
                {
                    UploadTableData(posDbPath, domain, isHost, table, userId, fromVersion, toVersion);
                }
            }

        }

        private void UploadTableData(string dbPath, string domain, bool isHost, string tableName, string userId, string fromVersion, string toVersion)
        {
            // The key follows the kind of database: the host key for poscomm.db, the pos key for
            // posDB.db.
            string dbEncryptKey = isHost ? "<host-db-password>" : "<pos-db-password>";
            try
            {
                using (SQLiteConnection db = SqliteConnectionFactory.Create(dbPath, dbEncryptKey, true, true))
                {
                    // With no wildcard characters, LIKE matches the exact name, ignoring ASCII
                    // case, so "hangorder" would also match "hangOrder".
                    string checksql = "SELECT count(*) as count FROM sqlite_master WHERE type='table' AND name like @tableName";
                    var checkdt = db.GetDataTable(checksql, new SQLiteParameter("@tableName", tableName));
                    // A count below 1 means the table does not exist, and the method returns
                    // quietly.
                    if (checkdt == null || Convert.ToInt32(checkdt.Rows[0]["count"]) < 1)
                    {
                        return;
                    }
                    // The name is wrapped in double quotes, and any embedded quote is doubled so
                    // that it stays one identifier.
                    string sql = "SELECT * FROM \"" + tableName.Replace("\"", "\"\"") + "\"";
                    var dt = db.GetDataTable(sql);

                    if (dt != null)
                    {
                        // Each row becomes one line of single-quoted cell texts: a row (1, "a")
                        // gives {'1','a'} followed by CRLF. A NULL cell gives ''. Cell text is not
                        // escaped.
                        string strJson = "";
                        int currentCount = 0;
                        foreach (DataRow dr in dt.Rows)
                        {
                            currentCount++;
                            strJson += "{";
                            // 构建行列表
                            foreach (DataColumn dc in dt.Columns)
                            {
                                string cell = dr[dc].ToString();
                                // 拼接列
                                strJson += "'" + cell + "'";
                                // Compares the column object with the last column so that no comma
                                // follows the final cell.
                                if (dc != dt.Columns[dt.Columns.Count - 1])
                                {
                                    strJson += ",";
                                }
                            }
                            // 拼接每行
                            strJson += "}";
                            strJson += "\r\n";
                        }
                        // Empty tables send no request. The whole table goes in one request, so
                        // the current and total counts are both the row count.
                        if (dt.Rows.Count > 0)
                        {
                            RequestUploadApi(domain, "/clientUpgrade/uploadTableData", userId, fromVersion, toVersion, isHost, tableName, strJson, dt.Rows.Count, dt.Rows.Count);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error is only logged, so the remaining tables in UploadDataProcess are still
                // sent.
                logger.Error($"上传" + dbPath + "日志的：" + tableName + "时出错，错误原因：" + e.ToString());
            }
        }

        /// <summary>
        /// 上传分部骤数据
        /// </summary>
        /// <param name="account"></param>
        /// <param name="fromVersion"></param>
        /// <param name="toVersion"></param>
        /// <param name="installSuccess"></param>
        /// <param name="upgradeCost"></param>
        /// <param name="migrateCost"></param>
        /// <param name="upgradeTime"></param>
        /// <param name="randomCode"></param>
        /// <param name="remark"></param>
        /// <param name="logType"></param>
        private void RequestUploadStep(string account, string fromVersion, string toVersion, int installSuccess, int upgradeCost, int migrateCost, string upgradeTime, string randomCode, string remark, int logType)
        {
            // The step log always goes to a fixed host (setting upgradeLogAddress, by default the
            // upgrade API) with a 3000 ms request timeout, whatever domain was read from the database.
            PosUpdateLogStepRequestModel model = new PosUpdateLogStepRequestModel(account, fromVersion, toVersion, installSuccess, upgradeCost, migrateCost, upgradeTime, randomCode, remark, logType);
            string requestUrl = (System.Configuration.ConfigurationManager.AppSettings["upgradeLogAddress"] ?? "https://newupgrade78.example:443") + "/clientUpgrade/uploadUpgradeLog";
            try
            {
                if (string.IsNullOrEmpty(requestUrl))
                {
                    logger.Error($"上传分步数据：上传分步的请求地址为空");
                    return;
                }

                string data = JsonConvert.SerializeObject(model);
                if (string.IsNullOrEmpty(data))
                {
                    logger.Error($"上传分步数据：上传分步数据的上传内容为空，将不会上传" + remark + "的数据。");
                    return;
                }
                HttpWebResponse response = HttpUtils.HttpRequest(requestUrl, data, "Post", 3000);
                if (response != null)
                {
                    // A response is treated as a success only if its JSON status is "success"; any
                    // other status logs the server's messages joined with commas.
                    string content = HttpUtils.GetResponseContent(response, true);
                    if (!string.IsNullOrEmpty(content))
                    {
                        var resp = JsonConvert.DeserializeObject<UploadTableDataResponseModel>(content);
                        if ("success".Equals(resp.status))
                        {
                            this.logger.Info($"上传分步数据：上传 " + remark + " 的日志api成功");
                        }
                        else
                        {
                            this.logger.Error($"上传分步数据：上传" + remark + "日志时api时出错，服务器返回错误，错误原因：" + string.Join(",", resp.messages));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error($"上传分步数据异常：内容" + remark + " 出错，错误原因：" + e.ToString());
            }


        }

        public void RequestUploadApi(string domain, string api, string userId, string fromVersion, string toVersion, bool isHost, string tableName, string value, int currentCount, int totalCount)
        {
            // Only a label for the log lines, chosen by the database kind.
            string type = isHost ? "主机" : "分机";
            try
            {
                UploadTableDataModel model = new UploadTableDataModel(userId, isHost, fromVersion, toVersion, tableName, value, currentCount, totalCount);

                string requestUrl = "https://" + domain + api;
                if (string.IsNullOrEmpty(requestUrl))
                {
                    logger.Error($"上传数据的请求地址为空，将不会上传表" + tableName + "的数据。");
                    return;
                }

                string data = JsonConvert.SerializeObject(model);
                if (string.IsNullOrEmpty(data))
                {
                    logger.Error($"上传数据的上传内容为空，将不会上传表" + tableName + "的数据。");
                    return;
                }
                // Uses the same 3000 ms timeout as the step log. A null response or empty content
                // is neither logged nor raised.
                HttpWebResponse response = HttpUtils.HttpRequest(requestUrl, data, "Post", 3000);
                if (response != null)
                {
                    string content = HttpUtils.GetResponseContent(response, true);
                    if (!string.IsNullOrEmpty(content))
                    {
                        var resp = JsonConvert.DeserializeObject<UploadTableDataResponseModel>(content);
                        if ("success".Equals(resp.status))
                        {
                            this.logger.Info($"请求" + type + "日志的：" + tableName + "的api成功");
                        }
                        else
                        {
                            this.logger.Error($"请求" + type + "日志的：" + tableName + "的api时出错，服务器返回错误，错误原因：" + string.Join(",", resp.messages));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error($"请求" + type + "日志的：" + tableName + "的api时出错，错误原因：" + e.ToString());
            }
        }



        /// <summary>
        /// Recursive copy that never overwrites. A directory entry creates the target folder, then
        /// recurses over its subfolders and then its files. A file entry is copied only when the
        /// target has no file or folder of that name. The method returns false if any IOException
        /// occurred, but it keeps copying the other entries. Exceptions of other types are not
        /// caught here.
        /// </summary>
        private bool CopyOldComponent(string OldDirectory, string NewPath, string[] FileNames)
        {
            bool ok = true;
            for (int index = 0; index < FileNames.Count(); index++)
            {
                // 如果使用的是绝对路径, 转换为相对路径
                if (Path.IsPathRooted(FileNames[index]))
                {
                    // The recursive calls pass absolute paths from GetDirectories and GetFiles;
                    // reducing them to the last name lets Path.Combine rebuild them under both
                    // roots. The caller's array is changed in place.
                    FileNames[index] = Path.GetFileName(FileNames[index]);
                }
                string path = Path.Combine(OldDirectory, FileNames[index]);
                string destPath = Path.Combine(NewPath, FileNames[index]);
                if (Directory.Exists(path))
                {
                    if (!Directory.Exists(destPath))
                    {
                        Directory.CreateDirectory(destPath);
                    }
                    string[] dirs = Directory.GetDirectories(path);
                    if (!CopyOldComponent(path, destPath, dirs))
                    {
                        ok = false;
                    }

                    string[] fileNames = Directory.GetFiles(path);
                    if (!CopyOldComponent(path, destPath, fileNames))
                    {
                        ok = false;
                    }
                }
                else if (File.Exists(path))
                {
                    if (!File.Exists(destPath) && !Directory.Exists(destPath))
                    {
                        try
                        {
                            File.Copy(path, destPath, false);
                        }
                        catch (IOException ex)
                        {
                            ok = false;
                            logger.Warn($"复制文件{path}到{destPath}失败.", ex);
                        }
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Creates the empty databases for the install kind, then reads the owner from the old
        /// directory's owner database. No owner counts as success. An equal version string, or an
        /// old revision that is not lower than the new one, replaces the new PosDB folder with a
        /// copy of the old files. A lower revision runs the full upgrade. Any exception returns
        /// false.
        /// </summary>
        private bool UpdateDatabase(string OldDirectory, string NewPath, UpdateDbType type)
        {
            bool ok = false;
            try
            {
                if (type == UpdateDbType.PosTouch)
                {
                    systemServices.IfNotExitCreateDB(Databases.Pos);
                    systemServices.IfNotExitCreateDB(Databases.Host);
                    systemServices.IfNotExitCreateDB(Databases.Sync);
                }
                else if (type == UpdateDbType.Host)
                {

                    // The Host branch first empties NewPath\PosDb so that the host databases are
                    // created fresh. Only the files are removed, not subfolders.
                    string dbpath = Path.Combine(NewPath, "PosDb");
                    if (Directory.Exists(dbpath))
                    {
                        string[] files = Directory.GetFiles(dbpath);
                        foreach (string file in files)
                        {
                            File.Delete(file);
                            logger.Info($"删除文件:{file}");

                        }
                    }
                    logger.Info($"Host空数据库创建:{Databases.HostCorePosDb.ToString()}");
                    systemServices.IfNotExitCreateDB(Databases.HostCorePosDb);
                    logger.Info($"Host空数据库创建:{Databases.HostConfiguration.ToString()}");
                    systemServices.IfNotExitCreateDB(Databases.HostConfiguration);
                    logger.Info($"Host空数据库创建:{Databases.HostCorePosTouchSyncDb.ToString()}");
                    systemServices.IfNotExitCreateDB(Databases.HostCorePosTouchSyncDb);
                }

                // The owner comes from the old install, so the version compared below is the
                // version that produced the old data.
                string ConnectionString = DBConnectionFactory.CreateConnectionStringByDir(Databases.Owner, OldDirectory);
                Owner owner = ownerRepository.Get(true, ConnectionString);
                if (owner == null)
                {
                    // 数据库里没有账号, 返回空账号表示未登录
                    return true;
                }

                string OldDBPath = Path.Combine(OldDirectory, @"PosDB\");
                string NewDBPath = Path.Combine(NewPath, @"PosDB\");

                // Combining with "PosDB\" leaves a trailing separator; trimming it gives plain
                // folder paths for Delete and CopyDatabase.
                OldDBPath = OldDBPath.TrimEnd('\\');
                NewDBPath = NewDBPath.TrimEnd('\\');

                // Comparing the full version strings catches a same-version reinstall. In that
                // case the old files are reused without running any migration.
                if (!string.IsNullOrEmpty(owner.Version) && GetApplicationVersion().Equals(owner.Version))
                {
                    // 尝试使用旧文件
                    if (Directory.Exists(OldDBPath))
                    {
                        logger.Info($"数据库版本({owner.Version})一致，使用旧文件.");
                        // Requires NewPath\PosDB to exist; if it does not, Delete throws, and the
                        // catch makes the method return false.
                        Directory.Delete(NewDBPath, true);
                        Directory.CreateDirectory(NewDBPath);
                        return CopyDatabase(OldDBPath, NewDBPath);
                    }
                    else
                    {
                        logger.Info("同版本程序覆盖安装，且旧程序无登录数据.");
                        return true;
                    }
                }

                ulong oldVer = 0;
                ulong newVer = 0;

                // A version without exactly four dot-separated parts counts as 0, so it always
                // takes the upgrade path, provided the application's revision is above 0.
                if (!string.IsNullOrEmpty(owner.Version))
                {
                    bool versionString = CheckVersionString(owner.Version);
                    if (!versionString)
                    {
                        oldVer = 0;
                    }
                    else
                    {
                        oldVer = GetRevision(owner.Version);
                    }
                }
                newVer = GetRevision(GetApplicationVersion());

                if (oldVer < newVer)
                {
                    logger.Info($"准备升级数据库 从 {owner.Version} 到 {GetApplicationVersion()}");
                    logger.Info($"OldDirectory:" + OldDirectory);
                    logger.Info($"NewPath:" + NewPath);
                    logger.Info($"owner:" + owner.Account.ToString());
                    if (type == UpdateDbType.PosTouch)
                    {
                        logger.Info($"开始升级:" + UpdateDbType.PosTouch.ToString() + ",OldDirectory: " + OldDirectory);
                        // ok is set only in these two branches; every other path returns directly
                        // or reaches the catch.
                        ok = UpgradePosTouchDatabase(OldDirectory, NewPath, owner);
                    }
                    else if (type == UpdateDbType.Host)
                    {
                        logger.Info($"开始升级:" + UpdateDbType.Host.ToString() + ",OldDirectory: " + OldDirectory);
                        ok = UpgradeHostDatabase(OldDirectory, NewPath, owner);
                    }
                }
                else
                {
                    // 尝试使用旧文件
                    logger.Info($"准备降级数据库 从 {owner.Version} 到 {GetApplicationVersion()}");
                    if (Directory.Exists(OldDBPath))
                    {
                        Directory.Delete(NewDBPath, true);
                        Directory.CreateDirectory(NewDBPath);
                        return CopyDatabase(OldDBPath, NewDBPath);
                    }
                    else
                    {
                        logger.Info("降级数据库, 旧程序无登录数据.");
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a malformed fourth version part parsed in GetRevision,
                // ends here, and the method returns false.
                logger.Error("升级数据库发生异常.", ex);
            }
            return ok;
        }

        /// <summary>
        /// Progress callback passed to the sync services; it logs each step as "value / maximum,
        /// message -&gt; source".
        /// </summary>
        private void SyncUpdateSetup(ProgressStep step)
        {
            logger.Info(string.Format("{0} / {1}, {2} -> {3}", step.Value, step.Maximum, step.Message, step.MessageSource));
        }

        /// <summary>
        /// Copies PosDB.db and then Sync.db from the old folder into the new one, trying the native
        /// copy first and an overwrite copy second. A missing source file, or a failed second copy,
        /// returns false at once, and any file already copied stays in place.
        /// </summary>
        private bool CopyDatabase(string OldDBPath, string NewDBPath)
        {
            string posDb = "posDB.db";

            // Upper-cases only the first character: "posDB.db" becomes "PosDB.db".
            posDb = posDb.ToUpper().Substring(0, 1) + posDb.Substring(1);

            string[] filesConvert1 = new string[] {
                posDb,
                "Sync.db",
            };

            try
            {
                // A failure to create the folder is only logged; the copies below would then fail
                // and return false.
                if (Directory.Exists(NewDBPath) == false)
                {
                    Directory.CreateDirectory(NewDBPath);
                }
            }
            catch (Exception e)
            {
                logger.Error($"创建文件夹失败：" + e.Message);
            }
            //把OldDBPath路径下的每个数据库文件复制到NewDBPath路径下
            for (int index = 0; index < filesConvert1.Count(); index++)
            {
                string path = Path.Combine(OldDBPath, filesConvert1[index]);
                string destPath = Path.Combine(NewDBPath, filesConvert1[index]);
                logger.Info($"数据文件{filesConvert1[index]} ,oldPath: {path} ,newPath: {destPath}");
                if (File.Exists(path) == false)
                {
                    logger.Error($"数据文件:{path}不存在,迁移终止");
                    return false;
                }

                if (!SetupCopyDirectory(path, destPath))
                {
                    try
                    {
                        File.Copy(path, destPath, true);
                        logger.Info($"二次拷贝数据文件From {path} To {destPath}成功");
                    }
                    catch (Exception ec)
                    {
                        logger.Error($"拷贝数据文件From {path} To {destPath}出错,原因:" + ec.Message);
                        return false;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Runs the pos upgrade in a fixed order: Pos database, Sync database, owner version write,
        /// sync data pull. The system service fills failedTables with table names and their error
        /// text. Those tables are pulled again from the server, and each failure is reported. If
        /// the pull fails, the upgrade stops. A later failure of the sync data pull is only logged.
        /// </summary>
        private bool UpgradePosTouchDatabase(string OldAppPath, string NewAppPath, Owner owner)
        {
            int startTick = System.Environment.TickCount;
            // The key comparer ignores case, so the service cannot record the same table twice
            // under different case.
            var failedTables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!systemServices.UpdateDB(OldAppPath, NewAppPath, Databases.Pos, failedTables))
            {
                this.logger.Error("升级Pos库失败:" + OldAppPath + ", " + NewAppPath);
                return false;
            }
            if (failedTables.Count > 0)
            {
                var localTableNames = new List<string>();
                // Copies the failed table names into a list for the re-pull call and for the
                // joined log text.
                using (var enumerator = failedTables.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var entry = enumerator.Current;
                        localTableNames.Add(entry.Key);
                    }
                }

                string tableNames = localTableNames.JoinToString(",");
                string resaon = null;
                this.logger.Error(string.Format("升级Pos库时，表“{0}”迁移失败，即将重新从服务器拉取", (object) tableNames));
                var pullStartTick = Environment.TickCount;

                // On failure the service writes the reason into resaon, which the log line below
                // uses.
                bool pullSuccess = systemServices.UpgradeSyncDataWithTables(owner, localTableNames, SyncUpdateSetup, ref resaon);

                if (pullSuccess)
                    this.logger.Error(string.Format("对表“{0}”重新拉取成功（耗时：{1}ms）。", (object) tableNames, (object) (Environment.TickCount - pullStartTick)));
                else
                    this.logger.Error(string.Format("对表“{0}”的重新拉取失败（耗时：{1}ms），失败原因：{2}", (object) tableNames, (object) (Environment.TickCount - pullStartTick), (object) resaon));

                // Each failed table is reported with its error text, even when the re-pull
                // succeeded.
                foreach (var pair in failedTables)
                {
                    var counter = new DataReportValueCounter(DataReportKey.PosUpdateMigrateTableFailReason);
                    counter.SetValue(string.Format("表“{0}”迁移失败，错误信息：{1}", pair.Key, pair.Value));
                    counter.Upload();
                }
                if (!pullSuccess) {
                    this.logger.Error("升级Pos库时，部分表迁移失败，且重新拉取数据失败，升级终止。");
                    return false;
                }
            }

            int costTickPos = Environment.TickCount - startTick;
            startTick = Environment.TickCount;
            this.logger.Info("升级Pos库完成, 耗时:" + costTickPos / 1000.0 + "秒");

            // The Sync database passes null instead of a dictionary, so any table failures inside
            // it are not collected here.
            if (!this.systemServices.UpdateDB(OldAppPath, NewAppPath, Databases.Sync, null))
            {
                this.logger.Error("升级Sync库失败:" + OldAppPath + ", " + NewAppPath);
                return false;
            }
            int costTickSync = Environment.TickCount - startTick;
            startTick = Environment.TickCount;
            this.logger.Info("升级Sync库完成, 耗时:" + costTickSync / 1000.0 + "秒");

            this.logger.Info($"owner.Account:" + owner.Account + ",ApplicationVersion:" + GetApplicationVersion());

            // Writing the application version into the owner record marks the data as upgraded.
            // The sync data pull runs only after that write succeeds.
            if (!this.ownerRepository.ModifyApplicationVersion(owner.Account, GetApplicationVersion()))
            {
                this.logger.Error("升级数据库版本失败:" + OldAppPath + ", " + NewAppPath);
                return false;
            }
            else if (!this.systemServices.UpgradeSyncData(OldAppPath, owner, SyncUpdateSetup))
            {
                this.logger.Warn("升级拉取SYNC数据失败. 忽略错误继续运行.");
            }
            int costTickPull = Environment.TickCount - startTick;
            startTick = Environment.TickCount;
            this.logger.Info("拉取Sync完成, 耗时:" + costTickPull / 1000.0 + "秒");
            return true;
        }

        /// <summary>
        /// Host form of the pos upgrade: it upgrades the host core database and the host sync
        /// database, then writes the version into the host core database and pulls host sync data.
        /// It has no re-pull of failed tables. A failed pull is only logged; the other failures
        /// return false.
        /// </summary>
        private bool UpgradeHostDatabase(string OldAppPath, string NewAppPath, Owner owner)
        {
            int startTick = Environment.TickCount;

            if (!systemServices.UpdateDB(
                OldAppPath,
                NewAppPath,
                Databases.HostCorePosDb))
            {
                logger.Error("升级Pos库失败:" + OldAppPath + ", " + NewAppPath);
                return false;
            }
            int costTickPos = Environment.TickCount - startTick;
            startTick = Environment.TickCount;
            logger.Info("升级Pos库完成, 耗时:" + costTickPos / 1000.0 + "秒");

            if (!systemServices.UpdateDB(
                OldAppPath,
                NewAppPath,
                Databases.HostCorePosTouchSyncDb))
            {
                logger.Error("升级Sync库失败:" + OldAppPath + ", " + NewAppPath);
                return false;
            }
            int costTickSync = Environment.TickCount - startTick;
            startTick = Environment.TickCount;
            logger.Info("升级Sync库完成, 耗时:" + costTickSync / 1000.0 + "秒");

            logger.Info($"owner.Account:" + owner.Account + ",ApplicationVersion:" + GetApplicationVersion());

            if (!ownerRepository.ModifyHostApplicationVersion(
                  owner.Account,
                  GetApplicationVersion(),
                  Databases.HostCorePosDb))
            {
                logger.Error("升级数据库版本失败:" + OldAppPath + ", " + NewAppPath);
                return false;
            }

            if (!systemServices.UpgradeHostSyncData(OldAppPath, owner, SyncUpdateSetup))
            {
                logger.Warn("升级拉取SYNC数据失败. 忽略错误继续运行.");
            }
            int costTickPull = Environment.TickCount - startTick;
            startTick = Environment.TickCount;
            logger.Info("拉取Sync完成, 耗时:" + costTickPull / 1000.0 + "秒");
            return true;
        }

        /// <summary>
        /// Logs a progress step at warning level when its source is "UpdateDatabaseFail", and at
        /// info level otherwise.
        /// </summary>
        private void UpdateDatabaseCheckMessage(ProgressStep step)
        {
            if (step.MessageSource.Equals("UpdateDatabaseFail"))
            {
                logger.Warn("升级数据库错误消息:" + step.Message);
            }
            else
            {
                logger.Info("升级数据库消息:" + step.Message + ", max:" + step.Maximum + ", current:" + step.Value + ", " + step.MessageSource);
            }
        }

        /// <summary>
        /// 把版本号转换为uint64
        /// </summary>
        /// <param name="productVersion"></param>
        /// <returns></returns>
        public ulong ConvertVersion(string productVersion)
        {
            var versionSplits = productVersion.Split('.');
            ulong versionNumber = 0;
            for (int i = 0; i < versionSplits.Length; i++)
            {
                versionNumber <<= 16;
                versionNumber += (ushort)int.Parse(versionSplits[i]);
            }

            return versionNumber;
        }

        /// <summary>
        /// 版本号检测
        /// </summary>
        /// <param name="productVersion"></param>
        /// <returns></returns>
        public bool CheckVersionString(string productVersion)
        {
            // Checks only the number of parts, not that they are numeric: "1.2.3" fails, and
            // "a.b.c.d" passes. An empty string splits into one part and fails. Split never
            // returns null, so the result depends only on the length.
            var versionSplits = productVersion.Split('.');
            if (versionSplits != null && versionSplits.Length != 4)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取版本号中的修订号
        /// </summary>
        /// <param name="productVersion"></param>
        /// <returns></returns>
        public ulong GetRevision(string productVersion)
        {
            var version = new System.Version(productVersion);
            return (ulong)version.Revision;
        }

        /// <summary>
        /// Filled on the first call to GetApplicationVersion and then reused for the life of this
        /// instance.
        /// </summary>
        private string ApplicationVersion = null;
        private string GetApplicationVersion()
        {
            if (ApplicationVersion != null)
            {
                return ApplicationVersion;
            }

            // The target version is the version of the assembly that contains this class, written
            // as four parts.
            Assembly assem = typeof(InstallPackage).Assembly;
            AssemblyName assemblyName = assem.GetName();
            Version ver = assemblyName.Version;
            string result = ver.ToString();
            ApplicationVersion = result;
            return result;
        }

        // UI初始化时创建本程序所依赖的实例
        private void InitObjectMaps()
        {
            // Registers the interface-to-implementation pairs that ObjectsContainer.GetObject
            // resolves; Init and TestUpgradeDb call this before they resolve any service.
            ObjectsContainer.Map<IOwnerRepository, OwnerRepository>();
            ObjectsContainer.Map<IUserConfigRepository, UserConfigRepository>();
            ObjectsContainer.Map<ISystemSettingRepository, SystemSettingRepository>();
            ObjectsContainer.Map<IAreaDomainRepository, AreaDomainRepository>();

            ObjectsContainer.Map<ISyncImageRepository, SyncImageRepository>();

            ObjectsContainer.Map<ISyncServices, SyncServices>();
            ObjectsContainer.Map<IStoreApiServices, StoreApiServices>();
            ObjectsContainer.Map<ISystemServices, SystemServices>();

            ObjectsContainer.Map<IPayPluginServices, PayPluginServices>();

            ObjectsContainer.Map<IAreaDomainServices, AreaDomainServices>();
            ObjectsContainer.Map<IOwnerServices, OwnerServices>();
            // The sync configuration factory is registered only if none exists. The product filter
            // is then added to the configuration instance that the factory returns.
            InstanceFactory.Current.MapDelegateIfNotExit<SyncConfiguration>(() => new SyncConfiguration(), null, true);
            var configuration = InstanceFactory.Current.GetInstance<SyncConfiguration>(null);
            configuration.AddSyncAndFirstSyncFilter<ProductSyncFilter>(new ProductSyncFilter());

        }
        /// <summary>
        /// Posts a start step log, then finds the first file in path\Logs whose full path contains
        /// "PosUpdate". It copies that file to copyUpdateLog.txt in the same folder and uploads the
        /// copy to the domain on port 8443, posting a step log for each outcome. A missing Logs
        /// folder or a failed copy is reported and logged, and nothing is uploaded. No exception
        /// leaves the method.
        /// </summary>
        public void UploadFile(string bakPath, string path, string domain, string version, string userId, string account, string fromVersion, string randomCode)
        {
            logger.Info($"uploadFile path:{path}");
            string dbPath = Path.Combine(new string[] { bakPath + @"\PosDB\PosDB.db" });
            string fileName = "";
            string filePath = "";
            string cFilePath = "";

            try
            {
                string result = "";
                logger.Info($"domain:{domain}");
                UploadPosUpdateStepData(account, fromVersion, version, 1, 0, 0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), randomCode, " 上传posUpdate日志：准备开始上传posUpdate日志", 0);
                try
                {
                    string directoryPath = Path.Combine(path, "Logs");
                    logger.Info($"directoryPath:{directoryPath}");
                    UploadPosUpdateStepData(account, fromVersion, version, 1, 0, 0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), randomCode, " 上传posUpdate日志：directoryPath:" + directoryPath + result, 0);
                    string str = "PosUpdate";
                    string[] files = Directory.GetFiles(directoryPath);
                    foreach (string file in files)
                    {
                        // The test is on the full path, so a Logs folder whose own path contains
                        // "PosUpdate" matches its first file.
                        if (file.Contains(str))
                        {
                            filePath = file;
                            string dirPath = Path.GetDirectoryName(filePath);
                            cFilePath = Path.Combine(dirPath, "copyUpdateLog.txt");
                            fileName = Path.GetFileName(cFilePath);
                            if (File.Exists(cFilePath))
                            {
                                // The old copy is deleted first, and the copy below also
                                // overwrites, so each run uploads the current log file.
                                File.Delete(cFilePath);
                            }
                            File.Copy(filePath, cFilePath, true);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    UploadPosUpdateStepData(account, fromVersion, version, 1, 0, 0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), randomCode, " 上传posUpdate日志：查找文件失败：" + ex.ToString(), 0);
                    logger.Error("查找文件失败：" + ex.ToString());
                }
                logger.Info($"requestDomain:{domain}" + "  version: " + version + "  userId:" + userId + "  filePath:" + filePath + "  fileName:" + fileName);
                // Nothing is uploaded without a located file and a userId; the else branch reports
                // that no file was found.
                if (!string.IsNullOrEmpty(filePath) && !string.IsNullOrEmpty(cFilePath) && !string.IsNullOrEmpty(userId))
                {
                    // userId is passed in the account position of the upload method, so it ends up
                    // in the account query parameter of the URL.
                    string error = UploadTempFileToAliYun(domain, version, userId, cFilePath, fileName, out result);
                    UploadPosUpdateStepData(account, fromVersion, version, 1, 0, 0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), randomCode, " 上传posUpdate日志：上传文件返回结果：" + result, 0);
                    logger.Info($"上传文件返回结果：" + result);
                }
                else
                {
                    UploadPosUpdateStepData(account, fromVersion, version, 1, 0, 0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), randomCode, " 上传posUpdate日志：未找到所要上传的文件。", 0);
                }
            }
            catch (Exception ex)
            {
                UploadPosUpdateStepData(account, fromVersion, version, 1, 0, 0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), randomCode, " 上传posUpdate日志：上传文件异常：" + ex.ToString(), 0);
                logger.Info($"上传文件异常：" + ex.ToString());
            }


        }




        /// <summary>
        /// 上传临时文件到阿里云,文件不写数据库,过期自动删除
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="fileName">文件名</param>
        /// <returns>错误信息，成功时为空</returns>
        public string UploadTempFileToAliYun(string domain, string version, string account, string filePath, string fileName, out string result)
        {
            // Streams the file as one multipart/form-data POST with a 10-minute timeout. It
            // returns an empty string on success, with the server's result in the out value.
            // Otherwise it returns the server message, a fixed text, or the exception message, and
            // the out value is empty.
            try
            {
                long fileSize = 0;

                FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                // 512 * 1024 * 1024 is 536,870,912 bytes; a larger file is rejected before any
                // request is made.
                if (stream.Length > 512 * 1024 * 1024)
                {
                    result = "";
                    return "文件过大";
                }

                fileSize = stream.Length;
                string formName = "peltalinFile";
                // 准备请求地址
                string url = "https://" + domain + ":8443/pos/v1/Log/SendFile?versionNumber=" + version + "&clientType=pc_touch&fileType=0&account=" + account;

                //准备表单boundary
                string boundary = string.Format("----------------------------{0}", DateTime.Now.Ticks.ToString("x"));
                // 创建request对象
                var request = (HttpWebRequest)WebRequest.Create(url);
                // 构造http请求的头部信息
                request.Method = "post";
                request.ContentType = string.Format("multipart/form-data; boundary={0}", boundary);
                request.Timeout = 600000;
                logger.Info($"请求中: " + url);
                Stream writeStream = request.GetRequestStream();
                // 封装请求参数，包括文件
                StringBuilder sbHeader = new StringBuilder();

                sbHeader.AppendFormat("--{0}", boundary);
                // These two lines write the opening part header, naming the form field and the
                // file name, and end it with a blank line before the file bytes.
                sbHeader.AppendFormat("\r\nContent-Disposition: form-data; name=\"{0}\";filename=\"{1}\" ", formName, fileName);
                sbHeader.AppendFormat("; filename=\"{0}\"\r\nContent-Type: multipart/form-data\r\n\r\n", fileName);

                byte[] postHeaderBytes = Encoding.UTF8.GetBytes(sbHeader.ToString());
                writeStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);//往请求中写入表单
                byte[] bufferForUpload = new byte[1024];
                int readCount;
                // Copies the file in 1 KB chunks, so the whole file is never held in memory.
                while ((readCount = stream.Read(bufferForUpload, 0, bufferForUpload.Length)) > 0)//将文件的二进制流写到写入writeStream
                {
                    writeStream.Write(bufferForUpload, 0, readCount);
                }

                stream.Close();
                //文件正文内容之后以"\r\n"作为结束
                writeStream.WriteByte(13);
                writeStream.WriteByte(10);
                //写入结束boundary, 用来表示数据的终结
                byte[] postEndBytes = Encoding.UTF8.GetBytes(string.Format("--{0}--\r\n", boundary));
                writeStream.Write(postEndBytes, 0, postEndBytes.Length);


                writeStream.Close();




                logger.Info("GetResponse start");
                Stopwatch sw = new Stopwatch();
                sw.Start();
                // Sends the request and waits for the reply; a non-success HTTP status makes
                // GetResponse throw, which the catch turns into the returned message.
                var response = (HttpWebResponse)request.GetResponse();
                sw.Stop();
                logger.Info("GetResponse end");
                logger.Info(string.Format("耗时:{0}ms, 文件大小:{1}", sw.ElapsedMilliseconds.ToString(), fileSize));
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    string content = sr.ReadToEnd();
                    var resp = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(content);
                    // Success requires both the status and result keys and a status equal to
                    // "success"; any other reply gives the server's message or the default failure
                    // text.
                    if (resp.ContainsKey("status") && resp.ContainsKey("result") && "success".Equals(resp["status"]))
                    {
                        result = resp["result"].ToString();
                        return "";
                    }
                    else
                    {
                        result = "";
                        return resp.ContainsKey("message") ? resp["message"].ToString() : "上传失败";
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error($"上传" + filePath + "文件异常" + e.Message);
                result = "";
                return e.Message;
            }
        }


        /// <summary>
        /// Selects which databases UpdateDatabase creates and which upgrade routine it runs: the
        /// pos-terminal set or the host set.
        /// </summary>
        public enum UpdateDbType
        {
            PosTouch,
            Host,
        }
    }


}
