/// <summary>
/// Time spans in seconds, for turning second counts into days, hours and minutes.
/// </summary>
public class GlobalVariables
{
	public const int SecondsInOneMinute = 60;
	public const int SecondsInOneHour = 3600;
	public const int SecondsInOneDay = 86400;
}
