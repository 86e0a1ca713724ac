// Stands in for EZ GUI's SpriteText: a text label that keeps its text, colour, size, wrapping,
// clipping and hidden flag. Nothing is drawn; widths are measured with a mean glyph width of half
// the character size (the font's metrics are not known).
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;
	public float lineSpacing = 1.1f;
	public float maxWidth;
	public bool multiline = true;
	public bool ignoreClipping;
	public TextAsset font;
	Rect3D clippingRect;
	bool m_hidden;

	public string Text { get { return text; } set { text = value ?? ""; } }
	public Color Color { get { return color; } set { SetColor(value); } }
	public void SetColor(Color c) { color = c; }
	public void SetCharacterSize(float size) { characterSize = size; }
	public void SetFont(TextAsset fontDef, Material fontMat) { font = fontDef; }

	public Rect3D ClippingRect { get { return clippingRect; } set { clippingRect = value; } }
	public void Unclip() { clippingRect = default(Rect3D); }

	public void Hide(bool tf) { m_hidden = tf; }

	float LineWidth(string line) { return line.Length * characterSize * 0.5f; }

	// Width of the longest line.
	public float TotalWidth
	{
		get
		{
			float w = 0f;
			foreach (string line in text.Split('\n')) w = Mathf.Max(w, LineWidth(line));
			return w;
		}
	}

	// Lines shown: the text's own lines, each wrapped at maxWidth when multiline.
	public int GetDisplayLineCount()
	{
		int count = 0;
		foreach (string line in text.Split('\n'))
			count += multiline && maxWidth > 0f ? Mathf.Max(1, Mathf.CeilToInt(LineWidth(line) / maxWidth)) : 1;
		return count;
	}
}
