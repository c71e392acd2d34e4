/// <summary>
/// Summary stored beside a save: club name, game and save dates, club id.
/// </summary>
public class SaveMetadataInt
{
    public string Name;
    public System.DateTime GameDate;
    public System.DateTime SaveDate;
    public string BuildVersion;
    public string DataFileName;
    public int clubId;
}
