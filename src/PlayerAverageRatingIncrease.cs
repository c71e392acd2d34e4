/// <summary>
/// How much a player's rating grows on average at each age, used to spread the way from his
/// rating to his potential over the years he still improves. averageRatingIncrease[age] is the
/// growth weight of that year of age (0 to 40); cumTotal[age] is the sum of the weights from minAge
/// up to that age, so cumTotal[b] - cumTotal[a] weighs the years a+1 to b.
/// </summary>
public class PlayerAverageRatingIncrease
{
	public static int minAge = 16;

	public static float[] averageRatingIncrease = new float[]
	{
		// 0-15: players are never younger than minAge in the data; these only keep the index safe.
		5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f,
		// 16-25
		5f, 4.8f, 4.5f, 4f, 3.5f, 3f, 2.5f, 2f, 1.5f, 1.1f,
		// 26-35
		0.8f, 0.6f, 0.4f, 0.3f, 0.2f, 0.15f, 0.1f, 0.1f, 0.1f, 0.1f,
		// 36-40
		0.1f, 0.1f, 0.1f, 0.1f, 0.1f
	};

	public static float[] cumTotal = BuildCumTotal();

	static float[] BuildCumTotal()
	{
		float[] total = new float[averageRatingIncrease.Length];
		float sum = 0;
		for (int age = minAge; age < total.Length; age++)
		{
			sum += averageRatingIncrease[age];
			total[age] = sum;
		}
		return total;
	}
}
