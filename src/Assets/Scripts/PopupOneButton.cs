/*
 * Fills a one-button popup from a single delimited string, moves its title, button and window to
 * fit the body text's height, and passes the first button tap to the manager. Reflesh sets up the
 * layout. ButtonTap ignores every tap after the first while messageSent is true.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

[Serializable]
public class PopupOneButton : PopupInterface
{

	public override void ButtonTap(string text)
	{
		// Once messageSent is set, later taps never reach the manager until the flag is cleared.
		if (messageSent)
		{
			return;
		}
		messageSent = true;
		manager.ButtonTap(text);
	}

	public override void Reflesh(string text)
	{
		string[] texts = null;
		// The split ignores case. Parts map in order to title, body and button, and any missing
		// part becomes empty.
		texts = Regex.Split(text, "<meow>", RegexOptions.IgnoreCase);
		if (texts.Length > 0)
		{
			titleLabel.text = texts[0];
		}
		else
		{
			titleLabel.text = string.Empty;
		}
		if (texts.Length > 1)
		{
			textLabel.text = texts[1];
		}
		else
		{
			textLabel.text = string.Empty;
		}
		if (texts.Length > 2)
		{
			but1Label.text = texts[2];
		}
		else
		{
			but1Label.text = string.Empty;
		}
		// If relativeSize.y is 4, sizeFactor is 2: the title drops 40, the button rises 40, and
		// the window's y scale shrinks by 80. Offsets add to the current values, so each call
		// shifts the elements again.
		float sizeFactor = textLabel.relativeSize.y;
		sizeFactor = 6f - sizeFactor;
		float newY2 = titleLabel.transform.localPosition.y - 20 * sizeFactor;
		Vector3 newP2 = titleLabel.transform.localPosition;
		newP2.y = newY2;
		titleLabel.transform.localPosition = newP2;
		float newY3 = but1Label.transform.parent.localPosition.y + 20 * sizeFactor;
		Vector3 newP3 = but1Label.transform.parent.localPosition;
		newP3.y = newY3;
		but1Label.transform.parent.localPosition = newP3;
		float newY6 = windowTF.transform.localScale.y - 40 * sizeFactor;
		Vector3 newP6 = windowTF.transform.localScale;
		newP6.y = newY6;
		windowTF.transform.localScale = newP6;
		// With no title, the body and button move up and the window shrinks by 100 to close the
		// gap.
		if (string.IsNullOrEmpty(titleLabel.text))
		{
			float newY7 = textLabel.transform.localPosition.y + 30;
			Vector3 newP7 = textLabel.transform.localPosition;
			newP7.y = newY7;
			textLabel.transform.localPosition = newP7;
			float newY8 = but1Label.transform.parent.localPosition.y + 50;
			Vector3 newP8 = but1Label.transform.parent.localPosition;
			newP8.y = newY8;
			but1Label.transform.parent.localPosition = newP8;
			float newY11 = windowTF.transform.localScale.y - 100;
			Vector3 newP11 = windowTF.transform.localScale;
			newP11.y = newY11;
			windowTF.transform.localScale = newP11;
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
