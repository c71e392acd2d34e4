/*
 * An in-match tactics screen for a Unity UI. It copies the managed side's lineup, draws the eleven
 * on a formation grid and the rest on a bench, and lets the user drag shirts to swap positions or
 * make substitutions. It also lets the user cycle formations, team instructions and set-piece
 * roles. Awake fills the lineup copies and calls DrawTacticsMatch. Update then runs every frame:
 * it turns a press into a drag or a player-card tap, and on release passes a valid target to
 * SwapPlayers, which updates subsPending, role slots, the stats mapping and lineup before
 * redrawing. Edits stay in lineup until ConfirmChanges copies it to currentLineup, while
 * ResetPlayerGameObjects rolls it back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Collections.Generic;

public class TacticsMatchScreen : MonoBehaviour
{
    #region fields
    /// <summary>
    /// Holds the rating view last set by ToggleRating: true when the single overall number is
    /// showing, false when attack and defence are showing.
    /// </summary>
    private bool overallStats;
    /// <summary>
    /// True until the end of the first DrawTacticsMatch. While set, DrawSubs redraws every bench
    /// slot and DrawFormationOptions rebuilds the formation boxes. ResetPlayerGameObjects sets it
    /// again to force a full redraw.
    /// </summary>
    private bool firstDraw = true;
    private GameObject tacticsScreen;
    private GameObject teamInstructions;
    /// <summary>
    /// Working copy of player IDs by lineup slot: slots 0 to 10 are on the pitch and 11 upward on
    /// the bench. Drags edit this array, so it differs from currentLineup until changes are
    /// confirmed or reset.
    /// </summary>
    public int[] lineup;
    private bool plyInstShown;
    /// <summary>
    /// Used for direction toggles that are off; instrColour marks the chosen one in
    /// SetInstructions.
    /// </summary>
    private Color noInstrColour = new Color(255, 255, 255, 0.25f);
    private Color instrColour = Color.yellow;
    public Sprite veryLowMorale;
    public Sprite lowMorale;
    public Sprite averageMorale;
    public Sprite goodMorale;
    public Sprite veryGoodMorale;
    private Image RatingStarImage;
    public Sprite OverallRatingStar;
    public Sprite OverallRatingChinaSprite;
    /// <summary>
    /// Cell coordinates of the current formation, indexed by slot 0 to 10. Each entry's [0] and [1]
    /// are read as grid column and row by DrawFormation, GetOutOfPosition and ShowBestPositions.
    /// </summary>
    private int[][] currentPositions;


    //Dragging
    private List<Color> currentPositionColours = new List<Color>();
    private bool draggingObject = false;
    private RaycastHit2D[] hits2D;
    /// <summary>
    /// The shirt picked by the last press. It stays set while the button is held and is cleared on
    /// release.
    /// </summary>
    private GameObject objectToDrag = null;
    private GameObject objectToReset = null;
    private Vector3 currentMousePos = new Vector3();
    /// <summary>
    /// Anchored position at press time, restored on release so the shirt snaps back to its slot
    /// whether or not a swap follows.
    /// </summary>
    private Vector3 originalObjectPos = new Vector3();
    /// <summary>
    /// Cleared while the direction toggles are open (ShowPlayerInstructions), which stops Update
    /// from starting or ending drags.
    /// </summary>
    private bool canDrag = true;
    /// <summary>
    /// Screen point of the press. The shirt only follows the pointer once it moves more than 5
    /// pixels from here.
    /// </summary>
    private Vector2 originalPressLocation = new Vector2();
    /// <summary>
    /// Seconds the current press has been held. A release with 0 &lt; pressTime &lt;= 0.2 opens the
    /// player card.
    /// </summary>
    private float pressTime = 0f;

    //Player Instructions
    private int capIndex;
    private int penaltyIndex;
    private int freeKickIndex;
    private int cornerTakerIndex;
    private int playMakerIndex;

    //Team Instructions
    private int currTacklingStyle;
    private int currPassingStyle;
    private int currTempoStyle;
    private int currMentalityStyle;
    private int currAttStyle;
    private int currPressingStyle;

    private Toast toast;

    /// <summary>
    /// Match tactics edited in place. inst holds the formation, team instructions and role slots;
    /// lineUp holds 1-based slot numbers that SwapPositions rearranges. Awake reads lineUp, so this
    /// must be assigned before then.
    /// </summary>
    public cTactics tacticsMatch;
    /// <summary>
    /// Per-player match stats (fitness and perf), indexed through newLineupForStats rather than by
    /// lineup slot.
    /// </summary>
    public cPlayerStats[] matchPlayerStats;
    /// <summary>
    /// When true, SwapPositions still swaps lineup but leaves newLineupForStats and
    /// tacticsMatch.lineUp untouched.
    /// </summary>
    public bool usedAllSubs = false;
    private int teamRating = 100;
    /// <summary>
    /// While true, DrawFormation and DrawSubs do not grey players in subsPending.
    /// ResetPlayerGameObjects clears it after its redraw.
    /// </summary>
    public bool cancelChanges = false;
    public bool confirmChanges = false;
    private List<int> playerRatings = new List<int>();
    private List<int> playersMorale = new List<int>();
    private List<int> playersFitness = new List<int>();
    /// <summary>
    /// Snapshot of instructions that Update compares with tacticsMatch.inst every frame to set
    /// tacticsMatch.pending.
    /// </summary>
    public cInstructions originalInst = new cInstructions();
    /// <summary>
    /// Filled only for national-team matches, in Awake. Drawing marks these players with the
    /// Injured badge and a red fitness bar.
    /// </summary>
    public List<int> injuredPlayers = new List<int>();
    public List<int> yellowCardPlayers = new List<int>();
    public List<int> sentOffPlayers = new List<int>();
    /// <summary>
    /// Bench player IDs that have not yet come on; ConfirmChanges removes anyone now in the first
    /// eleven. SwapPlayers uses it to tell an unused bench player from one who started or has
    /// already come on.
    /// </summary>
    public List<int> subLineup = new List<int>();
    /// <summary>
    /// Last confirmed lineup. Update and ResetPlayerGameObjects compare lineup with it to detect
    /// unconfirmed swaps.
    /// </summary>
    public int[] currentLineup = new int[18];
    /// <summary>
    /// IDs of players taken off the pitch in swaps not yet confirmed. Their count plus numSubsUsed
    /// is checked against the limit of 3 in Update.
    /// </summary>
    public List<int> subsPending = new List<int>();
    /// <summary>
    /// IDs of players whose substitution was confirmed. Update refuses any swap involving them.
    /// </summary>
    public List<int> subbedOff = new List<int>();
    private int numSubsUsed = 0;
    /// <summary>
    /// Set by the first SwapPositions call, after which newLineupForStatsTemp is no longer
    /// refreshed.
    /// </summary>
    public bool hasSwapped = false;
    /// <summary>
    /// Pitch players who may take a set-piece role, built by DrawPlayerInstructions without
    /// sent-off and subbed-off players.
    /// </summary>
    private List<int> playersAvailble = new List<int>();
    /// <summary>
    /// Maps lineup slot i, stored at index i + 1, to an index into matchPlayerStats. It starts as a
    /// copy of tacticsMatch.lineUp and is swapped along with the players; the length leaves room
    /// for the +1 offset.
    /// </summary>
    private int[] newLineupForStats = new int[Game.isInternational ? 24 : 19];
    /// <summary>
    /// Copy of newLineupForStats taken at the first swap, which ResetPlayerGameObjects restores
    /// from.
    /// </summary>
    private int[] newLineupForStatsTemp = new int[Game.isInternational ? 24 : 19];
    #endregion

    #region public
    /// <summary>
    /// The pitch is a grid of 7 columns by 9 rows. DrawFormation divides the formation rectangle by
    /// these to place shirts at cell centres.
    /// </summary>
    private static int numCols = 7;
    private static int numRows = 9;
    /// <summary>
    /// Highest formation ID. DrawFormation wraps IDs above it to 0 and IDs below 0 to it.
    /// </summary>
    private static int formationCount = 27;
    #endregion
    #region MonoBehaviour Methods

    private void Awake()
    {
        // Both branches copy the managed side's lineup twice, into lineup and currentLineup. The
        // two start equal, so Update shows no pending changes at first.
        if (Game.isInternational)
        {
            lineup = new int[InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup.Length];
            currentLineup = new int[lineup.Length];
            Array.Copy(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup, lineup, InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup.Length);
            Array.Copy(lineup, currentLineup, lineup.Length);
            // National-team bench: up to 12 players starting at slot 11.
            subLineup = lineup.Skip(11).Take(12).ToList();
            // The stats mapping starts as tacticsMatch.lineUp, which must fit in newLineupForStats
            // (24 entries here, 19 for clubs).
            Array.Copy(tacticsMatch.lineUp, newLineupForStats, tacticsMatch.lineUp.Length);
            // Injury badges are only filled for national-team matches; club players start with an
            // empty injuredPlayers.
            injuredPlayers.AddRange(lineup.Where(i => InternationalPlayer.IsInjured(i, InternationalGame.Instance.CurrentDate)));
        }
        else
        {
            lineup = new int[Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length];
            currentLineup = new int[lineup.Length];
            Array.Copy(Game.instance.ManagedClub[Game.instance.g_currUser].Lineup, lineup, Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length);
            Array.Copy(lineup, currentLineup, lineup.Length);
            // Club bench: up to 8 players starting at slot 11.
            subLineup = lineup.Skip(11).Take(8).ToList();
            Array.Copy(tacticsMatch.lineUp, newLineupForStats, tacticsMatch.lineUp.Length);
        }

        // Mobile and desktop use different root objects and bench title paths; the desktop club
        // screen nests the title under TacticsBG.
        if (!Game.isDesktop)
        {
            tacticsScreen = GameObject.Find("TacticsScreenMatch");
            tacticsScreen.transform.Find("SquadContainer/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
        }
        else
        {
            tacticsScreen = GameObject.Find("TacticsScreen_Desktop");
            string SubTitlePath = Game.isInternational ? "SubTitle/Text" : "TacticsBG/SubTitle/Text";
            tacticsScreen.transform.Find(SubTitlePath).GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
            tacticsScreen.transform.Find(SubTitlePath).GetComponent<Text>().text = Translation.GetText("match-tactics-subs");
        }

        // The toast shows why a drop was refused in Update.
        toast = GameObject.Find("Toast").GetComponent<Toast>();

        tacticsScreen.transform.Find("TacticsBG/Starting11/Text").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
        if (!Game.isDesktop)
        {
            tacticsScreen.transform.Find("SquadContainer/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("match-tactics-subs");
        }

        //Team Instructions
        tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/TacklingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-tacklingstyle");
        tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/PassingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-passingstyleid");
        tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Tempo/Text").GetComponent<Text>().text = Translation.GetText("inst-tempoid");
        tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Mentality/Text").GetComponent<Text>().text = Translation.GetText("inst-mentality");
        tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Attacking Style/Text").GetComponent<Text>().text = Translation.GetText("inst-attackingstyle");
        tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Pressing/Text").GetComponent<Text>().text = Translation.GetText("inst-pressingid");

        //Player Instructions
        tacticsScreen.transform.Find("PlayerInstructions/Content/Captain/Text").GetComponent<Text>().text = Translation.GetText("inst-captain");
        tacticsScreen.transform.Find("PlayerInstructions/Content/PenaltyTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-penaltytaker");
        tacticsScreen.transform.Find("PlayerInstructions/Content/FreeKicks/Text").GetComponent<Text>().text = Translation.GetText("inst-deadballtaker");
        tacticsScreen.transform.Find("PlayerInstructions/Content/CornerTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-cornertaker");
        tacticsScreen.transform.Find("PlayerInstructions/Content/playmaker/Text").GetComponent<Text>().text = Translation.GetText("inst-playmaker");

        // Drawn last, after tacticsScreen is found, because every drawing method looks up children
        // under it.
        DrawRatingView();
        DrawTacticsMatch();
    }

    private void Update()
    {
        if (canDrag)
        {
            #region DragStart
            if (Input.GetMouseButton(0))
            {
                // Only the frame the button goes down picks a target. Later frames with the button
                // held fall through to the dragging logic below.
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(ray, Mathf.Infinity);

                    if (hit.Length != 0)
                    {
                        // The first hit becomes the shirt to drag. It must carry a RectTransform
                        // and a DragDropElement, whose parentGameObject records the slot to return
                        // to.
                        objectToDrag = hit[0].transform.gameObject;
                        originalObjectPos = objectToDrag.GetComponent<RectTransform>().anchoredPosition;
                        objectToDrag.GetComponent<DragDropElement>().parentGameObject = objectToDrag.transform.parent.gameObject;
                        originalPressLocation = Input.mousePosition;
                        draggingObject = true;
                    }

                }
            }
            #endregion

            #region DragStop
            else
            {
                // This branch runs on every frame the button is up, not only on the release frame.
                // With nothing picked, objectToDrag is null and pressTime is 0, so nothing
                // happens.
                draggingObject = false;
            #region Press To Show Player Card
                // A press held 0.15 s is a tap and opens the card; one held 0.3 s does not.
                // pressTime only grows while draggingObject is set, so a press on empty space
                // never reaches this branch.
                if (pressTime > 0f && pressTime <= 0.2f)
                {
                    if (Game.isInternational)
                    {
                        ShowPlayerCardInt(objectToDrag.GetComponent<DragDropElement>().playerID);
                    }
                    else
                    {
                        ShowPlayerCard(objectToDrag.GetComponent<DragDropElement>().playerID);
                    }
                    pressTime = 0f;
                }
                #endregion
                 if (objectToDrag != null)
                {
                    // Puts back the name colours changed by ShowBestPositions before the shirt
                    // returns to its slot.
                    ResetBestPosition();
                    // Returns the shirt to its slot at the front of the sibling order, with its
                    // saved position, a z of 0 and the slot's size. This leaves it where the
                    // drawing methods expect it.
                    objectToDrag.transform.SetParent(objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform,false);
                    objectToDrag.transform.SetAsFirstSibling();
                    objectToDrag.GetComponent<RectTransform>().anchoredPosition = originalObjectPos;
                    Vector3 obDragPos = objectToDrag.GetComponent<RectTransform>().localPosition;
                    obDragPos.z = 0;
                    objectToDrag.GetComponent<RectTransform>().localPosition = obDragPos;
                    objectToDrag.GetComponent<RectTransform>().sizeDelta = objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform.GetComponent<RectTransform>().sizeDelta;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    #region Is Dragging over Other Gameobjects
                    // The drop target is read from every object under the release point. Each hit
                    // is tested in turn and may trigger its own swap.
                    RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(ray, Mathf.Infinity);

                    if (hit.Length != 0)
                    {
                        for (int i = 0; i < hit.Length; i++)
                        {
                            DragDropElement dragPlayer = objectToDrag.GetComponent<DragDropElement>();
                            DragDropElement hitPlayer = hit[i].transform.GetComponent<DragDropElement>();

                            // Skips the dragged shirt itself, hits with no DragDropElement, and
                            // pairs that differ in the lowest position bit (see PositionsCanSwap).
                            if (objectToDrag != hit[i].transform.gameObject && hitPlayer && PositionsCanSwap(objectToDrag.GetComponent<DragDropElement>().playerID, hitPlayer.playerID))
                            {
                                // A player whose substitution was confirmed can't take part in any
                                // swap.
                                if (subbedOff.Contains(hitPlayer.playerID) || subbedOff.Contains(dragPlayer.playerID))
                                {
                                    toast.ShowToast(Translation.GetText("swaperr-subbed-off-player-on-pitch"));
                                    continue;
                                }
                                // Limit of 3 substitutions. Once confirmed plus pending subs reach
                                // 3, a swap involving a bench slot is refused unless one of the
                                // pair is already pending. This still lets an unconfirmed sub be
                                // reshuffled or undone; for example, 2 used plus 1 pending blocks
                                // a new bench swap.
                                if (numSubsUsed + subsPending.Count >= 3)
                                {
                                    if (hitPlayer.lineupIndex > 10 || dragPlayer.lineupIndex > 10)
                                    {
                                        if (!subsPending.Contains(dragPlayer.playerID) && !subsPending.Contains(hitPlayer.playerID))
                                        {
                                            toast.ShowToast(Translation.GetText("swaperr-used-subs"));
                                            continue;
                                        }
                                    }
                                }
                                // A sent-off player may still change places on the pitch, but not
                                // with the bench.
                                if (sentOffPlayers.Contains(hitPlayer.playerID) || sentOffPlayers.Contains(dragPlayer.playerID))
                                {
                                    if (hitPlayer.lineupIndex > 10 || dragPlayer.lineupIndex > 10)
                                    {
                                        toast.ShowToast(Translation.GetText("swaperr-sent-off-player-off-pitch"));
                                        continue;
                                    }
                                }
                                if (Game.isInternational)
                                {
                                    // new DateTime() is DateTime.MinValue, which IsInjured reads as
                                    // the current game date, the date that Awake uses.
                                    if (InternationalPlayer.IsInjured(hitPlayer.playerID, new DateTime()) || InternationalPlayer.IsInjured( objectToDrag.GetComponent<DragDropElement>().playerID, new DateTime()))
                                    {
                                        toast.ShowToast(Translation.GetText("tact-submit-inj-suspended-err"));
                                        continue;
                                    }
                                }

                                // For national teams, a suspended or injured player in the pair
                                // skips the swap without a toast.
                                if (Game.isInternational
                                    && (InternationalPlayer.IsSuspended(objectToDrag.GetComponent<DragDropElement>().playerID, InternationalPlayer.GetClubID(objectToDrag.GetComponent<DragDropElement>().playerID))
                                    || InternationalPlayer.IsSuspended(hitPlayer.playerID, InternationalPlayer.GetClubID(hitPlayer.playerID))
                                    || InternationalPlayer.IsInjured(hitPlayer.playerID, new DateTime())
                                    || InternationalPlayer.IsInjured(objectToDrag.GetComponent<DragDropElement>().playerID, new DateTime())))
                                {
                                    continue;
                                }
                                SwapPlayers(objectToDrag,hit[i].transform.gameObject);

                            }
                        }
                    }
                    #endregion
                }
                // Cleared on every frame the button is up.
                pressTime = 0f;
                objectToDrag = null;
            }
            #endregion

            #region Dragging Logic
            if (draggingObject)
            {
                pressTime += Time.deltaTime;
                // The 5 pixel threshold keeps a tap from moving the shirt: moving 3 px leaves it
                // in place, while 6 px starts the drag.
                if (Vector2.Distance(originalPressLocation, Input.mousePosition)>5)
                {
                    // Reparented to the screen root so the shirt is drawn outside its slot. The z
                    // of 0.95 gives ScreenToWorldPoint a distance from the camera.
                    objectToDrag.transform.SetParent(tacticsScreen.transform,false);
                    currentMousePos = Input.mousePosition;
                    currentMousePos.z = (float)0.95;
                    currentMousePos = Camera.main.ScreenToWorldPoint(currentMousePos);
                    objectToDrag.transform.position = currentMousePos;
                    // Recolours pitch names on every frame of the drag to show how well this
                    // player suits each slot.
                    ShowBestPositions(objectToDrag.GetComponent<DragDropElement>().playerID);
                }
            }
            #endregion
        }

        // Checked every frame, outside the drag block, so instruction changes made through buttons
        // also count as pending.
        tacticsMatch.pending = !originalInst.equal(tacticsMatch.inst);
        bool noChangesOnPitch = lineup.SequenceEqual(currentLineup);
        if (!Game.isDesktop)
        {
            // With pending subs, changed instructions or an unconfirmed swap, the cancel button
            // turns red and becomes clickable. Otherwise it is grey and disabled, and the mobile
            // confirm button reads the "continue" text.
            if (subsPending.Count > 0 || tacticsMatch.pending || !noChangesOnPitch)
            {
                GameObject.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
                GameObject.Find("CancelBtn").GetComponent<Image>().color = Color.red;
                GameObject.Find("CancelBtn").GetComponent<Button>().enabled = true;
            }
            else
            {
                GameObject.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("continue");
                GameObject.Find("CancelBtn").GetComponent<Image>().color = Color.grey;
                GameObject.Find("CancelBtn").GetComponent<Button>().enabled = false;
            }
        }
        else
        { 
            if (subsPending.Count > 0 || tacticsMatch.pending || !noChangesOnPitch)
            {
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Image>().color = Color.red;
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Button>().enabled = true;
            }
            else
            {
                // Desktop keeps the confirm label in both states; only the cancel button changes.
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Image>().color = Color.grey;
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Button>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Substitution: every role held by outgoing slot playerIx1 passes to the player coming on from
    /// slot playerIx2. He takes slot playerIx1, so the role keeps that slot. Both are 1-based, so
    /// lineup[ix - 1] is the player. Call this before SwapPositions, because the name shown is the
    /// player who is in playerIx2's slot at this moment.
    /// </summary>
    private void PlayerInstructionSwap(int playerIx1, int playerIx2)
    {

        GameObject playerInstructions = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;
        if (playerIx1 == tacticsMatch.inst.captain)
        {
            playerInstructions.transform.Find("Captain/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1], false);
        }
        if (playerIx1 == tacticsMatch.inst.penaltytaker)
        {
            playerInstructions.transform.Find("PenaltyTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1], false);
        }
        if (playerIx1 == tacticsMatch.inst.deadballtaker)
        {
            playerInstructions.transform.Find("FreeKicks/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1], false);
        }
        if (playerIx1 == tacticsMatch.inst.cornertaker)
        {
            playerInstructions.transform.Find("CornerTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1], false);
        }
        if (playerIx1 == tacticsMatch.inst.playmaker)
        {
            playerInstructions.transform.Find("playmaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1], false);
        }

        // playersAvailble holds player IDs, so the outgoing player's entry is overwritten with the
        // incoming player's and the role arrows keep the same order. This works because lineup
        // still holds the pre-swap players here.
        for (int n = 0; n < playersAvailble.Count; n++)
        {
            if (playersAvailble[n] == lineup[playerIx1 - 1])
            {
                playersAvailble[n] = lineup[playerIx2 - 1];
            }
        }
        // Refreshes the team instruction panel and rebinds its arrows; the role labels were set
        // directly above.
        DrawTeamInstructions();
    }

    public void ResetPlayerGameObjects()
    {
        // If unconfirmed swaps exist, lineup is restored from currentLineup and the stats mapping
        // from the snapshot taken at the first swap.
        bool noChangesOnPitch = lineup.SequenceEqual(currentLineup);
        if (!noChangesOnPitch)
        {
            lineup = (int[])currentLineup.Clone();
            Array.Copy(newLineupForStatsTemp, newLineupForStats, newLineupForStats.Length);
        }
        // firstDraw makes DrawSubs redraw every bench slot and DrawFormationOptions rebuild its
        // boxes. The redraw runs while cancelChanges still holds the caller's value, so a true
        // value stops pending subs from showing grey.
        firstDraw = true;
        DrawTacticsMatch();
        cancelChanges = false;
        // Pending subs are dropped only after the redraw.
        subsPending.Clear();
    }

    public void ConfirmChanges()
    {
        // Cloned so later drags on lineup don't alter the confirmed copy.
        currentLineup = (int[])lineup.Clone();
        confirmChanges = false;
        // Pending subs become used subs, and their players are locked out of further swaps through
        // subbedOff.
        numSubsUsed += subsPending.Count;
        subbedOff.AddRange(subsPending);
        // Bench players who came on leave subLineup, so taking them off later counts as a new
        // substitution in SwapPlayers. GetRange(0, 11) needs at least 11 slots.
        subLineup.RemoveAll(i => lineup.ToList().GetRange(0, 11).Contains(i));
        subsPending.Clear();
    }
    #endregion

    #region private

    /// <summary>
    /// Determines if the players can swap given their positions
    /// </summary>
    /// <param name="playerID1"></param>
    /// <param name="playerID2"></param>
    /// <returns>Returns true id such pair of players can swap</returns>
    private bool PositionsCanSwap(int playerID1, int playerID2)
    {
        // Only the lowest position bit is compared: two players swap when both have it clear or
        // both have it set. Positions 4 and 6 can swap, while 4 and 5 can't. DrawFormation and
        // DrawSubs read this same bit as isAttacker.
        bool player1CanSwap = (Player.GetPosition(playerID1) & 1) == 0;
        bool player2CanSwap = (Player.GetPosition(playerID2) & 1) == 0;
        bool bothWithinPlay = player1CanSwap && player2CanSwap;
        bool bothOffPlay = !player1CanSwap && !player2CanSwap;

        return bothWithinPlay || bothOffPlay;
    }

    /// <summary>
    /// Swaps the players given a drag object and a hit object, additionally changes instruction when necesary
    /// </summary>
    /// <param name="dragObject">The object that is being dragged</param>
    /// <param name="hitObject">The object that is being hit</param>
    private void SwapPlayers(GameObject dragObject, GameObject hitObject)
    {
        DragDropElement dragPlayer = dragObject.GetComponent<DragDropElement>();
        DragDropElement hitPlayer = hitObject.GetComponent<DragDropElement>();

        int dragPlayerID = dragPlayer.playerID;
        int hitPlayerID = hitPlayer.playerID;

        int dragPlayerLinupIndex = dragPlayer.lineupIndex;
        int hitPlayerLinupIndex = hitPlayer.lineupIndex;
        // Read before any change, while role slots still refer to the pre-swap positions. The +1
        // turns 0-based lineup indexes into the 1-based slots that roles use.
        bool swapDragPlayerInstruction = ShouldSwapDragPlayerInstruction(dragPlayerLinupIndex + 1, hitPlayerLinupIndex + 1);
        // The swapped flag makes DrawSubs redraw these bench slots after the first draw.
        dragPlayer.swapped = true;
        hitPlayer.swapped = true;
        // An index of -1 means the element has no slot, and then nothing is swapped.
        if (dragPlayerLinupIndex != -1 && hitPlayerLinupIndex != -1)
        {
            // Returns the pitch index when one side is on the bench, and -1 for pitch-pitch or
            // bench-bench swaps.
            int playerSwapped = PlayerOffPitch(dragPlayerLinupIndex, hitPlayerLinupIndex);

            // The dragged player is on the pitch and the target on the bench, so the dragged
            // player goes off.
            if (playerSwapped == dragPlayerLinupIndex)
            {
                // Handles a bench player who was himself taken off in a pending sub. If starter S
                // was taken off for bench player B, dragging B back over S removes S from
                // subsPending, since B is still in subLineup. If the player dragged is not from
                // subLineup, he replaces the entry instead.
                if (subsPending.Contains(hitPlayerID))
                {
                    if (!subLineup.Contains(dragPlayerID))
                    {
                        int ix = subsPending.IndexOf(hitPlayerID);
                        subsPending[ix] = dragPlayerID;
                    }
                    else
                    {
                        subsPending.Remove(hitPlayerID);
                    }
                }
                else
                {
                    // A new substitution is recorded only when the player going off is not an
                    // unused bench player. Swapping out a bench player who just came on changes
                    // who comes on without using a sub.
                    if (!subLineup.Contains(dragPlayerID))
                    {
                        subsPending.Add(dragPlayerID);
                    }
                }
                // Roles on the outgoing slot pass to the incoming player; this must run before
                // SwapPositions.
                PlayerInstructionSwap(dragPlayerLinupIndex + 1, hitPlayerLinupIndex + 1);
                // The bench slot is greyed because it will hold the player going off.
                hitObject.GetComponent<Image>().color = Color.grey;
                hitPlayer.subbedOff = true;
            }
            else if (playerSwapped == hitPlayerLinupIndex)
            {
                // Mirror of the branch above, with the target on the pitch going off.
                if (subsPending.Contains(dragPlayerID))
                {
                    if (!subLineup.Contains(hitPlayerID))
                    {
                        int ix = subsPending.IndexOf(dragPlayerID);
                        subsPending[ix] = hitPlayerID;
                    }
                    else
                    {
                        subsPending.Remove(dragPlayerID);
                    }
                }
                else
                {
                    if (!subLineup.Contains(hitPlayerID))
                    {
                        subsPending.Add(hitPlayerID);
                    }
                }
                PlayerInstructionSwap(hitPlayerLinupIndex + 1, dragPlayerLinupIndex + 1);
                dragObject.GetComponent<Image>().color = Color.grey;
                dragPlayer.subbedOff = true;
            }
            else
            {
                // Pitch-pitch or bench-bench swap, where roles follow their players to the new
                // slots. Either argument order gives the same mapping, since each role matches at
                // most one of the two slots.
                if (swapDragPlayerInstruction)
                {
                    CorrectInstructionIndex(dragPlayerLinupIndex + 1, hitPlayerLinupIndex + 1);
                }
                else
                {
                    CorrectInstructionIndex(hitPlayerLinupIndex + 1, dragPlayerLinupIndex + 1);
                }
            }

            // Runs after the bookkeeping above, so pending subs and roles were worked out against
            // the old slots.
            SwapPositions(dragPlayerLinupIndex, hitPlayerLinupIndex, dragPlayerID, hitPlayerID);
        }
    }

    /// <summary>
    /// Changes indexes instructions when swap of position occurs to maintain consistency of instruction toward the player
    /// </summary>
    /// <param name="playerSwapped">The player that was swapped</param>
    /// <param name="AddedIx">The player added to instruction</param>
    private void CorrectInstructionIndex(int playerSwapped, int AddedIx)
    {
        // Each role slot is exchanged between the two positions. Swapping slots 3 and 7 moves
        // captain 3 to 7 and captain 7 to 3, and leaves captain 5 alone.
        if (playerSwapped == tacticsMatch.inst.captain)
        {
            tacticsMatch.inst.captain = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.captain)
        {
            tacticsMatch.inst.captain = playerSwapped;
        }
        if (playerSwapped == tacticsMatch.inst.penaltytaker)
        {
            tacticsMatch.inst.penaltytaker = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.penaltytaker)
        {
            tacticsMatch.inst.penaltytaker = playerSwapped;
        }
        if (playerSwapped == tacticsMatch.inst.deadballtaker)
        {
            tacticsMatch.inst.deadballtaker = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.deadballtaker)
        {
            tacticsMatch.inst.deadballtaker = playerSwapped;
        }
        if (playerSwapped == tacticsMatch.inst.cornertaker)
        {
            tacticsMatch.inst.cornertaker = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.cornertaker)
        {
            tacticsMatch.inst.cornertaker = playerSwapped;
        }
        if (playerSwapped == tacticsMatch.inst.playmaker)
        {
            tacticsMatch.inst.playmaker = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.playmaker)
        {
            tacticsMatch.inst.playmaker = playerSwapped;
        }
    }


    /// <summary>
    /// Determines if the player instruction is to be swapped to another player given an index to determine which player is dragged and hit 
    /// </summary>
    /// <param name="dragPlayerIx">The index corresponding to the dragged player - 1</param>
    /// <param name="hitPlayerIx">The index corresponding to the hit player - 1</param>
    /// <returns>Boolean, if true the instruction should be swapped, if false the instruction should not be swapped</returns>
    private bool ShouldSwapDragPlayerInstruction(int dragPlayerIx, int hitPlayerIx)
    {
        // True when the dragged slot holds any of the five roles; hitPlayerIx is not read.
        bool swapInstructions = false;
        if (dragPlayerIx == tacticsMatch.inst.captain || dragPlayerIx == tacticsMatch.inst.penaltytaker || dragPlayerIx == tacticsMatch.inst.deadballtaker || dragPlayerIx == tacticsMatch.inst.cornertaker || dragPlayerIx == tacticsMatch.inst.playmaker)
        {
            swapInstructions = true;
        }
        return swapInstructions;
    }

    /// <summary>
    /// Returns the index of the pitch player that is swapped with a bench player
    /// </summary>
    /// <param name="lineupIxPlayer1">The lineup index of player 1</param>
    /// <param name="lineupPlayerIx2">The lineup index of player 2</param>
    /// <returns>index of the pitch player swapped with a bench player, -1 otherwise</returns>
    private int PlayerOffPitch(int lineupIxPlayer1, int lineupPlayerIx2)
    {
        int playerSwapped = -1;
        // Indexes above 10 are bench slots. (12, 4) and (4, 12) both return 4, while (3, 5) and
        // (12, 14) return -1.
        if (lineupIxPlayer1 > 10 && lineupPlayerIx2 <= 10)
        {
            playerSwapped = lineupPlayerIx2;
        }
        else if (lineupPlayerIx2 > 10 && lineupIxPlayer1 <= 10)
        {
            playerSwapped = lineupIxPlayer1;
        }

        return playerSwapped;
    }

    /// <summary>
    /// Swaps positions of pair of players
    /// </summary>
    /// <param name="lineupIndexP1">The index of player 1 in lineup array</param>
    /// <param name="lineupIndexP2">The index of player 2 in lineup array</param>
    /// <param name="playerID1">The ID of player 1</param>
    /// <param name="playerID2">The ID of player 2</param>
    private void SwapPositions(int lineupIndexP1, int lineupIndexP2, int playerID1, int playerID2)
    {
        // The first swap takes a snapshot of the stats mapping for ResetPlayerGameObjects.
        if (!hasSwapped)
        {
            newLineupForStatsTemp = (int[])newLineupForStats.Clone();
            hasSwapped = true;
        }
        if (tacticsMatch != null && !usedAllSubs)
        {
            // r is the same array as tacticsMatch.lineUp, so it is changed in place.
            int[] r = tacticsMatch.lineUp;
            // Stats follow the players by exchanging the matchPlayerStats indexes stored at slot +
            // 1.
            int p1 = newLineupForStats[lineupIndexP1 + 1];
            int p2 = newLineupForStats[lineupIndexP2 + 1];
            newLineupForStats[lineupIndexP1 + 1] = p2;
            newLineupForStats[lineupIndexP2 + 1] = p1;
                
            // lineUp holds 1-based slot numbers, and the entries holding the two numbers are
            // exchanged. If lineUp[3] is 4 and lineUp[12] is 13, swapping slots 3 and 12 sets them
            // to 13 and 4. Both numbers must be present, since an index of -1 throws.
            int index1 = Array.IndexOf(r, lineupIndexP1 + 1);
            int index2 = Array.IndexOf(r, lineupIndexP2 + 1);
            r[index1] = lineupIndexP2 + 1;
            r[index2] = lineupIndexP1 + 1;

            tacticsMatch.lineUp = r;
        }
        // IDs are swapped last, then the pitch is redrawn; the bench is redrawn only if a bench
        // slot took part.
        lineup[lineupIndexP1] = playerID2;
        lineup[lineupIndexP2] = playerID1;
        DrawFormation(tacticsMatch.inst.formationid);
        if (lineupIndexP1 > 10 || lineupIndexP2 > 10)
        {
            DrawSubs();
        }
    }

    private void ShowBestPositions(int playerID)
    {
        int playerPosition = Player.GetPosition(playerID);
        GameObject tacticsPitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
        GameObject formationPlayers = tacticsPitch.transform.Find("Formation").gameObject;

        // Slot i is formation child i, as DrawFormation assigns them.
        for (int i = 0; i < 11; i++)
        {
            int x = currentPositions[i][0];
            int y = currentPositions[i][1];

            int bestPosition = 100;
            int res = 1;
            // Only cells where the player's position bits don't overlap
            // FormationData.g_black_gridpos are recoloured; the others keep their drawn colour.
            if ((playerPosition & FormationData.g_black_gridpos[y,x]) == 0)
            {
                if (formationPlayers.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text") != null)
                {
                    GameObject playerToShow = formationPlayers.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text").gameObject;
                    // res takes each single bit 1 << k for k from 0 to 15. For every bit set in
                    // the player's position, the grid value at this cell is read and the lowest is
                    // kept; position 0b101 reads the tables for k = 0 and k = 2.
                    for (int k = 0; k < 16; k++)
                    {
                        if (k > 0)
                        {
                            res <<= 1;
                        }
                        if ((playerPosition & res) != 0)
                        {
                            int posValue = FormationData.Grid_outtapos_multi[k, y, x];
                            if (posValue < bestPosition)
                            {
                                bestPosition = posValue;
                            }
                        }
                    }

                    // A value of 0 shows green, below 15 the hex colour, and anything else red,
                    // including the starting 100 when no bit is set.
                    if (bestPosition == 0)
                    {
                        playerToShow.GetComponent<Text>().color = Color.green;
                    }
                    else if (bestPosition < 15)
                    {
                        playerToShow.GetComponent<Text>().color = Helpers.HexToColour("FF6200FF");
                    }
                    else
                    {
                        playerToShow.GetComponent<Text>().color = Color.red;
                    }
                }
            }


        }
    }

    private void ResetBestPosition()
    {
        // currentPositionColours was filled from slot 10 down to 0, so entry j = Count - 1 - i
        // belongs to child i. With 11 entries, child 0 gets entry 10 and child 10 gets entry 0.
        int j = currentPositionColours.Count - 1;
        int i = 0;
        while (j >= 0)
        {
            GameObject tacticsPitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
            GameObject formationPlayers = tacticsPitch.transform.Find("Formation").gameObject;

            if (formationPlayers.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text") != null)
            {
                formationPlayers.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = currentPositionColours[j];
            }
            j--;
            i++;
        }
    }

    public void DrawTacticsMatch()
    {
        // Full redraw of pitch, bench, formation list, role panel and team panel. firstDraw is
        // cleared only after all of them have seen it.
        DrawFormation(tacticsMatch.inst.formationid);
        DrawSubs();
        DrawFormationOptions();
        DrawPlayerInstructions();
        DrawTeamInstructions();
        firstDraw = false;
    }

    public void DrawRatingView()
    {
        // The China build hides the rating toggle button.
        if (Game.instance.IsChinaBuild)
        {
            GameObject ChangeView = tacticsScreen.transform.Find("ChooseRatingViewButton").gameObject;
            ChangeView.SetActive(false);
        }
        else
        {
            GameObject ChangeView = tacticsScreen.transform.Find("ChooseRatingViewButton").gameObject;
            ChangeView.SetActive(true);
            // Listeners are removed first so repeated calls don't stack handlers.
            ChangeView.GetComponent<Button>().onClick.RemoveAllListeners();
            if (Game.isInternational)
            {
                // National teams use ChangeRatingViewInt, whose desktop bench path matches that
                // layout.
                ChangeView.GetComponent<Button>().onClick.AddListener(() => ChangeRatingViewInt());
            }
            else
            {
                ChangeView.GetComponent<Button>().onClick.AddListener(() => ChangeRatingView());
            }
            
            if (overallStats)
            {
                tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
            }
            else
            {
                tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("attacking") +  " / " + Translation.GetText("defending");
            }
        }
    }

    public void DrawPlayers()
    {
        // Redraws pitch and bench only. After the first draw, bench slots redraw only when flagged
        // swapped.
        DrawFormation(tacticsMatch.inst.formationid);
        DrawSubs();
    }



    private void DrawSubs()
    {
        Color homeC = Game.isInternational ? Helpers.HexToColour(InternationalGame.Instance.g_CountryData[InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID].HomeColour1) : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
        DateTime currDate = Game.isInternational ? InternationalGame.Instance.CurrentDate : Game.instance.CurrentDate;
        GameObject formationSubs;

        // desktop version 
        if (Game.isDesktop)
        {
            // Desktop looks up the screen again by name before drawing.
            tacticsScreen = GameObject.Find("TacticsScreen_Desktop");

            string SubBenchPath = Game.isInternational ? "SubBench" : "TacticsBG/SubBench";
                                                               
            formationSubs = tacticsScreen.transform.Find(SubBenchPath).gameObject;
        }
        // mobile version
        else
        {
            formationSubs = tacticsScreen.transform.Find("SquadContainer/SubBench").gameObject;
        }

        int max = lineup.Length;
        int firstLineupSubIx = 11;
        int firstFormationSubIx = 0;
        // Lineup slot i, from 11 upward, goes to bench child i - 11, so the bench needs at least
        // lineup.Length - 11 children.
        for (int i = firstLineupSubIx; i < max; i++)
        {
            GameObject playerSub = formationSubs.transform.GetChild(firstFormationSubIx).gameObject;
            playerSub.SetActive(true);
            // A slot is redrawn only on the first draw or after a swap flagged it; unchanged slots
            // keep what they show.
            if (playerSub.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped || firstDraw)
            {
                int playerID = lineup[i];
                // The stats index for slot i is stored at i + 1.
                int newlineupID = newLineupForStats[i + 1];
                bool injured = injuredPlayers.Contains(playerID);
                bool sentOff = sentOffPlayers.Contains(playerID);
                bool onYellow = yellowCardPlayers.Contains(playerID);
                int position = Player.GetPosition(playerID, true);
                bool isAttacker = ((position & 1) != 0);
                int countryId = PlayerData.GetCountryDataID(playerID);
                PlayerAttributes letters = Attributes.GetAttributesForDisplay(playerID);

                playerSub.name = "Player" + playerID;
                playerSub.transform.Find("Injured").gameObject.SetActive(injured);
                playerSub.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = (injured ? Color.red : Helpers.HexToColour("4CB439FF"));
                playerSub.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[newlineupID].fitness;
                playerSub.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                // A performance rating is shown only for confirmed or pending subs; the other
                // bench players show a dash.
                playerSub.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = subbedOff.Contains(playerID) || subsPending.Contains(playerID) ? matchPlayerStats[newlineupID].perf.ToString() : "-";
                playerSub.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
                playerSub.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = i;
                playerSub.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[newlineupID].fitness.ToString() + "%";
                playerSub.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
                if (!Game.isInternational)
                {
                    // Morale comes from club or national-team data and is mapped to a sprite by
                    // GetMoralSprite.
                    playerSub.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerID, currDate));
                }
                else
                {
                    playerSub.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(InternationalPlayer.GetMorale(playerID, InternationalGame.Instance.CurrentDate));
                }

                // groupedAttrs entries 2, 1 and 0 fill the attack, defence and overall labels.
                playerSub.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isAttacker ? letters.groupedAttrs[2].ToString() : letters.groupedAttrs[2].ToString();

                playerSub.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = isAttacker ? letters.groupedAttrs[1].ToString() : letters.groupedAttrs[1].ToString();
                playerSub.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isAttacker ? letters.groupedAttrs[0].ToString() : letters.groupedAttrs[0].ToString();
                playerSub.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(position);
                // Badges are hidden first and turned back on below by whichever status applies.
                playerSub.transform.Find("Suspended").gameObject.SetActive(false);
                playerSub.transform.Find("yellow").gameObject.SetActive(false);
                if (!Game.isInternational && !Game.isDesktop)
                {
                    playerSub.transform.Find("PlayerShirt/PlayerNationality").gameObject.SetActive(false);
                }

                // The China build shows the attack label and a nationality flag in place of the
                // overall rating.
                if (Game.instance.IsChinaBuild)
                {
                    if (playerSub.transform.Find("PlayerShirt/PlayerRatingOverall"))
                    {
                        playerSub.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                        playerSub.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                        playerSub.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                        playerSub.transform.Find("PlayerShirt/PlayerNationality").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(countryId));
                        playerSub.transform.Find("PlayerShirt/PlayerNationality").gameObject.SetActive(true);
                    }
                }

                // Status priority is: confirmed or pending sub (grey, keeps the yellow marker),
                // then sent off, then yellow card, then the suspension check. The lowest position
                // bit then chooses green over the home colour.
                if (subbedOff.Contains(playerID) || ((subsPending.Contains(playerID) && !cancelChanges)))
                {
                    playerSub.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                    if (onYellow)
                    {
                        playerSub.transform.Find("yellow").gameObject.SetActive(true);
                    }
                }
                else if (sentOff)
                {
                    playerSub.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                    playerSub.transform.Find("Suspended").gameObject.SetActive(true);
                }
                else if (onYellow)
                {
                    playerSub.transform.Find("yellow").gameObject.SetActive(true);
                    //Fix for goalkeeper having wrong color
                    playerSub.transform.Find("PlayerShirt").GetComponent<Image>().color = i == 0 ? Color.green : homeC;
                }
                else
                {
                    if (Game.isInternational)
                    {
                        if (InternationalPlayer.IsSuspended(playerID, InternationalPlayer.GetClubID(playerID)))
                        {
                            playerSub.transform.Find("Suspended").gameObject.SetActive(true);
                            playerSub.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                        }
                        else
                        {
                            playerSub.transform.Find("PlayerShirt").GetComponent<Image>().color = (isAttacker) ? Color.green : homeC;
                            playerSub.transform.Find("Suspended").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        playerSub.transform.Find("PlayerShirt").GetComponent<Image>().color = (isAttacker) ? Color.green : homeC;
                        playerSub.transform.Find("Suspended").gameObject.SetActive(false);
                    }
                }

                // Cleared so this slot is not redrawn until the next swap flags it.
                playerSub.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;
            }
            firstFormationSubIx++;
        }
    }

    public void ChangeOverallRatingBackground(GameObject playerClone)
    {
        // Caches the overall rating Image of the given shirt and clears its sprite on either
        // build.
        RatingStarImage = playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").GetComponent<Image>();
        if (!Game.instance.IsChinaBuild)
        {
            RatingStarImage.sprite = null;
        }
        else
        {
            RatingStarImage.sprite = null;
        }
    }

    public void ChangeRatingView()
    {
        // Toggles pitch and bench shirts, then flips the button label by comparing it with the
        // translated "overall" text. On desktop the club bench sits under TacticsBG.
        GameObject formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        ToggleRating(formation, false);
        GameObject subsBench = Game.isDesktop ? tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject : tacticsScreen.transform.Find("SquadContainer/SubBench").gameObject;
        ToggleRating(subsBench, true);

        if (tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text == Translation.GetText("overall"))
        {
            tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("attacking") + " / " + Translation.GetText("defending");
        }
        else
        {
            tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
        }

    }

    /// <summary>
    /// Same as ChangeRatingView except the desktop bench path, which matches the national-team
    /// layout in DrawSubs.
    /// </summary>
    public void ChangeRatingViewInt()
    {
        GameObject formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        ToggleRating(formation, false);
        GameObject subsBench = Game.isDesktop ? tacticsScreen.transform.Find("SubBench").gameObject : tacticsScreen.transform.Find("SquadContainer/SubBench").gameObject;
        ToggleRating(subsBench, true);

        if (tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text == Translation.GetText("overall"))
        {
            tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("attacking") + " / " + Translation.GetText("defending");
        }
        else
        {
            tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
        }

    }

    public void ToggleRating(GameObject container, bool subsBench)
    {
        int max, j;
        // Pitch covers lineup slots 0 to 10 against children 0 to 10. Bench covers slots 11 up to
        // 22 (national) or 17 (club) against children from 0, so lineup needs at least max
        // entries.
        if (!subsBench)
        {
            max = 11;
            j = 0;
        }
        else
        {
            max = Game.isInternational ? 23 : 18;
            j = 11;
        }
        int iter1 = j;
        int iter2 = 0;
        while(iter1 < max)
        {
            GameObject player = !subsBench ? container.transform.GetChild(iter1).gameObject : container.transform.GetChild(iter2).gameObject;

            int pl = lineup[iter1];
            int position = PlayerData.GetPreferredPosition(pl);
            bool isAttacker = ((position & 1) != 0);
            PlayerAttributes letters = Attributes.GetAttributesForDisplay(pl);
            // Each shirt flips from its own current state; overallStats ends with the state of the
            // last shirt processed.
            if (player.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.activeInHierarchy)
            {
                player.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                player.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                player.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(true);
                overallStats = false;
            }
            else
            {
                player.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(true);
                player.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(false);
                player.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                overallStats = true;
                // The overall number is refreshed from groupedAttrs[0] whenever it is shown.
                player.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isAttacker ? letters.groupedAttrs[0].ToString() : letters.groupedAttrs[0].ToString();
            }
            iter1++;
            iter2++;
        }
    }

    private void DrawFormation(int formationID)
    {
        Color HomeC = Game.isInternational ? Helpers.HexToColour(InternationalGame.Instance.g_CountryData[InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID].HomeColour1) : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
        DateTime currDate = Game.isInternational ? InternationalGame.Instance.CurrentDate : Game.instance.CurrentDate;
        if (Game.isDesktop)
        {
            tacticsScreen = GameObject.Find("TacticsScreen_Desktop");
        }

        // Wraps out-of-range IDs: 28 becomes 0 and -1 becomes 27, so stepping past either end
        // cycles.
        if (formationID > formationCount)
        {
            formationID = 0;
        }
        else if (formationID < 0)
        {
            formationID = formationCount;
        }

        // Lists are rebuilt on each draw: GetOutOfPosition adds one rating per slot, and the loop
        // adds one name colour per slot.
        playerRatings.Clear();
        playersMorale.Clear();
        playersFitness.Clear();
        currentPositionColours.Clear();

        // The wrapped ID is written back so the instructions and DrawFormationOptions use it.
        tacticsMatch.inst.formationid = formationID;

        GameObject tacticsPitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
        GameObject formationPlayers = tacticsPitch.transform.Find("Formation").gameObject;

        Vector2 formationSize = formationPlayers.GetComponent<RectTransform>().sizeDelta;

        // Half the width of one grid column and half the height of one row; a 700 by 900 rectangle
        // gives 50 and 50.
        float formationX = (formationSize.x / numCols) / 2;
        float formationY = (formationSize.y / numRows) / 2;

        // Slots are drawn from 10 down to 0, which gives currentPositionColours its reversed
        // order.
        for (int i = 10; i >= 0; i--)
        {
            int[] position = FormationData.g_formations[formationID][i];
            currentPositions = FormationData.g_formations[formationID];
            int x = currentPositions[i][0];
            int y = currentPositions[i][1];

            int playerID = lineup[i];
            // Stats index for slot i.
            int newLeinupID = newLineupForStats[i + 1];
            bool injured = injuredPlayers.Contains(playerID);
            bool sentOff = sentOffPlayers.Contains(playerID);
            bool onYellow = yellowCardPlayers.Contains(playerID);
            int playerPosition = Player.GetPosition(playerID);
            string POS = Tactics.getFormationPositionName(position);
            bool isAttacker = ((playerPosition & 1) != 0);
            int countryId = PlayerData.GetCountryDataID(playerID);
            PlayerAttributes letters = Attributes.GetAttributesForDisplay(playerID);
            // The column index is mirrored (0 becomes 6, 6 becomes 0), while x and y passed to
            // GetOutOfPosition stay unmirrored.
            int posXFormationData = SwitchPosXFormationData(position[0]);

            GameObject obj = formationPlayers.transform.GetChild(i).gameObject;
            obj.name = "Player" + playerID;

            // Places the shirt at the centre of its cell, with column c at formationX * (2c + 1).
            // With formationX 50, column 0 is at 50 and column 6 at 650; rows work the same way
            // with formationY.
            obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(formationX * 2 * posXFormationData + formationX, formationY * 2 * position[1] + (formationY));
            obj.transform.Find("Injured").gameObject.SetActive(injured);
            obj.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = (injured ? Color.red : Helpers.HexToColour("4CB439FF"));
            obj.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[newLeinupID].fitness;
            obj.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
            // A perf of -1 shows a dash.
            obj.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = matchPlayerStats[newLeinupID].perf == -1?"-":matchPlayerStats[newLeinupID].perf.ToString();
            obj.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[newLeinupID].fitness.ToString() + "%";
            // The name colour grades how well the slot fits; the call also appends to
            // playerRatings.
            obj.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = GetOutOfPosition(playerPosition, x, y);
            obj.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
            obj.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = isAttacker ? letters.groupedAttrs[1].ToString() : letters.groupedAttrs[1].ToString();
            obj.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isAttacker ? letters.groupedAttrs[0].ToString() : letters.groupedAttrs[0].ToString();
            obj.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = POS;
            obj.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
            obj.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = i;
            // Saved after the fit colour is set so ResetBestPosition can undo drag highlighting.
            currentPositionColours.Add(obj.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color);
            if (!Game.isInternational)
            {
                obj.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerID, currDate));
            }
            else
            {
                obj.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(InternationalPlayer.GetMorale(playerID, InternationalGame.Instance.CurrentDate));
            }
            obj.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isAttacker ? letters.groupedAttrs[2].ToString() : letters.groupedAttrs[2].ToString();
            obj.transform.Find("Suspended").gameObject.SetActive(false);
            obj.transform.Find("yellow").gameObject.SetActive(false);

            if (!Game.isInternational && !Game.isDesktop)
            {
                obj.transform.Find("PlayerShirt/PlayerNationality").gameObject.SetActive(false);
            }
            if (Game.instance.IsChinaBuild)
            {
                if (obj.transform.Find("PlayerShirt/PlayerRatingOverall"))
                {
                    obj.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(true);
                    obj.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(false);
                    obj.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                    obj.transform.Find("PlayerShirt/PlayerNationality").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(countryId));
                    obj.transform.Find("PlayerShirt/PlayerNationality").gameObject.SetActive(true);
                }
            }
            

                // Same status order as in DrawSubs; on the pitch, slot 0 gets green and the other
                // slots the home colour.
                if (subbedOff.Contains(playerID) || ((subsPending.Contains(playerID) && !cancelChanges)))
                {
                    obj.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                }
                else if (sentOff)
                {
                    obj.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                    obj.transform.Find("Suspended").gameObject.SetActive(true);
                }
                else if (onYellow)
                {
                    obj.transform.Find("PlayerShirt").GetComponent<Image>().color = i == 0 ? Color.green : HomeC;
                    obj.transform.Find("yellow").gameObject.SetActive(true);
                }
                else
                {
                    if (Game.isInternational)
                    {
                        if (InternationalPlayer.IsSuspended(playerID, InternationalPlayer.GetClubID(playerID)))
                        {
                            obj.transform.Find("Suspended").gameObject.SetActive(true);
                            obj.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                        }
                        else
                        {
                            obj.transform.Find("PlayerShirt").GetComponent<Image>().color = (i == 0) ? Color.green : HomeC;
                            obj.transform.Find("Suspended").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        obj.transform.Find("PlayerShirt").GetComponent<Image>().color = (i == 0) ? Color.green : HomeC;
                        obj.transform.Find("Suspended").gameObject.SetActive(false);
                    }
                }
        }

        formationPlayers.SetActive(true);
    }

    private Color GetOutOfPosition(int playerPos, int x, int y)
    {
        // Same lowest-value search over the 16 position bits as ShowBestPositions.
        int res = 1;
        int bestPosition = 100;
        for (int k = 0; k < 16; k++)
        {
            if (k > 0)
            {
                res <<= 1;
            }
            if ((playerPos & res) != 0)
            {
                int posValue = FormationData.Grid_outtapos_multi[k, y, x];
                if (posValue < bestPosition)
                {
                    bestPosition = posValue;
                }
            }
        }

        // Best 0 gives rating 100 and white, best 10 gives 90 and the hex colour, and best 20
        // gives 80 and red. A position with no bits set leaves best at 100, so the rating is 0.
        int playerRating = 100 - bestPosition;
        playerRatings.Add(playerRating);
        if (bestPosition == 0)
        {
            return Color.white;
        }
        else if (bestPosition < 15)
        {
            return Helpers.HexToColour("FF6200FF");
        }
        else
        {
            return Color.red;
        }
    }

    private int SwitchPosXFormationData(int posX)
    {
        // Mirrors columns 0 to 6 as 6 - posX; any other value maps to 0.
        switch (posX)
        {
            case 6: return 0;
            case 5: return 1;
            case 4: return 2;
            case 3: return 3;
            case 2: return 4;
            case 1: return 5;
            case 0: return 6;
            default: return 0;
        }
    }

    

    private void DrawFormationOptions()
    {
        GameObject formationOptions = tacticsScreen.transform.Find("FormationOptions").gameObject;
        GameObject formationOptionsBox = formationOptions.transform.Find("FormationContent/ScrollView/FormationPanel/FormationBox").gameObject;

        int currentFormationChecked = tacticsMatch.inst.formationid;
        // GetComponentsInChildren skips inactive objects by default, so the hidden template box is
        // left out.
        Toggle[] formationOptionChildren = formationOptions.transform.Find("FormationContent/ScrollView/FormationPanel").GetComponentsInChildren<Toggle>();
        for (int i = 0; i < formationOptionChildren.Length; i++)
        {
            if (formationOptionChildren[i].name == "Formation " + currentFormationChecked)
            {
                formationOptionChildren[i].isOn = true;
            }
            else
            {
                formationOptionChildren[i].isOn = false;
            }
            // Invoked by hand because setting isOn to its current value raises no event. The
            // listener then recolours each box and, for the selected one, calls DrawFormation.
            formationOptionChildren[i].onValueChanged.Invoke(formationOptionChildren[i].isOn);
        }

        // Built only on the first draw. Children after the template at index 0 are destroyed,
        // which takes effect after the current update rather than at once.
        if (firstDraw)
        {
            for (int i = 1; i < formationOptionsBox.transform.parent.childCount; i++)
            {
                Destroy(formationOptionsBox.transform.parent.GetChild(i).gameObject);
            }

            // One box per formation with data. Empty entries are skipped, so box names keep the
            // formation ID even with gaps.
            for (int i = 0; i < FormationData.g_formations.Length; i++)
            {
                if (FormationData.g_formations[i].Length > 0)
                {
                    // Copied into a per-iteration local so each listener captures its own ID
                    // rather than the shared loop variable.
                    int formationID = i;
                    GameObject boxClone = Instantiate(formationOptionsBox, formationOptionsBox.transform.parent, false) as GameObject;
                    boxClone.transform.localScale = formationOptionsBox.transform.localScale;
                    boxClone.name = "Formation " + i;
                    boxClone.transform.Find("FormationTitle").GetComponentInChildren<Text>().text = FormationData.GetName(i);

                    string colourValStr = Game.isInternational ? "28599AFF" : "4CB439FF";
                    string colourStr = Game.isInternational ? "9FCBF0FF" : "323232FF";
                    // Selecting a box gives it the highlight colour and redraws the pitch with
                    // that formation; deselecting gives it the plain colour. The palettes differ
                    // between national and club screens.
                    boxClone.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
                    {
                        if (value)
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour(colourValStr);
                            DrawFormation(formationID);
                        }
                        else
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour(colourStr);
                        }
                    });

                    // Set after the listener is added, so the current formation's box is
                    // highlighted and the pitch drawn again.
                    if (formationID == currentFormationChecked)
                    {
                        boxClone.GetComponent<Toggle>().isOn = true;
                    }

                    formationOptionsBox.SetActive(false);
                    boxClone.SetActive(true);
                }
            }
        }
    }

    private void ShowPlayerInstructions()
    {
        // Each call flips the panel; dragging is off while it is shown.
        plyInstShown = !plyInstShown;
        canDrag = !plyInstShown;

        GameObject formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;

        for (int playerIx = 0; playerIx < formation.transform.childCount; playerIx++)
        {
            Transform playerInst = formation.transform.GetChild(playerIx).transform.Find("Directions");
            if (playerInst != null)
            {
                // Copied so each listener captures its own slot; the formation child index is the
                // lineup slot.
                int lineupIx = playerIx;
                for (int i = 0; i < playerInst.transform.childCount; i++)
                {
                    Transform child = playerInst.transform.GetChild(i);
                    // Direction toggles are numbered from 1 in child order, and SetInstructions
                    // stores 0 for none.
                    int instruction = i + 1;

                    // Old listeners are removed so repeated calls don't stack them.
                    child.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
                    child.GetComponent<Toggle>().onValueChanged.AddListener((value) => { SetInstructions(value, child.gameObject, instruction, lineupIx); });
                    child.GetComponent<Toggle>().enabled = plyInstShown;
                    // Toggles that are on stay visible when the panel closes; the others are
                    // hidden.
                    if (!child.GetComponent<Toggle>().isOn)
                    {
                        child.gameObject.SetActive(plyInstShown);
                    }
                }
            }
        }
    }

    private void SetInstructions(bool value, GameObject playerInstrGO, int instruction, int lineupIx)
    {
        // Writes the direction to the managed club's PlyrInst at the lineup slot; turning a toggle
        // off stores 0.
        if (value)
        {
            playerInstrGO.transform.GetComponent<Image>().color = instrColour;
            Game.instance.ManagedClub[Game.instance.g_currUser].PlyrInst[lineupIx] = instruction;
           
        }
        else
        {
            playerInstrGO.transform.GetComponent<Image>().color = noInstrColour;
            Game.instance.ManagedClub[Game.instance.g_currUser].PlyrInst[lineupIx] = 0;
        }
    }

    private void FillDirectionIndicators(int instruction, GameObject playerDirections)
    {
        // Instruction 1 shows and selects Up, and 2 shows and selects Down; any other value leaves
        // both as they are.
        if (instruction == 1)
        {
            playerDirections.transform.Find("Up").gameObject.SetActive(true);
            playerDirections.transform.Find("Down").gameObject.SetActive(false);
            playerDirections.transform.Find("Up").GetComponent<Toggle>().isOn = true;
        }
        else if (instruction == 2)
        {
            playerDirections.transform.Find("Up").gameObject.SetActive(false);
            playerDirections.transform.Find("Down").gameObject.SetActive(true);
            playerDirections.transform.Find("Down").GetComponent<Toggle>().isOn = true;
        }
    }

    private void DrawTeamInstructions()
    {
        GameObject teamInstrPanel = tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel").gameObject;
        GameObject tacklingOption = teamInstrPanel.transform.Find("TacklingStyle").gameObject;
        GameObject passingOption = teamInstrPanel.transform.Find("PassingStyle").gameObject;
        GameObject tempoOption = teamInstrPanel.transform.Find("Tempo").gameObject;
        GameObject mentalityOption = teamInstrPanel.transform.Find("Mentality").gameObject;
        GameObject attackingOption = teamInstrPanel.transform.Find("Attacking Style").gameObject;
        GameObject pressingOption = teamInstrPanel.transform.Find("Pressing").gameObject;

        // Listeners are removed first because this runs again after substitutions, and each run
        // adds new ones.
        foreach (Transform child in teamInstrPanel.transform)
        {
            List<Button> allButtons = child.GetComponentsInChildren<Button>().ToList();
            allButtons.ForEach(i => i.onClick.RemoveAllListeners());
        }

        // Working copies. The closures below edit them and write each change straight back to
        // tacticsMatch.inst, which Update compares with originalInst.
        currTacklingStyle = tacticsMatch.inst.tacklingstyle;
        currPassingStyle = tacticsMatch.inst.passingstyleid;
        currTempoStyle = tacticsMatch.inst.tempoid;
        currMentalityStyle = tacticsMatch.inst.mentality;
        currAttStyle = tacticsMatch.inst.attackingstyle;
        currPressingStyle = tacticsMatch.inst.pressingid;

        tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
        passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
        tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
        mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
        attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
        pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);

        // Left wraps at 0 to the last key, and right wraps past Count to the first key; both
        // assume keys run 1 to Count. With keys 1 to 3, left from 1 goes to 3 and right from 3
        // goes to 1.
        tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTacklingStyle--;
            if (currTacklingStyle == 0) { currTacklingStyle = Tactics.tacklingStyles.Last().Key; }
            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            tacticsMatch.inst.tacklingstyle = currTacklingStyle;
        });

        tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTacklingStyle++;
            if (currTacklingStyle > Tactics.tacklingStyles.Count) { currTacklingStyle = Tactics.tacklingStyles.First().Key; }
            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            tacticsMatch.inst.tacklingstyle = currTacklingStyle;
        });

        // Passing, tempo, mentality, attacking and pressing follow the same wrap rules as
        // tackling.
        passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPassingStyle--;
            if (currPassingStyle == 0) { currPassingStyle = Tactics.passingStyles.Last().Key; }
            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            tacticsMatch.inst.passingstyleid = currPassingStyle;
        });

        passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPassingStyle++;
            if (currPassingStyle > Tactics.passingStyles.Count) { currPassingStyle = Tactics.passingStyles.First().Key; }
            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            tacticsMatch.inst.passingstyleid = currPassingStyle;
        });

        tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTempoStyle--;
            if (currTempoStyle == 0) { currTempoStyle = Tactics.tempoStyle.Last().Key; }
            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            tacticsMatch.inst.tempoid = currTempoStyle;
        });

        tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTempoStyle++;
            if (currTempoStyle > Tactics.tempoStyle.Count) { currTempoStyle = Tactics.tempoStyle.First().Key; }
            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            tacticsMatch.inst.tempoid = currTempoStyle;
        });

        mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currMentalityStyle--;
            if (currMentalityStyle == 0) { currMentalityStyle = Tactics.mentalityStyle.Last().Key; }
            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            tacticsMatch.inst.mentality = currMentalityStyle;
        });

        mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currMentalityStyle++;
            if (currMentalityStyle > Tactics.mentalityStyle.Count) { currMentalityStyle = Tactics.mentalityStyle.First().Key; }
            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            tacticsMatch.inst.mentality = currMentalityStyle;
        });

        attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currAttStyle--;
            if (currAttStyle == 0) { currAttStyle = Tactics.attackingStyle.Last().Key; }
            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            tacticsMatch.inst.attackingstyle = currAttStyle;
        });

        attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currAttStyle++;
            if (currAttStyle > Tactics.attackingStyle.Count) { currAttStyle = Tactics.attackingStyle.First().Key; }
            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            tacticsMatch.inst.attackingstyle = currAttStyle;
        });

        pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPressingStyle--;
            if (currPressingStyle == 0) { currPressingStyle = Tactics.pressingStyle.Last().Key; }
            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            tacticsMatch.inst.pressingid = currPressingStyle;
        });

        pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPressingStyle++;
            if (currPressingStyle > Tactics.pressingStyle.Count) { currPressingStyle = Tactics.pressingStyle.First().Key; }
            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            tacticsMatch.inst.pressingid = currPressingStyle;
        });
    }

    private void DrawPlayerInstructions()
    {
        GameObject playerInstructions = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;
        GameObject captainOption = playerInstructions.transform.Find("Captain").gameObject;
        GameObject penatlyOption = playerInstructions.transform.Find("PenaltyTaker").gameObject;
        GameObject freeKickOption = playerInstructions.transform.Find("FreeKicks").gameObject;
        GameObject cornerOption = playerInstructions.transform.Find("CornerTaker").gameObject;
        GameObject playMakerOption = playerInstructions.transform.Find("playmaker").gameObject;
        
        // Listeners are removed first so redraws don't stack handlers.
        foreach(Transform child in playerInstructions.transform)
        {
            List<Button> allButtons = child.GetComponentsInChildren<Button>().ToList();
            allButtons.ForEach(i => i.onClick.RemoveAllListeners());
        }
        // Takes the first eleven IDs. Sent-off and subbed-off players are set to 0 rather than
        // removed, so positions still match lineup slots in the role search below.
        playersAvailble = lineup.ToList().GetRange(0, 11);
        for (int i = 0; i < playersAvailble.Count; i++)
        {
            if (sentOffPlayers.Contains(playersAvailble[i]) || subbedOff.Contains(playersAvailble[i]))
            {
                playersAvailble[i] = 0;
            }
        }

        int captainID = -1;
        int penaltyID = -1;
        int freeKickID = -1;
        int cornerID = -1;
        int playMakerID = -1;
        // A role is found when the player at its 1-based slot is still available; a role on an
        // unavailable player stays at -1.
        for (int i = 0; i < 11; i++)
        {
            if (playersAvailble[i] == lineup[tacticsMatch.inst.captain - 1])
            {
                captainID = playersAvailble[i];
            }
            if (playersAvailble[i] == lineup[tacticsMatch.inst.penaltytaker - 1])
            {
                penaltyID = playersAvailble[i];
            }
            if (playersAvailble[i] == lineup[tacticsMatch.inst.deadballtaker - 1])
            {
                freeKickID = playersAvailble[i];
            }
            if (playersAvailble[i] == lineup[tacticsMatch.inst.cornertaker - 1])
            {
                cornerID = playersAvailble[i];
            }
            if (playersAvailble[i] == lineup[tacticsMatch.inst.playmaker - 1])
            {
                playMakerID = playersAvailble[i];
            }
        }
        playersAvailble.RemoveAll(i => i == 0);
        // Defaults for roles not found: the captain is the first available player, the penalty
        // taker the last, and free kick, corner and playmaker the sixth. The last three need at
        // least 6 available players, and each choice is written back as a 1-based slot.
        if (captainID == -1)
        {
            captainID = playersAvailble[0];
            tacticsMatch.inst.captain = Array.IndexOf(lineup, captainID) + 1;
        }
        if (penaltyID == -1)
        {
            penaltyID = playersAvailble[playersAvailble.Count - 1];
            tacticsMatch.inst.penaltytaker = Array.IndexOf(lineup, penaltyID) + 1;
        }
        if (freeKickID == -1)
        {
            freeKickID = playersAvailble[5];
            tacticsMatch.inst.deadballtaker = Array.IndexOf(lineup, freeKickID) + 1;
        }
        if (cornerID == -1)
        {
            cornerID = playersAvailble[5];
            tacticsMatch.inst.cornertaker = Array.IndexOf(lineup, cornerID) + 1;
        }
        if (playMakerID == -1)
        {
            playMakerID = playersAvailble[5];
            tacticsMatch.inst.playmaker = Array.IndexOf(lineup, playMakerID) + 1;
        }

        // Captain cycling starts from index 0. The other roles start from index 1, skipping the
        // first available player, who is slot 0 while that player is available.
        int includeGkIndex = 0;
        int excludeGKIndex = 1;
        // Indexes into playersAvailble, not lineup slots.
        capIndex = playersAvailble.IndexOf(captainID);
        penaltyIndex = playersAvailble.IndexOf(penaltyID);
        freeKickIndex = playersAvailble.IndexOf(freeKickID);
        cornerTakerIndex = playersAvailble.IndexOf(cornerID);
        playMakerIndex = playersAvailble.IndexOf(playMakerID);
        captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(captainID, false);
        penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(penaltyID, false);
        freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(freeKickID, false);
        cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(cornerID, false);
        playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(playMakerID, false);
        // Each click moves the index, wraps it in ChangePlayerInstruction, then stores the chosen
        // player's lineup slot + 1 as the role.
        captainOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            capIndex--;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex, includeGkIndex);
            tacticsMatch.inst.captain = Array.IndexOf(lineup, playersAvailble[capIndex]) + 1;
        });

        captainOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            capIndex++;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex, includeGkIndex);
            tacticsMatch.inst.captain = Array.IndexOf(lineup, playersAvailble[capIndex]) + 1;
        });

        penatlyOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            penaltyIndex--;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, excludeGKIndex);
            tacticsMatch.inst.penaltytaker = Array.IndexOf(lineup, playersAvailble[penaltyIndex]) + 1;
        });

        penatlyOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            penaltyIndex++;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, excludeGKIndex);
            tacticsMatch.inst.penaltytaker = Array.IndexOf(lineup, playersAvailble[penaltyIndex]) + 1;
        });

        freeKickOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            freeKickIndex--;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, excludeGKIndex);
            tacticsMatch.inst.deadballtaker = Array.IndexOf(lineup, playersAvailble[freeKickIndex]) + 1;
        });
        freeKickOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            freeKickIndex++;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, excludeGKIndex);
            tacticsMatch.inst.deadballtaker = Array.IndexOf(lineup, playersAvailble[freeKickIndex]) + 1;
        });

        cornerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            cornerTakerIndex--;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, excludeGKIndex);
            tacticsMatch.inst.cornertaker = Array.IndexOf(lineup, playersAvailble[cornerTakerIndex]) + 1;
        });
        cornerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            cornerTakerIndex++;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, excludeGKIndex);
            tacticsMatch.inst.cornertaker = Array.IndexOf(lineup, playersAvailble[cornerTakerIndex]) + 1;
        });

        playMakerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            playMakerIndex--;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, excludeGKIndex);
            tacticsMatch.inst.playmaker = Array.IndexOf(lineup, playersAvailble[playMakerIndex]) + 1;
        });
        playMakerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            playMakerIndex++;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, excludeGKIndex);
            tacticsMatch.inst.playmaker = Array.IndexOf(lineup, playersAvailble[playMakerIndex]) + 1;
        });
    }

    private string ChangePlayerInstruction(ref int playerIndex, int startIndex = 0)
    {
        // With 10 available players and startIndex 1, index 0 wraps to 9 and index 10 wraps to 1.
        // The ref lets the caller's field keep the wrapped value.
        if (playerIndex < startIndex) { playerIndex = playersAvailble.Count - 1; }
        else if (playerIndex > playersAvailble.Count - 1) { playerIndex = startIndex; }
        return Player.GetName(playersAvailble[playerIndex],false);
    }



    private Sprite GetMoralSprite(int morale)
    {
        // Bands on integer morale: up to 2 very low, 3 to 4 low, 5 to 6 average, 7 to 8 good, and
        // above 8 very good. A morale of 6 gives average and 9 gives very good.
        if (morale <= 2)
        {
            return veryLowMorale;
        }
        else if (morale > 2 && morale <= 4)
        {
            return lowMorale;
        }
        else if (morale > 4 && morale <= 6)
        {
            return averageMorale;
        }
        else if (morale > 6 && morale <= 8)
        {
            return goodMorale;
        }
        else
        {
            return veryGoodMorale;
        }
    }

    private void ShowPlayerCard(int playerID)
    {
        // Opens the club player card in the overlay modal for the current user's club.
        GameObject overlayCanvas = GameObject.Find("OverlayCanvasMatch");
        GameObject ReportModalCardPanel = overlayCanvas.transform.Find("ModalPanel/PlayerProfileModalCard").gameObject;
        ReportModalCardPanel.SetActive(true);
        overlayCanvas.transform.Find("ModalPanel").gameObject.SetActive(true);
        ReportModalCardPanel.GetComponent<PlayerProfileScreen>().InitPlayerProfileScreenCard(true, playerID, Game.GetCurrentUserClubID());
    }

    private void ShowPlayerCardInt(int playerID)
    {
        // National-team version, using the international card and the managed side's ClubID.
        GameObject overlayCanvas = GameObject.Find("OverlayCanvasMatch");
        GameObject ReportModalCardPanel = overlayCanvas.transform.Find("ModalPanel/PlayerProfileModalCard_Int").gameObject;
        ReportModalCardPanel.SetActive(true);
        overlayCanvas.transform.Find("ModalPanel").gameObject.SetActive(true);
        ReportModalCardPanel.GetComponent<PlayerProfileScreenInternational>().InitPlayerProfileScreenCard(true, playerID, InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID);
    }
    #endregion
}
