// Stand-in for the PeltaLin API server (peltalin-api2) on 127.0.0.1: the appointment calls of the boarding boards
// (open stays counted per area, the open stays of an area, a deposit top-up), answered from a list of
// appointments it is given, as the server answers ({"status":"success","data":...}).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLinApi
{
    public class PeltaLinApiServer : IDisposable
    {
        private const string AppointmentPath = "/peltalin-api2/pos/v1/appointment/";
        private readonly HttpListener listener = new HttpListener();
        private readonly List<AppointmentModel> appointments;

        /// <param name="prefix">e.g. "http://127.0.0.1:18440/"</param>
        /// <param name="appointments">the server's appointments (locked while read or changed)</param>
        public PeltaLinApiServer(string prefix, List<AppointmentModel> appointments)
        {
            this.appointments = appointments;
            listener.Prefixes.Add(prefix);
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
                    Answer(context.Response, 500, new JObject { ["status"] = "fail", ["message"] = ex.Message });
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            JObject body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                var text = reader.ReadToEnd();
                body = string.IsNullOrEmpty(text) ? new JObject() : JObject.Parse(text);
            }
            Console.WriteLine("peltalin api: {0} {1}", context.Request.HttpMethod, path);
            if (context.Request.HttpMethod != "POST" || !path.StartsWith(AppointmentPath))
            {
                Answer(context.Response, 404, new JObject { ["status"] = "fail", ["message"] = "not found" });
                return;
            }
            var tableState = (int?)body["tableState"];
            switch (path.Substring(AppointmentPath.Length))
            {
                case "countUnCompleteAppointmentByAreaNumber":
                    var counts = Open(tableState).Where(o => !string.IsNullOrEmpty(o.areaNumber)).GroupBy(o => o.areaNumber)
                        .Select(o => new AppointmentByAareaNumberCount { areaNumber = o.Key, count = o.Count() }).ToList();
                    Answer(context.Response, 200, new JObject { ["status"] = "success", ["data"] = JToken.FromObject(counts) });
                    return;
                case "queryUnCompleteAppointmentByAreaNumber":
                    var areaNumber = (string)body["areaNumber"];
                    var list = Open(tableState).Where(o => o.areaNumber == areaNumber).ToList();
                    Answer(context.Response, 200, new JObject { ["status"] = "success", ["data"] = JToken.FromObject(list) });
                    return;
                case "addPrepayAmount":
                    var uid = (long?)body["appointMentUid"];
                    var amount = (decimal?)body["addAmount"] ?? 0m;
                    AppointmentModel appointment;
                    lock (appointments)
                    {
                        appointment = appointments.FirstOrDefault(o => o.uid == uid);
                        if (appointment != null)
                        {
                            appointment.prepayAount = (appointment.prepayAount ?? 0m) + amount;
                        }
                    }
                    Answer(context.Response, 200, appointment == null
                        ? new JObject { ["status"] = "fail", ["msg"] = "预约单不存在" }
                        : new JObject { ["status"] = "success", ["msg"] = "" });
                    return;
            }
            Answer(context.Response, 404, new JObject { ["status"] = "fail", ["message"] = "not found" });
        }

        /// <summary>Boarding stays neither deleted (-1), done (1) nor cleared, of the table state asked for
        /// (0 also takes stays with none).</summary>
        private List<AppointmentModel> Open(int? tableState)
        {
            lock (appointments)
            {
                return appointments.Where(o => o.appointmentType == 1 && o.status != -1 && o.status != 1 && o.clearTableTime == null
                                               && (!tableState.HasValue || (o.tableState ?? 0) == tableState.Value))
                                   .Select(o => JToken.FromObject(o).ToObject<AppointmentModel>())
                                   .ToList();
            }
        }

        private static void Answer(HttpListenerResponse response, int status, JObject json)
        {
            var bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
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
        /// <summary>PeltaLinApi.exe [prefix]: serves the client stand-in's appointments until it reads a line "quit".</summary>
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:18440/";
            using (var server = new PeltaLinApiServer(prefix, PeltaLin.Domain.Services.Implementations.AppointmentServices.Appointments))
            {
                server.Start();
                Console.WriteLine("peltalin api on {0}", prefix);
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
