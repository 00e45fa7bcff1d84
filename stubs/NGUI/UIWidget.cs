// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel): their state only. Art is blank, so
// a sprite is its name and MakePixelPerfect has no pixels to fit.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public int depth;
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}
