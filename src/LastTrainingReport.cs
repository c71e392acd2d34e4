using System;
using System.Collections.Generic;

/// <summary>
/// The most recent training run: when it ran, the drills used and the attribute changes per player.
/// </summary>
public class LastTrainingReport
{
	public DateTime lastTrainingRun;
	public int[] lastTrainingDrills;
	public Dictionary<int, PlayerTrainingAttributeReportList> lastAttributeChanges = new Dictionary<int, PlayerTrainingAttributeReportList>();
}
