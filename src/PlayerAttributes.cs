/// <summary>
/// A player's attributes. attrs holds the 28 attributes on a 1-20 scale, by the ids of Attributes;
/// attrsDisplay the same values with 0 for those that do not apply to him (outfield skills of a
/// keeper); groupedAttrs summaries on the rating scale: OVERALL, DEFENCE and ATTACK, then four
/// detail groups for a keeper (shot stopping, distribution, one on ones, aerial ability) or six
/// for an outfield player (tackling, shooting, passing, dribbling, strength, pace). A keeper's two
/// unused slots are 0.
/// </summary>
public class PlayerAttributes
{
	public enum Grouped
	{
		OVERALL,
		DEFENCE,
		ATTACK
	}

	public bool isKeeper;
	public int[] attrs = new int[Attributes.NUM_ATTRIBUTES];
	public int[] attrsDisplay = new int[Attributes.NUM_ATTRIBUTES];
	public int[] groupedAttrs = new int[9];

	public PlayerAttributes Copy()
	{
		PlayerAttributes copy = new PlayerAttributes();
		copy.isKeeper = isKeeper;
		copy.attrs = (int[])attrs.Clone();
		copy.attrsDisplay = (int[])attrsDisplay.Clone();
		copy.groupedAttrs = (int[])groupedAttrs.Clone();
		return copy;
	}
}
