/// <summary>
/// How a local save slot compares with its cloud copy.
/// </summary>
public enum SaveCloudStatus
{
	UpToDate,
	OutOfDate,
	Offline
}
