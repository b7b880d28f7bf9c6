// Stand-in for the remote-diagnosis service: the console where a technician types the commands for the client.
using System;

namespace WoodpeckerServer
{
    public static class Program
    {
        /// <summary>WoodpeckerServer.exe [login prefix, default http://127.0.0.1:18110/] [message port, default 18111]</summary>
        public static int Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:18110/";
            var port = args.Length > 1 ? int.Parse(args[1]) : 18111;
            using (var server = new DiagnosisServer(prefix, port))
            {
                server.Start();
                Console.WriteLine("diagnosis service: login {0}woodpecker/login, messages 127.0.0.1:{1}", prefix, port);
                Console.WriteLine("commands: <command type> (GET_BASE_INFO, GET_DEVICES_INFO, GET_DB_STATE, NOP, ...) | answer | drop | quit");
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    switch (line)
                    {
                        case "":
                            break;
                        case "quit":
                            return 0;
                        case "answer":
                            Console.WriteLine(server.LoginAnswer());
                            break;
                        case "drop":
                            server.DropClient();
                            Console.WriteLine("client dropped");
                            break;
                        default:
                            int seq = server.Send(line);
                            Console.WriteLine(seq < 0 ? "no client connected" : "sent " + line + " seq " + seq);
                            break;
                    }
                }
            }
            return 0;
        }
    }
}
