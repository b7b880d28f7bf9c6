/*
 * Writes log text to the console while the fixed debug switch is on, and it is always on; LogInfo
 * prints only the text and does not write the exception argument.
 */
using System;
using PeltaLin.Domain.Objects;

namespace Woodpecker
{
    public class LogHelper
    {

        private static readonly bool s_debug = true;
        public static void LogInfo(String text, Exception ex = null)
        {
            if (s_debug)
            {
                Console.WriteLine(text);
            }
        }

        public static void LogError(String text, Exception ex = null)
        {
            if (s_debug)
            {
            }
        }
    }
}
