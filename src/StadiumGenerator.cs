/*
 * Builds the 3D stadium model from a list of StadiumPiece records. Each build destroys previously
 * spawned piece objects and creates new seat and crowd materials tinted from team colours. It then
 * runs the list through Stadium.CalculateEndCaps, instantiates one prefab per piece and finally
 * sets the pitch texture. The static material fields are filled before GeneratePiece runs, because
 * GeneratePiece reads them to assign renderer slots. The generated flag makes later calls do
 * nothing unless forceRegenerate is set. The international variant alternates home and away seat
 * materials in blocks of four pieces through the useAway field.
 */
using UnityEngine;

public class StadiumGenerator : MonoBehaviour
{
    StadiumPiece[] currentPieces;

    GameObject[] pieceObjects;

    bool generated = false;
    bool isMatch = false;

    public static Material seatsMaterial;
    public static Material seatsMaterialAway;
    public static Material crowdMaterial;
    public static Material pitchMaterial;

    bool useAway = false;

    /// <summary>
    /// The clubID indexes g_ClubData and is compared with the current user's managed club: a match
    /// uses the saved g_StadiumPieces and also picks the managed pitch cut, while any other club
    /// gets pieces from Stadium.SetupStadium.
    /// </summary>
    public void GenerateStadium(int clubID, bool showCrowd = false, bool forceRegenerate = false)
    {
        if (!generated || forceRegenerate)
        {
            bool isYourStadium = false;

            StadiumPiece[] yourClubPieces;
            Game game = Game.instance;

            //If this is a managed club's stadium, load in the generated StadiumPieces, else set up the club's stadium pieces.
            if (clubID == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
            {
                yourClubPieces = game.g_StadiumPieces;
                isYourStadium = true;
            }
            else
                yourClubPieces = Stadium.SetupStadium(clubID);

            string homeColour1 = game.g_ClubData[clubID].HomeColour1;
            string homeColour2 = game.g_ClubData[clubID].HomeColour2;

            //Destroy the generated stadium (if there is one) and reset the generated objects array.
            if (pieceObjects == null)
                pieceObjects = new GameObject[yourClubPieces.Length];
            else
            {
                // The array is sized again below, once end caps have been worked out.
                for (int i = 0; i < pieceObjects.Length; i++)
                    Destroy(pieceObjects[i]);
            }

            // Copies are made on every build so tinting never alters the loaded assets, and they
            // must exist before the GeneratePiece calls below read them through the static fields.
            seatsMaterial = new Material(Resources.Load<Material>("StadiumSeatsMat"));
            crowdMaterial = new Material(Resources.Load<Material>("StadiumCrowdMat"));

            float darkenAmount = 0.15f;

            //Convert the seat colour from the club's home colour 1 and darken it by a set amount and then convert back to a Color and set as the seat material's colour.
            Color tempColour = Helpers.HexToColour(homeColour1);
            // A near-white first colour (grayscale above 0.95) is swapped for the second colour,
            // which is used without darkening.
            if (tempColour.grayscale > 0.95f)
                tempColour = Helpers.HexToColour(homeColour2);
            else
            {
                // Each channel is lowered by 0.15 and clamped at zero; for example (0.10, 0.50,
                // 0.90) becomes (0, 0.35, 0.75).
                if (tempColour.r < darkenAmount)
                    tempColour.r = 0;
                else
                    tempColour.r -= darkenAmount;

                if (tempColour.g < darkenAmount)
                    tempColour.g = 0;
                else
                    tempColour.g -= darkenAmount;

                if (tempColour.b < darkenAmount)
                    tempColour.b = 0;
                else
                    tempColour.b -= darkenAmount;
            }

            seatsMaterial.color = tempColour;


            // When the crowd is hidden, the crowd material becomes white with zero alpha.
            if (!showCrowd)
                crowdMaterial.color = new Color(1, 1, 1, 0);

            // End caps can change the piece list, so the object array is sized from the array
            // returned here.
            yourClubPieces = Stadium.CalculateEndCaps(yourClubPieces);
            pieceObjects = new GameObject[yourClubPieces.Length];

            for (int i = 0; i < yourClubPieces.Length; i++)
            {
                pieceObjects[i] = GeneratePiece(yourClubPieces[i]);
            }

            SetPitchPattern(isYourStadium,clubID);

            // Holds the capped list that matches the spawned objects.
            currentPieces = yourClubPieces;

            generated = true;
        }
    }

    /// <summary>
    /// The homeClubID and awayClubID values index g_InternationalTeamData, and the home team's
    /// StadiumDataID picks the layout. Unlike GenerateStadium, there is no near-white check here,
    /// and both teams' first colours are darkened.
    /// </summary>
    public void GenerateStadiumInt(int homeClubID, int awayClubID, bool showCrowd = false, bool forceRegenerate = false)
    {
        if (!generated || forceRegenerate)
        {
            bool isYourStadium = false;

            StadiumPiece[] yourClubPieces;
            InternationalGame game = InternationalGame.Instance;

            yourClubPieces = Stadium.SetupStadium(game.g_InternationalTeamData[homeClubID].StadiumDataID);

            string homeColour1 = game.g_InternationalTeamData[homeClubID].HomeColour1;
            string homeColour2 = game.g_InternationalTeamData[homeClubID].HomeColour2;
            string awayColour1 = game.g_InternationalTeamData[awayClubID].HomeColour1;
            string awayColour2 = game.g_InternationalTeamData[awayClubID].HomeColour2;

            //Destroy the generated stadium (if there is one) and reset the generated objects array.
            if (pieceObjects == null)
                pieceObjects = new GameObject[yourClubPieces.Length];
            else
            {
                for (int i = 0; i < pieceObjects.Length; i++)
                    Destroy(pieceObjects[i]);
            }

            seatsMaterial = new Material(Resources.Load<Material>("StadiumSeatsMat"));
            crowdMaterial = new Material(Resources.Load<Material>("StadiumCrowdMat"));
            // Gives away sections their own seat material, separate from the home one.
            seatsMaterialAway = new Material(Resources.Load<Material>("StadiumSeatsMat"));

            float darkenAmount = 0.15f;

            //Convert the seat colour from the club's home colour 1 and darken it by a set amount and then convert back to a Color and set as the seat material's colour.
            Color tempColour = Helpers.HexToColour(homeColour1);
            if (tempColour.r < darkenAmount)
                tempColour.r = 0;
            else
                tempColour.r -= darkenAmount;

            if (tempColour.g < darkenAmount)
                tempColour.g = 0;
            else
                tempColour.g -= darkenAmount;

            if (tempColour.b < darkenAmount)
                tempColour.b = 0;
            else
                tempColour.b -= darkenAmount;

            seatsMaterial.color = tempColour;

            //Convert the away seat colour from the away club's home colour 1 and darken it by a set amount and then set as the away seat material's colour.
            tempColour = Helpers.HexToColour(awayColour1);
            if (tempColour.r < darkenAmount)
                tempColour.r = 0;
            else
                tempColour.r -= darkenAmount;

            if (tempColour.g < darkenAmount)
                tempColour.g = 0;
            else
                tempColour.g -= darkenAmount;

            if (tempColour.b < darkenAmount)
                tempColour.b = 0;
            else
                tempColour.b -= darkenAmount;

            seatsMaterialAway.color = tempColour;

            if (!showCrowd)
                crowdMaterial.color = new Color(1, 1, 1, 0);

            // Counts pieces since the last flip: before every fifth piece useAway toggles, so
            // pieces 0–3 share one seat material, 4–7 the other, 8–11 the first again.
            int amount = 0;
            yourClubPieces = Stadium.CalculateEndCaps(yourClubPieces);
            pieceObjects = new GameObject[yourClubPieces.Length];

            for (int i = 0; i < yourClubPieces.Length; i++)
            {
                if (amount == 4)
                {
                    amount = 0;
                    useAway = !useAway;
                }

                pieceObjects[i] = GeneratePiece(yourClubPieces[i]);

                amount++;
            }

            // Because isYourStadium is still false here, the pitch texture comes from homeClubID
            // modulo 4.
            SetPitchPattern(isYourStadium, homeClubID);

            currentPieces = yourClubPieces;

            generated = true;
        }
    }

    /// <summary>
    /// Instantiates one piece under transform.GetChild(pieceLocation), so this object needs a child
    /// for every location index used.
    /// </summary>
    GameObject GeneratePiece(StadiumPiece piece)
    {
        GameObject newPiece;
        string loadString = string.Empty;

        int pieceLevel = piece.pieceLevel;

        // Levels 0–2 under construction use dedicated construction prefabs and return at once,
        // skipping material, tunnel and roof setup. Higher levels fall through and show the level
        // below with props; for example, level 3 under construction loads StandLevel2 or
        // CornerLevel2.
        if (piece.underConstruction)
        {
            if (pieceLevel == 0 || pieceLevel == 1 || pieceLevel == 2)
            {
                if (piece.isCorner)
                    loadString = "ConstructionCornerLevel";
                else
                    loadString = "ConstructionLevel";

                newPiece = Instantiate(Resources.Load<GameObject>(loadString + piece.pieceLevel), transform.GetChild(piece.pieceLocation));
                return newPiece;
            }
            pieceLevel--;
        }

        if (piece.isCorner)
            loadString = "CornerLevel";
        else
            loadString = "StandLevel";

        newPiece = Instantiate(Resources.Load<GameObject>(loadString + pieceLevel), transform.GetChild(piece.pieceLocation));

        //Turn on the construction props for a stadium piece that is under construction.
        if (piece.underConstruction)
            newPiece.transform.Find("ConstructionProps").gameObject.SetActive(true);

        StadiumPieceModel[] models = newPiece.GetComponentsInChildren<StadiumPieceModel>();

        for (int i = 0; i < models.Length; i++)
        {
            // Changes to this array only reach the renderer once it is assigned back below.
            var materials = models[i].GetComponent<MeshRenderer>().sharedMaterials;

            materials[models[i].crowdMaterialSlot] = crowdMaterial;
            // Away seats appear only in international mode, following the useAway value set by
            // GenerateStadiumInt.
            if (Game.isInternational)
            {
                materials[models[i].seatsMaterialSlot] = useAway ? seatsMaterialAway : seatsMaterial;
            }
            else
            {
                materials[models[i].seatsMaterialSlot] = seatsMaterial;
            }
            models[i].GetComponent<MeshRenderer>().sharedMaterials = materials;
        }

        // Only the side piece at location 0 keeps its tunnel.
        if (!piece.isCorner && piece.pieceLocation != 0)
            newPiece.transform.Find("Tunnel").gameObject.SetActive(false);

        // A roofType of 0 hides the Roof child; any other value leaves it as the prefab has it.
        if (piece.roofType == 0)
        {
            newPiece.transform.Find("Roof").gameObject.SetActive(false);
        }

        return newPiece;
    }

    /// <summary>
    /// Both branches build a new material from PitchGrassMat and put it on the PitchGrass object
    /// found under this object's parent.
    /// </summary>
    public void SetPitchPattern(bool isYourStadium, int clubID = 0)
    {
        if (isYourStadium)
        {
            pitchMaterial = new Material(new Material(Resources.Load<Material>("PitchGrassMat")));
            // A managed stadium uses the cut stored in Stadium.yourGrassCut.
            pitchMaterial.mainTexture = Resources.Load<Texture2D>("Pitches/pitch" + Stadium.yourGrassCut);

            transform.parent.Find("PitchGrass").GetComponent<MeshRenderer>().sharedMaterial = pitchMaterial;
        }
        else
        {
            pitchMaterial = new Material(new Material(Resources.Load<Material>("PitchGrassMat")));
            // Other clubs get one of four patterns by clubID modulo 4; for example, clubID 10
            // loads Pitches/pitch2.
            pitchMaterial.mainTexture = Resources.Load<Texture2D>("Pitches/pitch" + clubID % 4);

            transform.parent.Find("PitchGrass").GetComponent<MeshRenderer>().sharedMaterial = pitchMaterial;
        }
    }
}
