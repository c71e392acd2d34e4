/*
 * Saves a LastTrainingReport as three values in order: lastTrainingRun as a DateTime,
 * lastTrainingDrills as an int array and lastAttributeChanges as an int-keyed dictionary.
 */
using System;

public class ES2UserType_LastTrainingReport : ES2Type
{
	public ES2UserType_LastTrainingReport() : base(typeof(LastTrainingReport)){}
	public override void Write(object obj, ES2Writer writer)
	{
		LastTrainingReport data = (LastTrainingReport)obj;
        writer.Write<DateTime>(data.lastTrainingRun);
        writer.Write<int>(data.lastTrainingDrills);
        writer.Write<int, PlayerTrainingAttributeReportList>(data.lastAttributeChanges);
	}

	public override object Read(ES2Reader reader)
	{
		// A new report is built here and filled by the two-argument Read, which reads the values
		// back in Write's order.
		LastTrainingReport data = new LastTrainingReport();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		LastTrainingReport data = (LastTrainingReport)c;
        data.lastTrainingRun = reader.Read<DateTime>();
        data.lastTrainingDrills = reader.ReadArray<int>();
        data.lastAttributeChanges = reader.ReadDictionary<int, PlayerTrainingAttributeReportList>();
	}
}
