#pragma warning disable CS8981 // the name the help file reader uses
/// <summary>
/// One FAQ entry of the help file: its topic (dataID), its own id, and the text, the question
/// and answer split by "&lt;faqa&gt;".
/// </summary>
[System.Serializable]
public class paragraph
{
	public int dataID;
	public int paragraphID;
	public string paragraphText;
}
