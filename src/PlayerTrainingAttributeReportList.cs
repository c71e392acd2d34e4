/// <summary>
/// The attribute changes one player got from the last training run.
/// </summary>
public class PlayerTrainingAttributeReportList
{
}
