// Stand-in for Unity's Input on a phone: touches and keys are fed by the host (Host.Touch*,
// Host.PressKey); the mouse is derived from the first touch.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static KeyCode? keyDown;
		private static Vector3 lastMouse;

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }

		public static bool GetMouseButtonDown(int button) { return Phase(button) == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { TouchPhase? p = Phase(button); return p != null && p != TouchPhase.Ended; }
		public static bool GetMouseButtonUp(int button) { return Phase(button) == TouchPhase.Ended; }

		public static Vector3 mousePosition
		{
			get
			{
				if (current.Length > 0)
					lastMouse = current[0].position;
				return lastMouse;
			}
		}

		/// <summary>
		/// Any other axis name gives 0 here, where Unity reads its input settings and throws for an
		/// axis not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			Vector2 d = current.Length > 0 ? current[0].deltaPosition : new Vector2();
			return axisName == "Mouse X" ? d.x : axisName == "Mouse Y" ? d.y : 0f;
		}

		private static TouchPhase? Phase(int button)
		{
			return button == 0 && current.Length > 0 ? current[0].phase : (TouchPhase?)null;
		}
	}
}
