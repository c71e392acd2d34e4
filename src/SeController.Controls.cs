/*
 * Drives the match screen's audio, its debug statistics and its on-screen controls. updateSound is
 * polled with the match clock `time`. It reacts once to each new commentary sound segment, queues
 * delayed sounds in soundTriggerList and sets the roar volume from the estimated ball position.
 * soundPause, soundUnPause and soundStop share the soundPlaying, crowdOn and roarOn flags with it.
 * Pause, speed and highlight buttons recolour the top panel and write PlayerPrefs, and togglePause
 * and highlightButton call each other when resuming. Tactics interruptions go from
 * CheckForcedTactics into ChangeView(MatchView.Tactics), which pauses play, and end in
 * ConfirmTacticChanges or CancelTacticsChanges, which restore currentView, unpause and set
 * sm.match.rollback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Sportmanager.UI;
using System.Collections.Generic;
using Sportmanager;
using UnityEngine.Purchasing;
using System.Linq;
using TMPro;
using System.IO;
using System;
using DG.Tweening;
using Coffee.UIEffects;

public partial class SeController : MonoBehaviour
{
	/// <summary>
	/// The views ChangeView can show. Only Pitch, Overview and PlayerStats are ever stored in
	/// currentView, so Tactics acts as an overlay that returns to whichever of those was last
	/// shown.
	/// </summary>
	public enum MatchView { Pitch, Overview, Tactics, PlayerStats }

	/// <summary>
	/// Runs in two phases. After matchFinished it plays the closing sounds once, guarded by
	/// playedMatchOutroSound, and from then on only pauses. Before that it keeps the crowd and roar
	/// loops going, fires due queued sounds, reacts to a new commentary segment and adjusts the
	/// roar volume.
	/// </summary>
	public void updateSound()
	{
		if (matchFinished)
		{
			// Once the outro has played, every later call only pauses the sources, so nothing
			// restarts after the final whistle.
			if (playedMatchOutroSound)
			{
				soundPause();
			}
			else
			{
				playSound(SND_WHISTLE, VOLUME_WHISTLE);
				playSound(SND_GOAL); //long whistle
				stopCrowd();
				if (Game.isInternational)
				{
					sounds[SND_CROWD_INT].Stop();
				}
				else
				{
					sounds[SND_CROWD].Stop();
				}
				playedMatchOutroSound = true;
			}
		}

		if (!matchFinished)
		{
			cCommentary.cSoundData sd = sm.match.commentary.soundData;

			// With sound on, paused sources are resumed and each loop is started only while its
			// flag is false. The flags are cleared by soundPause and stopCrowd, and this check is
			// how a loop comes back after either of them.
			if (soundOn)
			{
				soundUnPause();

				if (!crowdOn) //this is turned off when one team scores or misses a chance etc (stopCrowd() function)
				{
					if (Game.isInternational)
					{
						crowdOn = playSound(SND_CROWD_INT, 1.0f, true);
					}
					else
					{
						crowdOn = playSound(SND_CROWD, 1.0f, true);
					}
				}
				if (!roarOn) //background 'roar'
				{
					roarOn = playSound(SND_ROAR, 0.18f, true);
				}
			}

			// Triggers are taken from the front in list order, and processing stops at the first
			// one not yet due. A due entry queued behind a later one therefore waits; for example,
			// a pending 2.5 s whistle holds back a 0.18 s goal sound queued after it. Only the
			// "play" type plays anything; other types are removed unplayed.
			while (soundTriggerList.Count > 0)
			{
				cSoundTrigger it = soundTriggerList[0];
				if (it.time > time)
				{
					break;
				}

				string cmd = it.type;
				if (cmd == "play")
				{
					playSound(it.id, it.volume);
				}
				soundTriggerList.RemoveAt(0);
			}

			// soundTime remembers the startTime of the last handled segment, so this block runs
			// once per new commentary segment. soundStart records the local clock at that moment
			// for the roar interpolation below.
			if (soundTime != sd.startTime)
			{
				soundStart = time;
				int state = sd.engineState;
				int action = sd.action;
				int prevAction = sd.prevAction;
				int prevState = sd.prevEngineState;
				soundTime = sd.startTime;
				Dictionary<string, System.Object> stateInfo = sd.engineStateInfo;

				// Action 8, or state 205 reached from a previous state below 101, queues a whistle
				// 0.3 s ahead; action 8 also plays the jeer at once.
				if (action == 8 || (state == 205 && prevState < 101))
				{
					soundTriggerList.Add(new cSoundTrigger { time = time + 0.3f, type = "play", id = SND_WHISTLE, volume = VOLUME_WHISTLE });

					if (action == 8)
					{
						playSound(SND_JEER, VOLUME_JEER);
					}
				}

				// Only one branch of this chain runs per segment. States 62, 2, 604 and 3, and the
				// low-speed state-100 cases, cut the crowd loop before their own sound.
				if (state == 53 || state == 54
					|| state == 55 || state == 56 || state == 607)
				{
					playSound(SND_WHISTLE, VOLUME_WHISTLE);
				}

				else if (state == 101 || state == 0)
				{
					// States 101 and 0 queue the whistle 2.5 s ahead instead of playing it
					// immediately.
					soundTriggerList.Add(new cSoundTrigger { time = time + 2.5f, type = "play", id = SND_WHISTLE, volume = VOLUME_WHISTLE });
				}
				else if (state == 62)
				{
					stopCrowd();
					playSound(SND_FARMISS);
				}

				else if (state == 2)
				{
					stopCrowd();
					playSound(SND_GOAL);
				}
				else if (state == 604)
				{
					stopCrowd();
					// State 604 plays the goal sound 0.18 s later through the trigger queue rather
					// than at once.
					soundTriggerList.Add(new cSoundTrigger { time = time + 0.18f, type = "play", id = SND_GOAL });
				}

				else if (state == 3)
				{
					stopCrowd();
					playSound(SND_MISS);
				}

				else if (state == 100)
				{
					// Only shots with |vz| under 4.5 get a sound here, chosen by |vy|: a vy of 10
					// plays SND_MISS, 15 plays SND_FARMISS, and 20 or more plays nothing.
					if (Mathf.Abs(sd.ballStartPos.vz) < 4.5f)
					{
						if (Mathf.Abs(sd.ballStartPos.vy) < 12.0f)
						{
							stopCrowd();
							playSound(SND_MISS);
						}
						else if (Mathf.Abs(sd.ballStartPos.vy) < 20.0f)
						{
							stopCrowd();
							playSound(SND_FARMISS);
						}
					}
				}

				if (sd.ballVel != null)
				{
					float ballSpeed = v3d.lengthSquared(sd.ballVel) / 1000.0f; //the smaller (smooth) the shot the quieter the click
					// The volume is ballSpeed times VOLUME_BALL, capped at 1. A velocity of length
					// 20 gives ballSpeed 400 / 1000 = 0.4 before that scaling.
					float vol = Mathf.Min(1.0f, ballSpeed * VOLUME_BALL);
					if (ballSpeed < 0.7f)
					{
						playSound(SND_BALL, vol);
					}
					else
					{
						playSound(SND_BALL, vol);
					}
				}
			}

			// Estimates the ball's current position by linear interpolation from ballStartPos to
			// ballEndPos, using the elapsed fraction of the segment. relTime is not clamped, so
			// after endTime the estimate runs past ballEndPos.
			if (sd.ballStartPos != null && roarOn)
			{
				float vol = 0.18f;
				v3d relBallPos = v3d.sub(sd.ballEndPos, sd.ballStartPos);
				float relTime = (time - soundStart) / (sd.endTime - sd.startTime);
				relBallPos = v3d.scale(relBallPos, relTime);
				v3d curBallPos = v3d.add(sd.ballStartPos, relBallPos);

				// The roar gets louder as |vx| approaches 52. The x term becomes the distance from
				// 52, and the vector length maps 0 to 1 and 70 or more to 0. At vx 50 (other axes
				// 0), vol = 1 - 2/70 ≈ 0.97; at vx 0 it is 1 - 52/70 ≈ 0.26. The result is then
				// scaled by VOLUME_ROAR and clamped to 0..1.
				curBallPos.vx = 52 - Mathf.Abs(curBallPos.vx);
				vol = 1.0f - v3d.length(curBallPos) / 70.0f;
				vol = Mathf.Min(1.0f, Mathf.Max(0, vol * VOLUME_ROAR));

				// The volume is computed even with sound off, but it is applied to the roar source
				// only while soundOn is set.
				if (soundOn)
				{
					sounds[SND_ROAR].volume = vol;
				}
			}
		}
	}
	/// <summary>
	/// Coroutine that waits one second and then marks the outro as played, so the next updateSound
	/// call after a finished match only pauses.
	/// </summary>
	IEnumerator StopPlayingCrowd()
	{
		yield return new WaitForSeconds(1);
		playedMatchOutroSound = true;
	}

	/// <summary>
	/// soundPlaying keeps repeated calls from pausing the sources again. Both loop flags are
	/// cleared even when already paused, so updateSound starts the crowd and roar again after the
	/// next resume.
	/// </summary>
	public void soundPause()
	{
		if (soundPlaying)
		{
			foreach (AudioSource au in sounds)
			{
				au.Pause();
			}
			soundPlaying = false;
		}
		crowdOn = false;
		roarOn = false;
	}

	/// <summary>
	/// Resumes every source only if they were paused through soundPause. It leaves crowdOn and
	/// roarOn alone, so updateSound decides whether the loops must be started again.
	/// </summary>
	public void soundUnPause()
	{
		if (!soundPlaying)
		{
			foreach (AudioSource au in sounds)
			{
				au.UnPause();
			}
			soundPlaying = true;
		}
	}

	public void soundStop() //when we exit the match screen
	{
		// Stops every source and clears both loop flags; soundPlaying is left as it was.
		foreach (AudioSource au in sounds)
		{
			au.Stop();
		}
		crowdOn = false;
		roarOn = false;
	}

	/// <summary>
	/// Formats two per-match averages as "label[home away]  " with two decimals, dividing the
	/// running totals by debugStats.played. Totals {30, 20} over 10 matches give "goals: [3.00
	/// 2.00]  ".
	/// </summary>
	public string debugHomeAwayStr(string label, int[] info)
	{
		var str = label + "[" + ((float)info[0] / debugStats.played).ToString("N2");
		str += " " + ((float)info[1] / debugStats.played).ToString("N2") + "]  ";

		return str;
	}

	/// <summary>
	/// Adds the time elapsed since the previous engine state to debugDeadball whenever the current
	/// engine state is 100 or above. saveDebugStats prints it as a per-match average divided by 60.
	/// </summary>
	public void updateDebugStats()
	{
		cMatch match = sm.match;
		if (match.engineState >= 100)
		{
			debugDeadball += match.time - match.prevStateTime;
		}
	}

	/// <summary>
	/// Starts a new aggregation run. Each counter array holds index 0 for home and 1 for away, the
	/// order saveDebugStats adds them in.
	/// </summary>
	public void resetDebugStats()
	{
		debugInfo = new cDebugInfo();
		debugStats = new cDebugStats();

		debugThrows = new int[2];
		debugCatches = new int[2];
		debugSaves = new int[2];
		debugPost = new int[2];
		debugCepts = new int[2];

		debugDeadball = 0;
	}

	/// <summary>
	/// Adds the current match's home and away figures to the running totals, prints the per-match
	/// averages and appends the same line to a text file. Shootout values are assigned rather than
	/// summed, so their printed average is the latest match's value divided by the match count.
	/// </summary>
	public void saveDebugStats()
	{
		cDebugInfo info = debugInfo;
		cDebugStats stats = debugStats;
		cMatch m = sm.match;

		// played is incremented first, so the averages below include this match and never divide
		// by zero.
		stats.played++;

		info.goals[0] += m.matchStats.teams["home"].score;
		info.shot[0] += m.matchStats.teams["home"].shot;
		info.shotot[0] += m.matchStats.teams["home"].shotot;
		info.yellows[0] += m.matchStats.teams["home"].ycIDs.Count;
		info.reds[0] += m.matchStats.teams["home"].rcIDs.Count;
		info.injuries[0] += m.matchStats.teams["home"].injIDs.Count;
		info.corners[0] += m.matchStats.teams["home"].corner;
		info.shootout[0] = m.matchStats.teams["home"].shootout;
		info.shootout[0] = m.matchStats.teams["home"].shootout;

		info.goals[1] += m.matchStats.teams["away"].score;
		info.shot[1] += m.matchStats.teams["away"].shot;
		info.shotot[1] += m.matchStats.teams["away"].shotot;
		info.yellows[1] += m.matchStats.teams["away"].ycIDs.Count;
		info.reds[1] += m.matchStats.teams["away"].rcIDs.Count;
		info.injuries[1] += m.matchStats.teams["away"].injIDs.Count;
		info.corners[1] += m.matchStats.teams["away"].corner;
		info.shootout[1] = m.matchStats.teams["away"].shootout;

		// Penalties, own goals and pensOT come from the match's own debug arrays, indexed 0 for
		// home and 1 for away like the totals.
		info.pens[0] += m.debugPens[0];
		info.pens[1] += m.debugPens[1];
		info.ownGoals[0] += m.debugOwnGoals[0];
		info.ownGoals[1] += m.debugOwnGoals[1];
		info.pensOT[0] += m.debugPensOT[0];
		info.pensOT[1] += m.debugPensOT[1];

		debugThrows[0] += m.debugThrows[0];
		debugThrows[1] += m.debugThrows[1];
		debugCatches[0] += m.debugCatches[0];
		debugCatches[1] += m.debugCatches[1];
		debugSaves[0] += m.debugSaves[0];
		debugSaves[1] += m.debugSaves[1];
		debugPost[0] += m.debugPost[0];
		debugPost[1] += m.debugPost[1];
		debugCepts[0] += m.debugCepts[0];
		debugCepts[1] += m.debugCepts[1];

		string stat = string.Empty;
		stat += "played: " + stats.played + " ";
		stat += debugHomeAwayStr("goals: ", info.goals);
		stat += debugHomeAwayStr("shot: ", info.shot);
		stat += debugHomeAwayStr("shotot: ", info.shotot);
		stat += debugHomeAwayStr("yellows: ", info.yellows);
		stat += debugHomeAwayStr("reds: ", info.reds);
		stat += debugHomeAwayStr("injuries: ", info.injuries);
		stat += debugHomeAwayStr("ownGoals: ", info.ownGoals);
		stat += debugHomeAwayStr("pens: ", info.pens);
		stat += debugHomeAwayStr("pensOT: ", info.pensOT);
		stat += debugHomeAwayStr("corners: ", info.corners);
		stat += debugHomeAwayStr("throwins: ", debugThrows);
		stat += debugHomeAwayStr("catches: ", debugCatches);
		stat += debugHomeAwayStr("saves: ", debugSaves);
		stat += debugHomeAwayStr("post: ", debugPost);
		stat += debugHomeAwayStr("cepts: ", debugCepts);
		stat += debugHomeAwayStr("shootout: ", info.shootout);
		print(stat);
		print("deadBall: " + (debugDeadball / stats.played / 60.0f).ToString("N2"));
		// File.AppendAllText creates the file when absent and appends otherwise, so lines from
		// successive matches accumulate. It throws if the directory does not exist.
		File.AppendAllText("C:\\sm18Dumps\\debugStats.txt", stat + "\r\n\r\n");
	}

	/// <summary>
	/// Flips soundOn and swaps the top-panel icon. Turning sound off pauses every source; turning
	/// it on resumes them, and updateSound restarts the loops on its next call.
	/// </summary>
	public void toggleSound()
	{
		soundOn ^= true;

		if (!soundOn)
		{
			soundPause();
			var image = topPanel.transform.Find("MatchControls/SoundOn/Image").GetComponent<Image>();
			image.sprite = soundOffIcon;
		}
		else
		{
			soundUnPause();
			var image = topPanel.transform.Find("MatchControls/SoundOn/Image").GetComponent<Image>();
			image.sprite = soundOnIcon;
		}
	}

	/// <summary>
	/// Sets the pause state rather than flipping it. By default it pauses, unpause clears the
	/// pause, and tacticsScreenOn forces a pause even when unpause is set. So togglePause() pauses,
	/// togglePause(unpause: true) resumes, and togglePause(true, true) stays paused.
	/// </summary>
	public void togglePause(bool tacticsScreenOn = false, bool unpause = false)
	{

		matchPaused = true;
		if (unpause)
		{
			matchPaused = false;
		}

		if (tacticsScreenOn)
		{
			matchPaused = true;
		}

		if (matchPaused)
		{
			soundPause();
		}
		else if (soundOn)
		{
			soundUnPause();
		}

		// All three mode buttons are reset to the idle colour; while paused, the Play button gets
		// the active colour instead.
		topPanel.transform.Find("2dMode/Full").GetComponent<Image>().color =
			Game.isInternational ? (Color32)Helpers.HexToColour("9FCBF0FF") : new Color32(45, 45, 45, 255);
		topPanel.transform.Find("2dMode/Short").GetComponent<Image>().color =
			Game.isInternational ? (Color32)Helpers.HexToColour("9FCBF0FF") : new Color32(45, 45, 45, 255);
		topPanel.transform.Find("2dMode/Extended").GetComponent<Image>().color =
			Game.isInternational ? (Color32)Helpers.HexToColour("9FCBF0FF") : new Color32(45, 45, 45, 255);

		if (matchPaused)
		{
			topPanel.transform.Find("MatchControls/Play").GetComponent<Image>().color = new Color32(76, 180, 57, 255);
		}
		// On resume, highlightButton recolours the current mode. It sees matchPaused already
		// false, so it does not call back into togglePause.
		if (unpause)
		{
			highlightButton(highlightMode);
		}
	}

	/// <summary>
	/// Cycles through matchSpeeds, wrapping to 0 past the last entry; with three speeds the level
	/// goes 0, 1, 2, 0. The label shows "X" plus the entry, and the index is kept in PlayerPrefs.
	/// </summary>
	public void speedButton()
	{

		speedLevel++;

		if (speedLevel >= matchSpeeds.Length)
		{
			speedLevel = 0;
		}

		topPanel.transform.Find("MatchControls/Speed/Text").GetComponent<Text>().text = "X" + matchSpeeds[speedLevel];
		PlayerPrefs.SetInt("MatchSpeed", speedLevel); //save speed setting
	}

	/// <summary>
	/// Stores the mode locally and on the running match when sm exists, then resumes a paused
	/// match. It recolours the Play and mode buttons so only the chosen mode has the active colour;
	/// COMMENTARY or any other value leaves all three idle.
	/// </summary>
	public void highlightButton(int mode)
	{
		highlightMode = mode;

		if (sm != null)
		{
			sm.match.highlightMode = highlightMode;
		}

		string[] sHighlight = { "FULL MATCH", "SHORT", "EXTENDED", "COMMENTARY" };

		if (matchPaused)
		{
			// togglePause(false, true) calls highlightButton again with the same mode. matchPaused
			// is already false by then, so that inner call does not re-enter this branch.
			togglePause(false, true); //un-pause
		}
		//top panel mode button highlight colour
		topPanel.transform.Find("MatchControls/Play").GetComponent<Image>().color = Game.isInternational ?
			(Color32)Helpers.HexToColour("9FCBF0FF") : new Color32(45, 45, 45, 255);
		topPanel.transform.Find("2dMode/Full").GetComponent<Image>().color = Game.isInternational ?
			(Color32)Helpers.HexToColour("9FCBF0FF") : new Color32(45, 45, 45, 255);
		topPanel.transform.Find("2dMode/Short").GetComponent<Image>().color = Game.isInternational ?
			(Color32)Helpers.HexToColour("9FCBF0FF") : new Color32(45, 45, 45, 255);
		topPanel.transform.Find("2dMode/Extended").GetComponent<Image>().color = Game.isInternational ?
			(Color32)Helpers.HexToColour("9FCBF0FF") : new Color32(45, 45, 45, 255);

		if (highlightMode == (int)Highlight.FULL_MATCH) //full match
		{
			topPanel.transform.Find("2dMode/Full").GetComponent<Image>().color = Game.isInternational ?
				(Color32)Helpers.HexToColour("28599AFF ") : new Color32(76, 180, 57, 255);
		}
		else if (highlightMode == (int)Highlight.SHORT)
		{
			topPanel.transform.Find("2dMode/Short").GetComponent<Image>().color = Game.isInternational ?
				(Color32)Helpers.HexToColour("28599AFF ") : new Color32(76, 180, 57, 255);
		}
		else if (highlightMode == (int)Highlight.EXTENDED)
		{
			topPanel.transform.Find("2dMode/Extended").GetComponent<Image>().color = Game.isInternational ?
				(Color32)Helpers.HexToColour("28599AFF ") : new Color32(76, 180, 57, 255);
		}
		//player preference for highlight level
		PlayerPrefs.SetInt("HighlightMode", highlightMode);
	}

	/// <summary>
	/// Reads the match's pending suggestion and clears it before acting, so one suggestion opens
	/// the tactics screen only once. Every recognised case sets forceSub. Any non-empty suggestion,
	/// recognised or not, ends by opening the tactics view, which pauses the match.
	/// </summary>
	private void CheckForcedTactics()
	{
		if (sm.match.isTacticsChangeSuggested() != string.Empty)
		{
			string suggested = sm.match.tacticsChangeSuggested;

			sm.match.clearSuggestedTacticsChange();
			//note that black card and injured player are the only 2 that are checked every event window -
			//the half time, extra time and half extra time flags are set via other functions

			if (suggested == "injury")
			{
				injuredPlayer = true;
				// Takes the newest entry of injIDs and uses it as an index into the team's players
				// to record that player's id once. Last() throws if the list is empty.
				int playerInjured = sm.matchStats.teams[homeAway].injIDs.Last();

				if (!tacticsMatchScreen.injuredPlayers.Contains(sm.match.teams[homeAway].teamInfo.players[playerInjured].id))
				{
					tacticsMatchScreen.injuredPlayers.Add(sm.match.teams[homeAway].teamInfo.players[playerInjured].id);
				}
				sm.match.forceSub = true;
			}
			if (suggested == "sendingOff")
			{
				playerSentOff = true;
				int playerSent = sm.matchStats.teams[homeAway].rcIDs.Last();

				if (!tacticsMatchScreen.sentOffPlayers.Contains(sm.match.teams[homeAway].teamInfo.players[playerSent].id))
				{
					tacticsMatchScreen.sentOffPlayers.Add(sm.match.teams[homeAway].teamInfo.players[playerSent].id);
				}
				sm.match.forceSub = true;
			}

			// The break flags make ChangeView replace the clock with the matching break label.
			// halfStarted is cleared at each break.
			if (suggested == "halfTime")
			{
				halfTimeTacticsShown = true;
				halfStarted = false;
				sm.match.forceSub = true;
			}

			if (suggested == "extraTime")
			{
				extraTimeTacticsShown = true;
				halfStarted = false;
				sm.match.forceSub = true;
			}

			if (suggested == "extraHalfTime")
			{
				extraHalfTimeTacticsShown = true;
				halfStarted = false;
				sm.match.forceSub = true;
			}

			//stop match and show the tactics screen until user continues - tactics screen handles the highlighting of injured/sentoff players
			ChangeView(MatchView.Tactics);
		}
	}

	/// <summary>
	/// Finds the player's pitch object under PitchHolder by club name, a space and surname, and
	/// hides its NightShadow child. Transform.Find returns null when nothing matches, so a missing
	/// object throws here.
	/// </summary>
	private void RemoveShadow(int playerID)
	{
		int clubID = Player.GetClubID(playerID);
		pitchPrefab = GameObject.Find("PitchHolder").gameObject; //name of the prefab shouldn't affect this
		GameObject prefabPlayer = pitchPrefab.transform.Find(Club.GetName(clubID) + " " + Player.GetSurname(playerID)).gameObject;
		prefabPlayer.transform.Find("NightShadow").gameObject.SetActive(false);
	}
	/// <summary>
	/// Closes the tactics overlay. It first restores the clock in the score panel for whichever
	/// break label was shown, plus the aggregate on a second leg. With no pending subs, no pending
	/// tactics and an unchanged lineup, it takes the same discard path as CancelTacticsChanges.
	/// Otherwise it hands the edited tactics to the match and clears the injury, sending-off and
	/// suggestion state.
	/// </summary>
	private void ConfirmTacticChanges(int homeClubID)
	{
		//if tactics are shown after half time or extra time, after the confirm or cancel hide the tactics screen and display log/stats panel again
		if (halfTimeTacticsShown)
		{
			halfTimeTacticsShown = false;
			topPanel.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
			topPanel.transform.Find("ScorePanel/HalfTimeString").gameObject.SetActive(false);
			if (seFixInfo.fixtureInfo.isLeg2)
			{
				topPanel.transform.Find("ScorePanel/agg").gameObject.SetActive(true);
			}
		}
		if (extraTimeTacticsShown)
		{
			extraTimeTacticsShown = false;
			topPanel.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
			topPanel.transform.Find("ScorePanel/ExtraTimeString").gameObject.SetActive(false);
		}
		if (extraHalfTimeTacticsShown)
		{
			extraHalfTimeTacticsShown = false;
			topPanel.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
			topPanel.transform.Find("ScorePanel/ExtraHalfTimeString").gameObject.SetActive(false);
		}

		//if they haven't tried changing tactics etc (e.g. decided to keep same formation etc) just continue with the match
		//(they just clicked on the tactics tab and clicked Return To Match)
		bool lineupSame = tacticsMatchScreen.lineup.SequenceEqual(tacticsMatchScreen.currentLineup);
		// SequenceEqual compares lineup and currentLineup element by element, so a reordered
		// lineup counts as a change.
		if (tacticsMatchScreen.subsPending.Count <= 0 && !tacticsMatchScreen.tacticsMatch.pending && lineupSame)
		{
			sm.match.clearPendingTactics(homeAway);
			tacticsMatchScreen.tacticsMatch = sm.match.getTeamTactics(homeAway); //rebuilt in original state
			tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
			tacticsMatchScreen.cancelChanges = true; //avoid player shirt upper/lower bug
			tacticsMatchScreen.ResetPlayerGameObjects();
		}
		else
		{
			cTactics tactics = tacticsMatchScreen.tacticsMatch; //save tactics as it's pending now we have changed (see tacticsMatchScreen.cs)
			sm.match.setTeamTactics(tactics, homeAway);

			if (sm.match.teams[homeAway].squad.usedAllSubs())
			{
				tacticsMatchScreen.usedAllSubs = true;
				injuredPlayer = false;
			}
			injuredPlayer = false;

			playerSentOff = false;
			sm.match.clearSuggestedTacticsChange();

			tacticsMatchScreen.confirmChanges = true; //avoid player shirt upper/lower bug
		}
		tacticsMatchScreen.hasSwapped = false;

		// ChangeView(currentView) returns to the view shown before the overlay, because the
		// Tactics case never stores itself in currentView. The unpause has to follow because
		// ChangeView does not resume play. rollback is set on the match last.
		DrawCurrentCam(); //note that things have changed now, just to make sure
		ChangeView(currentView); //return to previous view
		togglePause(unpause: true);   //unpause
		sm.match.rollback = true;
	}

	/// <summary>
	/// Runs the same break-label restore as ConfirmTacticChanges, then always discards. Pending
	/// tactics are cleared, tacticsMatch is rebuilt from the match and originalInst is refreshed
	/// from it, before the previous view returns and play resumes.
	/// </summary>
	private void CancelTacticsChanges()
	{
		//if tactics are shown after half time or extra time, after the confirm or cancel hide the tactics screen and display log/stats panel again
		if (halfTimeTacticsShown)
		{
			halfTimeTacticsShown = false;
			topPanel.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
			topPanel.transform.Find("ScorePanel/HalfTimeString").gameObject.SetActive(false);
			if (seFixInfo.fixtureInfo.isLeg2)
			{
				topPanel.transform.Find("ScorePanel/agg").gameObject.SetActive(true);
			}
		}
		if (extraTimeTacticsShown)
		{
			extraTimeTacticsShown = false;
			topPanel.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
			topPanel.transform.Find("ScorePanel/ExtraTimeString").gameObject.SetActive(false);
		}
		if (extraHalfTimeTacticsShown)
		{
			extraHalfTimeTacticsShown = false;
			topPanel.transform.Find("ScorePanel/Time").gameObject.SetActive(true);
			topPanel.transform.Find("ScorePanel/ExtraHalfTimeString").gameObject.SetActive(false);
		}
		//put tactics back to original state if we cancel changes

		sm.match.clearPendingTactics(homeAway);
		tacticsMatchScreen.tacticsMatch = sm.match.getTeamTactics(homeAway); //rebuilt in original state
		tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
		tacticsMatchScreen.cancelChanges = true; //avoid player shirt upper/lower bug
		tacticsMatchScreen.ResetPlayerGameObjects();
		ChangeView(currentView);
		tacticsMatchScreen.hasSwapped = false;
		DrawCurrentCam(); //note that things have changed now, just to make sure

		togglePause(unpause: true);   //unpause
		sm.match.rollback = true;

	}

	/// <summary>
	/// Wires the four sidebar buttons to ChangeView and sets their translated labels. Only the
	/// pitch button passes saveChoice, so the others never store a view preference. Each call adds
	/// another listener to every button.
	/// </summary>
	void SetUpSideBar()
	{
		GameObject overlayCanvasPanel = GameObject.Find("OverlayCanvasMatch");

		GameObject menuPanel = overlayCanvasPanel.transform.Find("MatchOverlay/SideBarMatch/Menu/Panel").gameObject;
		menuPanel.transform.Find("2DPitch").GetComponent<Button>().onClick.AddListener(() => { ChangeView(MatchView.Pitch, true); });
		menuPanel.transform.Find("Overview").GetComponent<Button>().onClick.AddListener(() => { ChangeView(MatchView.Overview); });
		menuPanel.transform.Find("Tactics").GetComponent<Button>().onClick.AddListener(() => { ChangeView(MatchView.Tactics); });
		menuPanel.transform.Find("PlayerStats").GetComponent<Button>().onClick.AddListener(() => { ChangeView(MatchView.PlayerStats); });

		menuPanel.transform.Find("2DPitch/Text").GetComponent<Text>().text = Translation.GetText("stadium");
		menuPanel.transform.Find("Overview/Text").GetComponent<Text>().text = Translation.GetText("overview");
		menuPanel.transform.Find("Tactics/Text").GetComponent<Text>().text = Translation.GetText("tactics");
		menuPanel.transform.Find("PlayerStats/Text").GetComponent<Text>().text = Translation.GetText("search-Players");

	}

	/// <summary>
	/// Tabs of the overview stats panel; Statistics is 0 and the rest follow in declaration order.
	/// </summary>
	public enum StatsView
	{
		Statistics = 0,
		LiveScores,
		LiveTable,
		OtherGames
	}

	/// <summary>
	/// Does nothing unless Constants.LIVE_SCORES_ENABLED is set. Otherwise it activates exactly one
	/// of the four panels and selects its tab, treating any unlisted value as Statistics.
	/// </summary>
	private void ChangeOverView(StatsView statsView)
	{

		if (!Constants.LIVE_SCORES_ENABLED)
		{
			return;
		}

		GameObject overlayCanvasPanel = GameObject.Find("OverlayCanvasMatch");

		GameObject overViewMode = overlayCanvasPanel.transform.Find("OverviewMode").gameObject;

		GameObject statsPrefab = overViewMode.transform.Find("statsPanel/Stats").gameObject;
		GameObject tablePrefab = overViewMode.transform.Find("statsPanel/Table").gameObject;
		GameObject latestScoresPrefab = overViewMode.transform.Find("statsPanel/LatestScores").gameObject;
		GameObject otherScoresPrefab = overViewMode.transform.Find("statsPanel/AllGames").gameObject;

		GameObject panelHolder = overViewMode.transform.Find("statsPanel/Panel").gameObject;
		TabsBlue panelTabs = panelHolder.GetComponent<TabsBlue>();

		switch (statsView)
		{
			case StatsView.Statistics:
				statsPrefab.SetActive(true);
				tablePrefab.SetActive(false);
				latestScoresPrefab.SetActive(false);
				otherScoresPrefab.SetActive(false);
				panelTabs.TabSelected(panelHolder.transform.Find("StatsBtn").gameObject);
				break;
			case StatsView.LiveScores:
				latestScoresPrefab.SetActive(true);
				statsPrefab.SetActive(false);
				tablePrefab.SetActive(false);
				otherScoresPrefab.SetActive(false);
				panelTabs.TabSelected(panelHolder.transform.Find("LiveScoresBtn").gameObject);
				break;
			case StatsView.LiveTable:
				tablePrefab.SetActive(true);
				statsPrefab.SetActive(false);
				latestScoresPrefab.SetActive(false);
				otherScoresPrefab.SetActive(false);
				panelTabs.TabSelected(panelHolder.transform.Find("LiveTableBtn").gameObject);
				break;
			case StatsView.OtherGames:
				tablePrefab.SetActive(false);
				statsPrefab.SetActive(false);
				latestScoresPrefab.SetActive(false);
				otherScoresPrefab.SetActive(true);
				panelTabs.TabSelected(panelHolder.transform.Find("AllGamesBtn").gameObject);
				break;
			default:
				statsPrefab.SetActive(true);
				tablePrefab.SetActive(false);
				latestScoresPrefab.SetActive(false);
				otherScoresPrefab.SetActive(false);
				panelTabs.TabSelected(panelHolder.transform.Find("StatsBtn").gameObject);
				break;
		}
	}

	/// <summary>
	/// Hides all screens and control bars first, then enables the set for the requested view;
	/// Overview and PlayerStats also keep the pitch and match controls. With saveChoice, Pitch,
	/// Overview and PlayerStats are stored as 0, 1 and 2 in PlayerPrefs, and Tactics is never
	/// stored.
	/// </summary>
	void ChangeView(MatchView matchView, bool saveChoice = false)
	{
		if (saveChoice)
		{
			switch (matchView)
			{
				case MatchView.Pitch:
					PlayerPrefs.SetInt("MatchViewChoice", 0);
					break;
				case MatchView.Overview:
					PlayerPrefs.SetInt("MatchViewChoice", 1);
					break;
				case MatchView.PlayerStats:
					PlayerPrefs.SetInt("MatchViewChoice", 2);
					break;
			}
		}

		GameObject overlayCanvasPanel = GameObject.Find("OverlayCanvasMatch");

		Transform menuPanel = overlayCanvasPanel.transform.Find("MatchOverlay/SideBarMatch/Menu/Panel");
		TabsBlue menuTabs = menuPanel.GetComponent<TabsBlue>();

		playerStatsScreen.SetActive(false);
		overViewScreen.SetActive(false);
		tacticsScreen.SetActive(false);

		tacticsControls.SetActive(false);
		pitchControls.SetActive(false);
		matchControls.SetActive(false);

		// The commentary button is shown by default and hidden only for the tactics overlay.
		matchControlsBar[(int)cMatch.HighlightMode.COMMENTARY].gameObject.SetActive(true);

		switch (matchView)
		{
			case MatchView.Pitch:
				pitchControls.SetActive(true);
				matchControls.SetActive(true);

				currentView = matchView;

				menuTabs.TabSelected(menuPanel.Find("2DPitch").gameObject);

				break;
			case MatchView.Overview:
				overViewScreen.SetActive(true);
				matchControls.SetActive(true);
				pitchControls.SetActive(true);

				currentView = matchView;

				menuTabs.TabSelected(menuPanel.Find("Overview").gameObject);

				break;
			case MatchView.Tactics:
				// The overlay opens only when isSubState is false for the current engine state.
				// Otherwise this case does nothing: since everything was hidden above, only the
				// commentary button stays visible and currentView is unchanged.
				if (!sm.match.isSubState(sm.match.engineState))
				{
					tacticsScreen.SetActive(true); //displays sub/formation
					tacticsControls.SetActive(true); //right hand control bar

					tacticsMatchScreen.matchPlayerStats = sm.match.matchStats.teams[homeAway].playerStats; //needed for sub positions
					tacticsMatchScreen.DrawTacticsMatch(); //redraw just in case anything changed (is the ball in the spot now?)

					//hide the commentary button
					matchControlsBar[(int)cMatch.HighlightMode.COMMENTARY].gameObject.SetActive(false);

					//also sorts 2d mode and top cam (might not draw top cam for overview mode)
					ShowTopCam(); //just going to show top cam, regardless of 2d or 3d mode as we always want it that way for tactics

					togglePause(tacticsScreenOn: true); //overlay tactics, so don't disable 2d pitch (and animations)

					var score = topPanel;
					// At a break the clock is hidden and the break's label shown, and at half time
					// the second-leg aggregate is hidden too. ConfirmTacticChanges and
					// CancelTacticsChanges undo these changes.
					if (halfTimeTacticsShown || extraTimeTacticsShown || extraHalfTimeTacticsShown)
					{
						if (score.transform.Find("ScorePanel/Time").gameObject.activeSelf)
						{
							score.transform.Find("ScorePanel/Time").gameObject.SetActive(false);
						}
					}
					if (halfTimeTacticsShown)
					{
						score.transform.Find("ScorePanel/HalfTimeString").gameObject.SetActive(true);
						if (seFixInfo.fixtureInfo.isLeg2)
						{
							score.transform.Find("ScorePanel/agg").gameObject.SetActive(false);
						}
					}
					if (extraTimeTacticsShown)
					{
						score.transform.Find("ScorePanel/ExtraTimeString").gameObject.SetActive(true);
					}
					if (extraHalfTimeTacticsShown)
					{
						score.transform.Find("ScorePanel/ExtraHalfTimeString").gameObject.SetActive(true);
					}

					menuTabs.TabSelected(menuPanel.Find("Tactics").gameObject);
					//needed if we cancel our changes and want to return to previous state
					tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
				}

				break;
			case MatchView.PlayerStats:
				pitchControls.SetActive(true);
				matchControls.SetActive(true);

				playerStatsScreen.SetActive(true);

				currentView = matchView;

				menuTabs.TabSelected(menuPanel.Find("PlayerStats").gameObject);
				break;
		}
	}
}
