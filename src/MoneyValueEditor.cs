/*
 * Edits a money amount shown as nine digit texts. The top three form a millions group held in
 * millionsVal (0–999), and the lower six are wheels that each hold 0–9. Init must run first,
 * because it finds the child objects and wires the buttons and input fields; SetValue then seeds
 * the digits and stores the limit. Every button press or typed entry rewrites digit text and calls
 * UpdateValue. UpdateValue rebuilds the total from that text, turns every digit red when the total
 * exceeds the limit, and passes the total to Callback. Update shows whichever of the three input
 * fields has focus and hides the one that lost it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyValueEditor : MonoBehaviour
{
	
	/// <summary>
	/// None means no field has focus.
	/// </summary>
	private enum ValueInputFields { Millions, Thousands, Hundreds, None };
	
	/// <summary>
	/// Holds the field that was focused on the previous frame. Because it starts as Millions, the
	/// enum's default, the first Update with nothing focused hides and clears the millions field.
	/// </summary>
	private ValueInputFields focusedInputField;
	private InputField millionsInput;
	private InputField thousandsInput;
	private InputField hundredsInput;
	
	private GameObject hundredMillions;
	private GameObject tensMillions;
	private GameObject millions;
	private GameObject hundredThousands;
	private GameObject tensThousands;
	private GameObject thousands;
	private GameObject hundreds;
	private GameObject tens;
	private GameObject ones;
	
	/// <summary>
	/// Holds the six lower digits, from hundred-thousands down to ones. Indices match IncWheel and
	/// DecWheel, and the order matches the concatenation in GetNewValue.
	/// </summary>
	private GameObject[] wheels;
	
	/// <summary>
	/// The last total computed by UpdateValue.
	/// </summary>
	private double totalValue;
	/// <summary>
	/// The millions part, from 0 to 999. GetNewValue multiplies it by 1,000,000.
	/// </summary>
	private int millionsVal;
	
	/// <summary>
	/// Only the alpha differs between these two colours. Hide sets it to 0, so the field's image
	/// becomes invisible.
	/// </summary>
	private Color showInputField = new Color(255f, 255f, 255f, 255f);
	private Color hideInputField = new Color(255f, 255f, 255f, 0f);
	/// <summary>
	/// Set from SetValue's clubBalance. Any total above it turns the digits red.
	/// </summary>
	private double maxAmount;
	
	/// <summary>
	/// Receives the new total after each edit. It may be null.
	/// </summary>
	public OnAmountChanged Callback { get; set; }
	
	private void Update()
	{
		// Later checks override earlier ones, so if several fields report focus, hundreds wins.
		ValueInputFields focussedField = ValueInputFields.None;
		if(millionsInput != null && millionsInput.isFocused)
		{
			focussedField = ValueInputFields.Millions;
		}
		if(thousandsInput != null && thousandsInput.isFocused)
		{
			focussedField = ValueInputFields.Thousands;
		}
		if(hundredsInput != null && hundredsInput.isFocused)
		{
			focussedField = ValueInputFields.Hundreds;
		}
		// Acts only when focus changes: the newly focused field is shown and the previous one is
		// hidden, and both are cleared. None matches no case in either switch.
		if(focussedField != focusedInputField)
		{
			switch(focussedField)
			{
				case ValueInputFields.Millions:
					millionsInput.GetComponent<Image>().color = showInputField;
					millionsInput.text = string.Empty;
					break;
				case ValueInputFields.Thousands:
					thousandsInput.GetComponent<Image>().color = showInputField;
					thousandsInput.text = string.Empty;
					break;
				case ValueInputFields.Hundreds:
					hundredsInput.GetComponent<Image>().color = showInputField;
					hundredsInput.text = string.Empty;
					break;
			}
			switch(focusedInputField)
			{
				case ValueInputFields.Millions:
					millionsInput.GetComponent<Image>().color = hideInputField;
					millionsInput.text = string.Empty;
					break;
				case ValueInputFields.Thousands:
					thousandsInput.GetComponent<Image>().color = hideInputField;
					thousandsInput.text = string.Empty;
					break;
				case ValueInputFields.Hundreds:
					hundredsInput.GetComponent<Image>().color = hideInputField;
					hundredsInput.text = string.Empty;
					break;
			}
		}
		focusedInputField = focussedField;
	}
	
	public void Init()
	{
		millionsInput = transform.Find("MillionsInput").GetComponent<InputField>();
		// onEndEdit passes the typed text, but each handler reads the field itself and clears it
		// afterwards.
		millionsInput.onEndEdit.AddListener (delegate(string val)
                                       {
			SetMillions(millionsInput);
		});
		thousandsInput = transform.Find("ThousandsInput").GetComponent<InputField>();
		thousandsInput.onEndEdit.AddListener (delegate(string val)
	                                       {
			SetThousands(thousandsInput);
		});
		hundredsInput = transform.Find("HundredsInput").GetComponent<InputField>();
		hundredsInput.onEndEdit.AddListener (delegate(string val)
	                                       {
			SetHundreds(hundredsInput);
		});
		hundredMillions = transform.Find("HundMill").gameObject;
		tensMillions = transform.Find("TensMill").gameObject;
		millions = transform.Find("Millions").gameObject;
		hundredThousands = transform.Find("HundThou").gameObject;
		tensThousands = transform.Find("TensThou").gameObject;
		thousands = transform.Find("Thou").gameObject;
		hundreds = transform.Find("Hund").gameObject;
		tens = transform.Find("Tens").gameObject;
		ones = transform.Find("Ones").gameObject;
		
		// The millions digits are not wheels. Only the millions object gets Inc and Dec buttons,
		// which change millionsVal, and the two upper digits have no buttons here.
		wheels = new GameObject[]{hundredThousands, tensThousands, thousands, hundreds, tens, ones};
		for (int i = 0; i < wheels.Length; i++)
		{
			// The copy gives each closure its own index. Capturing i instead would make every
			// button use 6, the loop's final value.
			int j = i;
			Button inc = wheels[i].transform.Find("Inc").GetComponent<Button>();
			inc.onClick.AddListener (delegate {IncWheel(j);});
			Button dec = wheels[i].transform.Find("Dec").GetComponent<Button>();
			dec.onClick.AddListener (delegate {DecWheel(j);});
		}
		
		Button incMill = millions.transform.Find("Inc").GetComponent<Button>();
		incMill.onClick.AddListener(IncMillions);
		Button decMill = millions.transform.Find("Dec").GetComponent<Button>();
		decMill.onClick.AddListener(DecMillions);
	}
	
	public void SetValue(double transferOffer, double clubBalance)
	{
		// Digits are picked counting back from the end of the number's default string form, so
		// anything longer than nine characters loses its leading characters. For example, 1234567
		// has length 7: millions gets '1' and the six wheels get 2 to 7, while the two upper
		// digits stay empty.
		char[] value = transferOffer.ToString().ToCharArray();
		int valueLength = value.Length;
		hundredMillions.GetComponentInChildren<Text>().text = valueLength >= 9 ? value[valueLength - 9].ToString() : string.Empty;
		tensMillions.GetComponentInChildren<Text>().text = valueLength >= 8 ? value[valueLength - 8].ToString() : string.Empty;
		millions.GetComponentInChildren<Text>().text = valueLength >= 7 ? value[valueLength - 7].ToString() : "0";
		// With the example, this parses "0" + "" + "" + "1" to 1.
		millionsVal = int.Parse("0" + hundredMillions.GetComponentInChildren<Text>().text + tensMillions. GetComponentInChildren<Text>().text + millions.GetComponentInChildren<Text>().text);
		
		hundredThousands.GetComponentInChildren<Text>().text = valueLength >= 6 ? value[valueLength - 6].ToString() : "0";
		tensThousands.GetComponentInChildren<Text>().text = valueLength >= 5 ? value[valueLength - 5].ToString() : "0";
		thousands.GetComponentInChildren<Text>().text = valueLength >= 4 ? value[valueLength - 4].ToString() : "0";
		
		hundreds.GetComponentInChildren<Text>().text = valueLength >= 3 ? value[valueLength - 3].ToString() : "0";
		tens.GetComponentInChildren<Text>().text = valueLength >= 2 ? value[valueLength - 2].ToString() : "0";
		ones.GetComponentInChildren<Text>().text = valueLength >= 1 ? value[valueLength - 1].ToString() : "0";
		
		maxAmount = clubBalance;
		
		// Only recolours the digits. Callback is not invoked, because UpdateValue is not called
		// here.
		SetTextColour();
	}
	
	/// <summary>
	/// Works from the displayed text, not from totalValue. For example, wheels "234567" with
	/// millionsVal 1 give 234,567 + 1,000,000 = 1,234,567. At most, 999 * 1,000,000 = 999,000,000
	/// fits in int.
	/// </summary>
	public double GetNewValue()
	{
		string val = string.Empty;
		for (int i = 0; i < wheels.Length; i++)
		{
			val += wheels[i].GetComponentInChildren<Text>().text;
		}
		return double.Parse(val) + (millionsVal * 1000000);
	}
	
	private void SetMillions(InputField input)
	{
		int parsed;
		if (input.text.Length > 0 && int.TryParse(input.text, out parsed) && parsed >= 0 && parsed <= 999)
		{
			// Typed input outside 0-999 or non-numeric text is ignored.
			millionsVal = parsed;
			UpdateMillions();
		}
		// Clears the field whether or not the entry was accepted.
		input.text = string.Empty;
	}
	
	private void IncMillions()
	{
		if (millionsVal < 999)
		{
			millionsVal++;
			UpdateMillions();
		}
	}
	
	private void DecMillions()
	{
		if (millionsVal > 0)
		{
			millionsVal--;
			UpdateMillions();
		}
	}
	
	/// <summary>
	/// The millions digit is never empty here, since the string has at least one character. For
	/// example, 42 gives "", "4" and "2", and 5 gives "", "" and "5".
	/// </summary>
	private void UpdateMillions()
	{
		char[] value = millionsVal.ToString().ToCharArray();
		int valueLength = value.Length;
		hundredMillions.GetComponentInChildren<Text>().text = valueLength >= 3 ? value[valueLength - 3].ToString() : string.Empty;
		tensMillions.GetComponentInChildren<Text>().text = valueLength >= 2 ? value[valueLength - 2].ToString() : string.Empty;
		millions.GetComponentInChildren<Text>().text = valueLength >= 1 ? value[valueLength - 1].ToString() : string.Empty;
		
		UpdateValue();
	}
	
	private void SetThousands(InputField input)
	{
		
		// Only the last three typed digits are used. For example, "12345" sets the wheels to 3, 4
		// and 5, and "7" sets them to 0, 0 and 7.
		if (input.text.Length > 0 && IsAllDigits(input.text))
		{
			char[] value = input.text.ToCharArray();
			int valueLength = value.Length;
			hundredThousands.GetComponentInChildren<Text>().text = valueLength >= 3 ? value[valueLength - 3].ToString() : "0";
			tensThousands.GetComponentInChildren<Text>().text = valueLength >= 2 ? value[valueLength - 2].ToString() : "0";
			thousands.GetComponentInChildren<Text>().text = valueLength >= 1 ? value[valueLength - 1].ToString() : "0";
			
			UpdateValue();
		}
		
		input.text = string.Empty;
	}
	
	private void SetHundreds(InputField input)
	{
		// Follows the same rules as SetThousands for the hundreds, tens and ones digits.
		if(input.text.Length > 0 && IsAllDigits(input.text))
		{
			char[] value = input.text.ToCharArray();
			int valueLength = value.Length;
			hundreds.GetComponentInChildren<Text>().text = valueLength >= 3 ? value[valueLength - 3].ToString() : "0";
			tens.GetComponentInChildren<Text>().text = valueLength >= 2 ? value[valueLength - 2].ToString() : "0";
			ones.GetComponentInChildren<Text>().text = valueLength >= 1 ? value[valueLength - 1].ToString() : "0";
			
			UpdateValue();
		}
		input.text =  string.Empty;
	}
	
	/// <summary>
	/// Accepts only ASCII 0–9, so signs and spaces fail. An empty string returns true, which is why
	/// the callers check the length first.
	/// </summary>
	private static bool IsAllDigits(string text)
	{
		foreach (char c in text)
		{
			if (c < '0' || c > '9')
			{
				return false;
			}
		}
		return true;
	}
	
	private void IncWheel(int index)
	{
		string temp = wheels[index].GetComponentInChildren<Text>().text;
		// Empty text counts as 0. The wheel stops at 9 without carrying into the next wheel.
		int value = temp != string.Empty ? int.Parse(wheels[index].GetComponentInChildren<Text>().text) : 0;
		if(value < 9)
		{
			wheels[index].GetComponentInChildren<Text>().text = (value + 1).ToString();
			UpdateValue();
		}
	}
	
	private void DecWheel(int index)
	{
		string temp =  wheels[index].GetComponentInChildren<Text>().text;
		int value = temp != string.Empty ? int.Parse(wheels[index].GetComponentInChildren<Text>().text) : 0;
		
		// The wheel stops at 0 without borrowing from the next wheel.
		if(value > 0)
		{
			value--;
			string strValue = value.ToString();
			wheels[index].GetComponentInChildren<Text>().text = strValue;
			UpdateValue();
		}
	}
	
	private void SetTextColour()
	{
		double newValue = GetNewValue();
		// Strictly greater: a total equal to the limit stays black.
		if(newValue > maxAmount)
		{
			hundredMillions.GetComponentInChildren<Text>().color = Color.red;
			tensMillions.GetComponentInChildren<Text>().color = Color.red;
			millions.GetComponentInChildren<Text>().color = Color.red;
			
			hundredThousands.GetComponentInChildren<Text>().color = Color.red;
			tensThousands.GetComponentInChildren<Text>().color = Color.red;
			thousands.GetComponentInChildren<Text>().color = Color.red;
			
			hundreds.GetComponentInChildren<Text>().color = Color.red;
			tens.GetComponentInChildren<Text>().color = Color.red;
			ones.GetComponentInChildren<Text>().color = Color.red;
		}else
		{
			hundredMillions.GetComponentInChildren<Text>().color = Color.black;
			tensMillions.GetComponentInChildren<Text>().color = Color.black;
			millions.GetComponentInChildren<Text>().color = Color.black;
			
			hundredThousands.GetComponentInChildren<Text>().color = Color.black;
			tensThousands.GetComponentInChildren<Text>().color = Color.black;
			thousands.GetComponentInChildren<Text>().color = Color.black;
			
			hundreds.GetComponentInChildren<Text>().color = Color.black;
			tens.GetComponentInChildren<Text>().color = Color.black;
			ones.GetComponentInChildren<Text>().color = Color.black;
		}
	}
	
	private void UpdateValue()
	{
		// The total is computed and the digits recoloured before Callback runs, so listeners get
		// the value the colours reflect.
		totalValue = GetNewValue();
		SetTextColour();
		if(Callback != null)
		{
			Callback(totalValue);
		}
	}
}
