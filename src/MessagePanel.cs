using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The answers panel shown under a media question in the inbox. Its "Answer" child is the
/// template row: a toggle with a "Label" text. One row is made per answer, the first answer is
/// picked to begin with, and picking one unpicks the others.
/// </summary>
public class MessagePanel : MonoBehaviour
{
	private readonly List<Toggle> answerToggles = new List<Toggle>();

	public void DrawAnswers(List<QuestionDetails> questions)
	{
		GameObject template = transform.Find("Answer").gameObject;
		template.SetActive(false);

		foreach (Toggle old in answerToggles)
		{
			Destroy(old.gameObject);
		}
		answerToggles.Clear();

		foreach (QuestionDetails question in questions)
		{
			GameObject row = Instantiate(template, transform, false);
			row.name = "Answer " + question.i;
			row.transform.Find("Label").GetComponent<Text>().text = question.text;
			Toggle toggle = row.GetComponent<Toggle>();
			toggle.isOn = question.i == 0;
			toggle.onValueChanged.AddListener(delegate (bool isOn) { if (isOn) { PickAnswer(toggle); } });
			answerToggles.Add(toggle);
			row.SetActive(true);
		}
	}

	private void PickAnswer(Toggle picked)
	{
		foreach (Toggle toggle in answerToggles)
		{
			if (toggle != picked)
			{
				toggle.isOn = false;
			}
		}
	}
}
