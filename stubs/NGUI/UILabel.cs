// Stand-in for the UI toolkit's UILabel: a widget with text.
public class UILabel : UIWidget {
	public string text = "";
	public int fontSize;
}
