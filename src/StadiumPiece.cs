/*
 * Holds the data for one section of the stadium ring. Locations 0–7 run in compass order, with
 * even values for sides and odd values for corners. The cap flags start true.
 */
using UnityEngine;

public class StadiumPiece
{
    public const int STADIUM_NORTH =0;
    public const int STADIUM_NORTH_EAST =1;
    public const int STADIUM_EAST =2;
    public const int STADIUM_SOUTH_EAST =3;
    public const int STADIUM_SOUTH =4;
    public const int STADIUM_SOUTH_WEST =5;
    public const int STADIUM_WEST =6;
    public const int STADIUM_NORTH_WEST =7;

    public int pieceLocation;
    public int pieceLevel;
    public int roofType;

    public bool leftCap = true;//if that corner of the stadium needs an end front piece generating.
    public bool rightCap = true;

    public bool isCorner;
    public bool underConstruction;

    /// <summary>
    /// Any piecePos other than the four side constants, including values outside 0–7, is marked as
    /// a corner.
    /// </summary>
    public StadiumPiece(int piecePos, int level=0)
    {
        pieceLevel = level;
        pieceLocation = piecePos;
        if (piecePos != STADIUM_NORTH && piecePos != STADIUM_EAST && piecePos != STADIUM_SOUTH && piecePos != STADIUM_WEST)
            isCorner = true;
    }

    /// <summary>
    /// Leaves every field at its default, which describes a level-0 side piece at location 0.
    /// </summary>
    public StadiumPiece()
    {
    }
}
