// Stands in for EZ GUI's Rect3D: a rectangle given by three corners in 3D (the fourth follows).
using UnityEngine;

public struct Rect3D
{
	Vector3 m_tl, m_tr, m_bl, m_br;

	public Rect3D(Vector3 tl, Vector3 tr, Vector3 bl) : this() { FromPoints(tl, tr, bl); }

	public Vector3 topLeft { get { return m_tl; } }
	public Vector3 topRight { get { return m_tr; } }
	public Vector3 bottomLeft { get { return m_bl; } }
	public float width { get { return Vector3.Distance(m_tl, m_tr); } }
	public float height { get { return Vector3.Distance(m_tl, m_bl); } }

	public void FromPoints(Vector3 tl, Vector3 tr, Vector3 bl)
	{
		m_tl = tl; m_tr = tr; m_bl = bl;
		m_br = tr + (bl - tl);
	}

	// Transforms the corners by the matrix (e.g. local to world).
	public void MultFast(Matrix4x4 matrix)
	{
		m_tl = matrix.MultiplyPoint3x4(m_tl);
		m_tr = matrix.MultiplyPoint3x4(m_tr);
		m_bl = matrix.MultiplyPoint3x4(m_bl);
		m_br = matrix.MultiplyPoint3x4(m_br);
	}
}
