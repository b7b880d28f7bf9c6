/*
 * Converts electronic scale settings between a single "port-baud" string and a dictionary with the
 * keys IsConnectScale, SelectedScalePort and SelectedBaudRate. GetElecScaleComBaudRate builds the
 * string from parallel key and value arrays, and GetScale parses it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Woodpecker.Tools
{
    class GetScaleInfo
    {
        /// <summary>
        /// 将"端口-波特率"形式的电子秤参数字符串解析为配置字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetScale(String elecScaleComBaudRate)
        {
            int isConnectScale = 0;//电子秤是否启用 0为未启用  1为启用
            string baudRate = "";
            string scalePort = "";
            Dictionary<string, string> scaleSettings = new Dictionary<string, string>();
            // A string without a dash, or one shorter than two characters, yields an empty
            // dictionary; this includes "-", the value GetElecScaleComBaudRate returns when either
            // key is missing.
            if (!string.IsNullOrEmpty(elecScaleComBaudRate) && elecScaleComBaudRate.Contains("-") && elecScaleComBaudRate.Length >= 2)
            {
                // Only the first two dash-separated parts are used, so "COM3-9600-x" ignores "x".
                string[] parts = elecScaleComBaudRate.Split('-');
                scalePort = parts[0];
                baudRate = parts[1];
                // Both parts must be longer than two characters for the scale to be marked
                // connected: "COM3-9600" gives 1, COM3 and 9600, while "C-9600" gives 0 with the
                // same parts kept.
                if (scalePort.Length > 2 && baudRate.Length > 2)
                {
                    if (!string.IsNullOrEmpty(scalePort))
                    {
                        isConnectScale = 1;//是否连接电子秤 0未连接 1连接
                        scaleSettings.Add("IsConnectScale", isConnectScale.ToString());
                        scaleSettings.Add("SelectedScalePort", scalePort);
                        scaleSettings.Add("SelectedBaudRate", baudRate);
                    }
                }
                else
                {
                    isConnectScale = 0;
                    scaleSettings.Add("IsConnectScale", isConnectScale.ToString());
                    scaleSettings.Add("SelectedScalePort", scalePort);
                    scaleSettings.Add("SelectedBaudRate", baudRate);
                }
            }
            return scaleSettings;
        }
        /// <summary>
        /// 根据电子秤端口和电子秤的保存数据将两个参数拼接成一个字符串
        /// </summary>
        /// <param name="keys">配置参数的Key列表</param>
        /// <param name="values">配置参数的Value列表</param>
        /// <returns>全部电子秤参数的拼接字符串</returns>
        public static String GetElecScaleComBaudRate(String[] keys, String[] values)
        {
            // Keys and values are paired by index: keys {SelectedScalePort, SelectedBaudRate} with
            // values {COM3, 9600} give "COM3-9600".
            if (keys.ToList().IndexOf("SelectedScalePort") == -1 || keys.ToList().IndexOf("SelectedBaudRate") == -1)
            {
                return "-";
            }
            String sp = values[keys.ToList().IndexOf("SelectedScalePort")];
            String bd = values[keys.ToList().IndexOf("SelectedBaudRate")];
            return sp + "-" + bd;
        }
    }
}
