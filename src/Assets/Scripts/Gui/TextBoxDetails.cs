/*
 * Holds a GUI text box's text, rectangle, text and window styles, font size and background colour
 * settings. The constructor builds fresh styles, copying only the text colour and the window's
 * normal state and borders from the given styles. The background colour is kept twice: windowColor
 * carries the current opacity as alpha, and windowColorDisplay stays opaque. SetOpacity and
 * SetBackgroundColor each rebuild windowColor from the other's stored value.
 */
using UnityEngine;
public class TextBoxDetails {
	public TextBoxDetails(GUIStyle textStyle, GUIStyle windowStyle, Rect rect, string text) {
		this.textStyle = new GUIStyle ();
		this.textStyle.normal.textColor = textStyle.normal.textColor;

		this.windowStyle = new GUIStyle ();
		// The normal state is assigned rather than rebuilt, so this style and the given style
		// share one state object; the border values are copied one by one.
		this.windowStyle.normal = windowStyle.normal;
		this.windowStyle.border.top = windowStyle.border.top;
		this.windowStyle.border.left = windowStyle.border.left;
		this.windowStyle.border.right = windowStyle.border.right;
		this.windowStyle.border.bottom = windowStyle.border.bottom;
		this.rect = rect;
		this.text = text;
		this.opacity = 1f;
        this.fontSize = 12;

        windowColor = Color.black;
        windowColorDisplay = Color.black;
    }

    public static int [] FontSizes = { 10, 11, 12, 14, 18, 24, 36, 48, 72 };


    public GUIStyle textStyle { get; private set; }
    public string text { get; set; }
	public GUIStyle windowStyle { get; private set; }
	public Color windowColor { get; set; }
    public Color windowColorDisplay { get; set; }
    public float opacity { get; set; }
	public Rect rect { get; set; }
    public int fontSize { get; set; }

    public enum StyleColors
    {
        black,
        white,
        red,
        blue,
        green,
        yellow
    }
    public void SetOpacity(float opacity) {
        this.opacity = opacity;
        // Only alpha changes; for example, opacity 0.5 on black gives (0, 0, 0, 0.5), while
        // windowColorDisplay keeps alpha 1.
        this.windowColor = new Color(windowColor.r, windowColor.g, windowColor.b, this.opacity);
    }
    public void SetBackgroundColor(StyleColors color) {
        Color c = GetColor(color);
        windowColor = new Color(c.r, c.g, c.b, opacity);
        windowColorDisplay = new Color(c.r, c.g, c.b);
    }
    public void SetTextColor(StyleColors color) {
        textStyle.normal.textColor = GetColor(color);
    }
    public void SetTextSize(int size) {
        // Writes both the style's size used for drawing and the stored fontSize, so the two stay
        // equal.
        textStyle.fontSize = size;
        fontSize = size;
    }
    private Color GetColor(StyleColors color) {
        switch (color) {
            case StyleColors.black:
                return Color.black;
            case StyleColors.white:
                return Color.white;
            case StyleColors.red:
                return Color.red;
            case StyleColors.blue:
                return Color.blue;
            case StyleColors.green:
                return Color.green;
            case StyleColors.yellow:
                return Color.yellow;
            // Any value outside the enum falls back to white.
            default:
                return Color.white;
        }
    }
}
