/*
 * Saves a LoanBid: the two club ids, player id, date, monthly fee, processed and duration values,
 * then an optional ContractInfo preceded by a bool that is true when there is no contract. Read
 * takes the numeric fields as shorts from save version 4, or as narrowed ints before it, then
 * reads the contract part.
 */
using System;

public class ES2UserType_LoanBid : ES2Type
{
	public ES2UserType_LoanBid() : base(typeof(LoanBid)){}
	public override void Write(object obj, ES2Writer writer)
	{
        LoanBid data = (LoanBid)obj;

        writer.Write<short>(data.clubidfrom);
        writer.Write<short>(data.clubidto);
        writer.Write<int>(data.playerid);
        writer.Write<System.DateTime>(data.date);
        writer.Write<int>(data.monthlyfee);
        writer.Write<short>(data.processed);
        writer.Write<short>(data.duration);
        if (data.contract != null)
		{
			writer.Write<bool>(false);
			writer.Write<ContractInfo>(data.contract);
		}
		else
			writer.Write<bool>(true);
	}

	public override object Read(ES2Reader reader)
	{
		LoanBid data = new LoanBid();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
        LoanBid data = (LoanBid)c;

        // playerid and monthlyfee stay int in both layouts; only the short fields change width
        // between versions.
        if (Save.saveVersion >= 4)
        {
            data.clubidfrom = reader.Read<short>();
            data.clubidto = reader.Read<short>();
            data.playerid = reader.Read<int>();
            data.date = reader.Read<DateTime>();
            data.monthlyfee = reader.Read<int>();
            data.processed = reader.Read<short>();
            data.duration = reader.Read<short>();
        }
        else
        {
            data.clubidfrom = (short)reader.Read<int>();
            data.clubidto = (short)reader.Read<int>();
            data.playerid = reader.Read<int>();
            data.date = reader.Read<DateTime>();
            data.monthlyfee = reader.Read<int>();
            data.processed = (short)reader.Read<int>();
            data.duration = (short)reader.Read<int>();
        }

        // Any exception while reading the flag or the contract is caught and dropped, so loading
        // carries on and contract keeps the value it had before this step. For the one-argument
        // Read, that is whatever the LoanBid constructor set.
        try
        {
            bool temp = reader.Read<bool>();
            if (temp == true)
                data.contract = null;
            else
            {
                ContractInfo ci = reader.Read<ContractInfo>();
                data.contract = ci;
            }
        }
        catch (Exception e)
        {

        }
	}
}
