// The host's part: builds what the engine's scene would hold and hands it to the stand-in frame loop.
public static class Program
{
	public static void Main(string[] args)
	{
	}
}
