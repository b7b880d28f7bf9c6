// Stand-in for the store API server and the upgrade API: on 127.0.0.1 it accepts POST pos/v1/Log/SendFile and
// saves the uploaded file with its query string, and POST clientUpgrade/uploadTableData and
// clientUpgrade/uploadUpgradeLog and saves their JSON, answering as those APIs do. The paths are served under any
// prefix (e.g. {domain}:8443/pos/v1/Log/SendFile with a domain "127.0.0.1:18210/store"). Over https it uses the
// certificate made by setup-https.sh.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace StoreApi
{
    public class StoreApiServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private int received;

        /// <param name="prefix">e.g. "http://127.0.0.1:18080/"</param>
        /// <param name="folder">where the received files are saved</param>
        public StoreApiServer(string prefix, string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            listener.Prefixes.Add(prefix);
            if (prefix.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
            {
                UseCertificate(new Uri(prefix.Replace("*", "localhost").Replace("+", "localhost")).Port);
            }
        }

        /// <summary>Mono's HttpListener takes the certificate of a port from .mono/httplistener/{port}.cer and .pvk
        /// under the user's application data; they are copied there from the one setup-https.sh made.</summary>
        private static void UseCertificate(int port)
        {
            var store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            foreach (var extension in new[] { ".cer", ".pvk" })
            {
                var made = Path.Combine(store, "storeapi" + extension);
                if (!File.Exists(made))
                {
                    throw new InvalidOperationException("no certificate for https: run stubs/StoreApi/setup-https.sh");
                }
                File.Copy(made, Path.Combine(store, port + extension), true);
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("store api: " + ex.Message);
                    Answer(context.Response, 500, "{\"status\":\"fail\",\"message\":\"" + ex.Message.Replace("\"", "'") + "\"}");
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            byte[] body;
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }
            Console.WriteLine("store api: {0} {1} ({2} bytes)", request.HttpMethod, request.Url.PathAndQuery, body.Length);
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("/pos/v1/Log/SendFile"))
            {
                var name = SaveFile(request.ContentType, body);
                File.WriteAllText(name + ".query", request.Url.Query);
                Answer(context.Response, 200, "{\"status\":\"success\",\"result\":\"" + Path.GetFileName(name) + "\"}");
                return;
            }
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("/clientUpgrade/uploadTableData"))
            {
                SaveJson("uploadTableData", body, "userId", context.Response);
                return;
            }
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("/clientUpgrade/uploadUpgradeLog"))
            {
                SaveJson("uploadUpgradeLog", body, "account", context.Response);
                return;
            }
            Answer(context.Response, 404, "{\"status\":\"fail\",\"message\":\"not found\"}");
        }

        /// <summary>Saves a JSON upload as {n}-{api}.json; refuses one without the account field it belongs to.</summary>
        private void SaveJson(string api, byte[] body, string accountField, HttpListenerResponse response)
        {
            var fields = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(body));
            if (!fields.TryGetValue(accountField, out var account) || string.IsNullOrWhiteSpace(account as string))
            {
                Answer(response, 400, "{\"status\":\"fail\",\"messages\":[\"" + accountField + " is required\"]}");
                return;
            }
            File.WriteAllBytes(Path.Combine(folder, Interlocked.Increment(ref received) + "-" + api + ".json"), body);
            Answer(response, 200, "{\"status\":\"success\",\"messages\":[]}");
        }

        /// <summary>Saves the first file part of a multipart/form-data body; returns its path.</summary>
        private string SaveFile(string contentType, byte[] body)
        {
            var marker = "boundary=";
            var at = contentType?.IndexOf(marker, StringComparison.OrdinalIgnoreCase) ?? -1;
            if (at < 0)
            {
                throw new InvalidDataException("not multipart/form-data");
            }
            var boundary = Encoding.ASCII.GetBytes("\r\n--" + contentType.Substring(at + marker.Length).Trim('"'));
            var headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0);
            var end = IndexOf(body, boundary, headerEnd);
            if (headerEnd < 0 || end < 0)
            {
                throw new InvalidDataException("no file part");
            }
            var header = Encoding.UTF8.GetString(body, 0, headerEnd);
            var fileName = "upload";
            var nameAt = header.IndexOf("filename=\"", StringComparison.OrdinalIgnoreCase);
            if (nameAt >= 0)
            {
                var start = nameAt + "filename=\"".Length;
                fileName = Path.GetFileName(header.Substring(start, header.IndexOf('"', start) - start).Replace('\\', '/'));
            }
            var path = Path.Combine(folder, Interlocked.Increment(ref received) + "-" + fileName);
            using (var file = File.Create(path))
            {
                file.Write(body, headerEnd + 4, end - headerEnd - 4);
            }
            return path;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (var i = Math.Max(from, 0); i <= data.Length - pattern.Length; i++)
            {
                var j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        private static void Answer(HttpListenerResponse response, int status, string json)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public static class Program
    {
        /// <summary>StoreApi.exe [prefix] [folder]: serves until it reads the line "quit".</summary>
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:18080/";
            var folder = args.Length > 1 ? args[1] : "received";
            using (var server = new StoreApiServer(prefix, folder))
            {
                server.Start();
                Console.WriteLine("store api on {0}, saving into {1}", prefix, Path.GetFullPath(folder));
                string line;
                while ((line = Console.ReadLine()) == null || line.Trim() != "quit")
                {
                    if (line == null)
                    {
                        Thread.Sleep(Timeout.Infinite);
                    }
                }
            }
        }
    }
}
