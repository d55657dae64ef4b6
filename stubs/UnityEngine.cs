// Stand-in for the Unity engine: a headless scene of GameObjects, a frame loop, raycasts against sphere colliders, input the host presses and sound that prints a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => N.Quaternion.Identity;
		public static Quaternion Euler(Vector3 e) => N.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180);
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp(a, b, Math.Clamp(t, 0, 1));
		public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
	}

	public class Object
	{
		public string name;
		public static void Destroy(Object o)
		{
			if (o is Component c)
			{
				// Unity defers destruction to the end of the frame; here removal is immediate.
				c.gameObject.components.Remove(c);
			}
			else
			{
				GameObject.all.Remove((GameObject)o);
			}
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, the clone copies nothing from the original and holds only a Transform.
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		/// <summary>
		/// Unlike Unity, which skips inactive objects by default, this stub collects the components
		/// of inactive children too.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type) => gameObject.components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(t => t.GetComponentsInChildren(type))).ToArray();
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Transform parent
		{
			get { return up; }
			// Unity keeps the world position when parent is set. This stub keeps localPosition
			// instead, never removes the object from the old parent's children, and throws on
			// null.
			set
			{
				up = value;
				value.children.Add(this);
			}
		}
		public Vector3 position
		{
			get { return up == null ? localPosition : N.Vector3.Transform(localPosition, up.rotation) + up.position; }
			set { localPosition = up == null ? value : N.Vector3.Transform((N.Vector3)value - up.position, N.Quaternion.Inverse(up.rotation)); }
		}
		public Quaternion rotation
		{
			get { return up == null ? localRotation : (N.Quaternion)up.rotation * localRotation; }
			set { localRotation = up == null ? value : N.Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return Angles(rotation); }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 localEulerAngles
		{
			get { return Angles(localRotation); }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Vector3 TransformDirection(Vector3 direction) => N.Vector3.Transform(direction, rotation);
		public void LookAt(Transform target)
		{
			N.Vector3 d = (N.Vector3)target.position - position;
			rotation = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), -MathF.Atan2(d.Y, MathF.Sqrt(d.X * d.X + d.Z * d.Z)), 0);
		}
		static Vector3 Angles(N.Quaternion q)
		{
			float r10 = 2 * (q.X * q.Y + q.W * q.Z), r11 = 1 - 2 * (q.X * q.X + q.Z * q.Z), c = MathF.Sqrt(r10 * r10 + r11 * r11);
			bool pole = c < 0.001f;
			float y = pole ? MathF.Atan2(2 * (q.W * q.Y - q.X * q.Z), 1 - 2 * (q.Y * q.Y + q.Z * q.Z)) : MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
			return new Vector3(Degrees(MathF.Atan2(2 * (q.W * q.X - q.Y * q.Z), c)), Degrees(y), pole ? 0 : Degrees(MathF.Atan2(r10, r11)));
		}
		static float Degrees(float radians)
		{
			float d = MathF.Round(radians * 180 / MathF.PI, 3);
			return (d % 360 + 360) % 360;
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			all.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
			foreach (Type type in types)
			{
				AddComponent(type);
			}
		}
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		/// <summary>
		/// Unlike Unity, this does not deactivate the children.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}
		public void SendMessage(string method)
		{
			foreach (Component c in components.ToArray())
			{
				Application.Call(c, method);
			}
		}
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Behaviour
	{
	}

	public class Collider : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine("sound " + name + " at " + transform.position);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string method, float time)
		{
			Application.Later(time, () => Application.Call(this, method));
		}
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Application.Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			N.Vector3 d = N.Vector3.Normalize(direction);
			hit = new RaycastHit();
			foreach (GameObject g in GameObject.all.Where(g => g.activeSelf))
			{
				N.Vector3 o = (N.Vector3)g.transform.position - origin;
				float t = N.Vector3.Dot(o, d);
				// Every collider is treated as a sphere of radius 0.5 around its object's
				// position, not as the shape Unity would use.
				if (g.GetComponent(typeof(Collider)) is Collider c && c.enabled && t > 0 && t <= maxDistance && (o - t * d).Length() <= 0.5f)
				{
					maxDistance = t;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static string pressed;
		/// <summary>
		/// Unity's GetKey is true while a key is held. Here it is true only during the single frame
		/// that follows a press.
		/// </summary>
		public static bool GetKey(KeyCode key) => pressed == key.ToString();
		public static bool GetButtonDown(string button) => pressed == button;
	}

	public static class Application
	{
		public static bool quit;
		static double now;
		static List<(double due, Action action)> timers = new List<(double, Action)>();
		public static void Quit()
		{
			quit = true;
		}
		internal static void Later(double delay, Action action)
		{
			timers.Add((now + delay, action));
		}
		internal static void Call(object target, string method)
		{
			target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance)?.Invoke(target, null);
		}
		public static void RunFrame()
		{
			now += Time.deltaTime;
			List<MonoBehaviour> live = GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			// Unlike Unity, Update and FixedUpdate are called even when a behaviour's enabled flag
			// is false, and FixedUpdate runs exactly once per frame.
			live.ForEach(b => Call(b, "FixedUpdate"));
			live.ForEach(b => Call(b, "Update"));
			foreach (var timer in timers.Where(t => t.due <= now + 0.001).ToList())
			{
				timers.Remove(timer);
				timer.action();
			}
			Input.pressed = null;
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
			{
				return null;
			}
			GameObject blank = new GameObject(Path.GetFileName(path));
			GameObject.all.Remove(blank);
			return blank;
		}
	}

	public static class Random
	{
		static System.Random source = new System.Random();
		public static float value => (float)source.NextDouble();
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Time
	{
		/// <summary>
		/// This value is fixed, while Unity's varies from frame to frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}
}
