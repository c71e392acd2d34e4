/*
 * Write turns a null List into an empty one, so it loads as empty. The int list is read by the
 * one-argument Read, after the two-argument Read, which reads nothing.
 */
using System.Collections.Generic;

public class ES2UserType_ListInt : ES2Type
{
	public ES2UserType_ListInt() : base(typeof(ListInt)){}
	public override void Write(object obj, ES2Writer writer)
	{
		ListInt data = (ListInt)obj;
		if(data.List == null)
			writer.Write<int>(new List<int>());
		else
			writer.Write<int>(data.List);
	}

	public override object Read(ES2Reader reader)
	{
		ListInt c = new ListInt();
		Read(reader, c);
		c.List = reader.ReadList<int>();
		return c;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ListInt data = (ListInt)c;
	}
}
