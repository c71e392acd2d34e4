/// <summary>
/// The measures of a live match: the pitch and its markings (metres) and how many players start
/// and sit on the bench.
/// </summary>
public class cMatchSetup
{
	public cDimensions dimensions = new cDimensions();
	public cPlayerSetup playerSetup = new cPlayerSetup();

	public class cDimensions
	{
		public float centreCircle = 9.15f;
		public float penaltyspot = 11f;
		/// <summary>
		/// vy is the goal's width between the posts, vz the crossbar's height.
		/// </summary>
		public v3d goal = new v3d(0, 7.32f, 2.44f);
		/// <summary>
		/// x is the depth from the goal line, y the width across the pitch.
		/// </summary>
		public cArea goalarea = new cArea(5.5f, 18.32f);
		public cArea penaltyarea = new cArea(16.5f, 40.32f);
	}

	public class cArea
	{
		public float x;
		public float y;

		public cArea(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public class cPlayerSetup
	{
		public int starting = 11;
		public int subs;
	}
}
