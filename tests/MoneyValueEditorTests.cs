using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// No screen of the program hosts the money value editor, so it is put on an object here, as the
// README shows, and driven through the frame loop's typed commands.
public class MoneyValueEditorTests
{
	[Fact]
	public void TypedFieldsAndTurnedWheelsGiveTheAmountWithinItsMaximum()
	{
		GameObject editorObject = Object.Instantiate(Resources.Load<GameObject>("MoneyValueEditor"));
		MoneyValueEditor editor = editorObject.AddComponent<MoneyValueEditor>();
		List<double> amounts = new List<double>();
		editor.Init();
		editor.SetValue(1250000, 2000000);
		editor.Callback = amount => amounts.Add(amount);

		Host.Run(new StringReader(string.Join("\n",
			"type MoneyValueEditor(Clone)/ThousandsInput 480",
			"click MoneyValueEditor(Clone)/Ones/Inc",
			"type MoneyValueEditor(Clone)/HundredsInput 12345",
			"click MoneyValueEditor(Clone)/Tens/Dec",
			"click MoneyValueEditor(Clone)/Millions/Inc",
			"type MoneyValueEditor(Clone)/MillionsInput 999",
			"click MoneyValueEditor(Clone)/Millions/Inc",
			"type MoneyValueEditor(Clone)/MillionsInput 1000",
			"type MoneyValueEditor(Clone)/ThousandsInput 4x0",
			"type MoneyValueEditor(Clone)/MillionsInput 1",
			"click MoneyValueEditor(Clone)/Ones/Dec",
			"click MoneyValueEditor(Clone)/Ones/Dec",
			"click MoneyValueEditor(Clone)/Ones/Dec",
			"click MoneyValueEditor(Clone)/Ones/Dec",
			"click MoneyValueEditor(Clone)/Ones/Dec",
			"click MoneyValueEditor(Clone)/Ones/Dec")), new StringWriter());

		// The millions stop at 999 and a wheel at 0, without a report, and typed millions above 999
		// or a typed non-digit leave the amount as it is; above the maximum the digits turn red, at
		// or under it they are black.
		Assert.Equal(new double[] { 1480000, 1480001, 1480345, 1480335, 2480335, 999480335, 1480335, 1480334, 1480333, 1480332, 1480331, 1480330 }, amounts);
		Assert.Equal(1480330, editor.GetNewValue());
		Assert.Equal(Color.black, editorObject.transform.Find("Ones").GetComponentInChildren<Text>().color);
		editor.SetValue(2000001, 2000000);
		Assert.Equal(Color.red, editorObject.transform.Find("Ones").GetComponentInChildren<Text>().color);
		Object.Destroy(editorObject);
	}
}
