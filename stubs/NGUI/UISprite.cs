// Stand-in for the UI toolkit's UISprite: an image widget, known by its object's name.
public class UISprite : UIWidget {
}
