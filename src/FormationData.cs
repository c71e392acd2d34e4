/// <summary>
/// The formations. The pitch is a grid of 9 rows by 7 columns: row 0 is the goal, rows 1-2 the
/// defence (row 2 for wing-backs), 3-5 the midfield (holding, central, attacking) and 6-8 the
/// attack; column 0 is the right touchline and 6 the left. A formation is 11 slots { x, y }, the
/// keeper first.
/// Player positions are bits: 1 GK; 2, 4, 8 defender left, centre, right; 16, 32, 64 holding
/// midfielder; 128, 256, 512 midfielder; 1024, 2048, 4096 attacking midfielder; 8192, 16384, 32768
/// forward (each row left, centre, right).
/// </summary>
public class FormationData
{
	static readonly string[] names = new string[]
	{
		"4-4-2", "4-3-3", "4-5-1", "3-5-2", "5-3-2", "4-2-3-1", "4-1-4-1", "4-4-1-1",
		"3-4-3", "5-4-1", "4-3-2-1", "4-2-2-2", "4-1-2-1-2", "3-4-1-2", "4-3-1-2"
	};

	public static int[][][] g_formations = new int[][][]
	{
		// 4-4-2
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 0, 4 }, new[] { 2, 4 }, new[] { 4, 4 }, new[] { 6, 4 }, new[] { 2, 7 }, new[] { 4, 7 } },
		// 4-3-3
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 1, 4 }, new[] { 3, 3 }, new[] { 5, 4 }, new[] { 0, 6 }, new[] { 3, 7 }, new[] { 6, 6 } },
		// 4-5-1
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 0, 4 }, new[] { 2, 4 }, new[] { 3, 3 }, new[] { 4, 4 }, new[] { 6, 4 }, new[] { 3, 7 } },
		// 3-5-2
		new int[][] { new[] { 3, 0 }, new[] { 1, 1 }, new[] { 3, 1 }, new[] { 5, 1 }, new[] { 0, 4 }, new[] { 2, 4 }, new[] { 3, 5 }, new[] { 4, 4 }, new[] { 6, 4 }, new[] { 2, 7 }, new[] { 4, 7 } },
		// 5-3-2
		new int[][] { new[] { 3, 0 }, new[] { 0, 2 }, new[] { 1, 1 }, new[] { 3, 1 }, new[] { 5, 1 }, new[] { 6, 2 }, new[] { 1, 4 }, new[] { 3, 4 }, new[] { 5, 4 }, new[] { 2, 7 }, new[] { 4, 7 } },
		// 4-2-3-1
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 2, 3 }, new[] { 4, 3 }, new[] { 0, 5 }, new[] { 3, 5 }, new[] { 6, 5 }, new[] { 3, 7 } },
		// 4-1-4-1
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 3, 3 }, new[] { 0, 4 }, new[] { 2, 4 }, new[] { 4, 4 }, new[] { 6, 4 }, new[] { 3, 7 } },
		// 4-4-1-1
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 0, 4 }, new[] { 2, 4 }, new[] { 4, 4 }, new[] { 6, 4 }, new[] { 3, 5 }, new[] { 3, 7 } },
		// 3-4-3
		new int[][] { new[] { 3, 0 }, new[] { 1, 1 }, new[] { 3, 1 }, new[] { 5, 1 }, new[] { 0, 4 }, new[] { 2, 4 }, new[] { 4, 4 }, new[] { 6, 4 }, new[] { 0, 6 }, new[] { 3, 7 }, new[] { 6, 6 } },
		// 5-4-1
		new int[][] { new[] { 3, 0 }, new[] { 0, 2 }, new[] { 1, 1 }, new[] { 3, 1 }, new[] { 5, 1 }, new[] { 6, 2 }, new[] { 0, 4 }, new[] { 2, 4 }, new[] { 4, 4 }, new[] { 6, 4 }, new[] { 3, 7 } },
		// 4-3-2-1
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 1, 4 }, new[] { 3, 4 }, new[] { 5, 4 }, new[] { 2, 5 }, new[] { 4, 5 }, new[] { 3, 7 } },
		// 4-2-2-2
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 2, 3 }, new[] { 4, 3 }, new[] { 0, 5 }, new[] { 6, 5 }, new[] { 2, 7 }, new[] { 4, 7 } },
		// 4-1-2-1-2
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 3, 3 }, new[] { 1, 4 }, new[] { 5, 4 }, new[] { 3, 5 }, new[] { 2, 7 }, new[] { 4, 7 } },
		// 3-4-1-2
		new int[][] { new[] { 3, 0 }, new[] { 1, 1 }, new[] { 3, 1 }, new[] { 5, 1 }, new[] { 0, 4 }, new[] { 2, 4 }, new[] { 4, 4 }, new[] { 6, 4 }, new[] { 3, 5 }, new[] { 2, 7 }, new[] { 4, 7 } },
		// 4-3-1-2
		new int[][] { new[] { 3, 0 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 4, 1 }, new[] { 6, 1 }, new[] { 1, 4 }, new[] { 3, 4 }, new[] { 5, 4 }, new[] { 3, 5 }, new[] { 2, 7 }, new[] { 4, 7 } },
	};

	// [row, column]: the positions that play in that cell naturally.
	public static int[,] g_black_gridpos = new int[,]
	{
		{ 1, 1, 1, 1, 1, 1, 1 },
		{ 8, 4, 4, 4, 4, 4, 2 },
		{ 8 | 64, 4 | 32, 4 | 32, 4 | 32, 4 | 32, 4 | 32, 2 | 16 },
		{ 64, 32, 32, 32, 32, 32, 16 },
		{ 512, 256, 256, 256, 256, 256, 128 },
		{ 4096, 2048, 2048, 2048, 2048, 2048, 1024 },
		{ 32768, 16384, 16384, 16384, 16384, 16384, 8192 },
		{ 32768, 16384, 16384, 16384, 16384, 16384, 8192 },
		{ 32768, 16384, 16384, 16384, 16384, 16384, 8192 },
	};

	// [position bit, row, column]: how far out of position a player of that position is in that
	// cell. 0 is a natural position; under 15 is close; 50 is a keeper out of goal or an outfield
	// player in it. Built by MakeGridPos.
	public static int[,,] Grid_outtapos_multi;

	const int ROWS = 9;
	const int COLUMNS = 7;

	/// <summary>
	/// Works out Grid_outtapos_multi from g_black_gridpos: for each position, the distance from the
	/// nearest cell where it plays naturally, 4 a row and 3 a column.
	/// </summary>
	public static void MakeGridPos()
	{
		int[,,] grid = new int[16, ROWS, COLUMNS];
		for (int bit = 0; bit < 16; bit++)
		{
			for (int y = 0; y < ROWS; y++)
			{
				for (int x = 0; x < COLUMNS; x++)
				{
					int best = 100;
					for (int ny = 0; ny < ROWS; ny++)
					{
						for (int nx = 0; nx < COLUMNS; nx++)
						{
							if ((g_black_gridpos[ny, nx] & (1 << bit)) != 0)
							{
								int distance = 4 * System.Math.Abs(ny - y) + 3 * System.Math.Abs(nx - x);
								if (distance < best)
								{
									best = distance;
								}
							}
						}
					}
					if (best > 0 && (bit == 0 || y == 0))
					{
						best = 50;
					}
					grid[bit, y, x] = best;
				}
			}
		}
		Grid_outtapos_multi = grid;
	}

	public static string GetName(int formationID)
	{
		return names[formationID];
	}
}
