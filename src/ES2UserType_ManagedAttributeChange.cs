/// <summary>
/// Registers ManagedAttributeChange with the save system while storing none of its fields: Write
/// emits nothing, and Read returns a new instance as its constructor leaves it.
/// </summary>
public class ES2UserType_ManagedAttributeChange : ES2Type
{
	public ES2UserType_ManagedAttributeChange() : base(typeof(ManagedAttributeChange)){}
	public override void Write(object obj, ES2Writer writer)
	{
		ManagedAttributeChange data = (ManagedAttributeChange)obj;
	}

	public override object Read(ES2Reader reader)
	{
		ManagedAttributeChange data = new ManagedAttributeChange();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ManagedAttributeChange data = (ManagedAttributeChange)c;
	}
}
