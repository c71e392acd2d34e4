/// <summary>
/// The stands around a match pitch, as the pieces StadiumGenerator builds: a stand on each of
/// the four sides and a corner between each two, their level growing with the stadium's
/// capacity.
/// </summary>
public class Stadium
{
	/// <summary>
	/// The managed club's chosen grass pattern (0 to 3).
	/// </summary>
	public static int yourGrassCut;

	/// <summary>
	/// The eight pieces of the stadium, by location (StadiumPiece.STADIUM_NORTH to
	/// STADIUM_NORTH_WEST). Stands get a level from 0 (under 10,000 seats) to 4 (65,000 and
	/// more); corners one level below their stands.
	/// </summary>
	public static StadiumPiece[] SetupStadium(int stadiumDataID)
	{
		int capacity = StadiumData.GetSize(stadiumDataID);
		int level = capacity < 10000 ? 0 : capacity < 25000 ? 1 : capacity < 45000 ? 2 : capacity < 65000 ? 3 : 4;
		StadiumPiece[] pieces = new StadiumPiece[8];
		for (int i = 0; i < pieces.Length; i++)
		{
			pieces[i] = new StadiumPiece(i, level);
			if (pieces[i].isCorner && level > 0)
			{
				pieces[i].pieceLevel = level - 1;
			}
			pieces[i].roofType = level >= 2 ? 1 : 0;
		}
		return pieces;
	}

	/// <summary>
	/// A piece needs an end cap on a side only where the neighbouring piece is lower than it.
	/// </summary>
	public static StadiumPiece[] CalculateEndCaps(StadiumPiece[] pieces)
	{
		for (int i = 0; i < pieces.Length; i++)
		{
			StadiumPiece left = pieces[(i + pieces.Length - 1) % pieces.Length];
			StadiumPiece right = pieces[(i + 1) % pieces.Length];
			pieces[i].leftCap = left.pieceLevel < pieces[i].pieceLevel;
			pieces[i].rightCap = right.pieceLevel < pieces[i].pieceLevel;
		}
		return pieces;
	}
}
