namespace Stats.ManagedAttributes
{
	/// <summary>
	/// The list of managed attributes; saved through ES2UserType_ManagedAttributesList, which stores
	/// nothing for it.
	/// </summary>
	public class ManagedAttributesList
	{
	}
}
