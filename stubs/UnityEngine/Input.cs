// Stand-in for UnityEngine.Input and Gyroscope: one mouse button, pointer, tilt; fed by the host through Engine.
using System;

namespace UnityEngine
{
	public class Gyroscope
	{
		public bool enabled;
		internal Vector3 g = new Vector3(0f, -1f, 0f);

		public Vector3 gravity { get { return g; } }
	}

	public static class Input
	{
		internal static Vector2 pointer;
		static bool pressPending, releasePending, down, up;
		static float lastX, deltaX;
		static Vector3 accel;
		static Gyroscope gyroscope;

		public static Vector3 mousePosition { get { return new Vector3(pointer.x, Screen.height - pointer.y, 0f); } }
		public static Vector3 acceleration { get { return accel; } }
		public static Gyroscope gyro { get { return gyroscope; } }

		/// <summary>
		/// Only button 0 is tracked, so other buttons always read false; Unity reports the right
		/// and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static float GetAxis(string axisName)
		{
			if (axisName != "Mouse X") throw new ArgumentException("Input Axis " + axisName + " is not setup.");
			return deltaX * 0.1f;
		}

		internal static void Reset()
		{
			pointer = new Vector2(0f, 0f);
			pressPending = releasePending = down = up = false;
			lastX = deltaX = 0f;
			accel = new Vector3(0f, -1f, 0f);
			gyroscope = new Gyroscope();
		}

		static Input() { Reset(); }

		internal static void Press(float x, float y)
		{
			pointer = new Vector2(x, y);
			lastX = x;
			pressPending = true;
		}

		internal static void Move(float x, float y) { pointer = new Vector2(x, y); }

		internal static void Release() { releasePending = true; }

		internal static void Tilt(float x)
		{
			accel.x = x;
			gyroscope.g.x = x;
		}

		internal static void BeginFrame()
		{
			down = pressPending;
			up = releasePending;
			pressPending = releasePending = false;
			deltaX = pointer.x - lastX;
			lastX = pointer.x;
		}
	}
}
