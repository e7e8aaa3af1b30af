/*
 * Static helpers for quoting SQL strings, converting loosely typed values such as database fields
 * to strings, numbers, flags and dates, joining values with a separator, clamping, checking hex
 * text, finding other running copies of the program, getting the local IPv4 address and deleting
 * files. The conversions turn null and DBNull into "", 0, false or DateTime.MinValue. ToInt and
 * ToBoolean build on ToLong, and ToSepText builds on ToString.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace ZalraRia.Utility
{
    /// <summary>
    /// 共通ユーティリティ。変換は null、DBNull、"" や不正な値でも例外を出さずに既定値を返す。
    /// </summary>
    public static class UTIL
    {
        /// <summary>改行コード</summary>
        public const string CRLF = "\r\n";

        /// <summary>文字列をシングルクォートで囲む（エスケープしない）</summary>
        public static string QT(string s)
        {
            // A null s joins as empty, giving ''.
            return "'" + s + "'";
        }

        /// <summary>SQL の文字列リテラルにする（' を二重にする）</summary>
        public static string DBQT(string s)
        {
            // A null s becomes '', and it's becomes 'it''s'.
            return "'" + (s ?? "").Replace("'", "''") + "'";
        }

        public static string ToString(object o)
        {
            if (o == null || o is DBNull) return "";
            return o.ToString();
        }

        public static long ToLong(object o)
        {
            if (o == null || o is DBNull) return 0;
            if (o is bool) return (bool)o ? 1 : 0;
            try
            {
                if (o is string)
                {
                    decimal d;
                    // A string is trimmed and parsed as a decimal with the current culture, and
                    // the cast drops the fraction toward zero: " 12.9 " gives 12 and "-1.5" gives
                    // -1. Text that is not a number gives 0, and a decimal beyond the range of
                    // long makes the cast throw, which the catch turns into 0.
                    return decimal.TryParse(((string)o).Trim(), out d) ? (long)d : 0;
                }
                // Convert.ToInt64 rounds floating-point values to the nearest even number (2.5
                // gives 2, 3.5 gives 4) and throws for objects it cannot convert; the catch maps
                // those throws to 0.
                return Convert.ToInt64(o);
            }
            catch
            {
                return 0;
            }
        }

        public static int ToInt(object o)
        {
            // In an unchecked context the cast keeps the low 32 bits, so a value beyond the range
            // of int wraps instead of clamping: 4294967297 gives 1.
            return (int)ToLong(o);
        }

        public static bool ToBoolean(object o)
        {
            if (o == null || o is DBNull) return false;
            if (o is bool) return (bool)o;
            string s = o.ToString().Trim();
            // "true" in any case is true. Any other text is read as a number, so "1" or "-3" gives
            // true, while "0", "false", "yes" and "" give false.
            if (string.Compare(s, "true", true) == 0) return true;
            return ToLong(s) != 0;
        }

        public static DateTime ToDateTime(object o)
        {
            if (o is DateTime) return (DateTime)o;
            // A TimeSpan is taken as an offset from DateTime.MinValue, so 10:30 gives 10:30 on
            // DateTime.MinValue's first day.
            if (o is TimeSpan) return DateTime.MinValue.Add((TimeSpan)o);
            DateTime dt;
            // Any other value is parsed from its ToString with the current culture; text that
            // cannot be parsed gives DateTime.MinValue.
            if (o != null && !(o is DBNull) && DateTime.TryParse(o.ToString(), out dt)) return dt;
            return DateTime.MinValue;
        }

        /// <summary>カンマ区切りの文字列にする</summary>
        public static string ToCommaText(params object[] values)
        {
            return ToSepText(",", values);
        }

        /// <summary>区切り文字で連結した文字列にする</summary>
        public static string ToSepText(string sSep, params object[] values)
        {
            if (values == null) return "";
            string[] texts = new string[values.Length];
            // Each value goes through ToString, so null and DBNull give empty fields: (1, null,
            // "a") gives "1,,a". A null array gives "", and an empty array also gives "".
            for (int i = 0; i < values.Length; i++) texts[i] = ToString(values[i]);
            return string.Join(sSep, texts);
        }

        public static int LimitMinMax(int nMin, int nMax, int nValue)
        {
            // Clamps nValue to the range nMin to nMax: (0, 10, 15) gives 10 and (0, 10, -3) gives
            // 0. If nMin is greater than nMax, the result is always nMin.
            return Math.Max(nMin, Math.Min(nMax, nValue));
        }

        public static bool IsHex(string s)
        {
            // Null or empty text is not hex; otherwise every character must be 0-9, a-f or A-F.
            if (string.IsNullOrEmpty(s)) return false;
            foreach (char c in s)
            {
                if (!Uri.IsHexDigit(c)) return false;
            }
            return true;
        }

        /// <summary>同じ名前のプロセスが既に動いているか</summary>
        public static bool IsPrevInstance()
        {
            Process current = Process.GetCurrentProcess();
            // Matches by process name only, so another program whose executable has the same name
            // also counts; the current process is left out by its Id.
            foreach (Process p in Process.GetProcessesByName(current.ProcessName))
            {
                if (p.Id != current.Id) return true;
            }
            return false;
        }

        /// <summary>実行ファイルのフォルダ</summary>
        public static string ExeDirPath()
        {
            // Log uses this folder as the parent of its default log folder.
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>実行ファイル名（拡張子なし）</summary>
        public static string ProcessName()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            // When there is no entry assembly (GetEntryAssembly returns null), the current process
            // name is used instead.
            if (entry != null) return Path.GetFileNameWithoutExtension(entry.Location);
            return Process.GetCurrentProcess().ProcessName;
        }

        /// <summary>この端末の LAN の IPv4 アドレス</summary>
        public static IPAddress LocalIPAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Skips interfaces that are not up and loopback interfaces. The first IPv4 unicast
                // address of the first remaining interface wins, in the order the system lists
                // them, so with several adapters the result depends on that order.
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                foreach (UnicastIPAddressInformation info in nic.GetIPProperties().UnicastAddresses)
                {
                    if (info.Address.AddressFamily == AddressFamily.InterNetwork) return info.Address;
                }
            }
            return IPAddress.Loopback;
        }

        /// <summary>ファイルを削除する（無ければ何もしない）</summary>
        public static bool FileDelete(string sPath)
        {
            try
            {
                // The result is false both when the file is absent and when the delete throws, for
                // example on a locked file or an invalid path; it is true only after a delete that
                // did not throw.
                if (!File.Exists(sPath)) return false;
                File.Delete(sPath);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
