/*
 * Saves a LeagueEconomy as four ints (average ticket price, average attendance, weekly TV money
 * and prize pot) and reads them back in that same order, into either a new instance or an existing
 * one.
 */
using UnityEngine;

public class ES2UserType_LeagueEconomy : ES2Type
{
	public ES2UserType_LeagueEconomy() : base(typeof(LeagueEconomy)){}
	public override void Write(object obj, ES2Writer writer)
	{
		LeagueEconomy data = (LeagueEconomy)obj;
        writer.Write<int>(data.AveTicketPrice);
        writer.Write<int>(data.AveAttendace);
        writer.Write<int>(data.WeeklyTVMoney);
        writer.Write<int>(data.PrizeMoneyPot);
	}

	public override object Read(ES2Reader reader)
	{
		LeagueEconomy data = new LeagueEconomy();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		LeagueEconomy data = (LeagueEconomy)c;
        data.AveTicketPrice = reader.Read<int>();
        data.AveAttendace = reader.Read<int>();
        data.WeeklyTVMoney = reader.Read<int>();
        data.PrizeMoneyPot = reader.Read<int>();
	}
}
