/// <summary>
/// Persists the whole InternationalGame state as one sequential record. Write emits every field in
/// a fixed order, and the two-argument Read consumes them in exactly that order with no field names
/// or version checks, so inserting, removing or reordering a field in one method without the other
/// shifts every later value. Collections written through the generic Write overloads come back
/// through ReadDictionary, ReadList or ReadArray, chosen to match each field's type. The
/// object-returning Read gets its target from ES2Type.GetOrCreate instead of constructing one, then
/// fills it in place.
/// </summary>
public class ES2UserType_InternationalGame : ES2Type
{
	public ES2UserType_InternationalGame() : base(typeof(InternationalGame)){}
	public override void Write(object obj, ES2Writer writer)
	{
		InternationalGame data = (InternationalGame)obj;
        writer.Write<RNG>(data.Random);
        writer.Write<int>(data.Seed);
        writer.Write<int>(data.g_currUser);
        writer.Write<int, CountryData>(data.g_CountryData);
        writer.Write<int, PlayerData>(data.g_PlayerData);
        writer.Write<int, StadiumData>(data.g_StadiumData);
        writer.Write<int, InternationalClub>(data.g_InternationalTeamData);
        writer.Write<Schedule>(data.Schedule);

        writer.Write<InternationalComp>(data.Competition);
        writer.Write<int>(data.CurrentNamePackID);
        writer.Write<int>(data.DatabaseNamePackID);
        writer.Write<string>(data.CustomerCountryCode);
        writer.Write<string>(data.CurrentNamePackName);
        writer.Write<System.DateTime>(data.CurrentDate);
        writer.Write<System.DateTime>(data.StartDate);
        writer.Write<bool>(data.timeLocked);
        writer.Write<int>(data.g_matchday_flowpos);
        // A leading bool tells Read whether a Fixture follows. True means the fixture is null and
        // nothing else is written; false means the Fixture comes next.
        if (data.g_matchday_nextfix != null) 
		{
			writer.Write<bool>(false);
			writer.Write<Fixture>(data.g_matchday_nextfix);
		}
		else
			writer.Write<bool>(true);
        writer.Write<bool>(data.ReturningFromMatchday);
        writer.Write<int>(data.g_matchday_saveseed);
        writer.Write<System.DateTime>(data.g_fixtureTime);
        writer.Write<TeamInter>(data.g_tm);
        writer.Write<ManagedClubInter>(data.ManagedClub);
        writer.Write<int, ClubPlayer>(data.g_ClubPlayer);
        writer.Write<InjuredPlayers>(data.g_injuredPlayers);
        writer.Write<int>(data.g_recentbans);
        writer.Write<TacticInfo>(data.g_tacticinfo);
        writer.Write<TacticAction>(data.g_tacticaction);
        writer.Write<int>(data.g_tm_aim);
        writer.Write<EngineQuick_TmStats>(data.g_eq_tmstats);
        writer.Write<int>(data.BestTeamRating);

		writer.Write<BestPlayer>(data.GoldenBall);
		writer.Write<GoldenAwardsPlayer>(data.GoldenBoot);
		writer.Write<GoldenAwardsPlayer>(data.GoldenGlove);
		writer.Write<BestPlayer>(data.BestYoungPlayer);
		writer.Write<BestTeamDictionary>(data.TeamOfTheComp);
		
        // GameResult and the placing ints winner, second, third and runnersUp must stay in this
        // order, because Read assigns them by position.
        writer.Write<InternationalGame.CompResult>(data.GameResult);
        writer.Write<int>(data.winner);
        writer.Write<int>(data.second);
        writer.Write<int>(data.third);
        writer.Write<int>(data.runnersUp);
        writer.Write<bool>(data.IsFreeGame);
        writer.Write<int>(data.GameStartDate);
	}

	public override object Read(ES2Reader reader)
	{
		// Unlike the other handlers here, the target comes from ES2Type.GetOrCreate rather than a
		// constructor, and the two-argument Read then assigns every field on it.
		InternationalGame data = ES2Type.GetOrCreate<InternationalGame>();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		InternationalGame data = (InternationalGame)c;
        data.Random = reader.Read<RNG>();
        data.Seed = reader.Read<int>();
        data.g_currUser = reader.Read<int>();
        // The four lookup tables are int-keyed dictionaries, read in the same order Write emitted
        // them.
        data.g_CountryData = reader.ReadDictionary<int, CountryData>();
        data.g_PlayerData = reader.ReadDictionary<int, PlayerData>();
        data.g_StadiumData = reader.ReadDictionary<int, StadiumData>();
        data.g_InternationalTeamData = reader.ReadDictionary<int, InternationalClub>();
        data.Schedule = reader.Read<Schedule>();

        data.Competition = reader.Read<InternationalComp>();
        data.CurrentNamePackID = reader.Read<int>();
        data.DatabaseNamePackID = reader.Read<int>();
        data.CustomerCountryCode = reader.Read<string>();
        data.CurrentNamePackName = reader.Read<string>();
        data.CurrentDate = reader.Read<System.DateTime>();
        data.StartDate = reader.Read<System.DateTime>();
        data.timeLocked = reader.Read<bool>();
        data.g_matchday_flowpos = reader.Read<int>();
        // Mirrors the null flag from Write. True leaves g_matchday_nextfix null without reading
        // further; false reads the Fixture that follows.
        bool temp = reader.Read<bool>();
        if(temp == true)
			data.g_matchday_nextfix = null;
		else
		{
			Fixture fix = reader.Read<Fixture>();
			data.g_matchday_nextfix = fix;
		}
        data.ReturningFromMatchday = reader.Read<bool>();
        data.g_matchday_saveseed = reader.Read<int>();
        data.g_fixtureTime = reader.Read<System.DateTime>();
        // g_tm and ManagedClub go out through the same Write<T> call shape as single values, but
        // they are arrays, so they come back with ReadArray.
        data.g_tm = reader.ReadArray<TeamInter>();
        data.ManagedClub = reader.ReadArray<ManagedClubInter>();

        data.g_ClubPlayer = reader.ReadDictionary<int, ClubPlayer>();

        data.g_injuredPlayers = reader.Read<InjuredPlayers>();
        // g_recentbans and g_eq_tmstats are lists and g_tm_aim is an int array, so each Read call
        // must match that field's collection kind.
        data.g_recentbans = reader.ReadList<int>();
        data.g_tacticinfo = reader.Read<TacticInfo>();
        data.g_tacticaction = reader.Read<TacticAction>();

        data.g_tm_aim = reader.ReadArray<int>();

        data.g_eq_tmstats = reader.ReadList<EngineQuick_TmStats>();

        data.BestTeamRating = reader.Read<int>();

		data.GoldenBall = reader.Read<BestPlayer>();
		data.GoldenBoot	= reader.Read<GoldenAwardsPlayer>();
		data.GoldenGlove = reader.Read<GoldenAwardsPlayer>();
		data.BestYoungPlayer = reader.Read<BestPlayer>();
		data.TeamOfTheComp = reader.Read<BestTeamDictionary>();

        data.GameResult = reader.Read<InternationalGame.CompResult>();
        data.winner = reader.Read<int>();
        data.second = reader.Read<int>();
        data.third = reader.Read<int>();
        data.runnersUp = reader.Read<int>();
        data.IsFreeGame = reader.Read<bool>();
        data.GameStartDate = reader.Read<int>();
	}
}
