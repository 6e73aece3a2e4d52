// Stand-in for UnityEngine.Camera: an orthographic camera looking along +z.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Components<Camera>())
					if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		/// <summary>
		/// The orthographic flag is never read, so mapping is always orthographic; Unity projects
		/// in perspective when the flag is false.
		/// </summary>
		float UnitsPerPixel { get { return orthographicSize / (Screen.height / 2f); } }

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 p = transform.position;
			float k = UnitsPerPixel;
			return new Vector3(p.x + (screen.x - Screen.width / 2f) * k, p.y + (screen.y - Screen.height / 2f) * k, p.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			float k = UnitsPerPixel;
			return new Vector3((world.x - p.x) / k + Screen.width / 2f, (world.y - p.y) / k + Screen.height / 2f, world.z - p.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f)), Vector3.forward);
		}
	}
}
