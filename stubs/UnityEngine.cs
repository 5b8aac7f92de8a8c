// A plain stand-in for the Unity engine, which can't be had here: only what src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { LeftArrow, RightArrow, UpArrow, Space }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
		/// <summary>
		/// A zero vector gives NaN components here, while Unity's normalized returns the zero
		/// vector.
		/// </summary>
		public Vector3 normalized => this * (1 / Distance(this, default));
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(MathF.Pow(a.x - b.x, 2) + MathF.Pow(a.y - b.y, 2) + MathF.Pow(a.z - b.z, 2));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		/// <summary>
		/// Returns the all-zero default, while Unity's identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => default;
	}

	public record struct Color(float r, float g, float b)
	{
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 0.02 in every message here; in Unity deltaTime varies per frame and is 0.02 only
		/// inside FixedUpdate by default.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !last.Contains(key);
	}

	public class Object
	{
		bool destroyed;

		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// The copy is always active here, even from an inactive prefab, while Unity's clone
			// keeps the original's active state.
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (var component in original.components)
			{
				var made = (Component)Activator.CreateInstance(component.GetType());
				// Fields of other reference types, such as lists, keep the new instance's
				// defaults, while Unity copies serialized fields of those types too.
				foreach (var field in component.GetType().GetFields().Where(f => f.FieldType.IsValueType || typeof(Object).IsAssignableFrom(f.FieldType)))
				{
					field.SetValue(made, field.GetValue(component));
				}
				made.gameObject = copy;
				copy.components.Add(made);
			}
			copy.SendMessage("Awake");
			return copy;
		}

		public static void Destroy(GameObject gameObject)
		{
			// Removed at once here, while Unity destroys only after the current update loop.
			gameObject.destroyed = true;
			Scene.objects.Remove(gameObject);
		}
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool started;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Scene.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			Call(component, "Awake", null);
			return component;
		}

		public void SendMessage(string name, object value = null)
		{
			foreach (var component in components)
			{
				Call(component, name, value);
			}
		}

		static void Call(Component component, string name, object value)
		{
			var method = component.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			// A missing method is skipped silently, while Unity's SendMessage by default reports
			// an error when no component receives it.
			method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		public void Translate(Vector3 translation) => position += translation;
	}

	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class Collision2D
	{
		public Transform transform;
	}

	// Not Unity's API: the stand-in's scene and frame loop, which example/ drives.
	public static class Scene
	{
		public static List<GameObject> objects = new List<GameObject>();

		public static void Clear()
		{
			objects.Clear();
			Physics2D.contacts.Clear();
			Input.last.Clear();
		}

		public static void Frame()
		{
			foreach (var o in Active().Where(o => !o.started))
			{
				o.started = true;
				o.SendMessage("Start");
			}
			Send("FixedUpdate");
			Physics2D.Simulate(Time.deltaTime);
			Send("Update");
			Input.last = new HashSet<KeyCode>(Input.keys);
		}

		static void Send(string message)
		{
			foreach (var o in Active())
			{
				o.SendMessage(message);
			}
		}

		internal static GameObject[] Active() => objects.Where(o => o.activeSelf).ToArray();
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		public static void Simulate(float step)
		{
			var active = Scene.Active();
			var colliders = active.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			foreach (var body in active.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
			{
				var self = body.GetComponent<Collider2D>();
				body.velocity.y -= 9.81f * step;
				body.transform.position += new Vector3(body.velocity.x, body.velocity.y) * step;
				foreach (var other in colliders.Where(c => c != self && !c.isTrigger))
				{
					var (x, y) = Overlap(self, other);
					if (x <= 0 || y <= 0)
					{
						continue;
					}
					var away = body.transform.position - other.transform.position;
					if (x < y)
					{
						body.transform.position.x += away.x < 0 ? -x : x;
					}
					else
					{
						body.transform.position.y += away.y < 0 ? -y : y;
						body.velocity.y = 0;
					}
				}
			}
			var now = (from a in colliders
				from b in colliders
				where a != b && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
				let overlap = Overlap(a, b)
				where overlap.x > -0.001f && overlap.y > -0.001f
				select (a, b)).ToHashSet();
			foreach (var (a, b) in contacts.Except(now).Concat(now))
			{
				var state = !contacts.Contains((a, b)) ? "Enter" : now.Contains((a, b)) ? "Stay" : "Exit";
				var trigger = a.isTrigger || b.isTrigger;
				a.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + state + "2D", trigger ? b : new Collision2D { transform = b.transform });
			}
			contacts = now;
		}

		static (float x, float y) Overlap(Collider2D a, Collider2D b)
		{
			var size = a.transform.localScale + b.transform.localScale;
			var apart = a.transform.position - b.transform.position;
			return (size.x / 2 - Math.Abs(apart.x), size.y / 2 - Math.Abs(apart.y));
		}
	}
}
