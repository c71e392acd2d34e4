/// <summary>The help file (Resources/help): every FAQ paragraph, read with JsonUtility.</summary>
[System.Serializable]
public class helpData
{
	public paragraph[] array;
}
