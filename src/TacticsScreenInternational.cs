/*
 * Runs the international tactics screen. It draws the eleven starters on a pitch grid and the
 * substitutes on a bench from one array of player IDs, and lets the user drag one shirt onto
 * another to swap them. Update tracks presses, short clicks and drags. A release passes through
 * PositionsCanSwap and SwapPlayers, which move the captain and set-piece roles before
 * SwapPositionsInLineup rewrites the array and redraws. InitTactics must run before any drawing,
 * because it caches the formation box, the cell sizes and the lineup that the draw methods read.
 * Team and player instruction buttons step through values and write each change straight back to
 * the managed club.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lineup slots 0-10 are the starters and slots from 11 up are the substitutes. Every check of an
/// index against 10 in this class relies on that split.
/// </summary>
public class TacticsScreenInternational : MonoBehaviour
{
    /// <summary>
    /// Columns of the pitch grid. InitTactics divides the formation box width by this to get the
    /// cell width, and SwitchPosXFormationData mirrors column numbers 0-6 across it.
    /// </summary>
    private int numCols = 7;   //thirds across
    /// <summary>
    /// Rows of the pitch grid. InitTactics divides the formation box height by this to get the cell
    /// height.
    /// </summary>
    private int numRows = 9;   //5 thirds up
    /// <summary>
    /// Highest formation ID that DrawStartingEleven accepts. IDs above it wrap to 0, and negative
    /// IDs wrap to this value.
    /// </summary>
    private int formationCount = 27;

    /// <summary>
    /// Player IDs in slot order, read from the managed club in InitTactics. A slot index matches
    /// the child index of its shirt on the pitch, or on the bench after subtracting 11.
    /// </summary>
    private int[] lineup;
    /// <summary>
    /// Column and row pairs of the eleven slots for the formation drawn last. DrawStartingEleven
    /// sets them and showBestPositions reads them while a shirt is dragged.
    /// </summary>
    private int[][] currentPositions;
    private GameObject formationBox;
    private Vector2 formationSizeDelta;
    /// <summary>
    /// Half a cell in each direction, so a shirt lands on the centre of its cell. With a box 700
    /// wide and 7 columns, playerPosX is 50 and a full cell is 100 wide.
    /// </summary>
    private float playerPosX;
    private float playerPosY;
    private float spacing;
    /// <summary>
    /// Chooses which container ToggleRating walks: the eleven shirts on the pitch or the twelve on
    /// the bench.
    /// </summary>
    public enum SquadView
    {
        LineUp,
        Subs
    }

    /// <summary>
    /// Chooses which rating labels ToggleRating shows: one overall number, or separate attack and
    /// defence numbers.
    /// </summary>
    public enum RatingView
    {
        Overall,
        Individual
    }

    /// <summary>
    /// Shirt picked up on mouse down. It is set back to null on every release.
    /// </summary>
    private GameObject objectToDrag;

    /// <summary>
    /// Result of a point raycast with a zero direction, so it holds the 2D colliders under the
    /// cursor at that moment.
    /// </summary>
    private RaycastHit2D[] hits2D;

    /// <summary>
    /// The picked shirt's anchoredPosition at press time. It lets the shirt return to its slot on
    /// release whether or not a swap follows.
    /// </summary>
    private Vector3 originalObjectPos = new Vector3();
    /// <summary>
    /// Screen position of the press. The shirt only starts to follow the cursor once the cursor is
    /// more than 5 pixels from here.
    /// </summary>
    private Vector2 originalPressLocation = new Vector2();
    private Vector3 currentMousePos = new Vector3();
    /// <summary>
    /// True from a mouse down on a shirt until the button is released. While it is true, pressTime
    /// grows and the drag movement runs.
    /// </summary>
    private bool draggingObject;

    /// <summary>
    /// Seconds the current press has lasted. A release after more than 0 and at most 0.2 seconds
    /// counts as a click and opens the player profile instead of a drop.
    /// </summary>
    private float pressTime;

    /// <summary>
    /// Slot indices of the captain and set-piece takers. DrawPlayerInstructions sets them, and its
    /// button handlers step and wrap them through ChangePlayerInstruction.
    /// </summary>
    private int capIndex;
    private int penaltyIndex;
    private int freeKickIndex;
    private int cornerTakerIndex;
    private int playMakerIndex;

    /// <summary>
    /// Working copies of the six team-instruction values. Each button handler steps one of them,
    /// wraps it and writes it back to the club.
    /// </summary>
    private int currTacklingStyle;
    private int currPassingStyle;
    private int currTempoStyle;
    private int currMentalityStyle;
    private int currAttStyle;
    private int currPressingStyle;

    /// <summary>
    /// True while the single overall rating is showing. ToggleRating sets it, and InitTactics and
    /// ChangeRatingView read it.
    /// </summary>
    private bool overallStats = false;
    /// <summary>
    /// Update ignores all pointer input while this is false.
    /// </summary>
    private bool canDragPlayer = true;

    /// <summary>
    /// True only while AutoPickTeam is running.
    /// </summary>
    private bool autoPick;

    /// <summary>
    /// Name text colours of the starters, in the order DrawStartingEleven adds them: slot 10 first,
    /// down to slot 0. ResetBestPosition reads the list back in reverse to restore them.
    /// </summary>
    private List<Color> currentPositionColours = new List<Color>();

    public Sprite veryLowMorale;
    public Sprite lowMorale;
    public Sprite averageMorale;
    public Sprite goodMorale;
    public Sprite veryGoodMorale;


    // Use this for initialization
    void Start()
    {

    }

    private void Update()
    {
        // Pointer handling is skipped while a modal or either sidebar is open, so a drag can
        // neither start nor finish behind them.
        if (ModalController.Instance().modalPanelActive == false && UI.GetInstance().isSecondBarHoverShowing == false && UI.GetInstance().isMainSideBarShowing == false)
        {
            if (canDragPlayer)
            {
                //detect the current object we are clicking on
                if (Input.GetMouseButton(0) == true)
                {
                    
                    // Only the first frame of a press picks a shirt. Later frames with the button
                    // held just let the drag code below run.
                    if (Input.GetMouseButtonDown(0))
                    {
                        hits2D = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                        if (hits2D.Length != 0)
                        {
                            // The first collider hit becomes the dragged shirt. Its current parent
                            // is stored on its DragDropElement so it can be put back there after
                            // being lifted to the screen root.
                            objectToDrag = hits2D[0].transform.gameObject;
                            originalObjectPos = objectToDrag.GetComponent<RectTransform>().anchoredPosition;
                            objectToDrag.GetComponent<DragDropElement>().parentGameObject = objectToDrag.transform.parent.gameObject;
                            originalPressLocation = Input.mousePosition;
                            draggingObject = true;
                        }
                    }
                }
                else //drag release
                {
                    // Release path. It runs on every frame the button is up, but only does work
                    // when a press was recorded.
                    draggingObject = false;

                    // Example: a release after 0.15 seconds of holding opens the profile; after
                    // 0.3 seconds only the drop logic below runs. pressTime stays 0 when no shirt
                    // was hit, so a bare click on empty space never opens a profile.
                    if ((pressTime > 0) && (pressTime <= 0.2f))
                    {
                        ModalController.Instance().ShowPlayerProfileModalCardInt(objectToDrag.GetComponent<DragDropElement>().playerID);
                        pressTime = 0;
                    }



                    if (objectToDrag != null)
                    {
                        // The shirt goes back into its slot before any swap is tried. Highlight
                        // colours, parent, sibling order, position and the parent's size are all
                        // restored, so a refused swap leaves the screen as it was.
                        ResetBestPosition();

                        objectToDrag.transform.SetParent(objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform);
                        objectToDrag.transform.SetAsFirstSibling();
                        objectToDrag.GetComponent<RectTransform>().anchoredPosition = originalObjectPos;
                        objectToDrag.GetComponent<RectTransform>().sizeDelta = objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform.GetComponent<RectTransform>().sizeDelta;

                        // A second raycast at the release point finds the shirt that the dragged
                        // one was dropped on.
                        hits2D = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                        //set the player on the first player detected under the mouse pointer
                        if (hits2D.Length != 0)
                        {
                            // Each hit other than the dragged shirt that has a DragDropElement is
                            // tested with PositionsCanSwap and, if allowed, handed to SwapPlayers.
                            for (int i = 0; i < hits2D.Length; i++)
                            {
                                if (objectToDrag != hits2D[i].transform.gameObject)
                                {
                                    if (hits2D[i].transform.GetComponent<DragDropElement>())
                                    {
                                        DragDropElement dragObj = objectToDrag.GetComponent<DragDropElement>();
                                        DragDropElement hitObj = hits2D[i].transform.GetComponent<DragDropElement>();

                                        if (PositionsCanSwap(dragObj.playerID, hitObj.playerID, dragObj.lineupIndex, hitObj.lineupIndex))
                                        {
                                            SwapPlayers(objectToDrag, hits2D[i].transform.gameObject);
                                        }

                                    }
                                }

                            }

                        }

                    }
                    
                    // Cleared on every release, so the next press times from zero and no earlier
                    // shirt is reused.
                    pressTime = 0;
                    objectToDrag = null;
                }
                // Runs after the release branch, which has already cleared draggingObject, so a
                // shirt is not moved again in the frame it is released.
                if (draggingObject)
                {
                    pressTime = pressTime + Time.deltaTime;

                    // Movement waits until the cursor is more than 5 pixels from the press point,
                    // so a quick click does not shift the shirt.
                    if (ModalController.Instance().modalPanelActive == false && Vector2.Distance(originalPressLocation, Input.mousePosition) > 5)
                    {
                        // The shirt is lifted out of its slot to the tactics screen root so it can
                        // move freely over both the pitch and the bench.
                        objectToDrag.transform.SetParent(UI.screens[(int)Game.Screens.TACTICS].transform);


                        currentMousePos = Input.mousePosition;
                        // ScreenToWorldPoint treats z as the distance from the camera, so z is set
                        // to 10 before the conversion.
                        currentMousePos.z = 10;
                        currentMousePos = Camera.main.ScreenToWorldPoint(currentMousePos);
                        objectToDrag.transform.position = currentMousePos;



                        // Recolours the starters' names each frame to show how well the dragged
                        // player fits each slot. ResetBestPosition undoes this on release.
                        showBestPositions(objectToDrag.GetComponent<DragDropElement>().playerID);


                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces the whole 23-player lineup with the team picker's choice for the current formation.
    /// Instructions held by starters who drop out move to whoever now holds the same slot. A starter
    /// who is picked again keeps his instructions in his new slot.
    /// </summary>
    public void AutoPickTeam()
    {
        Helpers.NotFullyPorted("Not sure if autopick is working as it should be -- need to look into it further - 29/03");

        int clubid = InternationalGame.Instance.GetCurrentUserClubID();

        Helpers.NotFullyPorted("Do we need this - MatchClubSquadHealthCheck()??");

        autoPick = true;

        TeamInter team = new TeamInter();
        team.clubid = clubid;

        // Both stay -1 when there is no next fixture. They are passed to PickTeam together with
        // the formation, the current date and 0.
        int competitionID = -1;
        int competitionType = -1;
        //see if currently in a competition - this will help bias towards rested players - if necessary
        if (InternationalGame.Instance.g_matchday_nextfix != null)
        {
            competitionID = InternationalGame.Instance.g_matchday_nextfix.competitionid;
            competitionType = InternationalGame.Instance.g_matchday_nextfix.competitiontype;
        }

        // The picker fills team.lineup for the club's current formation, and the loop below reads
        // from it.
        team.PickTeam(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].FormationID, InternationalGame.Instance.CurrentDate, 0, competitionType, competitionID);

        //tell the game of any player swaps - SwapPositionsInLineup swaps the positions of the incoming picked player...
        for (int i = 0; i < 11 + 12; i++)
        {
            if (i < 11)
            {
                // Looks for the old starter among the new first eleven only. Example: if the
                // player in old slot 2 is picked again at slot 5, keptIx is 5 and he hands his
                // roles to himself with index 5. If he is not in the new eleven, his roles pass to
                // the new player at slot 2 with index 2.
                int keptIx = Array.IndexOf(team.lineup, lineup[i], 0, 11);
                if (keptIx != -1)
                {
                    PlayerInstructionSwap(lineup[i], lineup[i], keptIx);
                }
                else
                {
                    PlayerInstructionSwap(lineup[i], team.lineup[i], i);
                }
            }

            // The slot is overwritten only after the instruction step above, which needs the old
            // ID still in lineup[i].
            lineup[i] = team.lineup[i];
        }

        // A full redraw, so every label and the player instruction indices are rebuilt from the
        // club's updated IDs.
        DrawTacticsScreen();  //draw them now with the new squad!
        autoPick = false;
    }

    private bool PositionsCanSwap(int playerID1, int playerID2, int lineupIx1, int lineupIx2)
    {
        // Bit 0 of each player's position mask splits players into two groups.
        bool positionsInLine = ((Player.GetPosition(playerID1) & 1) != 0);
        bool positionsInLine2 = ((Player.GetPosition(playerID2) & 1) != 0);

        bool bothposdefence = (positionsInLine && positionsInLine2);
        bool bothpositionsboth = (!positionsInLine && !positionsInLine2);
        bool bothpositionsswapable = (lineupIx1 > 10 || lineupIx1 == -1) && (lineupIx2 > 10 || lineupIx2 == -1);
        // A swap is allowed within a group, or between two players whose slots are both above 10
        // or -1. Example: a starter with bit 0 set dropped on a sub with bit 0 clear is refused;
        // two subs always pass.
        return bothposdefence || bothpositionsboth || bothpositionsswapable;

    }

    private void SwapPositionsInLineup(int lineupIndexP1, int lineupIndexP2, int playerID1, int playerID2)
    {
        // Each ID is written into the other player's slot.
        lineup[lineupIndexP1] = playerID2;
        lineup[lineupIndexP2] = playerID1;

        // The pitch is always redrawn for the current formation, which also refreshes each shirt's
        // lineupIndex.
        DrawStartingEleven(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].FormationID);

        //we need to see if we need to update the subs
        if(lineupIndexP1 > 10 || lineupIndexP2 > 10)
        {
            DrawSubs();
        }
        

    }

    /// <summary>
    /// Returns the lineup index of the starter who leaves the pitch when one index is a starter
    /// (0-10) and the other is a sub (above 10). Otherwise it returns -1. Callers compare the result
    /// against both indices to tell the cases apart.
    /// </summary>
    private int PlayerOffPitch(int dragLineupIx, int hitLineupIx)
    {
        // Example: (14, 3) gives 3, (3, 14) gives 3, (2, 5) gives -1 and (12, 15) gives -1.
        int playerOffPitch = -1;
        if (dragLineupIx > 10 && hitLineupIx <= 10)
        {
            playerOffPitch = hitLineupIx;
        }
        else if (hitLineupIx > 10 && dragLineupIx <= 10)
        {
            playerOffPitch = dragLineupIx;
        }

        return playerOffPitch;

    }

    private void PlayerInstructionSwap(int playerIdSwapped, int playerIdAdded, int AddedIx)
    {
        //used when a player is off the pitch (we need to change who takes pens, f.kicks, corners, captain etc)
        GameObject contentInstructions = UI.screens[(int)Game.Screens.TACTICS].transform.Find("PlayerInstructions/Content").gameObject;
        // The five checks are independent. A player holding several roles passes all of them to
        // the incoming player with the slot index AddedIx, and a player holding none changes
        // nothing.
        if (playerIdSwapped == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CaptainID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CaptainID = playerIdAdded;
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Captain = AddedIx;
            contentInstructions.transform.Find("Captain/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
        }
        if (playerIdSwapped == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTakerID)
        {
            contentInstructions.transform.Find("PenaltyTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTakerID = playerIdAdded;
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTaker = AddedIx;
        }
        if (playerIdSwapped == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTakerID)//dead ball taker
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTakerID = playerIdAdded;
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTaker = AddedIx;
            contentInstructions.transform.Find("FreeKicks/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
        }
        if (playerIdSwapped == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTakerID = playerIdAdded;
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTaker = AddedIx;
            contentInstructions.transform.Find("CornerTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
        }
        if (playerIdSwapped == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PlaymakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PlaymakerID = playerIdAdded;
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Playmaker = AddedIx;
            contentInstructions.transform.Find("playmaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded);
        }

    }

    //there could be multiple proxies between indexes... - someplayers could stay in the same spot.
    private void PlayerInstructionIndexSwap(int playerID1, int playerID2, int playerIx1, int playerIx2)
    {      
        // Both players stay in the lineup, so only the stored slot indices change and the role IDs
        // are left alone. A role held by the first player takes the second's index, and the
        // reverse. Example: the captain at slot 3 dropped on slot 7 makes Captain 7.
        if (playerID1 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CaptainID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Captain = playerIx2;
        }
        else if(playerID2 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CaptainID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Captain = playerIx1;
        }

        if (playerID1 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTaker = playerIx2;
        }
        else if(playerID2 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTaker = playerIx1;
        }

        if (playerID1 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTakerID) //dead ball...
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTaker = playerIx2;
        }
        else if(playerID2 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTaker = playerIx1;
        }

        if (playerID1 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTaker = playerIx2;
        }
        else if(playerID2 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTaker = playerIx1;
        }

        if (playerID1 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PlaymakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Playmaker = playerIx2;
        }
        else if (playerID2 == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PlaymakerID)
        {
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Playmaker = playerIx1;
        }
    }

    private void SwapPlayers(GameObject dragObject, GameObject hitObject)
    {

        //find positions of player to drag in current formation
        DragDropElement dragObj = dragObject.GetComponent<DragDropElement>();
        DragDropElement hitObj = hitObject.GetComponent<DragDropElement>();
        //find positions of player to swap in current formation
        //we need to update lineup - which contains a list of the players in the correct order - for selecting the best lineup

        int dragId = dragObj.playerID;
        int hitId = hitObj.playerID;
        int dragIx = dragObj.lineupIndex;
        int hitIx = hitObj.lineupIndex;

        // Nothing happens unless both shirts carry a slot index other than -1; a pair with one -1
        // also falls through both branches.
        if (dragIx == -1 && hitIx == -1)
        {
            return;
        }

        if (dragIx != -1 && hitIx != -1)
        {
            // Example: the sub in slot 14 dropped on the starter in slot 3 gives 3, which equals
            // hitIx. The starter's roles move to the sub with index 3, then the lineup swap writes
            // the sub into slot 3 and the starter into 14.
            int posOffPitch = PlayerOffPitch(dragIx, hitIx);

            if (posOffPitch == dragIx)
            {
                //switch the captains etc....
                PlayerInstructionSwap(dragId, hitId, dragIx);
            }
            else if (posOffPitch == hitIx)
            {
                PlayerInstructionSwap(hitId, dragId, hitIx);
            }
            else
            {
                // Two starters or two subs give -1, which matches neither index here because both
                // are known not to be -1.
                PlayerInstructionIndexSwap(dragId, hitId, dragIx, hitIx);
            }

            //we need to update the current lineup and then tell the team instructions screen that formation has been updated. so it can draw the captains etc
            SwapPositionsInLineup(dragIx, hitIx, dragId, hitId);
        }
    }

    public void InitTactics()
    {
        // Cached here and used by DrawStartingEleven and showBestPositions. Drawing before this
        // runs would find formationBox unset.
        formationBox = UI.screens[(int)Game.Screens.TACTICS].transform.Find("TacticPitch/Formation").gameObject;
        formationSizeDelta = formationBox.GetComponent<RectTransform>().sizeDelta;
        // Example: a box 700 by 720 gives playerPosX 700 / 7 / 2 = 50 and playerPosY 720 / 9 / 2 =
        // 40.
        playerPosX = formationSizeDelta.x / numCols / 2;
        playerPosY = formationSizeDelta.y / numRows / 2;
        spacing = playerPosX;

        lineup = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup;


        // Listeners are removed before being added, so repeated calls leave one handler per
        // button.
        transform.Find("AutoPickButton").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("AutoPickButton").GetComponent<Button>().onClick.AddListener(delegate () { AutoPickTeam(); });

        GameObject ratingView = transform.Find("RatingViewButton").GetComponent<Button>().gameObject;
        ratingView.SetActive(true);
        ratingView.GetComponent<Button>().onClick.RemoveAllListeners();
        ratingView.GetComponent<Button>().onClick.AddListener(delegate () { ChangeRatingView(); });

        // The button label follows overallStats here, and ChangeRatingView flips it afterwards.
        if (overallStats)
        {
            transform.Find("RatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
        }
        else
        {
            transform.Find("RatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("attacking") + " / " + Translation.GetText("defending");
        }


        DrawTacticsScreen();

    }

    public void DrawTacticsScreen()
    {
        Translation.TranslateTacticsScreen(gameObject);
        // DrawStartingEleven comes before the other draws because it saves the formation ID that
        // DrawFormationOptions reads. It also fills currentPositions and the name colours that the
        // drag code relies on.
        DrawStartingEleven(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].FormationID);
        DrawSubs();
        DrawFormationOptions();
        DrawPlayerInstructions();
        DrawTeamInstructions();
    }

    private void DrawFormationOptions()
    {
        GameObject container = UI.screens[(int)Game.Screens.TACTICS].transform.Find("FormationOptions").gameObject;
        GameObject defaultBox = container.transform.Find("FormationContent/ScrollView/FormationPanel/FormationBox").gameObject;

        int currFormation = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].FormationID;

        // Toggles are built only on the first call, when the template is the only child. Later
        // calls keep the existing ones.
        if (defaultBox.transform.parent.childCount == 1)
        {
            for (int i = 0; i < FormationData.g_formations.Length; i++)
            {
                // Formation entries with no slots get no toggle.
                if (FormationData.g_formations[i].Length > 0)
                {
                    // Copied into a local variable on each pass, so each listener draws its own
                    // formation and not the last value of i.
                    var formationID = i;
                    GameObject boxClone = GameObject.Instantiate(defaultBox);
                    boxClone.transform.SetParent(defaultBox.transform.parent);
                    boxClone.transform.localScale = defaultBox.transform.localScale;
                    boxClone.name = "Formation " + i;
                    boxClone.transform.Find("FormationTitle").GetComponentInChildren<Text>().text = FormationData.GetName(i);

                    // On any change the box is recoloured for its new state and the pitch is
                    // redrawn. DrawStartingEleven also saves the formation as the club's, so
                    // picking a box changes the club's formation.
                    boxClone.GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
                    {
                        if (value)
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour("28599AFF");
                        }
                        else
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour("9FCBF0FF");
                        }

                        DrawStartingEleven(formationID);

                    });


                    // Setting isOn makes the Toggle raise onValueChanged, so the current formation
                    // is coloured and drawn through the listener above.
                    if (formationID == currFormation)//so we can draw the right formation regardless of users choice!
                    {
                        boxClone.GetComponent<Toggle>().isOn = true;
                    }

                    boxClone.SetActive(true);
                }
            }
        }

        // The template itself is hidden on every call so that only the clones show.
        defaultBox.SetActive(false);
    }

    //tactical options
    private void DrawTeamInstructions()
    {
        GameObject container = UI.screens[(int)Game.Screens.TACTICS].transform.Find("TeamInstructions/Content/TeamInstrPanel").gameObject;

        GameObject tacklingOption = container.transform.Find("TacklingStyle").gameObject;
        GameObject passingOption = container.transform.Find("PassingStyle").gameObject;
        GameObject tempoOption = container.transform.Find("Tempo").gameObject;
        GameObject mentalityOption = container.transform.Find("Mentality").gameObject;
        GameObject attackingOption = container.transform.Find("Attacking Style").gameObject;
        GameObject pressingOption = container.transform.Find("Pressing").gameObject;

        //Tactics enums -- default selection is intial index..
        currTacklingStyle = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].TacklingStyle;
        currPassingStyle = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PassingStyleID;
        currTempoStyle = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].TempoID;
        currMentalityStyle = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Mentality;
        currAttStyle = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].AttackingStyle;
        currPressingStyle = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PressingID;

        tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
        passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
        tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
        mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
        attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
        pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);

        tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
        // Stepping left onto 0 wraps to the last key. Example with keys 1 to 4: from 1, left gives
        // 0, which becomes 4.
        currTacklingStyle--;
            if (currTacklingStyle == 0)
            {
                currTacklingStyle = Tactics.tacklingStyles.Last().Key;//set to END OF ALLOWED ARRAY.
            }

            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].TacklingStyle = currTacklingStyle;
        });
        tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Stepping right past Count wraps to the first key. Example with keys 1 to 4: from 4,
            // right gives 5, which is above 4 and becomes 1.
            currTacklingStyle++;
            if (currTacklingStyle > Tactics.tacklingStyles.Count)
            {
                currTacklingStyle = Tactics.tacklingStyles.First().Key;
            }

            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].TacklingStyle = currTacklingStyle;
        });

        // Passing style steps and wraps the same way as tackling.
        passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currPassingStyle--;
            if (currPassingStyle == 0)
            {
                currPassingStyle = Tactics.passingStyles.Last().Key;//set to END OF ALLOWED ARRAY.
            }

            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PassingStyleID = currPassingStyle;
        });
        passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currPassingStyle++;
            if (currPassingStyle > Tactics.passingStyles.Count)
            {
                currPassingStyle = Tactics.passingStyles.First().Key;
            }

            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PassingStyleID = currPassingStyle;
        });

        // Tempo steps and wraps the same way as tackling.
        tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currTempoStyle--;
            if (currTempoStyle == 0)
            {
                currTempoStyle = Tactics.tempoStyle.Last().Key;//set to END OF ALLOWED ARRAY.
            }

            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].TempoID = currTempoStyle;
        });
        tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currTempoStyle++;
            if (currTempoStyle > Tactics.tempoStyle.Count)
            {
                currTempoStyle = Tactics.tempoStyle.First().Key;
            }

            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].TempoID = currTempoStyle;
        });

        // Mentality steps and wraps the same way as tackling.
        mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currMentalityStyle--;
            if (currMentalityStyle == 0)
            {
                currMentalityStyle = Tactics.mentalityStyle.Last().Key;//set to END OF ALLOWED ARRAY.
            }

            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Mentality = currMentalityStyle;
        });
        mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currMentalityStyle++;
            if (currMentalityStyle > Tactics.mentalityStyle.Count)
            {
                currMentalityStyle = Tactics.mentalityStyle.First().Key;
            }

            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Mentality = currMentalityStyle;
        });

        // Attacking style steps and wraps the same way as tackling.
        attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currAttStyle--;
            if (currAttStyle == 0)
            {
                currAttStyle = Tactics.attackingStyle.Last().Key;//set to END OF ALLOWED ARRAY.
            }

            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].AttackingStyle = currAttStyle;
        });
        attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currAttStyle++;
            if (currAttStyle > Tactics.attackingStyle.Count)
            {
                currAttStyle = Tactics.attackingStyle.First().Key;
            }

            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].AttackingStyle = currAttStyle;
        });

        // Pressing steps and wraps the same way as tackling.
        pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currPressingStyle--;
            if (currPressingStyle == 0)
            {
                currPressingStyle = Tactics.pressingStyle.Last().Key;//set to END OF ALLOWED ARRAY.
            }

            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PressingID = currPressingStyle;
        });
        pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            currPressingStyle++;
            if (currPressingStyle > Tactics.pressingStyle.Count)
            {
                currPressingStyle = Tactics.pressingStyle.First().Key;
            }

            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PressingID = currPressingStyle;
        });

        
    }

    private void DrawPlayerInstructions()
    {
        GameObject container = UI.screens[(int)Game.Screens.TACTICS].transform.Find("PlayerInstructions/Content").gameObject;

        GameObject captainOption = container.transform.Find("Captain").gameObject;
        GameObject penatlyOption = container.transform.Find("PenaltyTaker").gameObject;
        GameObject freeKickOption = container.transform.Find("FreeKicks").gameObject;  //fom dead ball too..
        GameObject cornerOption = container.transform.Find("CornerTaker").gameObject;
        GameObject playMakerOption = container.transform.Find("playmaker").gameObject;

        // Every button listener under the panel is removed first, since the handlers below are
        // added without removing any.
        foreach (Transform t in container.transform)
        {
            List<Button> temp = t.GetComponentsInChildren<Button>().ToList();
            temp.ForEach(i => i.onClick.RemoveAllListeners());
        }
        

        int capID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CaptainID;
        int penTakerID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTakerID;
        int freekickID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTakerID;
        int cornerID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTakerID;
        int playmakerID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PlaymakerID;

        List<int> lineupList = lineup.ToList();

        // Each stored role ID is mapped to its slot. The result is -1 when that player is not in
        // the lineup.
        capIndex = lineupList.IndexOf(capID);
        penaltyIndex = lineupList.IndexOf(penTakerID);
        freeKickIndex = lineupList.IndexOf(freekickID);
        cornerTakerIndex = lineupList.IndexOf(cornerID);
        playMakerIndex = lineupList.IndexOf(playmakerID);

        // The fallbacks are slot 0 for the captain, the last slot for penalties (22 for 23
        // entries) and slot 6 for the other three. They only change the label and the field; the
        // club keeps its stored IDs until a button is pressed.
        if (capIndex == -1)
        {
            capIndex = 0;
            capID = lineupList[capIndex];
        }
        if (penaltyIndex == -1)
        {
            penaltyIndex = lineupList.Count - 1;
            penTakerID = lineupList[penaltyIndex];
        }
        if (freeKickIndex == -1)
        {
            freeKickIndex = 6;
            freekickID = lineupList[freeKickIndex];
        }
        if (cornerTakerIndex == -1)
        {
            cornerTakerIndex = 6;
            cornerID = lineupList[cornerTakerIndex];
        }
        if (playMakerIndex == -1)
        {
            playMakerIndex = 6;
            playmakerID = lineupList[playMakerIndex];
        }


        captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(capID);
        penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(penTakerID);
        freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(freekickID);
        cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(cornerID);
        playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(playmakerID);

        //1 click
        captainOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // The captain steps through slots 0 to 10, the default range of
            // ChangePlayerInstruction. Each press writes both the ID and the index back to the
            // club.
            capIndex--;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CaptainID = lineup[capIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Captain = capIndex;
        });

        captainOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            capIndex++;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CaptainID = lineup[capIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Captain = capIndex;
        });

        penatlyOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Set-piece and playmaker roles pass startIndex 1, so slot 0 is skipped. Example: the
            // penalty fallback of 22 stepped right gives 23, which is above 10 and becomes 1.
            penaltyIndex--;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, 1);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTakerID = lineup[penaltyIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTaker = penaltyIndex;
        });

        penatlyOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            penaltyIndex++;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, 1);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTakerID = lineup[penaltyIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PenaltyTaker = penaltyIndex;
        });

        freeKickOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            freeKickIndex--;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, 1);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTakerID = lineup[freeKickIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTaker = freeKickIndex;
        });

        freeKickOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            freeKickIndex++;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, 1);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTakerID = lineup[freeKickIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].DeadballTaker = freeKickIndex;
        });

        cornerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            cornerTakerIndex--;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, 1);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTakerID = lineup[cornerTakerIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTaker = cornerTakerIndex;
        });

        cornerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            cornerTakerIndex++;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, 1);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTakerID = lineup[cornerTakerIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].CornerTaker = cornerTakerIndex;
        });

        playMakerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            playMakerIndex--;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, 1);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PlaymakerID = lineup[playMakerIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Playmaker = playMakerIndex;
        });

        playMakerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            playMakerIndex++;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, 1);
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].PlaymakerID = lineup[playMakerIndex];
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Playmaker = playMakerIndex;
        });

    }

    private string ChangePlayerInstruction(ref int playerIndex, int startIndex = 0)
    {
        // The index wraps instead of stopping, and it is written back through ref so the caller's
        // field stays in range. Example with startIndex 1: 0 becomes 10 and 11 becomes 1.
        if (playerIndex < startIndex)
        {
            playerIndex = 10;   //one click to the left of the first player wraps to player 10
        
        }
        else if (playerIndex > 10)
        {
            playerIndex = startIndex; //one click to the right of player 10 wraps to the first player
        }

        return Player.GetName(lineup[playerIndex]);
    }

    public void ChangeRatingView()
    {

        // The new view is the opposite of the current one. ToggleRating then sets overallStats to
        // match it.
        RatingView newView = overallStats ? RatingView.Individual : RatingView.Overall;

        GameObject teamContainer = transform.Find("TacticPitch/Formation").gameObject;
        ToggleRating(teamContainer, SquadView.LineUp, newView);

        GameObject subContainer = transform.Find("SquadContainer/SubBench").gameObject;
        ToggleRating(subContainer, SquadView.Subs, newView);

        // The label is flipped by comparing its text with the translated "overall", not by reading
        // overallStats.
        if (transform.Find("RatingViewButton/Text").GetComponent<Text>().text == Translation.GetText("overall"))
        {
            transform.Find("RatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("attacking") + " / " + Translation.GetText("defending");
        }
        else
        {
            transform.Find("RatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
        }


    }



    private void DrawStartingEleven(int formationID)
    {
        // Example with formationCount 27: 28 becomes 0 and -1 becomes 27.
        if (formationID > formationCount)
        {
            formationID = 0;
        }

        else if (formationID < 0)
        {
            formationID = formationCount;
        }

        currentPositionColours.Clear();
        // The clamped ID is saved to the club, including when a formation toggle calls this.
        InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].FormationID = formationID;

        // Slots are filled from 10 down to 0, so currentPositionColours ends up holding slot 10's
        // colour first.
        for (int i = 10; i >= 0; i--)
        {
            int[] pos = FormationData.g_formations[formationID][i];
            currentPositions = FormationData.g_formations[formationID];
            int posX = currentPositions[i][0];
            int posY = currentPositions[i][1];

            // The column is mirrored for placement only (6 becomes 0, 5 becomes 1). The name
            // lookup and the out-of-position colour use the stored coordinates.
            int niceXPos = SwitchPosXFormationData(pos[0]);

            //get the position.
            string posName = getFormationPositionName(pos);

            // Shirt child i on the pitch always shows lineup[i].
            int playerID = lineup[i];
            int posID = Player.GetPosition(playerID);

            int teamID = InternationalGame.Instance.GetCurrentUserClubID();

            bool isInjured = InternationalPlayer.IsInjured(playerID, InternationalGame.Instance.CurrentDate);
            bool isSuspended = InternationalPlayer.IsSuspended(playerID, teamID, 6, 1);

            bool isPlayerDefence = ((posID & 1) != 0);

            PlayerAttributes attributes = Attributes.GetAttributesForDisplay(playerID, null);  //this is null for us as we are not running attr changes for our user 

            GameObject playerTag = formationBox.transform.GetChild(i).gameObject;
            playerTag.name = "Player" + playerID;
            // Example with playerPosX 50, playerPosY 40 and a slot at column 1, row 3: the
            // mirrored column is 5, so x = 100 * 5 + 50 = 550 and y = 80 * 3 + 40 = 280.
            playerTag.GetComponent<RectTransform>().anchoredPosition = new Vector2((playerPosX * 2) * niceXPos + playerPosX, (playerPosY * 2) * pos[1] + playerPosY);

            playerTag.transform.Find("Injured").gameObject.SetActive(isInjured);
            playerTag.transform.Find("Suspended").gameObject.SetActive(isSuspended);

            // Both bar flags are cleared here, and the new amounts are set at the end of this
            // pass.
            playerTag.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().hasSet = false;
            playerTag.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().progBarFilling = false;

            playerTag.transform.Find("PlayerShirt/progbar/Image").GetComponent<UnityEngine.UI.Image>().color = isInjured ? Color.red : Helpers.HexToColour("4CB439FF");

            // The name colour shows how well the player's position mask fits this slot: white for
            // an exact fit, the orange hex colour for a near fit and red otherwise.
            playerTag.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<UnityEngine.UI.Text>().color = GetOutOfPosition(posID, posX, posY);

            //name
            playerTag.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
            //position..
            playerTag.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = posName;
            //attributes
            playerTag.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isPlayerDefence ? attributes.groupedAttrs[(int)PlayerAttributes.Grouped.ATTACK].ToString() : attributes.groupedAttrs[(int)PlayerAttributes.Grouped.ATTACK].ToString();
            // The attack, defence and overall labels show the grouped values from
            // GetAttributesForDisplay.
            playerTag.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = isPlayerDefence ? attributes.groupedAttrs[(int)PlayerAttributes.Grouped.DEFENCE].ToString() : attributes.groupedAttrs[(int)PlayerAttributes.Grouped.DEFENCE].ToString();
            playerTag.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isPlayerDefence ? attributes.groupedAttrs[(int)PlayerAttributes.Grouped.OVERALL].ToString() : attributes.groupedAttrs[(int)PlayerAttributes.Grouped.OVERALL].ToString();
            //dragid
            playerTag.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;

            //moral level
            playerTag.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(InternationalPlayer.GetMorale(playerID, InternationalGame.Instance.CurrentDate));

            //lineup index
            playerTag.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = i;

            //fitness level - team lineup
            playerTag.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = InternationalPlayer.GetFitness(playerID, DateTime.MinValue).ToString() + "%";

            //colour
            playerTag.transform.Find("PlayerShirt").GetComponent<Image>().color = i == 0 ? Color.green : Helpers.HexToColour(InternationalGame.Instance.g_CountryData[InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID].HomeColour1);

            //keep the name colour so it can be restored after a drag
            currentPositionColours.Add(playerTag.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<UnityEngine.UI.Text>().color);


            // The bar is given a fitness value out of 100.
            playerTag.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = InternationalPlayer.GetFitness(playerID, DateTime.MinValue);
            playerTag.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100f;
        }

        // The box is shown only after all eleven shirts are filled.
        formationBox.SetActive(true);
    }

    private void DrawSubs()
    {
        GameObject container = UI.screens[(int)Game.Screens.TACTICS].transform.Find("SquadContainer/SubBench").gameObject;

        // Bench child j shows lineup[11 + j]. The loop runs to the end of the lineup, so the bench
        // needs that many children.
        int ix = 11; // start of subs on lineup array
        int j = 0;
        while (ix < lineup.Length)
        {
            GameObject playerTag = container.transform.GetChild(j).gameObject;

            int playerID = lineup[ix];

            int teamID = InternationalGame.Instance.GetCurrentUserClubID();

            bool isInjured = InternationalPlayer.IsInjured(playerID, InternationalGame.Instance.CurrentDate);
            bool isSuspended = InternationalPlayer.IsSuspended(playerID, teamID, 6, 1);

            // The bench uses the preferred position, not GetPosition, for both the position label
            // and the bit 0 shirt colour.
            int prefferedPosID = PlayerData.GetPreferredPosition(playerID);
            bool isPlayerDefence = ((prefferedPosID & 1) != 0);

            PlayerAttributes attributes = Attributes.GetAttributesForDisplay(playerID, null);  //this is null for us as we are not running attr changes for our user 

            playerTag.name = "Player" + playerID;

            playerTag.transform.Find("Injured").gameObject.SetActive(isInjured);
            playerTag.transform.Find("Suspended").gameObject.SetActive(isSuspended);

            playerTag.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().hasSet = false;
            playerTag.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().progBarFilling = false;

            playerTag.transform.Find("PlayerShirt/progbar/Image").GetComponent<UnityEngine.UI.Image>().color = isInjured ? Color.red : Helpers.HexToColour("4CB439FF");

            //player id and lineup position

            playerTag.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
            playerTag.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = ix;

            //pair up grid name and player.id
            playerTag.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);

            //prefered position and attributes
            playerTag.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(prefferedPosID);

            playerTag.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isPlayerDefence ? attributes.groupedAttrs[(int)PlayerAttributes.Grouped.ATTACK].ToString() : attributes.groupedAttrs[(int)PlayerAttributes.Grouped.ATTACK].ToString();
            playerTag.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = isPlayerDefence ? attributes.groupedAttrs[(int)PlayerAttributes.Grouped.DEFENCE].ToString() : attributes.groupedAttrs[(int)PlayerAttributes.Grouped.DEFENCE].ToString();
            playerTag.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isPlayerDefence ? attributes.groupedAttrs[(int)PlayerAttributes.Grouped.OVERALL].ToString() : attributes.groupedAttrs[(int)PlayerAttributes.Grouped.OVERALL].ToString();

            //colours

            playerTag.transform.Find("PlayerShirt").GetComponent<UnityEngine.UI.Image>().color = isPlayerDefence ? Color.green : Helpers.HexToColour(InternationalGame.Instance.g_CountryData[InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID].HomeColour1);


            // The swapped flag is cleared on each bench shirt whenever the bench is redrawn.
            playerTag.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;

            //fitness level
            playerTag.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = InternationalPlayer.GetFitness(playerID, DateTime.MinValue).ToString() + "%";

            //moral level
            playerTag.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(InternationalPlayer.GetMorale(playerID, InternationalGame.Instance.CurrentDate));

            playerTag.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = InternationalPlayer.GetFitness(playerID, DateTime.MinValue);
            playerTag.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100f;

            ix++;
            j++;
        }
    }

    private string getFormationPositionName(int[] formationValues)
    {
        string positionName = string.Empty;
        float x = formationValues[0];
        float y = formationValues[1];
        // The table is indexed row first: the pair (2, 5) reads formationPositionNames[5, 2].
        positionName = Tactics.formationPositionNames[(int)y, (int)x];
        return positionName;
    }

    private Color GetOutOfPosition(int playerPos, int x, int y)
    {
        // Starts at 100, so a mask with no bits set ends as red.
        int bit = 1;
        int shortest = 100;
        // Tests up to 16 position bits. bit doubles after the first pass, so pass i tests 1 << i,
        // and each set bit adds its distance for this cell.
        for (int i = 0; i < 16; i++)
        {
            if (i > 0)
            {
                bit <<= 1;
            }
            if ((playerPos & bit) != 0)
            {
                int dist = FormationData.Grid_outtapos_multi[i, y, x];

                if (dist < shortest)
                {
                    shortest = dist;
                }
            }
        }

        int opPenalty = 100 - shortest;

        // Example: a mask with bits 0 and 2 set and distances 20 and 8 gives a shortest of 8, so
        // the orange hex colour is returned.
        if (shortest == 0)
        {
            return Color.white;
        }
        else if (shortest < 15)
        {
            return Helpers.HexToColour("FF6200FF");
        }
        else
        {
            return Color.red;
        }
    }

    private void showBestPositions(int playerID)
    {
        int posPlayerBeingDraggedMask = Player.GetPosition(playerID);

        GameObject pitchRoot = UI.screens[(int)Game.Screens.TACTICS].transform.Find("TacticPitch").gameObject;
        GameObject teamContainer = pitchRoot.transform.Find("Formation").gameObject;

        // Walks the eleven slots of the formation drawn last, using currentPositions.
        for (int i = 0; i < 11; i++)
        {
            int x = currentPositions[i][0];
            int y = currentPositions[i][1];

            int shortest = 100;
            // bit is reset to 1 for each slot, so every slot scans the mask from bit 0.
            int bit = 1;

            // A slot whose g_black_gridpos mask overlaps the dragged player's mask is skipped and
            // keeps its current colour.
            if ((posPlayerBeingDraggedMask & FormationData.g_black_gridpos[y, x]) == 0)
            {
                if (!(teamContainer.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text") is null))
                {
                    GameObject t = teamContainer.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text").gameObject;

                    for (int j = 0; j < 16; j++)
                    {
                        if (j > 0)
                        {
                            bit <<= 1;
                        }
                        if ((posPlayerBeingDraggedMask & bit) != 0)
                        {
                            int dist = FormationData.Grid_outtapos_multi[j, y, x];

                            if (dist < shortest)
                            {
                                shortest = dist;
                            }
                        }
                    }

                    // Same scale as GetOutOfPosition, except that an exact fit shows green during
                    // a drag instead of white.
                    if (shortest == 0)
                    {
                        t.GetComponent<UnityEngine.UI.Text>().color = Color.green;
                    }
                    else if (shortest < 15)
                    {
                        t.GetComponent<UnityEngine.UI.Text>().color = Helpers.HexToColour("FF6200FF");
                    }
                    else
                    {
                        t.GetComponent<UnityEngine.UI.Text>().color = Color.red;
                    }
                }
            }
        }
    }
    void ResetBestPosition()
    {
        // i reads the colour list from the end while j walks the pitch children from 0. Colours
        // were added from slot 10 down, so with 11 entries child 0 gets entry 10, which was added
        // for slot 0.
        for (int i = currentPositionColours.Count - 1, j = 0; i >= 0; i--, j++)
        {
            GameObject pitchRoot = UI.screens[(int)Game.Screens.TACTICS].transform.Find("TacticPitch").gameObject;
            GameObject teamContainer = pitchRoot.transform.Find("Formation").gameObject;

            //in here we want to set the colors for the dragged player back to what they were previously
            if (!(teamContainer.transform.GetChild(j).Find("PlayerShirt/PlayerNameBox/Text") is null))
            {
                teamContainer.transform.GetChild(j).Find("PlayerShirt/PlayerNameBox/Text").GetComponent<UnityEngine.UI.Text>().color = currentPositionColours[i];
            }
        }
    }

    private int SwitchPosXFormationData(int posX)
    {
        // Mirrors columns 0-6 as 6 minus the column, so 1 gives 5 and 3 stays 3. Any other value
        // gives 0.
        switch (posX)
        {
            case 6:
                return 0;
            case 5:
                return 1;
            case 4:
                return 2;
            case 3:
                return 3;
            case 2:
                return 4;
            case 1:
                return 5;
            case 0:
                return 6;
            default:
                return 0;
        }
    }
    //we can run this n check the prefered posiions against the player positions!
    public void ToggleRating(GameObject container, SquadView type, RatingView ratingView)
    { 

        int maxSize;
        int counter;

        // The lineup view walks 11 children and the bench view walks 12, both from child 0, so the
        // container needs at least that many.
        if (type is SquadView.LineUp)
        {
            maxSize = 11;
            counter = 0;
        }
        else
        {
            maxSize = 12;
            counter = 0;
        }

        for (int i = counter; i < maxSize; i++)
        {
            GameObject tags = container.transform.GetChild(i).gameObject;

            int playerID = lineup[i];
            int preferedPos = PlayerData.GetPreferredPosition(playerID);

            bool isPlayerDefence = ((preferedPos & 1) != 0);


            // The individual view hides the overall rating and shows attack and defence; the
            // overall view does the reverse. overallStats is set on each pass to match the chosen
            // view.
            if (ratingView is RatingView.Individual)
            {
                tags.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                tags.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                tags.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(true);
                overallStats = false;
            }
            else if (ratingView is RatingView.Overall)
            {
                tags.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(true);
                tags.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(false);
                tags.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                overallStats = true;
            }

        }
    }

}
