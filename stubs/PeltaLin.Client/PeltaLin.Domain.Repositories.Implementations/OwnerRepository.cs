// Stand-in for the POS client (PosTouch): reads and stamps the owner table of the SQLite databases under the
// client's folder (PosClientContext.ApplicationPath).
using System;
using System.Data.SQLite;
using System.IO;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Extensions;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class OwnerRepository : IOwnerRepository
    {
        public Owner Get(bool reload = false, string connectionString = null)
        {
            var builder = new SQLiteConnectionStringBuilder(connectionString
                ?? DBConnectionFactory.CreateConnectionStringByDir(Databases.Owner, PosClientContext.ApplicationPath));
            if (!File.Exists(builder.DataSource))
            {
                return null;
            }
            using (var connection = new SQLiteConnection(builder.ConnectionString))
            {
                connection.Open();
                var exists = connection.GetDataTable("SELECT name FROM sqlite_master WHERE type = 'table' AND name = @name",
                                                     new SQLiteParameter("@name", "owner"));
                if (exists.Rows.Count == 0)
                {
                    return null;
                }
                return connection.GetDataTable("SELECT * FROM owner LIMIT 1").FirstOrDefault(row => new Owner
                {
                    Version = row.GetValue<string>("version"),
                    Account = row.GetValue<string>("account")?.Trim(),
                    IsMaster = row.GetValue<bool>("isMaster"),
                    Password = row.GetValue<string>("password"),
                    UseFreeTrialMode = row.GetValue<bool>("UseFreeTrialMode"),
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
                });
            }
        }

        public bool ModifyApplicationVersion(string account, string version)
        {
            return ModifyHostApplicationVersion(account, version, Databases.Owner);
        }

        public bool ModifyHostApplicationVersion(string account, string version, Databases database)
        {
            var dir = DBConnectionFactory.IsHostDatabase(database)
                ? Path.Combine(PosClientContext.ApplicationPath, "host")
                : PosClientContext.ApplicationPath;
            using (var connection = new SQLiteConnection(DBConnectionFactory.CreateConnectionStringByDir(database, dir)))
            {
                connection.Open();
                return connection.Execute("UPDATE owner SET version = @version WHERE trim(account) = @account",
                                          new SQLiteParameter("@version", version),
                                          new SQLiteParameter("@account", account)) > 0;
            }
        }
    }
}
