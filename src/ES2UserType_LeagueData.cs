/*
 * Saves a LeagueData record: its identity and name, division and promotion settings, season and
 * transfer-window calendar values, the list of club IDs and an honours table, with all numbers as
 * shorts. Write emits the short layout only. Read chooses by Save.saveVersion, reading shorts from
 * version 4 on and ints narrowed to short below it, with the strings and the bool unchanged in
 * both branches. All three paths share one field order, which must stay identical.
 */
using System.Linq;

public class ES2UserType_LeagueData : ES2Type
{
	public ES2UserType_LeagueData() : base(typeof(LeagueData)){}
	public override void Write(object obj, ES2Writer writer)
	{
		LeagueData data = (LeagueData)obj;
        
        writer.Write<short>(data.LeagueID);
        writer.Write<string>(data.Name);
        writer.Write<bool>(data.SpecialChars);
        // A null PhotoFilename is written as an empty string, so after a save and load it comes
        // back as empty rather than null.
        writer.Write<string>(data.PhotoFilename == null ? string.Empty : data.PhotoFilename);
        writer.Write<short>(data.BaseImgURLType);
        writer.Write<short>(data.AssociationID);
        writer.Write<short>(data.Division);
        writer.Write<short>(data.NumPromoted);
        writer.Write<short>(data.NumRelegated);
        writer.Write<short>(data.NumRounds);
        writer.Write<short>(data.NumTeams);
        writer.Write<short>(data.SeasonOneStart);
        writer.Write<short>(data.SeasonOneEnd);
        writer.Write<short>(data.SeasonOneBreak);
        writer.Write<short>(data.SeasonOneBreakLength);
        writer.Write<short>(data.SeasonTwoStart);
        writer.Write<short>(data.SeasonTwoEnd);
        writer.Write<short>(data.SeasonTwoBreak);
        writer.Write<short>(data.SeasonTwoBreakLength);
        writer.Write<short>(data.BeginTransferMonth);
        writer.Write<short>(data.BeginTransferDay);
        writer.Write<short>(data.EndTransferMonth);
        writer.Write<short>(data.EndTransferDay);

        // ClubIDs goes out as a list of shorts and Honours as a short-to-short dictionary; Read
        // restores them with ReadList and ReadDictionary.
        writer.Write<short>(data.ClubIDs);
        writer.Write<short, short>(data.Honours);
    }

	public override object Read(ES2Reader reader)
	{
		// A new LeagueData is created and handed to the two-argument Read, which does all the
		// field assignment.
		LeagueData data = new LeagueData();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		LeagueData data = (LeagueData)c;

        // Version 4 and later files hold the short encoding that Write produces.
        if(Save.saveVersion >= 4)
        {
            data.LeagueID = reader.Read<short>();
            data.Name = reader.Read<string>();
            data.SpecialChars = reader.Read<bool>();
            data.PhotoFilename = reader.Read<string>();
            data.BaseImgURLType = reader.Read<short>();
            data.AssociationID = reader.Read<short>();
            data.Division = reader.Read<short>();
            data.NumPromoted = reader.Read<short>();
            data.NumRelegated = reader.Read<short>();
            data.NumRounds = reader.Read<short>();
            data.NumTeams = reader.Read<short>();
            data.SeasonOneStart = reader.Read<short>();
            data.SeasonOneEnd = reader.Read<short>();
            data.SeasonOneBreak = reader.Read<short>();
            data.SeasonOneBreakLength = reader.Read<short>();
            data.SeasonTwoStart = reader.Read<short>();
            data.SeasonTwoEnd = reader.Read<short>();
            data.SeasonTwoBreak = reader.Read<short>();
            data.SeasonTwoBreakLength = reader.Read<short>();
            data.BeginTransferMonth = reader.Read<short>();
            data.BeginTransferDay = reader.Read<short>();
            data.EndTransferMonth = reader.Read<short>();
            data.EndTransferDay = reader.Read<short>();

            data.ClubIDs = reader.ReadList<short>();
            data.Honours = reader.ReadDictionary<short, short>();
        }
        else
        {
            // Files before version 4 stored these numbers as ints, so each is read as int and cast
            // to short, keeping only the low 16 bits.
            data.LeagueID = (short)reader.Read<int>();
            data.Name = reader.Read<string>();
            data.SpecialChars = reader.Read<bool>();
            data.PhotoFilename = reader.Read<string>();
            data.BaseImgURLType = (short)reader.Read<int>();
            data.AssociationID = (short)reader.Read<int>();
            data.Division = (short)reader.Read<int>();
            data.NumPromoted = (short)reader.Read<int>();
            data.NumRelegated = (short)reader.Read<int>();
            data.NumRounds = (short)reader.Read<int>();
            data.NumTeams = (short)reader.Read<int>();
            data.SeasonOneStart = (short)reader.Read<int>();
            data.SeasonOneEnd = (short)reader.Read<int>();
            data.SeasonOneBreak = (short)reader.Read<int>();
            data.SeasonOneBreakLength = (short)reader.Read<int>();
            data.SeasonTwoStart = (short)reader.Read<int>();
            data.SeasonTwoEnd = (short)reader.Read<int>();
            data.SeasonTwoBreak = (short)reader.Read<int>();
            data.SeasonTwoBreakLength = (short)reader.Read<int>();
            data.BeginTransferMonth = (short)reader.Read<int>();
            data.BeginTransferDay = (short)reader.Read<int>();
            data.EndTransferMonth = (short)reader.Read<int>();
            data.EndTransferDay = (short)reader.Read<int>();

            // ClubIDs is rebuilt as a new short list from the int list, keeping the same order.
            data.ClubIDs = reader.ReadList<int>().Select(x => (short)x).ToList();
            // Keys are narrowed before ToDictionary builds the map. Two int keys that share their
            // low 16 bits, such as 1 and 65537, would collide, and ToDictionary throws
            // ArgumentException on the duplicate.
            data.Honours = reader.ReadDictionary<int, int>().ToDictionary(x => (short)x.Key, x => (short)x.Value);
        }
    }
}
