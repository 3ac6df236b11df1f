using UnityEngine;
using System;
using System.Text.RegularExpressions;

[Serializable]
public class PopupOneButton : PopupInterface
{

	public override void ButtonTap(string text)
	{
		if (messageSent)
		{
			return;
		}
		messageSent = true;
		manager.ButtonTap(text);
	}

	public override void Reflesh(string text)
	{
		string[] array = null;
		array = Regex.Split(text, "<meow>", RegexOptions.IgnoreCase);
		if (array.Length > 0)
		{
			titleLabel.text = array[0];
		}
		else
		{
			titleLabel.text = string.Empty;
		}
		if (array.Length > 1)
		{
			textLabel.text = array[1];
		}
		else
		{
			textLabel.text = string.Empty;
		}
		if (array.Length > 2)
		{
			but1Label.text = array[2];
		}
		else
		{
			but1Label.text = string.Empty;
		}
		float num = textLabel.relativeSize.y;
		num = 6f - num;
		float num2 = titleLabel.transform.localPosition.y - 20 * num;
		Vector3 localPosition = titleLabel.transform.localPosition;
		float y = (localPosition.y = num2);
		Vector3 vector = (titleLabel.transform.localPosition = localPosition);
		float y2 = but1Label.transform.parent.localPosition.y + 20 * num;
		Vector3 localPosition2 = but1Label.transform.parent.localPosition;
		float y3 = (localPosition2.y = y2);
		Vector3 vector2 = (but1Label.transform.parent.localPosition = localPosition2);
		float y4 = windowTF.transform.localScale.y - 40 * num;
		Vector3 localScale = windowTF.transform.localScale;
		float y5 = (localScale.y = y4);
		Vector3 vector3 = (windowTF.transform.localScale = localScale);
		if (string.IsNullOrEmpty(titleLabel.text))
		{
			float y6 = textLabel.transform.localPosition.y + 30;
			Vector3 localPosition3 = textLabel.transform.localPosition;
			float y7 = (localPosition3.y = y6);
			Vector3 vector4 = (textLabel.transform.localPosition = localPosition3);
			float y8 = but1Label.transform.parent.localPosition.y + 50;
			Vector3 localPosition4 = but1Label.transform.parent.localPosition;
			float y9 = (localPosition4.y = y8);
			Vector3 vector5 = (but1Label.transform.parent.localPosition = localPosition4);
			float y10 = windowTF.transform.localScale.y - 100;
			Vector3 localScale2 = windowTF.transform.localScale;
			float y11 = (localScale2.y = y10);
			Vector3 vector6 = (windowTF.transform.localScale = localScale2);
		}
	}

	public override void ChangeTitle(string text)
	{
		titleLabel.text = text;
	}

	public override void ChangeInfo(string text)
	{
		textLabel.text = text;
	}

	public PopupManager manager;

	public bool messageSent;

	public UILabel titleLabel;

	public UILabel textLabel;

	public UILabel but1Label;

	public Transform windowTF;

	public override void Main()
	{
	}
}
