/// <summary>
/// One benefit of a facility upgrade: its text template (a strings key with {Beneficiary} and
/// {Increase}) and who gains (a strings key).
/// </summary>
public class FacilityBenefit
{
	public string TemplateText;
	public string Beneficiary;
}
