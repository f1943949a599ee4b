/*
 * Reads and writes this program's settings in a Windows INI file through the kernel32
 * profile-string API. The static constructor fixes the section name to the entry assembly's name,
 * and the path to an .ini file with that name in the executable's folder. As a result, every read
 * and write uses one section of one file. Each Keys value is turned into its key text before a
 * native call, and the bool helpers are built on the string ones.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace SVMctl_I2C_CSharp
{
    public static class IniFileController
    {
        /// <summary>
        /// ConvertKeyNameEnumToString maps each member to the key text stored in the file;
        /// WriteValue and WordAddressMode are stored under names that differ from the member names.
        /// </summary>
        public enum Keys
        {
            SlaveAddress,
            SubAddress,
            WriteValue,
            ReadCounts,
            WordAddressMode,
            SettingFileName
        }

        private const string kernelDllName = "kernel32.dll";

        [DllImport(kernelDllName, EntryPoint = "GetPrivateProfileString")]
        private static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName);

        [DllImport(kernelDllName, EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern bool WritePrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpString,
            string lpFileName);

        // このプログラムを取り巻く設定--------------
        private static readonly string appName;
        private static string iniFilePath;

        /// <summary>
        /// Runs once, before the first member is used. For an entry assembly named App in folder D,
        /// appName is App and iniFilePath is D\App.ini.
        /// </summary>
        static IniFileController()
        {
            appName = Assembly.GetEntryAssembly().GetName().Name;
            iniFilePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            iniFilePath = Path.Combine(iniFilePath, appName + ".ini");
        }

        private static string ConvertKeyNameEnumToString(Keys key)
        {
            string rtn = null;
            switch (key)
            {
                case Keys.SlaveAddress:
                    rtn = "SlaveAddress";
                    break;
                case Keys.SubAddress:
                    rtn = "SubAddress";
                    break;
                case Keys.WriteValue:
                    rtn = "Value";
                    break;
                case Keys.ReadCounts:
                    rtn = "ReadCounts";
                    break;
                case Keys.WordAddressMode:
                    rtn = "WordAddress";
                    break;
                case Keys.SettingFileName:
                    rtn = "SettingFileName";
                    break;
            }
            return rtn;
        }

        public static string GetString(Keys key)
        {
            StringBuilder stringBuilder = new StringBuilder(1024);
            // A missing key or file yields the "" default. A value longer than 1023 characters
            // comes back truncated to fit the 1024-character buffer.
            GetPrivateProfileString(appName, ConvertKeyNameEnumToString(key), "", stringBuilder, (uint)stringBuilder.Capacity, iniFilePath);
            return stringBuilder.ToString();
        }

        public static bool WriteString(Keys key, string targetValue)
        {
            return WritePrivateProfileString(appName, ConvertKeyNameEnumToString(key), targetValue, iniFilePath);
        }

        public static bool GetBool(Keys key)
        {
            // The comparison ignores case, so "True" and "TRUE" give true; an empty, missing or
            // any other value gives false.
            return GetString(key).ToLower() == "true";
        }

        public static bool WriteBool(Keys key, bool targetValue)
        {
            // bool.ToString writes "True" or "False", which GetBool reads back through ToLower.
            return WriteString(key, targetValue.ToString());
        }
    }
}
