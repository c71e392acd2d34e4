/// <summary>
/// ManagedAttributes is known to the save system but carries no saved data: Write writes nothing,
/// and Read only constructs a new instance.
/// </summary>
public class ES2UserType_ManagedAttributes : ES2Type
{
	public ES2UserType_ManagedAttributes() : base(typeof(ManagedAttributes)){}
	public override void Write(object obj, ES2Writer writer)
	{
		ManagedAttributes data = (ManagedAttributes)obj;
	}

	public override object Read(ES2Reader reader)
	{
		ManagedAttributes data = new ManagedAttributes();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ManagedAttributes data = (ManagedAttributes)c;
	}
}
