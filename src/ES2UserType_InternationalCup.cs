/// <summary>
/// Saves and loads an InternationalCup by writing its fields in one fixed order and reading them
/// back in that same order, so a field added or moved in one method must be matched in the other.
/// The object-returning Read creates a new cup and fills it through the two-argument Read. InCup
/// and Turn are collections, so they load with ReadList.
/// </summary>
public class ES2UserType_InternationalCup : ES2Type
{
	public ES2UserType_InternationalCup() : base(typeof(InternationalCup)){}
	public override void Write(object obj, ES2Writer writer)
	{
		InternationalCup data = (InternationalCup)obj;
        writer.Write<int>(data.NumRounds);
        writer.Write<int>(data.CurrentRound);
        writer.Write<bool>(data.DrawIsDue);
        writer.Write<int>(data.InCup);
        writer.Write<Turn>(data.Turn);
        writer.Write<System.DateTime>(data.HideCurrentRoundUntil);
        writer.Write<int>(data.CompetitionID);
	}

	public override object Read(ES2Reader reader)
	{
		InternationalCup data = new InternationalCup();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		InternationalCup data = (InternationalCup)c;
        data.NumRounds = reader.Read<int>();
        data.CurrentRound = reader.Read<int>();
        data.DrawIsDue = reader.Read<bool>();
        data.InCup = reader.ReadList<int>();
        data.Turn = reader.ReadList<Turn>();
        data.HideCurrentRoundUntil = reader.Read<System.DateTime>();
        data.CompetitionID = reader.Read<int>();
	}
}
