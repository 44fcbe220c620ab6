/*
 * Copies a text box's text, rect, colours, opacity and font size into plain fields, and rebuilds a
 * text box from them on the GUI's default styles.
 */
using UnityEngine;

// A text box in the session file
public class SerilizableTextbox
{
	public string text;
	public Rect rect;
	public Color windowColor;
	public Color windowColorDisplay;
	public Color textColor;
	public float opacity;
	public int fontSize;

	public SerilizableTextbox()
	{
	}

	public SerilizableTextbox(TextBoxDetails textBox)
	{
		text = textBox.text;
		rect = textBox.rect;
		windowColor = textBox.windowColor;
		windowColorDisplay = textBox.windowColorDisplay;
		textColor = textBox.textStyle.normal.textColor;
		opacity = textBox.opacity;
		fontSize = textBox.fontSize;
	}

	public TextBoxDetails Restore()
	{
		// Restore depends on the scene's GuiMain, looked up through ObjectManager, for the default
		// text and window styles.
		GuiMain guiMain = ObjectManager.guiMain;
		TextBoxDetails textBox = new TextBoxDetails(guiMain.styleTextAreaTextDefault, guiMain.styleTextAreaWindowDefault, rect, text);
		textBox.windowColor = windowColor;
		textBox.windowColorDisplay = windowColorDisplay;
		textBox.textStyle.normal.textColor = textColor;
		textBox.opacity = opacity;
		textBox.SetTextSize(fontSize);
		return textBox;
	}
}
