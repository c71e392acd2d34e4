/*
 * Wraps a list of DateTime values: Write stores the List field as a collection, and Read replaces
 * List with the list read back.
 */
using System;

public class ES2UserType_ListDate : ES2Type
{
	public ES2UserType_ListDate() : base(typeof(ListDate)){}
	public override void Write(object obj, ES2Writer writer)
	{
		ListDate data = (ListDate)obj;
		writer.Write<DateTime>(data.List);
	}

	public override object Read(ES2Reader reader)
	{
		ListDate c = new ListDate();
		Read(reader, c);
		return c;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ListDate data = (ListDate)c;
		data.List = reader.ReadList<DateTime>();
	}
}
