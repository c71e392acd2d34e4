/*
 * Saves a League's table state with every number stored as a short, the per-club columns such as
 * ClubID, GamesPld and GoalsFor as short arrays, and Form as a string array. Write only ever
 * produces this short layout. Read checks Save.saveVersion: at 4 or above it reads shorts, and
 * below 4 it reads the same fields in the same order as ints and narrows each one to short.
 */
using System.Linq;
using UnityEngine;

public class ES2UserType_League : ES2Type
{
	public ES2UserType_League() : base(typeof(League)){}
	public override void Write(object obj, ES2Writer writer)
	{
        League data = (League)obj;

		writer.Write<short>(data.Round);
        writer.Write<short>(data.NumClubs);
        writer.Write<short>(data.ClubID);
        writer.Write<short>(data.ClubIX);
        writer.Write<short>(data.GamesPld);
        writer.Write<short>(data.GamesWon);
        writer.Write<short>(data.GamesDrawn);
        writer.Write<short>(data.GoalsFor);
        writer.Write<short>(data.GoalsAgainst);
        writer.Write<string>(data.Form);
        writer.Write<short>(data.AssocID);
        writer.Write<short>(data.LeagueDataID);
        writer.Write<short>(data.Division);
    }

    public override object Read(ES2Reader reader)
	{
		League data = new League();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		League data = (League)c;

        // Save.saveVersion is read as a shared static value, so it must already match the file
        // being loaded when this runs. A wrong value misaligns every field after the first,
        // because the int and short layouts differ in size.
        if(Save.saveVersion >= 4)
        {
            data.Round = reader.Read<short>();
            data.NumClubs = reader.Read<short>();
            data.ClubID = reader.ReadArray<short>();
            data.ClubIX = reader.ReadArray<short>();
            data.GamesPld = reader.ReadArray<short>();
            data.GamesWon = reader.ReadArray<short>();
            data.GamesDrawn = reader.ReadArray<short>();
            data.GoalsFor = reader.ReadArray<short>();
            data.GoalsAgainst = reader.ReadArray<short>();
            data.Form = reader.ReadArray<string>();
            data.AssocID = reader.Read<short>();
            data.LeagueDataID = reader.Read<short>();
            data.Division = reader.Read<short>();
        }
        else
        {
            data.Round = (short)reader.Read<int>();
            data.NumClubs = (short)reader.Read<int>();
            // The cast keeps only the low 16 bits, so a stored int of 70000 would load as 4464
            // rather than failing.
            data.ClubID = reader.ReadArray<int>().Select(x => (short)x).ToArray();
            data.ClubIX = reader.ReadArray<int>().Select(x => (short)x).ToArray();
            data.GamesPld = reader.ReadArray<int>().Select(x => (short)x).ToArray();
            data.GamesWon = reader.ReadArray<int>().Select(x => (short)x).ToArray();
            data.GamesDrawn = reader.ReadArray<int>().Select(x => (short)x).ToArray();
            data.GoalsFor = reader.ReadArray<int>().Select(x => (short)x).ToArray();
            data.GoalsAgainst = reader.ReadArray<int>().Select(x => (short)x).ToArray();
            data.Form = reader.ReadArray<string>();
            data.AssocID = (short)reader.Read<int>();
            data.LeagueDataID = (short)reader.Read<int>();
            data.Division = (short)reader.Read<int>();
        }
    }
}
