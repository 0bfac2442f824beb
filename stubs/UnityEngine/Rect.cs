// Stand-in for Unity's Rect: 2D rectangle by position and size, with Unity's edge setters and half-open Contains.

namespace UnityEngine {
	public struct Rect {
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height) {
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		// Setting a min edge keeps the opposite edge where it is.
		public float xMin {
			get { return m_XMin; }
			set { float old = xMax; m_XMin = value; m_Width = old - m_XMin; }
		}

		public float yMin {
			get { return m_YMin; }
			set { float old = yMax; m_YMin = value; m_Height = old - m_YMin; }
		}

		// Setting a max edge keeps the min edge.
		public float xMax {
			get { return m_Width + m_XMin; }
			set { m_Width = value - m_XMin; }
		}

		public float yMax {
			get { return m_Height + m_YMin; }
			set { m_Height = value - m_YMin; }
		}

		public Vector2 center {
			get { return new Vector2(x + m_Width / 2f, y + m_Height / 2f); }
			set { m_XMin = value.x - m_Width / 2f; m_YMin = value.y - m_Height / 2f; }
		}

		// Min edges inclusive, max edges exclusive.
		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public override string ToString() {
			return "(x:" + Mathf.Fmt(x, "F2") + ", y:" + Mathf.Fmt(y, "F2") + ", width:" + Mathf.Fmt(width, "F2") + ", height:" + Mathf.Fmt(height, "F2") + ")";
		}
	}
}
