/// <summary>
/// The club game's medical facility: its tree of upgrades.
/// </summary>
public class MedicalScreen : FacilitiesTechTree
{
}
