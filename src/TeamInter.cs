/*
 * Builds one side of an international match and adjusts it while the match runs. LoadTeam either
 * copies the managed club's saved lineup and tactics or, for any other club, picks a formation,
 * fills a 23-slot squad with PickTeam and sets styles and set-piece roles with PickTactics. During
 * play, ChangeTactics reads the shared TacticInfo and shifts styles by minute, score and red
 * cards. It also makes injury and red-card changes through GetBestSub and IsFitToPlay. These
 * methods read and write the global g_tacticaction, g_tacticinfo and g_tm_aim, so each call
 * overwrites what the previous call left there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class TeamInter
{

  /// <summary>
  /// Used as the key into InternationalGame's g_ClubPlayer and g_InternationalTeamData and compared
  /// with the managed club's ClubID; LoadTeam sets it before PickTeam and SetPlyInstructions read
  /// it.
  /// </summary>
  public int clubid ; //TEAM 1 or 2
  /// <summary>
  /// Selects the aim table in SetTmInstructions: 0 uses g_team_aims_drawok, 1 g_team_aims_win, 2
  /// g_team_aims_mustwin, and any other value adds no offset.
  /// </summary>
  public int aim ;//TEAM 1 or 2
  /// <summary>
  /// 23 player ids. Slot 0 is the keeper, 1..10 are the other starters in formation order and
  /// 11..22 are the bench; 0 marks an empty slot.
  /// </summary>
  public int[] lineup ;
  /// <summary>
  /// Rating per lineup slot; every swap in PickTeam moves lineup and plyrating together so the two
  /// arrays stay aligned.
  /// </summary>
  public int[] plyrating ;
  /// <summary>
  /// LoadTeam fills only the first 11 entries of shirtnum, fitness and morale.
  /// </summary>
  public int[] shirtnum ;
  public int[] fitness ;
  public int[] morale ;

  /// <summary>
  /// Index into FormationData.g_formations, whose rows give each starter's grid x and y.
  /// </summary>
  public int formationid ;
  public int tacklingstyle ;
  public int mentality ;
  public int passingstyleid ;
  public int attackingstyle ;
  public int tempoid ;
  public int pressingid ;

  public bool counterattack ;
  public bool menbehindball ;
  public bool tightmarking ;
  public bool playoffside ;
  public bool useplaymaker ;
  public bool usetargetman ;

  /// <summary>
  /// The six role fields hold lineup slot numbers (the k picked in SetPlyInstructions), not player
  /// ids.
  /// </summary>
  public int  captain  ;
  public int  penaltytaker ;
  public int  deadballtaker ;
  public int  cornertaker ;
  public int  playmaker  ;
  public int  targetman  ;

  /// <summary>
  /// One instruction value per starter; zeroed for computer-picked teams.
  /// </summary>
  public int[] plyrinst ;

  /// <summary>
  /// Defaults give aim 1 and style values inside the ranges SetTmInstructions clamps to (1..5 for
  /// tackling and mentality, 1..3 for tempo); LoadTeam overwrites them.
  /// </summary>
  public TeamInter()
  {
    clubid = 0;
    aim = 1;
    lineup = new int[23];
    plyrating = new int[23];
    shirtnum = new int[23];
    fitness = new int[23];
    morale = new int[23];

    formationid = 0;
    tacklingstyle = 3;
    mentality = 3;
    passingstyleid = 2;
    attackingstyle = 1;
    tempoid = 2;
    pressingid = 2;

    counterattack = false;
    menbehindball = false;
    tightmarking = false;
    playoffside = false;
    useplaymaker = false;
    usetargetman = false;

    captain = 0;
    penaltytaker = 0;
    deadballtaker = 0;
    cornertaker = 0;
    playmaker = 0;
    targetman = 0;

    plyrinst = new int[11];
  }

  /// <summary>
  /// Fills lineup and plyrating in several passes. First a greedy position match, best-rated first,
  /// with optional random skips set by strength. Then passes that fill gaps, promote better bench
  /// players, force empty starting slots full and fill the bench. Last, two keeper checks. Uses
  /// this.clubid for the squad and for suspensions, so clubid must be set first.
  /// </summary>
  public void PickTeam(int formationid,DateTime thedate,int strength, int compType, int compID)
  {
    List<int> players;
    List<KeyValuePair<int, int> > rats;
    {
      // Candidates are the club's full squad, rated by matchday rating for the game's current date
      // rather than thedate.
      players = InternationalGame.Instance.g_ClubPlayer[clubid].GetPlayersNonStatic();
      rats = new List<KeyValuePair<int, int> >();
      for(int idx=0;idx<players.Count;idx++)
      {
        int theply = players[idx];
        rats.Add(new KeyValuePair<int, int>(theply, Player.GetMatchDayRating(theply,Game.instance.CurrentDate) ));
      }
      // Ascending sort, so the best player is last and the selection loop below walks from the
      // end.
      rats.Sort((KeyValuePair<int, int> x,KeyValuePair<int, int> y) => { return x.Value.CompareTo(y.Value); });
      players = rats.Select (kv => kv.Key).ToList ();
    }

    // playerrating[i] stays the rating of players[i] because both come from the same sorted list.
    int[] playerrating = rats.Select (kv => kv.Value).ToArray ();

    int size = players.Count;
    int clubnum = clubid;
    int[,] g_black_gridpos = FormationData.g_black_gridpos;
    int[][][] g_formations = FormationData.g_formations;

    int num = 23;

    int[] plypos = new int[num];

    // Slots 0 and 11 take position bit 1, the same bit CheckIfKeeperIsPlayingOutfield treats as
    // keeper, so the first bench slot is reserved for a second keeper.
    plypos[0] = 1;
    lineup[0] = 0;
    plyrating[0] = 0;
    int i_pos;
    int j_pos;
    int i;

    // Each starter slot gets its position bits from g_black_gridpos[y, x], using the formation's x
    // and y for that slot.
    for(i=1;i<11;i++)
    {
      i_pos = g_formations[formationid][i][0];
      j_pos = g_formations[formationid][i][1];
      plypos[i] = g_black_gridpos[j_pos,i_pos];
      lineup[i] = 0;
      plyrating[i] = 0;
    }
    plypos[11] = 1;
    lineup[11] = 0;
    plyrating[11] = 0;

    // Bench slots cycle by i % 3: 12 is DEF, 13 MID, 14 ATT, 15 DEF, and so on up to 22 (ATT).
    for(i=12;i<num;i++)
    {
      if (i%3 == 0) plypos[i] = Constants.PROPLAYER_DEF;
      if (i%3 == 1) plypos[i] = Constants.PROPLAYER_MID;
      if (i%3 == 2) plypos[i] = Constants.PROPLAYER_ATT;
      lineup[i] = 0;
      plyrating[i] = 0;
    }

    int mod = 999;
    int forcecount = 0;
    // Higher strength tries a smaller mod (more frequent skips) and a larger skip count, falling
    // through to a weaker setting whenever the squad is too small. Example: strength 3 with 30
    // players fails 30 > 31, then case 2 passes 30 > 28, giving mod 3 and forcecount 5.
    switch(strength)
    {
    case 3:
      {
        mod=2;
        forcecount=8;
        if(size>num+forcecount)
          break;
      }
      goto case 2;
    case 2:
      {
        mod = 3;
        forcecount = 5;
        if(size>num+forcecount)
          break;
      }
      goto case 1;
    case 1:
      {
        mod = 9;
        forcecount = 2;
        if(size>num+forcecount)
          break;
      }
      goto default;
    default:
      {
        mod = 9999;
        forcecount = 0;
      }
      break;
    }


    int added = 0;
    int counter = 0;
    // Walks from the best-rated player down until 23 slots are filled or the squad runs out;
    // counter is reset per player.
    i = size-1;
    while(added<num && i>=0 )
    {
      counter = 0;

      // While skips remain and the squad is large enough, a random draw divisible by mod drops the
      // current player (the best still unplaced). Each drop uses up one skip.
      if(forcecount>0 && size > num+forcecount && ((InternationalGame.Instance.Random.GetRand()%mod)==0) )
      {
        forcecount--;
        i=i - 1;
        continue;
      }

      // Injured or suspended players are passed over and never enter the lineup through this loop.
      if(  InternationalPlayer.IsInjured (players[i], thedate) == false &&  InternationalPlayer.IsSuspended (players[i] ,clubnum, compType, compID) == false)
      {
        for ( int j=0;j<num;j++)
        {
          if( ( InternationalGame.Instance.g_PlayerData[players[i] ].Position & plypos[j])!=0 && lineup[j] == 0)
          {
            // A player with a preferred position takes only a starting slot (j < 11) matching it.
            // Otherwise the first other open slot his Position bits allow is remembered as a
            // fallback.
            if(  PlayerData.GetPreferredPosition (players[i]) > 0 )
            {
              if( ( PlayerData.GetPreferredPosition (players[i]) & plypos[j])!=0 && j<11)
              {
                lineup[j] = players[i];
                plyrating[j] = playerrating[i];
                added++;
                break;
              }
              else if (counter == 0)
              {
                // Because 0 means "no fallback", slot 0 can never be remembered, so a keeper whose
                // preference misses slot 0 cannot land there by this route.
                counter = j;
              }
            }
            else{
              lineup[j] = players[i];
              plyrating[j] = playerrating[i];
              added++;
              break;
            }
          }
          // Reached only when no break happened for this player. He is then put in the remembered
          // fallback slot, if any; otherwise he stays out.
          if ( j == num-1 && counter != 0)
          {
            lineup[counter] = players[i];
            plyrating[counter] = playerrating[i];
            added++;
          }
        }
      }

      i--;
    }

    // Any slot still empty gets an eligible player not already listed. The inner loop has no
    // break, so the last assignment wins: the lowest-rated eligible player not elsewhere in the
    // lineup. plyrating for that slot is left unchanged.
    int b = lineup.Length;
    while (b-- > 0)
    {
      if (lineup[b] == 0)
      {
        i = size;
        while (i-- > 0)
        {
          if (InternationalPlayer.IsInjured (players[i], thedate) == false && 
              InternationalPlayer.IsSuspended (players[i] ,clubnum, compType, compID) == false && 
              !lineup.Contains(players[i]))
          {
            lineup[b] = players[i];
          }
        }
      }
    }

    int k;
    int poscounter = 0;
    int significantPlayer = 0;
    int significantPlayerIndex = 0;

    // For each non-keeper bench player, look for a starting slot he can fill whose starter rates
    // lower. A two-step move is also considered: that starter shifts to another slot k whose
    // occupant rates lower still.
    for ( i=11;i<num;i++)
    {
      if(InternationalGame.Instance.g_PlayerData.ContainsKey(lineup[i]))
      {
        if(( InternationalGame.Instance.g_PlayerData[lineup[i] ].Position & Constants.PROPLAYER_GK)==0)
        {
          int benchRating = plyrating[i];
          poscounter = i;
          significantPlayerIndex = 0;
          significantPlayer = 0;

          for(int j=1;j<11;j++)
          {
            if(( InternationalGame.Instance.g_PlayerData[lineup[i] ].Position & plypos[j])!=0)
            {
              int lowestStartingRating = 99;
              int currentStartingRating = plyrating[j];
              // A direct swap target j is recorded when the bench rating beats the starter's; the
              // inner k loop can replace it with a rotation through k.
              if(benchRating > currentStartingRating && currentStartingRating< lowestStartingRating)
              {
                lowestStartingRating = currentStartingRating;
                significantPlayerIndex = j;
                significantPlayer = 0;
              }

              for(k=1;k<11;k++)
              {
                if(InternationalGame.Instance.g_PlayerData.ContainsKey(lineup[j]) && ( InternationalGame.Instance.g_PlayerData[lineup[j] ].Position & plypos[k])!=0 && j!=k)
                {
                  int secondSignificantRating = plyrating[k];
                  if(benchRating > secondSignificantRating && secondSignificantRating< lowestStartingRating)
                  {
                    lowestStartingRating = secondSignificantRating;
                    significantPlayerIndex = j;
                    significantPlayer = k;
                  }
                }
              }  

            }
          }
          if(significantPlayerIndex>0)
          {
            // Three-way rotation: the starter at j moves to slot k, the bench player takes slot j,
            // and the player from slot k drops to the bench slot.
            if(significantPlayer>0)
            {
              int temp;
              temp=lineup[significantPlayer];
              lineup[significantPlayer] = lineup[significantPlayerIndex];
              lineup[significantPlayerIndex] = lineup[poscounter];
              lineup[poscounter] = temp;
              temp=plyrating[significantPlayer];
              plyrating[significantPlayer] = plyrating[significantPlayerIndex];
              plyrating[significantPlayerIndex] = plyrating[poscounter];
              plyrating[poscounter] = temp;
            }
            else
            {
              // Plain swap between the bench slot and starting slot j, ratings moving with them.
              int temp;
              temp=lineup[significantPlayerIndex];
              lineup[significantPlayerIndex] = lineup[poscounter];
              lineup[poscounter] = temp;
              temp=plyrating[significantPlayerIndex];
              plyrating[significantPlayerIndex] = plyrating[poscounter];
              plyrating[poscounter] = temp;
            }
          }
        }
      }
    }

    // Any starting slot still empty is filled from its line group, chosen from the slot's DEF, MID
    // or ATT bit. Candidates are scanned from index 0 upward, so the lowest-rated eligible player
    // is taken first.
    for (i = 1; i < 11; i++)
    {
      if (lineup[i] == 0)
      {
        if ((plypos[i] & Constants.PROPLAYER_DEF) != 0)
        {
          poscounter = Constants.PROPLAYER_DEF;
        }
        else if ((plypos[i] & Constants.PROPLAYER_MID) != 0)
        {
          poscounter = Constants.PROPLAYER_MID;
        }
        else
        {
          poscounter = Constants.PROPLAYER_ATT;
        }

        for (int j = 0; j < size; j++)
        {
          if ((InternationalGame.Instance.g_PlayerData[players[j]].Position & poscounter) > 0)
          {
            if( InternationalPlayer.IsInjured (players[j], thedate) == false && 
                InternationalPlayer.IsSuspended (players[j] ,clubnum, compType, compID) == false)
            {
              bool isInLineup = false;
              for (k = 0; k <lineup.Length ; k++)
              {
                if (lineup[k] == players[j])
                {
                  // A candidate found on the bench is taken off it, clearing that bench slot, so
                  // he can move up; one already starting is skipped.
                  if (k >= 11)
                  {
                    lineup[k] = 0;
                    plyrating[k] = 0;
                  }
                  else
                  {
                    isInLineup = true;
                  }

                  break;
                }
              }

              if (!isInLineup)
              {
                lineup[i] = players[j];
                plyrating[i] = playerrating[j];
                break;
              }
            }
          }
        }
        // If no player of the right line group was available, any eligible player is used, with
        // the same bench-to-start rule.
        if (lineup[i] == 0)
        {
          for (int j = 0; j < size; j++)
          {
            if( InternationalPlayer.IsInjured (players[j], thedate) == false &&  
                InternationalPlayer.IsSuspended (players[j] ,clubnum, compType, compID) == false)
            {
              bool isInLineup = false;
              for (k =0 ; k <lineup.Length ; k++)
              {
                if (lineup[k] == players[j])
                {
                  if (k >= 11)
                  {
                    lineup[k] = 0;
                    plyrating[k] = 0;
                  }
                  else
                  {
                    isInLineup = true;
                  }

                  break;
                }
              }
              if (!isInLineup)
              {
                if (i == 0 && InternationalGame.Instance.g_PlayerData[players[j]].Position != 1)
                {
                  continue;
                }
                lineup[i] = players[j];
                plyrating[i] = playerrating[j];
                break;
              }
            }
          }
        }
      }
    }

    // Empty bench slots are filled with any squad member not yet listed, lowest-rated first.
    for (i = 11; i < num; i++)
    {
      if (lineup[i] == 0)
      {
        for (int j = 0; j < size; j++)
        {
          bool isInLineup = false;

          for (k = 0; k < lineup.Length; k++)
          {
            if (lineup[k] == players[j])
            {
              isInLineup = true;
              break;
            }
          }

          if (!isInLineup)
          {
            lineup[i] = players[j];
            plyrating[i] = playerrating[j];
            break;
          }
        }
      }
    }


    // Runs after all filling so outfield slots holding a keeper are corrected before slot 0 is
    // checked.
    CheckIfKeeperIsPlayingOutfield(players, playerrating);

    // If slot 0 holds no keeper, the first keeper in the sorted list (the lowest-rated) is placed
    // there. If he already has a slot, the two players swap places.
    if ((InternationalGame.Instance.g_PlayerData[lineup[0]].Position & Constants.PROPLAYER_GK) == 0)
    {
      for (int j = 0; j < size; j++)
      {
        if ((InternationalGame.Instance.g_PlayerData[players[j]].Position & Constants.PROPLAYER_GK) != 0)
        {
          int matchdayLineupPos = -1;
          for (k = 0; k <lineup.Length ; k++)
          {
            if (lineup[k] == players[j])
            {
              matchdayLineupPos = k;
              break;
            }
          }

          if (matchdayLineupPos == -1)
          {
            lineup[0] = players[j];
            plyrating[0] = playerrating[j];
            break;
          } 
          else 
          {  
            int temp = lineup[0];
            int temp2 = plyrating[0];
            lineup[0] = lineup[matchdayLineupPos];
            plyrating[0] = plyrating[matchdayLineupPos];
            lineup[matchdayLineupPos] = temp;
            plyrating[matchdayLineupPos] = temp2;
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// For each starting slot 1..10 holding a player with position bit 1, takes the first players[j]
  /// (j from 11 upward in the sorted squad list) who lacks that bit and is not among slots 0..10.
  /// He is put in the slot with ratings[j], and the displaced keeper takes the incoming player's
  /// bench slot.
  /// </summary>
  private void CheckIfKeeperIsPlayingOutfield(List<int> players, int[] ratings)
  {
    for (int i = 1; i < 11; i++)
    {
      if (InternationalGame.Instance.g_PlayerData.ContainsKey(lineup[i]))
      {
        if ((InternationalGame.Instance.g_PlayerData[lineup[i]].Position & 1) != 0)
        {
          // j indexes the sorted squad list, not the lineup, and is bounded by both the lineup
          // length and the squad size.
          for (int j = 11; j < lineup.Length && j < players.Count; j++)
          {
            if ((InternationalGame.Instance.g_PlayerData[players[j]].Position & 1) == 0)
            {
              bool containsBenchPlayer = false;
              for (int k = 0; k < 11; k++)
              {
                if (lineup[k] == players[j])
                {
                  containsBenchPlayer = true;
                  break;
                }
              }

              if (!containsBenchPlayer)
              {
                int pos = 0;
                // When the incoming player is not in the lineup, pos ends at lineup.Length. The
                // write of the outgoing player below is then skipped.
                for ( ; pos < lineup.Length; pos++)
                {
                  if (players[j] == lineup[pos])
                  {
                    break;
                  }
                }
                int temp = lineup[i];
                int temp2 = plyrating[i];
                lineup[i] = players[j];
                plyrating[i] = ratings[j];
                if (pos < lineup.Length)
                {
                  lineup[pos] = temp;
                  plyrating[pos] = temp2;
                }

                break;
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Sets this team's styles, flags and set-piece roles through the shared TacticAction. With
  /// quickload the stored style values are kept, but roles and flags are still recomputed.
  /// </summary>
  public void PickTactics(int tmix,bool quickload,DateTime thedate)
  {
    TacticAction action = InternationalGame.Instance.g_tacticaction ;
    int[] tm_aim = InternationalGame.Instance.g_tm_aim;

    // SetTmInstructions reads the aim from g_tm_aim[tmix], so it must be stored before that call.
    tm_aim[tmix] = aim;

    if (quickload==false)
    {
      // Time segment 0 and game state 1, the state ChangeTactics uses when the score is level,
      // give the starting adjustment for this aim.
      SetTmInstructions(tmix,0,1);

      tacklingstyle = action.tacklingstyle;
      mentality = action.mentality;
      passingstyleid = action.passingstyleid;
      attackingstyle = action.attackingstyle;
      tempoid = action.tempoid;
      pressingid = action.pressingid;
    }

    // Identity mapping, so SetPlyInstructions reads lineup[k] for slot k.
    for(int i=0;i<23;i++)
    {
      action.plyix[i] = i;
    }
    SetPlyInstructions(thedate);
    counterattack = action.counterattack;
    menbehindball = action.menbehindball;
    tightmarking = action.tightmarking;
    playoffside = action.playoffside;
    useplaymaker = action.useplaymaker;
    usetargetman = action.usetargetman;

    captain = action.captain;
    penaltytaker = action.penaltytaker;
    deadballtaker = action.deadballtaker;
    cornertaker = action.cornertaker;
    playmaker = action.playmaker;
    targetman = action.targetman;
  }

  /// <summary>
  /// Copies this team's six style values into the shared action and adds the aim table offset s for
  /// [timeseg][gamestate] to tackling, mentality and tempo. It then clamps them and reports how
  /// mentality compares with info.mentality.
  /// </summary>
  public Constants.TacticChange SetTmInstructions(int tmix,int timeseg,int gamestate)
  {
    TeamInter tm = InternationalGame.Instance.g_tm[tmix] ;
    TacticInfo info = InternationalGame.Instance.g_tacticinfo ;
    TacticAction action = InternationalGame.Instance.g_tacticaction ;
    int s;

    action.tacklingstyle = tacklingstyle;
    action.mentality = mentality;
    action.passingstyleid = passingstyleid;
    action.attackingstyle = attackingstyle;
    action.tempoid = tempoid;
    action.pressingid = pressingid;

    {
      int[] tm_aim = InternationalGame.Instance.g_tm_aim;

      // Example: aim 1, mentality 3, tempo 3, s = 1 gives mentality 4 and tempo 4, which the clamp
      // below cuts to 3.
      if(tm_aim[tmix]==0)
      {
        s = Constants.g_team_aims_drawok[timeseg][gamestate];
        if (s != 0)
        {
          action.tacklingstyle += s;
        }
        action.mentality += s;
        action.tempoid += s;
      }

      else if(tm_aim[tmix]==1)
      {
        s = Constants.g_team_aims_win[timeseg][gamestate];
        if (s != 0)
        {
          action.tacklingstyle += s;
        }
        action.mentality += s;
        action.tempoid += s;
      }

      else if (tm_aim[tmix] == 2)
      {
        s = Constants.g_team_aims_mustwin[timeseg][gamestate];
        if (s != 0)
        {
          action.tacklingstyle += s;
        }
        action.mentality += s;
        action.tempoid += s;
      }

    }

    // Tackling and mentality are kept in 1..5 and tempo in 1..3; passing, attacking and pressing
    // are copied unchanged.
    if(action.tacklingstyle < 1) {
      action.tacklingstyle = 1;
    }
    if (action.mentality < 1){
      action.mentality = 1;
    }
    if (action.tempoid < 1){
      action.tempoid = 1;
    }

    if(action.tacklingstyle > 5){
      action.tacklingstyle = 5;
    }
    if(action.mentality > 5){
      action.mentality = 5;
    }
    if(action.tempoid > 3){
      action.tempoid = 3;
    }

    // Example: adjusted mentality 4 against info.mentality 3 returns ATTACKING; equal values
    // return NONE.
    if(action.mentality > info.mentality){
      return Constants.TacticChange.ATTACKING;
    }
    else if(action.mentality < info.mentality){
      return Constants.TacticChange.DEFENSIVE;
    }

    return Constants.TacticChange.NONE;
  }

  /// <summary>
  /// Chooses captain, penalty, dead-ball and corner takers, playmaker and target man among starting
  /// slots 1..10 by club matchday rating. Results are stored as slot numbers k in the shared
  /// action. Always returns 0.
  /// </summary>
  public int SetPlyInstructions(DateTime thedate)
  {
    TacticAction action = InternationalGame.Instance.g_tacticaction ;
    TacticInfo info = InternationalGame.Instance.g_tacticinfo ;

    // The six flags are cleared first; only useplaymaker and usetargetman can be set again below.
    action.counterattack = false;
    action.menbehindball = false;
    action.tightmarking = false;
    action.playoffside = false;
    action.useplaymaker = false;
    action.usetargetman = false;

    int max_capt_rating = 0;
    int max_pen_rating = 0;
    int max_deadball_rating = 0;
    int max_corner_rating = 0;
    int max_playmaker_rating = 0;
    int max_targetman_rating = 0;
    int max_mid_rating = 0;
    int max_att_rating = 0;

    int theply;

    int bestmidpos = 0;
    int bestattpos = 0;

    Dictionary<int, ClubPlayer> g_ClubPlayer = InternationalGame.Instance.g_ClubPlayer;
    List<int> g_club_plylist = g_ClubPlayer[clubid].GetPlayersNonStatic();
    int[] g_club_matchdayratings = g_ClubPlayer[clubid].matchdayratings;
    int g_club_numplys = g_ClubPlayer[clubid].NumPlys;

    // Slot 0 is never considered, so the keeper cannot get any of these roles.
    for(int k=1;k<11;k++)
    {
      bool ok = true;
      // Slots whose player index appears among red-card or injury departures are skipped.
      for(int i=0;i<info.numreds;i++)
      {
        if(info.redinfo[i].plyoff==action.plyix[k])
        {
          ok = false;
        }
      }
      for(int i=0;i<info.numinj;i++)
      {
        if(info.injinfo[i].plyoff==action.plyix[k])
        {
          ok = false;
        }
      }
      if(!ok) continue;

      // The club's player list and matchday ratings are read as parallel arrays of NumPlys
      // entries; the match on id finds the rating for this starter.
      for (int j = 0; j < g_club_numplys; j++)
      {
        if (lineup[action.plyix[k]] == g_club_plylist[j])
        {
          // Strict comparisons mean ties keep the earlier slot. If no slot qualifies, a role keeps
          // whatever value the action already held.
          if (g_club_matchdayratings[j] > max_capt_rating)
          {
            max_capt_rating = g_club_matchdayratings[j];
            action.captain = k;
          }

          theply = lineup[action.plyix[k]];
          int position = PlayerData.GetPosition(theply);

          // Attackers compete for penalties and best attacker; midfielders for dead balls, corners
          // and best midfielder. A player with both bits competes in both.
          if ((position & Constants.PROPLAYER_ATT) != 0)
          {
            if (g_club_matchdayratings[j] > max_pen_rating)
            {
              max_pen_rating = g_club_matchdayratings[j];
              action.penaltytaker = k;
            }

            if (g_club_matchdayratings[j] > max_att_rating)
            {
              max_att_rating = g_club_matchdayratings[j];
              bestattpos = k;
            }
          }

          if ((position & Constants.PROPLAYER_MID) != 0)
          {
            if (g_club_matchdayratings[j] > max_deadball_rating)
            {
              max_deadball_rating = g_club_matchdayratings[j];
              action.deadballtaker = k;
            }

            if (g_club_matchdayratings[j] > max_corner_rating)
            {
              max_corner_rating = g_club_matchdayratings[j];
              action.cornertaker = k;
            }

            if (g_club_matchdayratings[j] > max_mid_rating)
            {
              max_mid_rating = g_club_matchdayratings[j];
              bestmidpos = k;
            }
          }

          int desc = Player.GetDescription(theply);

          // Description codes 21, 24 and 28 qualify for playmaker and code 40 for target man; only
          // then are the use flags turned on.
          if (desc == 21 || 
              desc == 24 || 
              desc == 28)
          {
            if (g_club_matchdayratings[j] > max_playmaker_rating)
            {
              max_playmaker_rating = g_club_matchdayratings[j];
              action.playmaker = k;
              action.useplaymaker = true;
            }
          }

          if (desc == 40)
          {
            if (g_club_matchdayratings[j] > max_targetman_rating)
            {
              max_targetman_rating = g_club_matchdayratings[j];
              action.targetman = k;
              action.usetargetman = true;
            }
          }
        }
      }
    }

    // With no qualifying player, playmaker falls back to the best midfielder's slot (0 if none)
    // while useplaymaker stays false; target man does the same with the best attacker.
    if (max_playmaker_rating == 0)
    {
      action.playmaker = bestmidpos;
    }

    if (max_targetman_rating == 0)
    {
      action.targetman = bestattpos;
    }

    return 0;
  }

  /// <summary>
  /// Passes -1 for competition type and id to the full overload, which forwards them to the
  /// suspension checks in PickTeam.
  /// </summary>
  public void LoadTeam(int tmix,int clubid,DateTime fixturetime,bool quickload,int strength, int aim)
  {
    LoadTeam (tmix, clubid, fixturetime, quickload, strength, aim, -1, -1);
  }

  public void LoadTeam(int tmix,int clubid,DateTime fixturetime,bool quickload,int strength, int aim, int fixtureCompType, int fixtureCompID)
  {
    // The current user's managed club decides which branch runs.
    ManagedClubInter managedClub = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser];
    this.clubid = clubid;
    this.aim = aim;

    // The managed club's saved formation, lineup, styles, roles and per-player instructions are
    // copied as they stand, with no automatic picking.
    if (this.clubid == managedClub.ClubID)
    {
      formationid = managedClub.FormationID;
      managedClub.Lineup.CopyTo(lineup, 0);

      if (quickload==false)
      {
        for(int i=0;i<11;i++)
        {
          PlayerStatusInfo status = InternationalPlayer.GetStatus(lineup[i]);
          shirtnum[i] = status.shirtNum;
          fitness[i] = status.fitness;
          morale[i] = status.morale;
        }
      }

      tacklingstyle = managedClub.TacklingStyle ;
      mentality  = managedClub.Mentality ;
      passingstyleid = managedClub.PassingStyleID ;
      attackingstyle = managedClub.AttackingStyle ;
      tempoid = managedClub.TempoID ;
      pressingid = managedClub.PressingID ;

      counterattack = managedClub.CounterAttack ;
      menbehindball = managedClub.MenBehindBall ;
      tightmarking = managedClub.TightMarking ;
      playoffside = managedClub.PlayOffside ;

      useplaymaker = managedClub.UsePlaymaker ;
      usetargetman = managedClub.UseTargetMan ;

      captain = managedClub.Captain ;
      penaltytaker = managedClub.PenaltyTaker ;
      deadballtaker = managedClub.DeadballTaker ;
      cornertaker = managedClub.CornerTaker ;
      playmaker = managedClub.Playmaker ;
      targetman = managedClub.TargetMan ;

      for(int i=0;i<11;i++)
      {
        plyrinst[i] = managedClub.PlyrInst[i] ;
      }
    }
    else
    {
      // clubid and aim are already set above, which PickTeam and PickTactics depend on.
      formationid = PickFormation(clubid);
      PickTeam (formationid, fixturetime, strength, fixtureCompType, fixtureCompID);

      if (quickload==false)
      {
        for(int i=0;i<11;i++)
        {
          // Computer-picked starters get shirts 1..11 in lineup order.
          shirtnum[i] = i+1;
          fitness[i]  = InternationalPlayer.GetFitness (lineup[i],fixturetime);
          morale[i]  = InternationalPlayer.GetMorale (lineup[i],fixturetime);
        }
      }

      PickTactics (tmix, quickload, fixturetime);
      for(int i=0;i<11;i++)
      {
        plyrinst[i] = 0 ;
      }
    }
  }

  /// <summary>
  /// Returns the team's stored formation, or 0 when the club has no international team data.
  /// </summary>
  public int PickFormation(int clubid)
  {
    if (InternationalGame.Instance.g_InternationalTeamData.ContainsKey(clubid))
    {
      return InternationalGame.Instance.g_InternationalTeamData[clubid].TeamFormation;
    }

    return 0;
  }

  /// <summary>
  /// Re-plans one team at a given match minute. It sets the aim from red-card difference, loads the
  /// current slots from TacticInfo into the action and re-applies styles. It then handles injuries
  /// and red cards occurring this minute and refreshes set-piece roles. Each change type is OR-ed
  /// into the returned flags.
  /// </summary>
  public Constants.TacticChange ChangeTactics (int time, int homescore, int awayscore, int tmix)
  {

    TacticInfo info = InternationalGame.Instance.g_tacticinfo ;
    TacticAction action = InternationalGame.Instance.g_tacticaction ;

    int j,loc,intent;
    int x,mypos,sub;
    Constants.TacticChange result = Constants.TacticChange.NONE;

    int timeseg;

    // Minutes map to segments: 0..44 is 0, 45..59 is 1, 60..79 is 2, 80 and later is 3.
    if (time < 45){
      timeseg = 0;
    }
    else if (time < 60){
      timeseg = 1;
    }
    else if (time < 80){
      timeseg = 2;
    }
    else {
      timeseg = 3;
    }

    // tmix 0 is treated as the home side. loc is 0 when this team leads, 2 when it trails and 1
    // when level; e.g. home 0, away 1 with tmix 1 gives 0.
    if (homescore > awayscore)
    {
      if (tmix == 0)
      {
        loc = 0;
      }
      else
      {
        loc = 2;
      }
    }
    else if ( homescore < awayscore)
    {
      if (tmix == 0)
      {
        loc = 2;
      }
      else
      {
        loc = 0;
      }
    }
    else 
    {
      loc = 1;
    }

    int[] tm_aim = InternationalGame.Instance.g_tm_aim;
    tm_aim[tmix] = aim;

    // Two or more reds beyond the opponent's lowers the aim by one (not below 0); the reverse
    // raises it (not above 2). Example: aim 1, own reds 2, opponent 0 gives aim 0.
    if (info.numreds > info.numreds_opp+1)
    {
      tm_aim[tmix]--;


      if(tm_aim[tmix]<0)
      {
        tm_aim[tmix] = 0;
      }
    }

    if(info.numreds_opp > info.numreds+1)
    {
      tm_aim[tmix]++;
      if(tm_aim[tmix]>2)
      {
        tm_aim[tmix] = 2;
      }
    }

    // The action starts from the match's current slot mapping, instructions and formation so the
    // swaps below act on live positions.
    for(j=0;j<18;j++)
    {
      action.plyix[j] = info.plyix[j];
    }
    for(j=0;j<11;j++)
    {
      action.plyrinst[j] = info.plyrinst[j] ;
    }
    action.formationid = info.formationid;

    // SetTmInstructions reads the aim just written to g_tm_aim[tmix].
    result |= SetTmInstructions (tmix, timeseg, loc);

    int[][][] l_g_formations = FormationData.g_formations;

    //INJURY CHANGES
    loc = -1;
    // Only injuries stamped with exactly this minute are handled; the injured player's formation
    // slot x is found and swapped with the bench entry from GetBestSub.
    for(j=0;j<info.numinj;j++)
    {
      if(info.injinfo[j].time==time)
      {
        for(x=0;x<11;x++)
        {
          if(info.plyix[x]==info.injinfo[j].plyoff)
          {
            loc = x;
            break;
          }
        }

        if(loc!=-1)
        {
          sub = GetBestSub(tmix,loc);
          if(sub!=-1)
          {
            intent = action.plyix[loc];
            action.plyix[loc] = action.plyix[sub];
            action.plyix[sub] = intent;
            result |= Constants.TacticChange.SUB;
          }
        }
      }
    }

    int plyoffloc = 0;
    int plyoffpos = 0;
    int switchloc = 0;
    int[] locdef = new int[10];
    int[] locmid = new int[10];
    int[] locfor = new int[10];
    int locdefc = 0;
    int locmidc = 0;
    int locforc = 0;

    //RED CARD CHANGES
    for(j=0;j<info.numreds;j++)
    {
      if(info.redinfo[j].time==time)
      {
        for(x=0;x<11;x++)
        {
          if (info.plyix[x] == info.redinfo[j].plyoff)
          {
            plyoffloc = x;

            // The slot's y in the formation classifies the dismissed player: 0 keeper, 1..2
            // defence, 3..5 midfield, higher attack.
            mypos = l_g_formations[info.formationid][x][1];
            if (mypos == 0)
            {
              plyoffpos = Constants.PROPLAYER_GK;
            }
            else if (mypos >= 1 && mypos <= 2)
            {
              plyoffpos = Constants.PROPLAYER_DEF;
            }
            else if (mypos >= 3 && mypos <= 5)
            {
              plyoffpos = Constants.PROPLAYER_MID;
            }
            else
            {
              plyoffpos = Constants.PROPLAYER_ATT;
            }
          }
          else if(IsFitToPlay(x))
          {
            // Other starters still fit are grouped by the same y ranges; the keeper row is left
            // out.
            intent = l_g_formations[info.formationid][x][1];
            if (intent == 0)
            {
              continue; //nothing to do with GK
            }
            else if (intent >= 1 && intent <= 2)
            {
              locdef[locdefc]=x;
              locdefc++;
            }
            else if (intent >= 3 && intent <= 5)
            {
              locmid[locmidc]=x;
              locmidc++;
            }
            else
            {
              locfor[locforc]=x;
              locforc++;
            }
          }
        }

        bool ok = false;
        // A player is moved into the vacated slot only when his line keeps more than one player. A
        // lost defender is covered by a forward, else a midfielder. A lost midfielder is covered
        // by a forward, and a lost attacker by a midfielder, but only when no forward remains.
        switch(plyoffpos)
        {
        case Constants.PROPLAYER_DEF:
          {
            if (locforc > 1)
            {
              switchloc = locfor[0];
              ok = true;
            }
            else if (locmidc > 1)
            {
              switchloc = locmid[0];
              ok = true;
            }
          }
          break;

        case Constants.PROPLAYER_MID:
          {
            if (locforc > 1)
            {
              switchloc = locfor[0];
              ok = true;
            }
          }
          break;

        case Constants.PROPLAYER_ATT:
          {
            if (locforc < 1)
            {
              if (locmidc > 1)
              {
                switchloc = locmid[0];
                ok = true;
              }
            }
          }
          break;
        }
        // After the swap, GetBestSub looks for a bench player suited to slot plyoffloc, and that
        // bench entry is exchanged with whoever now holds the slot.
        if (ok)
        {
          intent = action.plyix[switchloc];
          action.plyix[switchloc] = action.plyix[plyoffloc];
          action.plyix[plyoffloc] = intent;
          result |= Constants.TacticChange.SWAPPLAYER;

          sub = GetBestSub(tmix,plyoffloc);
          if(sub!=-1)
          {
            intent = action.plyix[plyoffloc];
            action.plyix[plyoffloc] = action.plyix[sub];
            action.plyix[sub] = intent;
            result |= Constants.TacticChange.SUB;
          }
        }
      }
    }

    // Roles are re-picked because the slot mapping may have changed.
    SetPlyInstructions(InternationalGame.Instance.CurrentDate);

    return result;
  }

  /// <summary>
  /// Returns the bench index (11..17) of the first fit substitute whose position suits formation
  /// slot plyoff_plyix, or -1. It returns -1 at once when three substitutions have been made.
  /// </summary>
  public int GetBestSub(int tmix,int plyoff_plyix)
  {
    TacticInfo info = InternationalGame.Instance.g_tacticinfo;
    TacticAction action = InternationalGame.Instance.g_tacticaction;
    TeamInter tm = this;

    int[,] g_black_gridpos = FormationData.g_black_gridpos;
    int[][][] g_formations = FormationData.g_formations;

    int blpos = 0;
    int theply;
    int thepos;
    int sub = -1;
    bool ok = false;

    // Four passes widen the accepted positions. Example for y = 4: exact grid bits, then MID, then
    // DEF or ATT, then keeper.
    if (info.numsubsmade < 3)
    {
      for (int k = 0; k < 4; k++)
      {
        int posgridx = g_formations[info.formationid][plyoff_plyix][0];
        int posgridy = g_formations[info.formationid][plyoff_plyix][1];

        // Pass 0 uses the slot's own grid position bits; the x and y read above do not change
        // between passes.
        if (k == 0)
        {
          blpos = g_black_gridpos[posgridy, posgridx];
        }
        else if (k == 1)
        {
          if (posgridy == 0)
          {
            blpos = Constants.PROPLAYER_DEF;
          }
          else if (posgridy >= 1 && posgridy <= 2)
          {
            blpos = Constants.PROPLAYER_DEF;
          }
          else if (posgridy >= 3 && posgridy <= 5)
          {
            blpos = Constants.PROPLAYER_MID;
          }
          else
          {
            blpos = Constants.PROPLAYER_ATT;
          }
        }
        else if (k == 2)
        {
          if (posgridy == 0)
          {
            blpos = Constants.PROPLAYER_ATT | Constants.PROPLAYER_MID;
          }
          else if (posgridy >= 1 && posgridy <= 2)
          {
            blpos = Constants.PROPLAYER_MID;
          }
          else if (posgridy >= 3 && posgridy <= 5)
          {
            blpos = Constants.PROPLAYER_DEF | Constants.PROPLAYER_ATT;
          }
          else
          {
            blpos = Constants.PROPLAYER_MID;
          }
        }
        else if (k == 3)
        {
          if (posgridy >= 1 && posgridy <= 2)
          {
            blpos = Constants.PROPLAYER_GK | Constants.PROPLAYER_ATT;
          }
          else if (posgridy >= 3 && posgridy <= 5)
          {
            blpos = Constants.PROPLAYER_GK;
          }
          else
          {
            blpos = Constants.PROPLAYER_GK | Constants.PROPLAYER_DEF;
          }
        }

        // Bench entries are checked in order 11..17 and the first fit one with an overlapping
        // position bit is taken.
        for (int j = 11; j < 18; j++)
        {
          ok = IsFitToPlay(j);
          if (ok)
          {
            theply = tm.lineup[action.plyix[j]];
            thepos = PlayerData.GetPosition(theply);
            if ((blpos & thepos) != 0)
            {
              sub = j;
              break;
            }
          }
        }

        // sub is either -1 or at least 11, so this test stops the passes once any match is found.
        if (sub > 0)
        {
          break;
        }
      }
    }

    return sub;
  }

  /// <summary>
  /// Maps a slot through info.plyix to a player index and reports false if that index was already
  /// subbed off, injured or sent off.
  /// </summary>
  public bool IsFitToPlay(int plyix)
  {
    TacticInfo info = InternationalGame.Instance.g_tacticinfo ;

    int x = info.plyix[plyix];
    for (int i = 0; i < info.numsubsmade; i++)
    {
      if (x == info.subsmade[i].plyoff)
        return false;
    }
    for (int i = 0; i < info.numinj; i++)
    {
      if (x == info.injinfo[i].plyoff)
        return false;
    }
    for (int i = 0; i < info.numreds; i++)
    {
      if (x == info.redinfo[i].plyoff)
        return false;
    }
    return true;
  }
}
