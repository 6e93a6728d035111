// Stand-in for the Unity engine's devices: cameras, sound, animators, renderers, vibration and the log. Nothing is
// drawn or heard: a device prints one line where it would act.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera that looks along +Z and shows 2 units of height.</summary>
	public class Camera : Behaviour
	{
		public float aspect = (float)Screen.width / Screen.height;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		/// <summary>
		/// This stub ignores the camera's rotation and size, unlike Unity; x spans 2 × aspect units
		/// and y spans 2.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + (p.x / Screen.width - 0.5f) * 2 * aspect, at.y + (p.y / Screen.height - 0.5f) * 2, at.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3((d.x / (2 * aspect) + 0.5f) * Screen.width, (d.y / 2 + 0.5f) * Screen.height, d.z);
		}

		/// <summary>
		/// The ray always points along +Z here, whatever way the camera faces.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound " + name + (mute ? " (muted)" : string.Format(" volume {0:F2} pitch {1:F2}", volume, pitch)));
		}
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("vibrate"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
