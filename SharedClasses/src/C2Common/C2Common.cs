using System;

namespace C2Common
{
	/// <summary>
	/// The older name of EVVEREL.Patterns.Ensure; its static checks are reached through this name.
	/// </summary>
	public class Ensure : EVVEREL.Patterns.Ensure
	{
		protected Ensure() {}
	}

	/// <summary>
	/// The older name of EVVEREL.Serializers.CSerializerString.
	/// </summary>
	public class CSerializerString<T> : EVVEREL.Serializers.CSerializerString<T> where T : class, new()
	{
		protected CSerializerString() {}
	}

	/// <summary>
	/// Manages the log files of an application: their folder, names, size and count.
	/// </summary>
	public interface IC2LogFileManager
	{
		void DeleteOldFiles();

		string GenerateFileName(DateTime dtToday, long nSuffix);

		long MaxLogFileSize { get; }

		int MaxLogsCount { get; set; }

		bool ParseFileName(string strFileName, ref int nYear, ref int nMonth, ref int nDay, ref int nSuffix);

		string PathLogFolder { get; }
	}
}
