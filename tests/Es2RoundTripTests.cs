/*
 * Saves values through ES2 into a save file in a new temporary folder for each test, loads them
 * back and compares them; a "?tag=" suffix picks one named entry inside the file. The tests cover
 * three cases: a LoanBid through its user type, a ListInt whose null list comes back empty, and a
 * League written with plain ints but read under save version 3. Save.saveVersion is static and
 * shared between tests, so a test that changes it puts it back to 6 in a finally block.
 */
using System;
using System.IO;
using Xunit;

public class Es2RoundTripTests
{
	static string TempSave()
	{
		// A new GUID folder for each call keeps tests that run in parallel off each other's files,
		// and each test deletes the whole folder recursively when it ends.
		return Path.Combine(Path.GetTempPath(), "es2-" + Guid.NewGuid().ToString("N"), "save.txt");
	}

	[Fact]
	public void LoanBidRoundTripsThroughItsUserType()
	{
		// Set before saving because Save.saveVersion is static, and another test may have left a
		// different value.
		Save.saveVersion = 6;
		string file = TempSave();
		LoanBid bid = new LoanBid { clubidfrom = 12, clubidto = 345, playerid = 67890, date = new DateTime(2018, 6, 14, 17, 0, 0), monthlyfee = 25000, processed = 1, duration = 6 };

		ES2.Save(bid, file + "?tag=bid");
		LoanBid loaded = ES2.Load<LoanBid>(file + "?tag=bid");

		Assert.True(ES2.Exists(file + "?tag=bid"));
		// The file exists, but no entry is saved under this tag, so only the tagged entry counts
		// as existing.
		Assert.False(ES2.Exists(file + "?tag=other"));
		Assert.Equal(bid.clubidfrom, loaded.clubidfrom);
		Assert.Equal(bid.clubidto, loaded.clubidto);
		Assert.Equal(bid.playerid, loaded.playerid);
		Assert.Equal(bid.date, loaded.date);
		Assert.Equal(bid.monthlyfee, loaded.monthlyfee);
		Assert.Equal(bid.processed, loaded.processed);
		Assert.Equal(bid.duration, loaded.duration);
		// contract was never set on the bid, so the round trip must give null back rather than an
		// empty object.
		Assert.Null(loaded.contract);
		Directory.Delete(Path.GetDirectoryName(file), true);
	}

	[Fact]
	public void ListIntWritesANullListAsEmpty()
	{
		string file = TempSave();
		ListInt list = new ListInt { List = null };

		ES2.Save(list, file);
		ListInt loaded = ES2.Load<ListInt>(file);

		Assert.NotNull(loaded.List);
		Assert.Empty(loaded.List);
		Directory.Delete(Path.GetDirectoryName(file), true);
	}

	[Fact]
	public void ALeagueSavedBeforeVersion4IsReadFromItsIntsAsShorts()
	{
		string file = TempSave();
		// The entry is written before the version drops to 3, so only the reading side takes the
		// old-save path.
		ES2.Save(new OldLeagueSave(), file);
		Save.saveVersion = 3;
		try
		{
			League league = ES2.Load<OldLeagueSave>(file).league;

			Assert.Equal(5, league.Round);
			Assert.Equal(2, league.NumClubs);
			// 40000 does not fit in a short and wraps on conversion: 40000 − 65536 = −25536. The
			// club id 64 is unchanged.
			Assert.Equal(new short[] { 64, -25536 }, league.ClubID);
			Assert.Equal(new short[] { 3, 1 }, league.GoalsAgainst);
			Assert.Equal(new[] { "WWD", "LLW" }, league.Form);
			Assert.Equal(12, league.AssocID);
			Assert.Equal(7, league.LeagueDataID);
			Assert.Equal(1, league.Division);
		}
		finally
		{
			Save.saveVersion = 6;
			Directory.Delete(Path.GetDirectoryName(file), true);
		}
	}
}

// A league table as saves before version 4 hold it: every number an int (club id 40000 too big for a short).
public class OldLeagueSave
{
	public League league;
}

public class ES2UserType_OldLeagueSave : ES2Type
{
	public ES2UserType_OldLeagueSave() : base(typeof(OldLeagueSave)) {}

	/// <summary>
	/// Writes the fields in the order League's reader takes them, as the asserts pair them: a flag,
	/// Round 5, NumClubs 2, ClubID, five more per-club int arrays with GoalsAgainst {3, 1} last,
	/// Form, then AssocID 12, LeagueDataID 7 and Division 1.
	/// </summary>
	public override void Write(object obj, ES2Writer writer)
	{
		writer.Write<bool>(true);
		writer.Write<int>(5);
		writer.Write<int>(2);
		writer.Write<int>(new[] { 64, 40000 });
		writer.Write<int>(new[] { 0, 1 });
		writer.Write<int>(new[] { 2, 2 });
		writer.Write<int>(new[] { 1, 1 });
		writer.Write<int>(new[] { 1, 0 });
		writer.Write<int>(new[] { 4, 3 });
		writer.Write<int>(new[] { 3, 1 });
		writer.Write<string>(new[] { "WWD", "LLW" });
		writer.Write<int>(12);
		writer.Write<int>(7);
		writer.Write<int>(1);
	}

	public override object Read(ES2Reader reader)
	{
		// Reading goes through League's own ES2 reading, so this test exercises its save-version
		// branch.
		return new OldLeagueSave { league = reader.Read<League>() };
	}
}
