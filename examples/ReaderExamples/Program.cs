using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using DrataVel.Reader.Api.DAL;

namespace ReaderExamples
{
    /// <summary>
    /// ReaderExamples.exe NAME runs the Main method of the reader API's example NAME (the Main
    /// methods are the library's own, private to their classes). Without a name it lists them. The
    /// readers and serial ports the examples open are set in ReaderExamples.exe.config.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Assembly api = typeof(GClient).Assembly;
            Type[] examples = api.GetTypes()
                .Where(t => t.Name.StartsWith("Example") && t.GetMethod("Main", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) != null)
                .OrderBy(t => t.Name).ToArray();
            Type example = args.Length == 1 ? examples.FirstOrDefault(t => t.Name == args[0]) : null;
            if (example == null)
            {
                Console.WriteLine("usage: ReaderExamples NAME, where NAME is one of:");
                foreach (Type t in examples)
                {
                    Console.WriteLine("  " + t.Name);
                }
                return 2;
            }
            example.GetMethod("Main", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            // The API's receive loops keep pool threads blocked, so end the process here. On Mono,
            // Environment.Exit waits forever for a thread inside a serial read, so Unix ends at once.
            Console.Out.Flush();
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                _exit(0);
            }
            Environment.Exit(0);
            return 0;
        }

        [DllImport("libc")]
        private static extern void _exit(int status);
    }
}
