/*
 * Registers a notification subscriber at startup. The subscriber's Process method zips the
 * application's Logs folder into temp.zip under the application path and picks a store API host.
 * It then uploads the archive with version, client type, file type and account in the query
 * string, and deletes the zip once the upload returns. Any exception in that sequence is caught
 * and logged. Calls to Process are serialized by a lock, since every run writes the same temp.zip
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PeltaLin.PluginManage;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Core;
using PeltaLin.Core.Log;
using PeltaLin.Core.Utils;
using PeltaLin.Infrastructure.Helpers;
using PeltaLin.Infrastructure.Sync;
namespace DBLogCustomPlugin
{
    public class DBLogCustomPlugin : IPlugin
    {
        public object CreatePluginView(PluginViewConfig pluginViewConfig)
        {
            return null;
        }

        public bool Init()
        {
            // Adds the subscriber that uploads the logs; Init then returns true without waiting
            // for any upload.
            NotifyConfiguration.AddSubscriber(new DBLogMessageNotifySubscriber());
            var appEvent = new ApplicationEvent();
            // The predicate limits the handler to application events whose state is AppMain.
            appEvent.AddEventHandler(SetConfigs, predicate: o =>
            {
                return o.ApplicationState == ApplicationState.AppMain;
            });

            return true;
        }

        private void SetConfigs(ApplicationEventArgs args)
        {
           
        }

        public IEnumerable<PluginViewConfig> LoadPluginViewConfigs()
        {
            return new List<PluginViewConfig>();
        }

        public bool Reset()
        {
            return true;
        }
    }

    public class DBLogMessageNotifySubscriber : INotifySubscriber
    {
        /// <summary>
        /// Lock object shared by every call to Process on this instance, so one
        /// compress-upload-delete cycle finishes before the next one starts on the same temp.zip.
        /// </summary>
        private object obj = new object();

        public int type
        {
            get
            {
                return 4000;
            }
        }

        /// <summary>
        /// Fallback host, used only when the area domain service returns null; test mode selects
        /// the host with the explicit port.
        /// </summary>
        private string storeHostName
        {
            get
            {
                if (PosClientContext.UseTestMode)
                {
                    return "store-api-test.example:12080";
                }
                else
                {
                    return "store-api.example";
                }
            }
        }

        public void Process(PeltaLinNetwork.Entity.NotifyMessage message, IEnumerable<SyncContent> syncContents)
        {
            lock (obj)
            {
                try
                {
                    string zipFileName = "temp.zip";
                    string zipFilePath = Path.Combine(PosClientContext.ApplicationPath, zipFileName);
                    ZipHelper.CompressFolder(Path.Combine(PosClientContext.ApplicationPath, "Logs"), zipFilePath);
                    string hosturl = "";
                    var areaDomainServices = InstanceFactory.Current.GetInstance<IAreaDomainServices>();
                    // A null list falls back to storeHostName over plain http, and a non-empty
                    // list with a non-null first entry uses that entry. Otherwise hosturl stays
                    // empty.
                    var urls = areaDomainServices.DispatchAreaDomains("/storeapi/");
                    if (urls == null)
                    {
                        hosturl = string.Format("http://{0}/", storeHostName);
                    }
                    else if (urls.Count > 0 && urls[0] != null)
                    {
                        hosturl = urls[0].ToString();
                    }
                    StringBuilder postData = null;
                    string url = hosturl + "pos/v1/Log/SendFile";
                    string filePath = Path.Combine(PosClientContext.ApplicationPath, zipFileName);
                    if (File.Exists(filePath))
                    {
                        using (var client = new System.Net.WebClient())
                        {
                            client.Headers.Add("Content-Type", "application/json; charset=utf-8");
                            client.Headers.Add("accept-encoding", "deflate");
                            postData = new StringBuilder();
                            // Parameters travel in the query string because UploadFile sends the
                            // file itself as the request body.
                            postData.Append("versionNumber=" + PosClientContext.ApplicationVersion);
                            postData.Append("&clientType=pc_touch");
                            postData.Append("&fileType=0");
                            postData.Append("&account=" + SecurityContext.Account.Account);
                            string uploadUrl = url + "?" + postData.ToString();

                            client.UploadFile(uploadUrl, "POST", filePath);
                        }
                        // Runs only after UploadFile returns without throwing; an exception skips
                        // it and leaves temp.zip in place.
                        File.Delete(filePath);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged, not rethrown, so a failed compression or upload never
                    // propagates out of Process.
                    InstanceFactory.Current.GetInstance<ILogger>().ErrorAsync("DB和日志文件上传失败！", ex);
                }
            }
        }
    }
}
