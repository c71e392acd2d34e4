/// <summary>
/// One change to a managed attribute; saved through ES2UserType_ManagedAttributeChange, which
/// stores nothing for it.
/// </summary>
public class ManagedAttributeChange
{
}
