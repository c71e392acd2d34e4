/// <summary>
/// Attributes the manager looks after; saved through ES2UserType_ManagedAttributes, which stores
/// nothing for it.
/// </summary>
public class ManagedAttributes
{
}
