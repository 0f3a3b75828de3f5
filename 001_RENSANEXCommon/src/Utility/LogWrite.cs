/*
 * Appends one timestamped line per call to Config_Log.log in a Log folder. The folder is found
 * from the application directory stored in the current user's registry, or from a fixed default
 * path. Each line reads [current time] AppName ==> message, with the time in the current culture's
 * default format.
 */
using System;
using System.Web;
using System.Data;
using System.IO;
using Microsoft.Win32;

namespace RENSANEX.Common.Utility
{
    public class LogWrite
    {
        public void fn_LogWrite(string str)
        {
            RegistryKey rk = Registry.CurrentUser;
            // The key is opened writable. A missing key gives null, and the fixed default path
            // below is kept.
            rk = rk.OpenSubKey(@"Software\PelmeNo\InsideBankNew", true);

            string sdirPath;
            sdirPath = @"C:\pelmeNo\InsideBankNew\Client";

            if (rk != null && rk.GetValue("AppDirectory") != null)
            {
                sdirPath = Convert.ToString(rk.GetValue("AppDirectory"));
            }
            if (rk != null) rk.Close();
            // Logs go to the Config folder beside Client, e.g. C:\pelmeNo\InsideBankNew\Client
            // becomes C:\pelmeNo\InsideBankNew\Config\Log\Config_Log.log. Every "\Client" in the
            // path is replaced.
            sdirPath = sdirPath.Replace(@"\Client", @"\Config");

            string sLogPath = sdirPath + @"\Log";
            string sLogWriteText = sLogPath + @"\Config_Log.log";

            string logLine = "";
            string sAppName = System.AppDomain.CurrentDomain.FriendlyName;
            str = sAppName + " ==> " + str + " ";
            DirectoryInfo dirifo = new DirectoryInfo(sLogPath);
            FileInfo fileifo = new FileInfo(sLogWriteText);

            // Only the file work is inside the try. A registry error above reaches the caller,
            // while any directory or write failure here is silently ignored.
            try
            {
                if (!dirifo.Exists)
                {
                    //디렉토리가 없을때 디렉토리 생성
                    Directory.CreateDirectory(sLogPath);
                }

                // Both branches write the same line: a missing file is created by StreamWriter,
                // and an existing one is appended to.
                if (!fileifo.Exists)
                {
                    using (StreamWriter writer = new StreamWriter(sLogWriteText))
                    {
                        logLine = string.Format("[{0}] {1}", System.DateTime.Now, str);
                        writer.WriteLine(logLine);
                        writer.Close();
                    }
                }
                else
                {
                    using (StreamWriter writer = File.AppendText(sLogWriteText))
                    {
                        logLine = string.Format("[{0}] {1}", System.DateTime.Now, str);
                        writer.WriteLine(logLine);
                        writer.Close();
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
