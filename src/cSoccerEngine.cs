/*
 * Plays a football match as a chain of timed actions. Start records an event, fixes the ball's
 * path and the players' run targets, and stores the continuation to run when the action ends.
 * update walks sim time forward and runs each continuation as its end time is reached. The
 * continuations carry the match logic: Play picks a shot, cross, dribble or pass; each of those
 * draws its outcome and hands on to Turnover, Foul, Goal or a set piece; dead balls pass through
 * Restart, which checks for time up and lets computer sides substitute. EndPeriod moves through
 * the halves, extra time and a shootout. poss, carrier and lastPasser are shared state that each
 * continuation reads when it runs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The live match engine that SeController shows. From the seed, the fixture's two team sheets,
/// the players' attributes and the sides' instructions it plays the match as a chain of actions
/// (passes, dribbles, crosses, shots, tackles, set pieces, breaks), each moving the ball from one
/// point to another over some match seconds. Every action becomes a cMatchEvent and feeds the
/// stats; its outcome is drawn when it starts, so the ball's flight is known for the sounds.
/// update advances sim time; the clock runs 9 match seconds per sim second in full mode (faster
/// in the highlight modes and at dead balls) and stands still at breaks. A draw after 90 minutes
/// goes to extra time and penalties when the fixture says so.
/// </summary>
public class cSoccerEngine
{
	public cMatch match;
	/// <summary>
	/// The same object as match.matchStats, assigned in the constructor.
	/// </summary>
	public cMatchStats matchStats;
	public cMatchSetup matchSetup;

	/// <summary>
	/// Match seconds: 2700 is 45 minutes and ET_HALF's 900 is 15. BREAK is in sim seconds and is
	/// used as the hold of clock-stopped pauses.
	/// </summary>
	private const float HALF = 2700f;
	private const float ET_HALF = 900f;
	private const float BREAK = 3f;

	/// <summary>
	/// Home comes before away here, matching Ix (home 0, away 1), which indexes shootKicks and the
	/// debug counters.
	/// </summary>
	private static readonly string[] SIDES = { "home", "away" };

	/// <summary>
	/// Every random draw in the engine comes from this one seeded generator, so the order in which
	/// draws are made shapes the whole match.
	/// </summary>
	private Random rng;
	/// <summary>
	/// actStart and actEnd are in sim time. clockStart is match.clock when the action began, and
	/// rate is match seconds per sim second (0 during a hold). For example, a pass of 18 match
	/// seconds at rate 9 runs from actStart to actStart + 2.
	/// </summary>
	private float actStart;
	private float actEnd;
	private float clockStart;
	private float rate;
	private float lastClock;
	/// <summary>
	/// The continuation for the current action. Start sets it, and update takes it and clears it
	/// before calling it at actEnd.
	/// </summary>
	private Action onEnd;
	private v3d ballFrom = new v3d();
	private v3d ballTo = new v3d();
	/// <summary>
	/// The peak height of a lofted ball above its straight path; Move adds it as a parabola.
	/// </summary>
	private float ballHeight;

	// The side and player on the ball, and who passed it to him.
	private string poss = "home";
	/// <summary>
	/// Player numbers index the team's arrays from 1; 0 means nobody (for example, KeeperOf when no
	/// keeper is on the pitch).
	/// </summary>
	private int carrier;
	private int lastPasser;

	/// <summary>
	/// Running match ratings per player. Starters begin at 6, and bench players sit at -1 (not
	/// played) until Substituted sets them to 6; Perf leaves negative values alone.
	/// </summary>
	private Dictionary<string, float[]> perfF = new Dictionary<string, float[]>();
	/// <summary>
	/// Fitness per player, started from the fixture's value and drained by Refresh, never below 20
	/// there.
	/// </summary>
	private Dictionary<string, float[]> fitF = new Dictionary<string, float[]>();
	/// <summary>
	/// The clock second from which a computer side may make a fitness substitution: 3600 is the
	/// 60th minute, and it rises by 600 each time the check fires.
	/// </summary>
	private Dictionary<string, float> nextAiSub = new Dictionary<string, float>();
	/// <summary>
	/// Shootout kicks taken by each side, indexed by Ix.
	/// </summary>
	private int[] shootKicks = new int[2];
	/// <summary>
	/// Set by Suggest and cleared by update, which stops advancing time at the moment of the
	/// suggestion.
	/// </summary>
	private bool suggested;

	public cSoccerEngine(int seed, SeController controller)
	{
		rng = new Random(seed);
		match = new cMatch();
		match.fixtureInfo = controller.seFixInfo.fixtureInfo;
		matchStats = match.matchStats;
		matchSetup = new cMatchSetup();

		SeFixtureInfo.SeFixtureInfoData info = match.fixtureInfo;
		// Index 0 of the players array is unused, hence the extra -1. For example, arrays of 19
		// hold 18 players, and 18 - 11 leaves 7 substitutes, taken from the shorter of the two
		// squads.
		matchSetup.playerSetup.subs = Math.Min(info.home.players.Length, info.away.players.Length) - 1 - matchSetup.playerSetup.starting;

		foreach (string side in SIDES)
		{
			SeFixtureInfo.SeFixtureInfoTeamData td = side == "home" ? info.home : info.away;
			int len = td.players.Length;
			cMatchTeam t = new cMatchTeam();
			t.teamInfo = td;
			t.tactics = new cTactics();
			t.tactics.inst.copy(td.inst);
			t.tactics.lineUp = new int[len];
			t.pos = new v3d[len];
			t.posFrom = new v3d[len];
			t.posTo = new v3d[len];
			t.sentOff = new bool[len];
			t.injured = new bool[len];
			t.subbedOff = new bool[len];
			// Home attacks towards +x and away towards -x; multiplying x by dir gives an attacking
			// frame where each side's target goal line is at +52. NextHalf flips it.
			t.dir = side == "home" ? 1 : -1;
			match.teams[side] = t;

			cTeamStats ts = new cTeamStats();
			ts.playerStats = new cPlayerStats[len];
			matchStats.teams[side] = ts;
			perfF[side] = new float[len];
			fitF[side] = new float[len];
			// 3600 match seconds: a computer side makes no fitness substitution before the 60th
			// minute.
			nextAiSub[side] = 3600f;

			for (int p = 1; p < len; p++)
			{
				// Player p starts in slot p. Slot 1 is the goalkeeper, slots 1 to 11 start the
				// match, and higher slots are the bench.
				t.tactics.lineUp[p] = p;
				fitF[side][p] = td.players[p].fitness;
				// Only players 1 to 11 get a starting rating; the rest stay at -1 until they come
				// on.
				perfF[side][p] = p <= 11 ? 6f : -1f;
				ts.playerStats[p] = new cPlayerStats();
			}
		}

		// The opening kickoff is a hold of BREAK sim seconds with the clock stopped. Refresh and
		// Move then fill in the stats and the starting positions before the first update.
		Kickoff(cMatch.STATE_KICKOFF, "home");
		Refresh();
		Move();
	}

	/// <summary>
	/// Plays dt more sim seconds. The engine waits while forceSub is set, until rollback, where it
	/// takes up the tactics handed in; when it asks the managed side to look at its tactics it
	/// stops at that moment, so the caller sees the question before the match goes on.
	/// </summary>
	public void update(float dt)
	{
		// A rollback clears forceSub and takes up any handed-in tactics. If substitutions result,
		// the current action is cut short by a substitution pause that runs the pending
		// continuation afterwards.
		if (match.rollback)
		{
			match.rollback = false;
			match.forceSub = false;
			if (!match.finished)
			{
				TakeUpTactics(onEnd);
			}
		}
		// The match stands still while a forced substitution is pending.
		if (match.finished || match.forceSub)
		{
			return;
		}

		float target = match.time + dt;
		// Each pass of the loop lands exactly on an action's end, places everything at its final
		// position, then runs the continuation, which starts the next action and moves actEnd
		// forward. Several short actions can complete in one call.
		while (!match.finished && target >= actEnd)
		{
			match.time = actEnd;
			match.clock = clockStart + (actEnd - actStart) * rate;
			Move();
			Action next = onEnd;
			onEnd = null;
			// Substitutions handed in take effect between actions. When one is made, next is
			// deferred behind the substitution pause instead of running now.
			if (!TakeUpTactics(next))
			{
				next();
			}
			if (suggested)
			{
				suggested = false;
				// Time stops exactly where the suggestion was raised, so the caller sees it before
				// anything further happens.
				target = match.time;
				break;
			}
		}
		// Time inside the action now in progress: the clock is interpolated from clockStart at the
		// action's rate.
		if (!match.finished)
		{
			match.time = target;
			match.clock = clockStart + (target - actStart) * rate;
		}
		// Refresh drains fitness for the clock that has run since its last call, then Move
		// interpolates the positions for the current time.
		Refresh();
		Move();
	}

	#region actions

	/// <summary>
	/// Starts an action of matchSecs on the clock, or (hold above 0) a pause of hold sim seconds
	/// with the clock stopped. The runner runs to where the ball goes.
	/// </summary>
	private cMatchEvent Start(int state, int action, string side, int player, v3d to, float matchSecs, float hold, Action next, string runSide = null, int runner = 0)
	{
		// With a hold, rate is 0, so the clock stands still for hold sim seconds. Otherwise the
		// action's match seconds are divided by the rate, so 3 match seconds take 1/3 sim second
		// at 9 and 1/6 at 18.
		rate = hold > 0 ? 0 : ClockRate(state);
		actStart = match.time;
		actEnd = actStart + (hold > 0 ? hold : matchSecs / rate);
		clockStart = match.clock;
		match.markClock(actStart, clockStart, rate);
		match.engineState = state;
		match.prevStateTime = actStart;

		// The ball always starts its new path on the ground (z 0), even if the previous action
		// ended in the air.
		ballFrom = new v3d(match.ballPos.vx, match.ballPos.vy, 0);
		ballTo = new v3d(to.vx, to.vy, to.vz);
		float dist = v3d.length(v3d.sub(ballTo, ballFrom));
		// Crosses, clearances and passes longer than 30 m get a lob: a 40 m pass peaks 4.8 m
		// higher than the straight line.
		ballHeight = action == cMatch.ACTION_CROSS || action == cMatch.ACTION_CLEARANCE || (action == cMatch.ACTION_PASS && dist > 30) ? dist * 0.12f : 0;

		cCommentary.cSoundData sd = match.commentary.soundData;
		sd.prevEngineState = sd.engineState;
		sd.prevAction = sd.action;
		sd.engineState = state;
		sd.action = action;
		sd.startTime = actStart;
		sd.endTime = actEnd;
		sd.ballStartPos = ballFrom;
		sd.ballEndPos = ballTo;
		// The velocity is in metres per match second; it is null for pauses and zero-length
		// actions.
		sd.ballVel = (action != cMatch.ACTION_NONE && matchSecs > 0) ? v3d.scale(v3d.sub(ballTo, ballFrom), 1f / matchSecs) : null;
		sd.engineStateInfo = new Dictionary<string, object> { { "team", side }, { "player", player } };

		// Possession time is credited to the side starting the action, for the action's full match
		// seconds, whether or not it keeps the ball.
		if (state == cMatch.STATE_PLAY)
		{
			matchStats.teams[side].poss += matchSecs;
		}
		// SetTargets reads ballTo, so the ball's path must be fixed before it runs.
		onEnd = next;
		SetTargets(runSide, runner);

		// Events are stamped with the clock at the action's start.
		cMatchEvent e = new cMatchEvent { time = match.clock, state = state, action = action, team = side, player = player };
		match.events.Add(e);
		return e;
	}

	private float ClockRate(int state)
	{
		// 9 match seconds per sim second for the full match, 18 for extended highlights and 36
		// otherwise.
		float r = match.highlightMode == (int)cMatch.HighlightMode.FULL_MATCH ? 9f
			: match.highlightMode == (int)cMatch.HighlightMode.EXTENDED ? 18f : 36f;
		// States numbered from 100 up to, not including, STATE_SHOOTOUT run at double rate, so 18
		// in full mode.
		return (state >= 100 && state < cMatch.STATE_SHOOTOUT) ? r * 2 : r;
	}

	private void Play()
	{
		// Time up is only checked here and in Restart, so an action under way when the period's
		// clock end passes still runs out before the period ends.
		if (Over())
		{
			EndPeriod();
			return;
		}
		cMatchTeam t = match.teams[poss];
		// The carrier may have been sent off or substituted since the ball reached him; the
		// nearest outfielder takes over.
		if (!t.onPitch(carrier))
		{
			carrier = Nearest(poss, match.ballPos, 0, true);
		}
		float ax = match.ballPos.vx * t.dir;
		float ay = match.ballPos.vy;
		// The distance to the centre of the goal at (52, 0) in the attacking frame.
		float dist = Dist(52 - ax, ay);
		float ment = Mentality(poss);
		// For example, at 20 m with mentality 3 the chance is 0.015 + 10 × 0.0043 = 0.058, and
		// mentality 5 raises it by 20% to about 0.07. From 30 to 36 m it is a flat 0.006, and
		// beyond that there is no shot.
		float shotP = dist < 30 ? (0.015f + (30 - dist) * 0.0043f) * (1 + ment * 0.4f) : dist < 36 ? 0.006f : 0;

		// Each branch makes its own draw, so the later choices are conditional: crosses come only
		// from the wide final third (x > 20, |y| > 15), and dribbles at 20% plus 1% per dribbling
		// point.
		if (R() < shotP)
		{
			Shot(poss, carrier, 1, lastPasser, 0);
		}
		else if (ax > 20 && Math.Abs(ay) > 15 && R() < 0.25f)
		{
			Cross(poss, carrier, false);
		}
		else if (R() < 0.2f + Drib(poss, carrier) * 0.01f)
		{
			Dribble();
		}
		else
		{
			Pass(false);
		}
	}

	private void Pass(bool longBall)
	{
		string side = poss;
		string opp = cMatch.other(side);
		int passer = carrier;
		cMatchTeam t = match.teams[side];
		float ax = match.ballPos.vx * t.dir;
		float ay = match.ballPos.vy;
		// Metres gained: a long ball goes 25 to 50 forward, and a short pass goes -6 to 16 plus up
		// to ±2 from mentality.
		float adv = longBall ? R(25, 50) : R(-6, 16) + Mentality(side) * 4;
		// The target is clamped to x -45 to 48 in the attacking frame, and its y is pulled halfway
		// towards the middle plus up to ±20 of spread.
		v3d aim = new v3d(Clamp(ax + adv, -45, 48) * t.dir, Clamp(ay * 0.5f + R(-20, 20), -32, 32), 0);
		// The passer is skipped. The keeper can receive only when the target is 30 m or more back
		// in the side's own half.
		int receiver = Nearest(side, aim, passer, aim.vx * t.dir > -30);
		// For example, a 20 m ball at tempo 2 takes 20/14 + 2 ≈ 3.4 match seconds.
		float secs = (Dist(aim.vx - match.ballPos.vx, aim.vy - ay) / 14 + 2) * Tempo(side);
		// The chance starts at 0.8 and moves with the passer's skill, the defender nearest the
		// target, how far beyond x 20 the ball is aimed, the opponents' pressing and numbers.
		// Passing skill 14 against defence 10, aimed at x 30, at even pressing and numbers gives
		// 0.8 + 0.048 - 0.06 = 0.788.
		float p = 0.8f + (PassSkill(side, passer) - 10) * 0.012f - (Def(opp, Nearest(opp, aim, 0, true)) - 10) * 0.01f
			- Math.Max(0, aim.vx * t.dir - 20) * 0.006f - (Inst(opp).pressingid - 2) * 0.02f + ManUp(side) * 0.03f;
		if (longBall)
		{
			// Long balls from goal kicks are a straight coin flip.
			p = 0.5f;
		}

		if (R() < p)
		{
			Start(cMatch.STATE_PLAY, cMatch.ACTION_PASS, side, passer, aim, secs, 0, () =>
			{
				Perf(side, passer, 0.01f);
				carrier = receiver;
				lastPasser = passer;
				Play();
			}, side, receiver);
		}
		else if (R() < 0.18f)
		{
			aim.vy = aim.vy < 0 ? -34 : 34;
			Start(cMatch.STATE_PLAY, cMatch.ACTION_PASS, side, passer, aim, secs, 0, () =>
			{
				Perf(side, passer, -0.03f);
				ThrowIn(opp);
			});
		}
		else
		{
			// The rest are intercepted by the opponent nearest the target, who runs onto the ball.
			int cept = Nearest(opp, aim, 0, true);
			Start(cMatch.STATE_PLAY, cMatch.ACTION_PASS, side, passer, aim, secs, 0, () =>
			{
				Perf(side, passer, -0.03f);
				match.debugCepts[Ix(opp)]++;
				Turnover(opp, cept, cMatch.ACTION_INTERCEPTION);
			}, opp, cept);
		}
	}

	private void Dribble()
	{
		string side = poss;
		string opp = cMatch.other(side);
		int runner = carrier;
		cMatchTeam t = match.teams[side];
		float ax = match.ballPos.vx * t.dir;
		float adv = R(4, 12);
		v3d to = new v3d(Clamp(ax + adv, -50, 50) * t.dir, Clamp(match.ballPos.vy + R(-5, 5), -33, 33), 0);
		int tackler = Nearest(opp, to, 0, true);
		// For example, an 8 m run at tempo 2 takes 3 + 8/6 ≈ 4.3 match seconds.
		float secs = (3 + adv / 6) * Tempo(side);
		// Dribbling 14 against defence 12 gives 0.72 + 0.04 = 0.76, plus 0.03 for each extra
		// player on the pitch.
		float p = 0.72f + (Drib(side, runner) - Def(opp, tackler)) * 0.02f + ManUp(side) * 0.03f;

		if (R() < p)
		{
			Start(cMatch.STATE_PLAY, cMatch.ACTION_DRIBBLE, side, runner, to, secs, 0, () =>
			{
				Perf(side, runner, 0.02f);
				lastPasser = 0;
				Play();
			}, side, runner);
		}
		else if (R() < 0.3f * Aggression(opp, tackler) * (to.vx * t.dir > 52 - 16.5f && Math.Abs(to.vy) < 20 ? 0.08f : 1))
		{
			Start(cMatch.STATE_PLAY, cMatch.ACTION_DRIBBLE, side, runner, to, secs, 0, () => Foul(opp, tackler, side, runner), side, runner);
		}
		else
		{
			Start(cMatch.STATE_PLAY, cMatch.ACTION_DRIBBLE, side, runner, to, secs, 0, () =>
			{
				Perf(side, runner, -0.03f);
				Turnover(opp, tackler, cMatch.ACTION_TACKLE);
			}, opp, tackler);
		}
	}

	private void Cross(string side, int crosser, bool corner)
	{
		string opp = cMatch.other(side);
		cMatchTeam t = match.teams[side];
		// The delivery lands 8 m from the goal line, within 7 m of the centre.
		v3d to = new v3d(44 * t.dir, R(-7, 7), 0);
		int target = BestHeader(side);
		int defender = Nearest(opp, to, 0, true);
		float skill = corner ? Skill(side, crosser, 3) : Cross(side, crosser);
		// A single draw r splits the outcomes: below p the target gets a header, the next 0.015 is
		// an own goal by the defender, the next 0.185 a corner, and anything else a clearance.
		float p = 0.24f + (skill - 10) * 0.015f + (Aerial(side, target) - Aerial(opp, defender)) * 0.01f;
		float r = R();

		if (r < p)
		{
			Start(cMatch.STATE_PLAY, cMatch.ACTION_CROSS, side, crosser, to, 2.5f, 0, () =>
			{
				// The header taker becomes the carrier before Shot, so play after a block or save
				// starts from him.
				carrier = target;
				Shot(side, target, 1, crosser, 1);
			}, side, target);
		}
		else if (r < p + 0.015f)
		{
			Start(cMatch.STATE_PLAY, cMatch.ACTION_CROSS, side, crosser, to, 2.5f, 0, () => Goal(opp, defender, 300, 0), opp, defender);
		}
		else if (r < p + 0.2f)
		{
			Start(cMatch.STATE_PLAY, cMatch.ACTION_CROSS, side, crosser, to, 2.5f, 0, () => Corner(side), opp, defender);
		}
		else
		{
			Start(cMatch.STATE_PLAY, cMatch.ACTION_CROSS, side, crosser, to, 2.5f, 0, () => Clearance(opp, defender), opp, defender);
		}
	}

	private void Clearance(string side, int player)
	{
		cMatchTeam t = match.teams[side];
		// The ball goes to between the halfway line and 20 m ahead in the clearing side's frame.
		// Either side wins it with even odds.
		v3d to = new v3d(R(0, 20) * t.dir, R(-25, 25), 0);
		string winner = R() < 0.5f ? side : cMatch.other(side);
		int w = Nearest(winner, to, 0, true);
		Start(cMatch.STATE_PLAY, cMatch.ACTION_CLEARANCE, side, player, to, 3f, 0, () => Turnover(winner, w, cMatch.ACTION_CLEARANCE), winner, w);
	}

	/// <summary>
	/// kind: 0 from play, 1 a header, 2 a direct free kick, 3 a penalty.
	/// </summary>
	private void Shot(string side, int shooter, int goalType, int assister, int kind)
	{
		string opp = cMatch.other(side);
		cMatchTeam t = match.teams[side];
		cTeamStats ts = matchStats.teams[side];
		// KeeperOf gives 0 when the defending side has no keeper on the pitch; the keeping skill
		// then falls back to 4.
		int keeper = KeeperOf(opp);
		float ax = match.ballPos.vx * t.dir;
		float dist = Dist(52 - ax, match.ballPos.vy);
		float skill = kind == 1 ? Aerial(side, shooter) : kind == 2 ? Skill(side, shooter, 4) : kind == 3 ? Skill(side, shooter, 5) : Finish(side, shooter);
		if (kind == 0 && dist > 22)
		{
			// Shots from play beyond 22 m use the mean of finishing and long shots.
			skill = (skill + Skill(side, shooter, 6)) / 2;
		}
		float ks = keeper > 0 ? Keeping(opp, keeper) : 4;
		// Three independent draws follow: a block, then on target, then beating the keeper.
		// Penalties are never blocked, and a penalty's on-target chance is a flat 0.9.
		float blockP = kind == 0 ? 0.22f : kind == 1 ? 0.08f : kind == 2 ? 0.25f : 0;
		// For example, skill 12 at 18 m gives 0.42 + 0.04 - 0.048 = 0.412 on target, and against
		// keeping 10, 0.28 + 0.04 - 0.07 = 0.25 to score.
		float targetP = kind == 3 ? 0.9f : 0.42f + (skill - 10) * 0.02f - Math.Max(0, dist - 12) * 0.008f;
		float goalP = kind == 3 ? 0.82f + (skill - ks) * 0.01f : 0.28f + (skill - ks) * 0.02f - Math.Max(0, dist - 11) * 0.01f;
		// Blocked shots count as shots; only those past the block draw can count as on target.
		ts.shot++;

		if (R() < blockP)
		{
			// The blocker is the nearest outfielder, skipping the keeper.
			int blocker = Nearest(opp, match.ballPos, keeper, true);
			v3d to = new v3d((ax + 3) * t.dir, match.ballPos.vy + R(-3, 3), 0);
			bool toCorner = R() < 0.4f;
			Start(cMatch.STATE_PLAY, cMatch.ACTION_SHOT, side, shooter, to, 1.5f, 0, () =>
			{
				Perf(opp, blocker, 0.1f);
				Commentate(side, Name(side, shooter) + "'s shot is blocked by " + Name(opp, blocker) + ".");
				if (toCorner)
				{
					Corner(side);
				}
				else
				{
					Turnover(opp, blocker, cMatch.ACTION_TACKLE);
				}
			}, opp, blocker);
		}
		else if (R() < targetP)
		{
			ts.shotot++;
			if (R() < goalP)
			{
				// The shot ends within ±3.4 of the goal's centre and 0.2 to 2.2 m high, inside the
				// 7.32 by 2.44 goal that matchSetup describes.
				v3d to = new v3d(52 * t.dir, R(-3.4f, 3.4f), R(0.2f, 2.2f));
				Start(cMatch.STATE_PLAY, cMatch.ACTION_SHOT, side, shooter, to, 1.2f, 0, () => Goal(side, shooter, goalType, assister));
			}
			else
			{
				v3d to = new v3d(50 * t.dir, R(-3, 3), R(0, 2));
				bool toCorner = R() < 0.3f;
				Start(cMatch.STATE_PLAY, cMatch.ACTION_SHOT, side, shooter, to, 1.2f, 0, () =>
				{
					Perf(side, shooter, 0.15f);
					match.debugSaves[Ix(opp)]++;
					Commentate(opp, "Saved! " + Name(opp, keeper) + " keeps out " + Name(side, shooter) + "'s shot.");
					if (keeper > 0)
					{
						Perf(opp, keeper, 0.35f);
					}
					// Without a keeper, a shot on target that doesn't score always goes for a
					// corner; otherwise 30% do, and the rest are held by the keeper.
					if (toCorner || keeper == 0)
					{
						Corner(side);
					}
					else
					{
						match.debugCatches[Ix(opp)]++;
						// update has already moved the ball to the shot's end, so the keeper holds
						// it there for 4 match seconds before his side takes over.
						Start(cMatch.STATE_PLAY, cMatch.ACTION_SAVE, opp, keeper, match.ballPos, 4f, 0, () => Turnover(opp, keeper, cMatch.ACTION_SAVE));
					}
				}, opp, keeper);
			}
		}
		else
		{
			bool near = R() < 0.6f;
			bool post = R() < 0.08f;
			// A post is 3.7 m off centre, just beyond the half width of a 7.32 m goal. Near misses
			// land 3.8 to 7 m off centre and far ones 7 to 20 m.
			float off = post ? 3.7f : near ? R(3.8f, 7f) : R(7f, 20f);
			v3d to = new v3d(52 * t.dir, R() < 0.5f ? -off : off, R(0, 3));
			Start(cMatch.STATE_PLAY, cMatch.ACTION_SHOT, side, shooter, to, 1.2f, 0, () =>
			{
				if (post)
				{
					match.debugPost[Ix(side)]++;
				}
				Commentate(side, Name(side, shooter) + (post ? " hits the post!" : near ? " shoots just wide." : " shoots well wide."));
				// Four match seconds of a near or far miss state, then a goal kick to the
				// defending side.
				Start(near ? cMatch.STATE_MISS : cMatch.STATE_FARMISS, cMatch.ACTION_NONE, side, shooter, match.ballPos, 4f, 0, () => GoalKick(opp));
			});
		}
	}

	/// <summary>
	/// side is the scorer's own side; an own goal (goalType 300) counts for the other side.
	/// </summary>
	private void Goal(string side, int scorer, int goalType, int assister)
	{
		// goalType is passed through from the caller: 1 from play, headers and direct free kicks,
		// 2 from penalties, 300 for own goals.
		string scoring = goalType == 300 ? cMatch.other(side) : side;
		// Scorer records go under the scorer's own side, so own goals are listed with goalType 300
		// in the conceding team's scorerInfo.
		cTeamStats ts = matchStats.teams[side];
		matchStats.teams[scoring].score++;
		if (!ts.scorerIDs.Contains(scorer))
		{
			ts.scorerIDs.Add(scorer);
			ts.scorerInfo[scorer] = new List<cScorerInfo>();
		}
		ts.scorerInfo[scorer].Add(new cScorerInfo { time = match.clock, goalType = goalType, assister = assister });

		if (goalType == 300)
		{
			match.debugOwnGoals[Ix(side)]++;
			Perf(side, scorer, -1f);
			Commentate(scoring, "Own goal! " + Name(side, scorer) + " puts it into his own net.");
		}
		else
		{
			Perf(side, scorer, 1.2f);
			if (assister > 0)
			{
				Perf(side, assister, 0.7f);
			}
			Commentate(side, "GOAL! " + Name(side, scorer) + " scores for " + match.teams[side].teamInfo.name + "!"
				+ (goalType == 2 ? " (penalty)" : string.Empty));
		}
		// The keeper of the side that conceded loses rating, own goal or not.
		int keeper = KeeperOf(cMatch.other(scoring));
		if (keeper > 0)
		{
			Perf(cMatch.other(scoring), keeper, -0.4f);
		}
		Commentate(scoring, match.teams["home"].teamInfo.name + " " + matchStats.teams["home"].score + " - "
			+ matchStats.teams["away"].score + " " + match.teams["away"].teamInfo.name);

		// The celebration runs 45 match seconds, then passes through Restart, so time up or
		// computer substitutions come before the conceding side kicks off.
		cMatchEvent e = Start(cMatch.STATE_GOAL, cMatch.ACTION_NONE, side, scorer, match.ballPos, 45f, 0, () => Restart(() => Kickoff(cMatch.STATE_KICKOFF_AFTER_GOAL, cMatch.other(scoring))));
		e.goalType = goalType;
		e.player2 = assister;
	}

	private void Turnover(string side, int player, int action)
	{
		poss = side;
		carrier = player;
		lastPasser = 0;
		Perf(side, player, 0.05f);
		Play();
	}

	private void Foul(string side, int fouler, string victimSide, int victim)
	{
		cMatchTeam vt = match.teams[victimSide];
		float ax = match.ballPos.vx * vt.dir;
		// The penalty test uses the ball's end position in the fouled side's attacking frame, the
		// same zone as the foul chance in Dribble.
		bool penalty = ax > 52 - 16.5f && Math.Abs(match.ballPos.vy) < 20;
		float aggr = Aggression(side, fouler);
		Perf(side, fouler, -0.1f);
		Commentate(side, "Foul by " + Name(side, fouler) + " on " + Name(victimSide, victim) + ".");

		// The foul is booked for the fouling side with an 8 match second stop. Cards and injury
		// are decided only when that stop ends.
		Start(cMatch.STATE_FREEKICK, cMatch.ACTION_FOUL, side, fouler, match.ballPos, 8f, 0, () =>
		{
			Action restart = () =>
			{
				if (R() < 0.015f)
				{
					// 1.5% of fouls injure the victim, with a treatment pause before the set
					// piece.
					Injure(victimSide, victim, () => SetPiece(victimSide, penalty));
				}
				else
				{
					SetPiece(victimSide, penalty);
				}
			};
			float r = R();
			// With aggression 1 (aggression 10, tackling style 2), a red follows 0.2% of fouls and
			// a yellow about 11%, or about 25% when the foul gives a penalty.
			if (r < 0.002f * aggr)
			{
				Card(side, fouler, true, restart);
			}
			else if (r < (penalty ? 0.25f : 0.11f) * aggr)
			{
				Card(side, fouler, false, restart);
			}
			else
			{
				restart();
			}
		});
	}

	private void SetPiece(string side, bool penalty)
	{
		if (penalty)
		{
			// Penalties skip Restart, so they are taken even if time is up and no computer
			// substitution comes before them.
			Penalty(side);
		}
		else
		{
			Restart(() => FreeKick(side));
		}
	}

	private void Card(string side, int player, bool red, Action next)
	{
		cTeamStats ts = matchStats.teams[side];
		if (!red)
		{
			ts.yc++;
			if (!ts.ycIDs.Contains(player))
			{
				ts.ycIDs.Add(player);
				ts.ycInfo[player] = new List<float>();
			}
			ts.ycInfo[player].Add(match.clock);
			// A first yellow costs a 25 match second stop. A second adds its yellow event without
			// a stop and falls through to the sending-off below.
			if (ts.ycInfo[player].Count < 2)
			{
				Perf(side, player, -0.5f);
				Commentate(side, "Yellow card for " + Name(side, player) + ".");
				Start(cMatch.STATE_YELLOW, cMatch.ACTION_NONE, side, player, match.ballPos, 25f, 0, next);
				return;
			}
			match.events.Add(new cMatchEvent { time = match.clock, state = cMatch.STATE_YELLOW, team = side, player = player });
		}
		ts.rc++;
		ts.rcIDs.Add(player);
		ts.rcInfo[player] = match.clock;
		match.teams[side].sentOff[player] = true;
		Perf(side, player, -2f);
		Commentate(side, (red ? "Red card! " : "Second yellow, and off he goes! ") + Name(side, player) + " is sent off.");
		Start(cMatch.STATE_RED, cMatch.ACTION_NONE, side, player, match.ballPos, 30f, 0, next);
		// Suggest runs after the red pause has started, so update stops at the start of that
		// pause.
		Suggest(side, "sendingOff");
	}

	private void Injure(string side, int player, Action next)
	{
		cTeamStats ts = matchStats.teams[side];
		List<int> kinds = new List<int>();
		foreach (KeyValuePair<int, cInjuries.cInjuredPart> kv in cInjuries.dataStatic)
		{
			// Only injury kinds with severity 5 or less can occur here. If none exist, injType and
			// injLen keep their defaults.
			if (kv.Value.severity <= 5)
			{
				kinds.Add(kv.Key);
			}
		}
		cInjInfo inj = new cInjInfo { time = match.clock };
		if (kinds.Count > 0)
		{
			inj.injType = kinds[rng.Next(kinds.Count)];
			cInjuries.cInjuredPart part = cInjuries.dataStatic[inj.injType];
			// Next's upper bound is exclusive, hence the +1 to make maxDays reachable.
			inj.injLen = rng.Next(part.minDays, part.maxDays + 1);
		}
		if (!ts.injIDs.Contains(player))
		{
			ts.injIDs.Add(player);
			ts.injInfo[player] = new List<cInjInfo>();
		}
		ts.injInfo[player].Add(inj);
		// The injured player stays on the pitch with Form cut by 40%. A computer side replaces him
		// first in Restart; a managed side gets a suggestion.
		match.teams[side].injured[player] = true;
		Commentate(side, Name(side, player) + " is injured and needs treatment.");
		Start(cMatch.STATE_INJURY, cMatch.ACTION_NONE, side, player, match.ballPos, 45f, 0, next);
		Suggest(side, "injury");
	}

	private void FreeKick(string side)
	{
		cMatchTeam t = match.teams[side];
		poss = side;
		// The side's dead-ball taker, or its best free-kick taker on the pitch if the taker has
		// gone.
		carrier = Role(side, t.tactics.inst.deadballtaker, 4);
		lastPasser = 0;
		float ax = match.ballPos.vx * t.dir;
		// A free kick in the attacking third, within 22 m of the centre line, is shot directly 35%
		// of the time. It then goes to Shot as kind 2.
		bool direct = ax > 20 && Math.Abs(match.ballPos.vy) < 22 && R() < 0.35f;
		int taker = carrier;
		Start(cMatch.STATE_FREEKICK, cMatch.ACTION_NONE, side, taker, match.ballPos, 15f, 0, () =>
		{
			if (direct)
			{
				Shot(side, taker, 1, 0, 2);
			}
			else
			{
				Pass(false);
			}
		});
	}

	private void Penalty(string side)
	{
		cMatchTeam t = match.teams[side];
		poss = side;
		carrier = Role(side, t.tactics.inst.penaltytaker, 5);
		int taker = carrier;
		// The spot is 11 m from the goal line, at x ±41.
		match.ballPos = new v3d((52 - matchSetup.dimensions.penaltyspot) * t.dir, 0, 0);
		match.debugPens[Ix(side)]++;
		Commentate(side, "Penalty to " + t.teamInfo.name + "! " + Name(side, taker) + " steps up.");
		Start(cMatch.STATE_PENALTY, cMatch.ACTION_NONE, side, taker, match.ballPos, 40f, 0, () => Shot(side, taker, 2, 0, 3));
	}

	private void Corner(string side)
	{
		// Corners are counted when awarded, even if Restart then finds time up and the corner is
		// never taken.
		matchStats.teams[side].corner++;
		Commentate(side, "Corner to " + match.teams[side].teamInfo.name + ".");
		Restart(() =>
		{
			cMatchTeam t = match.teams[side];
			poss = side;
			carrier = Role(side, t.tactics.inst.cornertaker, 3);
			int taker = carrier;
			// The ball is placed at the corner flag on the side of the pitch where it went out.
			match.ballPos = new v3d(52 * t.dir, match.ballPos.vy < 0 ? -34 : 34, 0);
			Start(cMatch.STATE_CORNER, cMatch.ACTION_NONE, side, taker, match.ballPos, 20f, 0, () => Cross(side, taker, true));
		});
	}

	private void ThrowIn(string side)
	{
		Restart(() =>
		{
			poss = side;
			// The throw-in is taken where the ball crossed the line, by the side's nearest
			// outfielder.
			carrier = Nearest(side, match.ballPos, 0, true);
			lastPasser = 0;
			match.debugThrows[Ix(side)]++;
			Start(cMatch.STATE_THROWIN, cMatch.ACTION_NONE, side, carrier, match.ballPos, 12f, 0, () => Pass(false));
		});
	}

	private void GoalKick(string side)
	{
		Restart(() =>
		{
			cMatchTeam t = match.teams[side];
			poss = side;
			carrier = KeeperOf(side);
			if (carrier == 0)
			{
				carrier = Nearest(side, match.ballPos, 0, true);
			}
			lastPasser = 0;
			// The goal kick is taken 6 m out, at x ∓46 in the side's own half, and always played
			// long.
			match.ballPos = new v3d(-46 * t.dir, 0, 0);
			Start(cMatch.STATE_GOALKICK, cMatch.ACTION_NONE, side, carrier, match.ballPos, 14f, 0, () => Pass(true));
		});
	}

	private void Kickoff(int state, string side)
	{
		poss = side;
		match.ballPos = new v3d(0, 0, 0);
		carrier = Nearest(side, match.ballPos, 0, true);
		lastPasser = 0;
		// Only the kickoff that starts a period stops the clock for BREAK. After a goal the
		// kickoff takes 3 match seconds.
		Start(state, cMatch.ACTION_NONE, side, carrier, match.ballPos, 3f, state == cMatch.STATE_KICKOFF ? BREAK : 0, () => Pass(false));
		if (state == cMatch.STATE_KICKOFF)
		{
			Commentate(string.Empty, match.half == 1 ? "Kick off: " + match.teams["home"].teamInfo.name + " against " + match.teams["away"].teamInfo.name + "."
				: match.half == 2 ? "The second half is under way." : "Extra time is under way.");
		}
	}

	/// <summary>
	/// Runs a restart, unless time is up or a computer side first makes a substitution.
	/// </summary>
	private void Restart(Action restart)
	{
		if (Over())
		{
			EndPeriod();
			return;
		}
		foreach (string side in SIDES)
		{
			cMatchTeam t = match.teams[side];
			// Only computer sides substitute here; managed sides change through TakeUpTactics.
			if (!t.teamInfo.isAI || t.squad.usedAllSubs())
			{
				continue;
			}
			int off = 0;
			// An injured player on the pitch is replaced first.
			for (int p = 1; p < t.pos.Length && off == 0; p++)
			{
				if (t.onPitch(p) && t.injured[p])
				{
					off = p;
				}
			}
			if (off == 0 && match.clock >= nextAiSub[side])
			{
				// The next fitness check moves 10 minutes on even if no bench player fits.
				nextAiSub[side] += 600;
				float low = 101;
				// Otherwise the least fit outfielder comes off; the keeper's slot is excluded. 101
				// starts above any fitness.
				for (int p = 1; p < t.pos.Length; p++)
				{
					if (t.onPitch(p) && t.tactics.lineUp[p] != 1 && fitF[side][p] < low)
					{
						low = fitF[side][p];
						off = p;
					}
				}
			}
			// The replacement must match the keeper or outfield kind of the slot being filled.
			int on = off > 0 ? BestBench(side, t.tactics.lineUp[off] == 1) : 0;
			if (on > 0)
			{
				// The two players swap slots, so the newcomer takes the departing player's
				// formation place.
				int slot = t.tactics.lineUp[off];
				t.tactics.lineUp[off] = t.tactics.lineUp[on];
				t.tactics.lineUp[on] = slot;
				Substituted(side, off, on);
				// Each substitution gets its own clock-stopped pause and then goes back through
				// Restart. Both sides are checked again, one substitution per pause, until none is
				// due.
				Start(cMatch.STATE_SUB, cMatch.ACTION_NONE, side, on, match.ballPos, 0, BREAK, () => Restart(restart)).player2 = off;
				return;
			}
		}
		restart();
	}

	/// <summary>
	/// Takes up tactics handed in with setTeamTactics, as the match resumes or at the end of an
	/// action. Players moved from the bench into slots 1 to 11 come on for whoever held those
	/// slots (three substitutions at most, nobody back on after going off, nobody sent off
	/// replaced); a lineup breaking that keeps the old one. True when substitutions were made: a
	/// substitution pause then runs before next.
	/// </summary>
	private bool TakeUpTactics(Action next)
	{
		bool subbed = false;
		foreach (string side in SIDES)
		{
			cMatchTeam t = match.teams[side];
			cTactics nt = t.pendingTactics;
			if (nt == null)
			{
				continue;
			}
			t.pendingTactics = null;
			int[] old = t.tactics.lineUp;
			List<int[]> subs = new List<int[]>();
			// No substitutions are accepted during the shootout (half 5).
			bool ok = match.half < 5;
			for (int q = 1; q < old.Length; q++)
			{
				// A player moved from the bench (old slot above 11) into slots 1 to 11 comes on.
				// off is whoever held that slot before: with old lineUp[7] = 7 and lineUp[14] =
				// 14, handing in lineUp[14] = 7 and lineUp[7] = 14 brings 14 on for 7.
				if (old[q] > 11 && nt.lineUp[q] >= 1 && nt.lineUp[q] <= 11)
				{
					int off = Array.IndexOf(old, nt.lineUp[q]);
					// The player coming on must not have been substituted off before, the player
					// going off must not be sent off, and he must move to the bench in the new
					// lineup.
					ok &= off > 0 && !t.subbedOff[q] && !t.sentOff[off] && nt.lineUp[off] > 11;
					subs.Add(new int[] { off, q });
				}
			}
			ok &= t.squad.subsUsed + subs.Count <= t.squad.maxSubs;
			if (!ok)
			{
				// A rejected change keeps the old lineup, but the rest of the handed-in
				// instructions are still taken up.
				nt.lineUp = old;
				subs.Clear();
			}
			t.tactics = nt;
			t.tactics.pending = false;
			foreach (int[] s in subs)
			{
				Substituted(side, s[0], s[1]);
				match.events.Add(new cMatchEvent { time = match.clock, state = cMatch.STATE_SUB, team = side, player = s[1], player2 = s[0] });
				subbed = true;
			}
		}
		if (subbed)
		{
			Start(cMatch.STATE_SUB, cMatch.ACTION_NONE, string.Empty, 0, match.ballPos, 0, BREAK, next);
			// The pause's own event is removed; each substitution already has its own event above.
			match.events.RemoveAt(match.events.Count - 1);
		}
		return subbed;
	}

	private void Substituted(string side, int off, int on)
	{
		cMatchTeam t = match.teams[side];
		t.subbedOff[off] = true;
		t.squad.subsUsed++;
		matchStats.teams[side].sub.Add(new cSubInfo { playerOff = off, playerOn = on, time = match.clock });
		// A bench player gets a rating of 6 when first coming on.
		if (perfF[side][on] < 0)
		{
			perfF[side][on] = 6f;
		}
		// The newcomer appears where the departing player stood and continues his run.
		t.pos[on] = t.pos[off];
		t.posFrom[on] = t.posFrom[off];
		t.posTo[on] = t.posTo[off];
		// If the departing player had the ball, it passes to his replacement.
		if (poss == side && carrier == off)
		{
			carrier = on;
		}
		Commentate(side, "Substitution for " + t.teamInfo.name + ": " + Name(side, on) + " replaces " + Name(side, off) + ".");
	}

	#endregion

	#region periods

	private bool Over()
	{
		// Period ends on the clock: 2700 and 5400 for the halves, then 6300 and 7200 for extra
		// time.
		float end = match.half <= 2 ? HALF * match.half : 2 * HALF + ET_HALF * (match.half - 2);
		return match.clock >= end;
	}

	private void EndPeriod()
	{
		SeFixtureInfo.SeFixtureInfoData info = match.fixtureInfo;
		switch (match.half)
		{
			case 1:
				Break(cMatch.STATE_HALFTIME, "Half time.", "halfTime", () => NextHalf(2, HALF, "away"));
				break;
			case 2:
				// With the scores level, extra time comes first if the fixture allows it,
				// otherwise penalties.
				if (Decided() || (!info.extraTime && !info.penalties))
				{
					Finish(cMatch.STATE_FULLTIME);
				}
				else if (info.extraTime)
				{
					Break(cMatch.STATE_FULLTIME, "Full time, and it goes to extra time.", "extraTime", () => NextHalf(3, 2 * HALF, "home"));
				}
				else
				{
					Break(cMatch.STATE_FULLTIME, "Full time, and it goes to penalties.", string.Empty, Shootout);
				}
				break;
			case 3:
				Break(cMatch.STATE_ET_HALFTIME, "Half time in extra time.", "extraHalfTime", () => NextHalf(4, 2 * HALF + ET_HALF, "away"));
				break;
			default:
				// This is reached after the second half of extra time.
				if (Decided() || !info.penalties)
				{
					Finish(cMatch.STATE_ET_FULLTIME);
				}
				else
				{
					Break(cMatch.STATE_ET_FULLTIME, "The end of extra time, and it goes to penalties.", string.Empty, Shootout);
				}
				break;
		}
	}

	private void Break(int state, string text, string suggestion, Action next)
	{
		Commentate(string.Empty, text);
		match.ballPos = new v3d(0, 0, 0);
		// Breaks stop the clock for BREAK sim seconds with the ball at the centre spot.
		Start(state, cMatch.ACTION_NONE, string.Empty, 0, match.ballPos, 0, BREAK, next);
		// The empty suggestion marks the break before a shootout, where no tactics are suggested.
		if (suggestion != string.Empty)
		{
			Suggest("home", suggestion);
			Suggest("away", suggestion);
		}
	}

	private void NextHalf(int half, float clock, string kickoff)
	{
		match.half = half;
		// The clock is set to the period's start, dropping any time the last action ran past the
		// end.
		match.clock = clock;
		match.teams["home"].dir = -match.teams["home"].dir;
		match.teams["away"].dir = -match.teams["away"].dir;
		// The away side kicks off the second half and the second half of extra time.
		Kickoff(cMatch.STATE_KICKOFF, kickoff);
	}

	private bool Decided()
	{
		SeFixtureInfo.SeFixtureInfoData info = match.fixtureInfo;
		// In a second leg the home side here was the away side in leg one, so it adds
		// leg1AwayScore. The aggregate alone decides, with no weight on away goals.
		int home = matchStats.teams["home"].score + (info.isLeg2 ? info.leg1AwayScore : 0);
		int away = matchStats.teams["away"].score + (info.isLeg2 ? info.leg1HomeScore : 0);
		return home != away;
	}

	private void Finish(int state)
	{
		// The final hold starts the closing state, and finished then stops update's loop and all
		// later updates.
		Start(state, cMatch.ACTION_NONE, string.Empty, 0, match.ballPos, 0, BREAK, () => { });
		match.finished = true;
		Commentate(string.Empty, "Full time: " + match.teams["home"].teamInfo.name + " " + matchStats.teams["home"].score + " - "
			+ matchStats.teams["away"].score + " " + match.teams["away"].teamInfo.name
			+ (match.half == 5 ? " (" + matchStats.teams["home"].shootout + " - " + matchStats.teams["away"].shootout + " on penalties)" : string.Empty) + ".");
	}

	private void Shootout()
	{
		// Half 5 stops fitness drain in Refresh and blocks substitutions in TakeUpTactics.
		match.half = 5;
		Start(cMatch.STATE_SHOOTOUT, cMatch.ACTION_NONE, string.Empty, 0, match.ballPos, 0, BREAK, () => Kick("home"));
	}

	private void Kick(string side)
	{
		string opp = cMatch.other(side);
		cMatchTeam t = match.teams[side];
		List<int> takers = new List<int>();
		for (int p = 1; p < t.pos.Length; p++)
		{
			if (t.onPitch(p))
			{
				takers.Add(p);
			}
		}
		// Takers are the side's players on the pitch, best penalty takers first.
		takers.Sort((a, b) => Skill(side, b, 5).CompareTo(Skill(side, a, 5)));
		// Takers cycle by kick count: with 10 on the pitch, the 11th kick goes back to takers[0].
		int taker = takers[shootKicks[Ix(side)] % takers.Count];
		shootKicks[Ix(side)]++;
		match.ballPos = new v3d((52 - matchSetup.dimensions.penaltyspot) * t.dir, 0, 0);
		Start(cMatch.STATE_SHOOTOUT_LOOP, cMatch.ACTION_NONE, side, taker, match.ballPos, 0, 2f, () =>
		{
			int keeper = KeeperOf(opp);
			// Scoring is 0.76 plus 1% per point the taker's penalty skill exceeds the keeper's
			// penalty saving, or 4 if there is no keeper.
			bool scored = R() < 0.76f + (Skill(side, taker, 5) - (keeper > 0 ? Skill(opp, keeper, 7) : 4)) * 0.01f;
			if (scored)
			{
				matchStats.teams[side].shootout++;
			}
			match.debugPensOT[Ix(side)]++;
			Commentate(side, Name(side, taker) + (scored ? " scores." : " misses!"));
			v3d to = new v3d(52 * t.dir, R(-3.4f, 3.4f), R(0, 2));
			Start(scored ? cMatch.STATE_SHOOTOUT_GOAL : cMatch.STATE_SHOOTOUT_MISS, cMatch.ACTION_SHOT, side, taker, to, 0, 2f, () =>
			{
				if (ShootoutDecided())
				{
					Finish(cMatch.STATE_SHOOTOUT_END);
				}
				else
				{
					// The sides alternate until ShootoutDecided.
					Kick(opp);
				}
			});
		});
	}

	private bool ShootoutDecided()
	{
		int h = matchStats.teams["home"].shootout;
		int a = matchStats.teams["away"].shootout;
		int kh = shootKicks[0];
		int ka = shootKicks[1];
		if (kh < 5 || ka < 5)
		{
			// Within the first five each, the shootout ends when one side cannot catch up even by
			// scoring every kick left. Home 3 from 3 against away 0 from 3 ends it, since 0 + 2 <
			// 3.
			return h + Math.Max(0, 5 - kh) < a || a + Math.Max(0, 5 - ka) < h;
		}
		// In sudden death, only level kick counts with different scores end it.
		return kh == ka && h != a;
	}

	#endregion

	#region players

	private void Suggest(string side, string what)
	{
		// Computer sides never get suggestions; for the managed side this stops update at this
		// moment.
		if (!match.teams[side].teamInfo.isAI)
		{
			match.tacticsChangeSuggested = what;
			suggested = true;
		}
	}

	private void Commentate(string side, string text)
	{
		match.commentary.add(text, side);
	}

	/// <summary>
	/// Where each side's players run for the action just started: their formation places, pushed up
	/// with the ball when their side has it; the runner goes where the ball goes.
	/// </summary>
	private void SetTargets(string runSide, int runner)
	{
		foreach (string side in SIDES)
		{
			cMatchTeam t = match.teams[side];
			int[][] shape = FormationData.g_formations[t.tactics.inst.formationid];
			// When the first slot's row is above 4, rows are mirrored as 8 - row.
			bool flip = shape[0][1] > 4;
			float bx = ballTo.vx * t.dir;
			for (int p = 1; p < t.pos.Length; p++)
			{
				if (!t.onPitch(p))
				{
					t.pos[p] = null;
					continue;
				}
				int[] cell = shape[t.tactics.lineUp[p] - 1];
				int row = flip ? 8 - cell[1] : cell[1];
				float ax;
				float ay;
				if (t.tactics.lineUp[p] == 1)
				{
					// The keeper stays on his line at -50 and moves up 0.08 m per metre the ball
					// is beyond x -30 in his frame.
					ax = -50 + Math.Max(0, bx + 30) * 0.08f;
					ay = ballTo.vy * 0.1f;
				}
				else
				{
					// Outfield depth is -47 + 8.5 per row, +10 in possession and +0.3 × the ball's
					// x. Row 4 in possession with the ball at 20 sits at -47 + 34 + 10 + 6 = 3.
					ax = Clamp(-47 + row * 8.5f + (poss == side ? 10 : 0) + bx * 0.3f, -50, 50);
					// Width comes from the formation column around column 3, mirrored by dir, and
					// drifts a quarter of the ball's y.
					ay = Clamp((cell[0] - 3) * 9.5f * 0.8f * t.dir + ballTo.vy * 0.25f, -33, 33);
				}
				v3d to = new v3d(ax * t.dir, ay, 0);
				if (side == runSide && p == runner)
				{
					to = new v3d(ballTo.vx, ballTo.vy, 0);
				}
				// A player with no position yet (just on, or at the start) appears at his target.
				t.pos[p] = t.pos[p] ?? to;
				t.posFrom[p] = t.pos[p];
				t.posTo[p] = to;
			}
		}
	}

	private void Move()
	{
		// f is the fraction of the action elapsed, also during holds. A zero-length action jumps
		// straight to the end.
		float f = actEnd > actStart ? Clamp((match.time - actStart) / (actEnd - actStart), 0, 1) : 1;
		match.ballPos = v3d.lerp(ballFrom, ballTo, f);
		// 4f(1 - f) peaks at 1 halfway, so the lob reaches ballHeight at mid-flight and lands back
		// on the path.
		match.ballPos.vz += ballHeight * 4 * f * (1 - f);
		foreach (string side in SIDES)
		{
			cMatchTeam t = match.teams[side];
			for (int p = 1; p < t.pos.Length; p++)
			{
				// Players not on the pitch lose their position.
				t.pos[p] = t.onPitch(p) && t.posTo[p] != null ? v3d.lerp(t.posFrom[p], t.posTo[p], f) : null;
			}
		}
	}

	/// <summary>
	/// Tires the players on the pitch for the clock run since last time and writes fitness and
	/// ratings into the stats.
	/// </summary>
	private void Refresh()
	{
		// In the shootout no clock-based drain is applied.
		float mins = match.half < 5 ? Math.Max(0, match.clock - lastClock) / 60f : 0;
		lastClock = match.clock;
		foreach (string side in SIDES)
		{
			cMatchTeam t = match.teams[side];
			cPlayerStats[] ps = matchStats.teams[side].playerStats;
			float press = 1 + (t.tactics.inst.pressingid - 2) * 0.1f;
			for (int p = 1; p < ps.Length; p++)
			{
				if (t.onPitch(p))
				{
					// Drain per minute: 0.05 for the keeper, and (0.2 + 0.008 per stamina point
					// below 20) × pressing for outfielders. Stamina 15 at pressing 2 costs 0.24 a
					// minute, about 21.6 over 90 minutes.
					float drain = t.tactics.lineUp[p] == 1 ? 0.05f : (0.2f + (20 - Own(side, p, P(side, p).stamina, false)) * 0.008f) * press;
					fitF[side][p] = Math.Max(20, fitF[side][p] - mins * drain);
				}
				ps[p].fitness = (float)Math.Round(fitF[side][p]);
				// Ratings are clamped to 1 to 10 and rounded; -1 still marks a player who hasn't
				// played.
				ps[p].perf = perfF[side][p] < 0 ? -1 : (int)Math.Round(Clamp(perfF[side][p], 1, 10));
			}
		}
	}

	private void Perf(string side, int player, float change)
	{
		// Player 0 (no one) and players who haven't played are skipped.
		if (player > 0 && perfF[side][player] >= 0)
		{
			perfF[side][player] += change;
		}
	}

	private SeFixtureInfo.SePlayerInfo P(string side, int player)
	{
		return match.teams[side].teamInfo.players[player];
	}

	private string Name(string side, int player)
	{
		// Player 0 is shown as the team's name, for example a save with no keeper.
		return player > 0 ? P(side, player).surName : match.teams[side].teamInfo.name;
	}

	/// <summary>
	/// A field of the player's own kind (a keeper's keeper fields, an outfielder's outfield fields)
	/// left at 0, as LoadTeamToSE leaves the managed side's stamina and, at home, its passing,
	/// crossing, corners and distribution, has no effect: neutral stands in, the 10 that the actions
	/// measure from, or what takes the field out of its mean. The other kind's are read as they are.
	/// </summary>
	private float Own(string side, int p, float value, bool keeperField, float neutral = 10)
	{
		// (pos & 1) set marks a keeper, as BestBench also reads it.
		return value == 0 && ((P(side, p).pos & 1) != 0) == keeperField ? neutral : value;
	}

	/// <summary>
	/// How fit and well the player is, 0.42 to 1.
	/// </summary>
	private float Form(string side, int player)
	{
		return (0.7f + 0.3f * fitF[side][player] / 100f) * (match.teams[side].injured[player] ? 0.6f : 1f);
	}

	private float PassSkill(string side, int p)
	{
		SeFixtureInfo.SePlayerInfo i = P(side, p);
		// An outfielder with no passing value uses the mean of control and creativity: control 12
		// and creativity 14 give (26 + 12 + 14) / 4 = 13.
		float s = match.teams[side].tactics.lineUp[p] == 1 ? Own(side, p, i.distribution, true) : (Own(side, p, i.passing, false, (i.control + i.creativity) / 2) * 2 + i.control + i.creativity) / 4;
		return s * Form(side, p);
	}

	private float Drib(string side, int p)
	{
		SeFixtureInfo.SePlayerInfo i = P(side, p);
		return (i.dribbling * 2 + i.pace + i.flair) / 4 * Form(side, p);
	}

	private float Def(string side, int p)
	{
		SeFixtureInfo.SePlayerInfo i = P(side, p);
		return (i.tackling * 2 + i.marking + i.positioning) / 4 * Form(side, p);
	}

	private float Finish(string side, int p)
	{
		SeFixtureInfo.SePlayerInfo i = P(side, p);
		return (i.finishing * 2 + i.composure + i.movement) / 4 * Form(side, p);
	}

	private float Aerial(string side, int p)
	{
		SeFixtureInfo.SePlayerInfo i = P(side, p);
		// Height counts 20 points per metre over 1.6: at 1.85 m, with aerial 14 and strength 12,
		// (28 + 12 + 5) / 4 = 11.25 before Form.
		return (i.aerialAbility * 2 + i.strength + (i.height - 1.6f) * 20) / 4 * Form(side, p);
	}

	private float Cross(string side, int p)
	{
		SeFixtureInfo.SePlayerInfo i = P(side, p);
		return (Own(side, p, i.crossing, false) * 2 + Own(side, p, i.passing, false)) / 3 * Form(side, p);
	}

	private float Keeping(string side, int p)
	{
		SeFixtureInfo.SePlayerInfo i = P(side, p);
		return (i.shotStopping * 2 + i.handling + i.oneOnOnes + i.positioning) / 5 * Form(side, p);
	}

	/// <summary>
	/// 3 corners, 4 free kicks, 5 penalties, 6 long shots, 7 saving penalties.
	/// </summary>
	private float Skill(string side, int p, int which)
	{
		SeFixtureInfo.SePlayerInfo i = P(side, p);
		// Any other index reads penalty saving.
		float s = which == 3 ? Own(side, p, i.corners, false) : which == 4 ? i.freekicks : which == 5 ? i.penalties : which == 6 ? i.longshots : i.savingPenalties;
		return s * Form(side, p);
	}

	private float Aggression(string side, int p)
	{
		// Aggression 10 gives 1.0. Tackling style 1, 2 or 3 scales it by 0.8, 1.0 or 1.2.
		return (0.6f + P(side, p).aggression / 25f) * (0.8f + 0.2f * (Inst(side).tacklingstyle - 1));
	}

	private cInstructions Inst(string side)
	{
		return match.teams[side].tactics.inst;
	}

	/// <summary>
	/// -0.5 (most defensive) to 0.5 (most attacking) for mentality 1 to 5.
	/// </summary>
	private float Mentality(string side)
	{
		return (Inst(side).mentality - 3) * 0.25f;
	}

	private float Tempo(string side)
	{
		// A multiplier on action durations: tempo 1 gives 1.1 (slower) and tempo 3 gives 0.9.
		return 1 - (Inst(side).tempoid - 2) * 0.1f;
	}

	private int ManUp(string side)
	{
		// Playing 11 against 10 gives +1, worth 0.03 on pass and dribble chances.
		return Count(side) - Count(cMatch.other(side));
	}

	private int Count(string side)
	{
		cMatchTeam t = match.teams[side];
		int n = 0;
		for (int p = 1; p < t.pos.Length; p++)
		{
			n += t.onPitch(p) ? 1 : 0;
		}
		return n;
	}

	private int KeeperOf(string side)
	{
		cMatchTeam t = match.teams[side];
		int p = Array.IndexOf(t.tactics.lineUp, 1);
		// 0 when the keeper's slot is empty or its holder is not on the pitch.
		return p > 0 && t.onPitch(p) ? p : 0;
	}

	/// <summary>
	/// The player holding the role's slot, or the best on the pitch at the skill if he is gone.
	/// </summary>
	private int Role(string side, int slot, int skill)
	{
		cMatchTeam t = match.teams[side];
		int p = Array.IndexOf(t.tactics.lineUp, slot);
		if (p > 0 && t.onPitch(p))
		{
			return p;
		}
		int best = 0;
		for (int q = 1; q < t.pos.Length; q++)
		{
			if (t.onPitch(q) && (best == 0 || Skill(side, q, skill) > Skill(side, best, skill)))
			{
				best = q;
			}
		}
		return best;
	}

	private int BestHeader(string side)
	{
		cMatchTeam t = match.teams[side];
		int best = 0;
		for (int p = 1; p < t.pos.Length; p++)
		{
			if (t.onPitch(p) && t.tactics.lineUp[p] != 1 && p != carrier && (best == 0 || Aerial(side, p) + R(0, 4) > Aerial(side, best)))
			{
				best = p;
			}
		}
		return best;
	}

	private int BestBench(string side, bool keeper)
	{
		cMatchTeam t = match.teams[side];
		int best = 0;
		for (int p = 1; p < t.pos.Length; p++)
		{
			bool isKeeper = (P(side, p).pos & 1) != 0;
			// Eligible bench players sit above slot 11, were never substituted off or sent off,
			// and match the wanted keeper kind. The highest rated wins, and 0 means none.
			if (t.tactics.lineUp[p] > 11 && !t.subbedOff[p] && !t.sentOff[p] && isKeeper == keeper && (best == 0 || P(side, p).rating > P(side, best).rating))
			{
				best = p;
			}
		}
		return best;
	}

	/// <summary>
	/// The side's player on the pitch nearest the point, not counting skip and, if noKeeper, the
	/// goalkeeper.
	/// </summary>
	private int Nearest(string side, v3d point, int skip, bool noKeeper)
	{
		cMatchTeam t = match.teams[side];
		int best = 0;
		float bestD = float.MaxValue;
		for (int p = 1; p < t.pos.Length; p++)
		{
			if (!t.onPitch(p) || p == skip || (noKeeper && t.tactics.lineUp[p] == 1))
			{
				continue;
			}
			// A player is measured from his run target, so the choice reflects where players are
			// heading, not where they stand.
			v3d at = t.posTo[p] ?? t.pos[p] ?? point;
			float d = Dist(at.vx - point.vx, at.vy - point.vy);
			if (d < bestD)
			{
				bestD = d;
				best = p;
			}
		}
		// When nobody else qualifies, skip is returned, so a passer with no teammate available
		// passes to himself.
		return best == 0 && skip != 0 ? skip : best;
	}

	#endregion

	private static int Ix(string side)
	{
		return side == "home" ? 0 : 1;
	}

	private float R()
	{
		return (float)rng.NextDouble();
	}

	private float R(float min, float max)
	{
		// Uniform in min to max.
		return min + R() * (max - min);
	}

	private static float Dist(float dx, float dy)
	{
		return (float)Math.Sqrt(dx * dx + dy * dy);
	}

	private static float Clamp(float v, float min, float max)
	{
		return v < min ? min : v > max ? max : v;
	}
}
