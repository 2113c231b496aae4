// Stand-in for NGUI 2.x widgets and art holders (UIWidget, UILabel, UISprite, UITexture, UIFont, UIAtlas): plain stored values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public Transform cachedTransform
    {
        get { return transform; }
    }

    // NGUI sizes the widget to its art's pixel size; there is no art here, so the transform is left as it is.
    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public UIFont font;
    public bool supportEncoding = true;
    public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;
    public int lineWidth;
    public int lineHeight;
    public int maxLineCount;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Material material;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
        Uncolored,
        Colored,
    }

    // There are no glyph sizes here: the text is kept as it is, cut to maxLines lines when maxLines > 0.
    public bool WrapText(string text, out string finalText, float width, float height, int maxLines, bool encoding, SymbolStyle symbolStyle)
    {
        finalText = text ?? "";
        if (maxLines <= 0)
        {
            return true;
        }
        string[] lines = finalText.Split('\n');
        if (lines.Length <= maxLines)
        {
            return true;
        }
        finalText = string.Join("\n", lines, 0, maxLines);
        return false;
    }
}
