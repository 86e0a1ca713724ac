// Stand-in of Unity's Camera (UnityEngine): screen/world conversions of a full-screen camera over the stand-in's Screen size,
// perspective (Unity's default 60° view) or orthographic (orthographicSize: half the view's height in world units); renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float TanHalfView = 0.57735026f;   // tan(60° / 2)

		public float far { get; set; } = 1000f;   // Unity 3's name of farClipPlane
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;

		Vector3 Pos { get { return transform != null ? transform.position : Vector3.zero; } }
		Quaternion Rot { get { return transform != null ? transform.rotation : Quaternion.identity; } }

		// half extents of the view at the depth
		Vector2 HalfView(float depthZ)
		{
			float h = orthographic ? orthographicSize : TanHalfView * depthZ;
			return new Vector2(h * Screen.width / Screen.height, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(Rot) * (position - Pos);
			Vector2 half = HalfView(p.z);
			if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + 0.5f * p.x / half.x, 0.5f + 0.5f * p.y / half.y, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView(position.z);
			Vector3 local = new Vector3((position.x / Screen.width - 0.5f) * 2f * half.x, (position.y / Screen.height - 0.5f) * 2f * half.y, position.z);
			return Pos + Rot * local;
		}
	}
}
