/// <summary>
/// Formats seconds as two-digit hours:minutes:seconds; 3725 gives 01:02:05.
/// </summary>
public class UnityUtil
{
	// 秒数转为 HH:mm:ss
	public static string getCountdown(int second)
	{
		return (second / 3600).ToString("00") + ":" + (second % 3600 / 60).ToString("00") + ":" + (second % 60).ToString("00");
	}
}
