/*
 * Handles ManagedAttributesList without any data: Write emits no bytes and Read consumes none, so
 * a load yields a new instance in whatever state its constructor sets.
 */
using Stats.ManagedAttributes;

public class ES2UserType_ManagedAttributesList : ES2Type
{
	public ES2UserType_ManagedAttributesList() : base(typeof(ManagedAttributesList)){}
	public override void Write(object obj, ES2Writer writer)
	{
		ManagedAttributesList data = (ManagedAttributesList)obj;
	}

	public override object Read(ES2Reader reader)
	{
		ManagedAttributesList data = new ManagedAttributesList();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ManagedAttributesList data = (ManagedAttributesList)c;
	}
}
