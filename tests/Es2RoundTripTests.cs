using System;
using System.IO;
using Xunit;

public class Es2RoundTripTests
{
	static string TempSave()
	{
		return Path.Combine(Path.GetTempPath(), "es2-" + Guid.NewGuid().ToString("N"), "save.txt");
	}

	[Fact]
	public void LoanBidRoundTripsThroughItsUserType()
	{
		Save.saveVersion = 6;
		string file = TempSave();
		LoanBid bid = new LoanBid { clubidfrom = 12, clubidto = 345, playerid = 67890, date = new DateTime(2018, 6, 14, 17, 0, 0), monthlyfee = 25000, processed = 1, duration = 6 };

		ES2.Save(bid, file + "?tag=bid");
		LoanBid loaded = ES2.Load<LoanBid>(file + "?tag=bid");

		Assert.True(ES2.Exists(file + "?tag=bid"));
		Assert.False(ES2.Exists(file + "?tag=other"));
		Assert.Equal(bid.clubidfrom, loaded.clubidfrom);
		Assert.Equal(bid.clubidto, loaded.clubidto);
		Assert.Equal(bid.playerid, loaded.playerid);
		Assert.Equal(bid.date, loaded.date);
		Assert.Equal(bid.monthlyfee, loaded.monthlyfee);
		Assert.Equal(bid.processed, loaded.processed);
		Assert.Equal(bid.duration, loaded.duration);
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
}
