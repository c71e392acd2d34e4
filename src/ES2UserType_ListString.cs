/*
 * Stores the List field of a ListString as a string collection, and on load replaces List with a
 * newly read list, so the object-returning Read yields a filled wrapper.
 */
using System.Collections.Generic;


public class ES2UserType_ListString : ES2Type
{
	public ES2UserType_ListString() : base(typeof(ListString)){}
	public override void Write(object obj, ES2Writer writer)
	{
		ListString data = (ListString)obj;
		writer.Write<string>(data.List);
	}

	public override object Read(ES2Reader reader)
	{
		ListString c = new ListString();
		Read(reader, c);
		return c;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ListString data = (ListString)c;
		data.List = reader.ReadList<string>();
	}
}
