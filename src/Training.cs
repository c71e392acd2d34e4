/// <summary>
/// The club career's training sessions. They are not part of this port (the international squad
/// recovers through InternationalPlayer.Process), so no session is ever waiting to run.
/// </summary>
public class Training
{
	public static bool CanTrainingBeRun()
	{
		return false;
	}

	public static int GetNumTraingingBlobs()
	{
		return 0;
	}
}
