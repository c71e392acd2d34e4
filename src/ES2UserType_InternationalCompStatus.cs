/// <summary>
/// Stores an InternationalCompStatus as a 32-bit int through casts, and on load casts the int read
/// from the underlying reader back.
/// </summary>
public class ES2UserType_InternationalCompStatus : ES2Type
{
	public ES2UserType_InternationalCompStatus() : base(typeof(InternationalCompStatus)){}
	public override void Write(object obj, ES2Writer writer)
	{
		InternationalCompStatus data = (InternationalCompStatus)obj;
        writer.Write<int>((int)data);
	}

	public override object Read(ES2Reader reader)
	{
		InternationalCompStatus data = (InternationalCompStatus)reader.reader.ReadInt32();
		return data;
	}
}
