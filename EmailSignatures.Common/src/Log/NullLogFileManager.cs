/*
 * A log file manager that does nothing, offered as one shared instance. It deletes nothing,
 * returns empty file names and an empty folder path, and reports no size limit.
 */
using C2Common;

using System;

namespace EmailSignatures.Common.Log
{
    public class NullLogFileManager : IC2LogFileManager
    {
        public static readonly IC2LogFileManager Instance = new NullLogFileManager();

        private NullLogFileManager()
        {
        }

        public void DeleteOldFiles()
        {
        }

        public string GenerateFileName(DateTime dtToday, long nSuffix)
        {
            return string.Empty;
        }

        /// <summary>
        /// The maximum size of the log file, in bytes.
        /// </summary>
        public long MaxLogFileSize => long.MaxValue;

        public int MaxLogsCount { get; set; }

        /// <summary>
        /// Returns true without assigning the ref arguments, so callers keep whatever values they
        /// passed in.
        /// </summary>
        public bool ParseFileName(string strFileName, ref int nYear, ref int nMonth, ref int nDay, ref int nSuffix)
        {
            return true;
        }

        public string PathLogFolder => "";
    }
}
