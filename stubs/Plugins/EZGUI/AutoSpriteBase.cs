// Stands in for EZ GUI's AutoSpriteBase (with what it takes from SpriteRoot): a sprite that keeps its
// size, colour, hidden flag and the state (animation) it shows. Nothing is drawn.
using UnityEngine;

public abstract class AutoSpriteBase : MonoBehaviour
{
	public float width;
	public float height;
	public Color color = Color.white;
	protected bool m_hidden;
	protected int m_stateIndex;

	public virtual void Start() { }

	public virtual void Hide(bool tf) { m_hidden = tf; }
	public bool IsHidden() { return m_hidden; }
	public virtual void SetColor(Color c) { color = c; }
	public Color Color { get { return color; } set { SetColor(value); } }

	// Shows the state (animation) of that index.
	public virtual void SetState(int index) { m_stateIndex = index; }
}
