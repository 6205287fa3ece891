using System;

/// <summary>
/// Texts of durations (seconds left) and of dates (server seconds since 1970, shown in the server's
/// time zone, UTC+8).
/// </summary>
public class TimeTransform
{
	private static TimeTransform instance;
	private static readonly TimeSpan zone = TimeSpan.FromHours (8);

	public static TimeTransform getInstance ()
	{
		return instance ?? (instance = new TimeTransform ());
	}

	/// <summary>Now in seconds since 1970, as text.</summary>
	public static string GetUnix ()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds ().ToString ();
	}

	/// <summary>"D天H时M分S秒", leaving out the days when there are none or days is false.</summary>
	public string transSeconds1 (long seconds, bool days = false)
	{
		return dayPart (ref seconds, days) + seconds / 3600 + LanUtil.getValue (24) + seconds % 3600 / 60 + LanUtil.getValue (25) + seconds % 60 + "秒";
	}

	/// <summary>"HH:mm:ss", after "D天" when days is true and there are any.</summary>
	public string transSeconds3 (long seconds, bool days = false)
	{
		return dayPart (ref seconds, days) + transSeconds6 (seconds);
	}

	/// <summary>"D天" when days is set and there are any, taking them off seconds.</summary>
	private static string dayPart (ref long seconds, bool days)
	{
		long d = days ? seconds / 86400 : 0;
		seconds -= d * 86400;
		return d > 0 ? d + "天" : "";
	}

	/// <summary>"mm:ss", the minutes running past 59.</summary>
	public string transSeconds5 (long seconds)
	{
		return string.Format ("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	/// <summary>"HH:mm:ss", the hours running past 23.</summary>
	public string transSeconds6 (long seconds)
	{
		return string.Format ("{0:00}:{1}", seconds / 3600, transSeconds5 (seconds % 3600));
	}

	/// <summary>The date "M月d日HH时mm分".</summary>
	public string transSeconds8 (long time)
	{
		return transSeconds13 (time, "M月d日HH" + LanUtil.getValue (24) + "mm" + LanUtil.getValue (25));
	}

	/// <summary>The date "yyyy年M月d日HH时mm分".</summary>
	public string transSeconds10 (long time)
	{
		return transSeconds13 (time, "yyyy年") + transSeconds8 (time);
	}

	/// <summary>"D天HH:mm:ss", the days always shown.</summary>
	public string transSeconds11 (long seconds)
	{
		return seconds / 86400 + "天" + transSeconds6 (seconds % 86400);
	}

	/// <summary>The date in a .NET date format.</summary>
	public string transSeconds13 (long time, string format = "yyyy-MM-dd HH:mm")
	{
		return DateTimeOffset.FromUnixTimeSeconds (time).ToOffset (zone).ToString (format);
	}
}
