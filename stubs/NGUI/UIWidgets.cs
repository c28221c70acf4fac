// Stand-in for NGUI's widgets, panel and scroll view: they keep the values the game sets and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount { get; set; } = 1f;
}

public class UISpriteData
{
	public int width, height;
}

public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }

	// No atlas here: every sprite is a blank 64x64.
	public UISpriteData GetAtlasSprite() { return new UISpriteData { width = 64, height = 64 }; }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

public class UIPanel : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
	public float width { get; set; }
	public Vector4 baseClipRegion { get; set; }
}

public class UIScrollView : MonoBehaviour
{
	// Nothing is laid out, so there is nothing to scroll.
	public void Scroll(float delta) { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
