// Stand-in for the Unity engine, written from what this project calls: time, input, and the
// frame loop and scene that the engine would drive, here driven by the host (example, tests).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Input
	{
		/// <summary>
		/// The pointer's screen point, in pixels. The host moves it.
		/// </summary>
		public static Vector3 mousePosition;

		/// <summary>
		/// Whether button 0 is held. The host holds and releases it.
		/// </summary>
		public static bool mouseButtonHeld;

		internal static bool wasHeld;
		internal static bool released;

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseButtonHeld;
		}

		/// <summary>
		/// True only in the first frame after button 0 is released.
		/// </summary>
		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && released;
		}
	}

	/// <summary>
	/// The scene and the frame loop. The scene is static, as in Unity: Reset starts it afresh.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();

		private static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		private static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();

		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			overlaps.Clear();
			Time.time = 0;
			Input.mousePosition = new Vector3();
			Input.mouseButtonHeld = Input.wasHeld = Input.released = false;
		}

		internal static void Invoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add((target, method, time));
		}

		/// <summary>
		/// Runs one frame of deltaTime seconds: due Invokes, then triggers, then Start and Update.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.time += deltaTime;
			Input.released = Input.wasHeld && !Input.mouseButtonHeld;
			Input.wasHeld = Input.mouseButtonHeld;

			invokes.Sort((first, second) => first.time.CompareTo(second.time));
			while(invokes.Count > 0 && invokes[0].time <= Time.time)
			{
				var call = invokes[0];
				invokes.RemoveAt(0);
				call.target.Send(call.method);
			}

			CheckTriggers();

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach(GameObject gameObject in objects.ToArray())
			{
				foreach(Component component in gameObject.Components())
				{
					if(component is MonoBehaviour behaviour && gameObject.activeInHierarchy) behaviours.Add(behaviour);
				}
			}
			foreach(MonoBehaviour behaviour in behaviours)
			{
				if(!behaviour.isStarted && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.isStarted = true;
					behaviour.Send("Start");
				}
			}
			foreach(MonoBehaviour behaviour in behaviours)
			{
				if(behaviour.isStarted && behaviour.gameObject.activeInHierarchy) behaviour.Send("Update");
			}
		}

		/// <summary>
		/// Sends OnTriggerEnter2D to both sides of each active pair, one of them a trigger, whose
		/// circles have newly come to overlap. A pair that parts or turns inactive is forgotten.
		/// </summary>
		private static void CheckTriggers()
		{
			List<CircleCollider2D> colliders = new List<CircleCollider2D>();
			foreach(GameObject gameObject in objects)
			{
				CircleCollider2D collider = gameObject.GetComponent<CircleCollider2D>();
				if(collider != null && gameObject.activeInHierarchy) colliders.Add(collider);
			}

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					CircleCollider2D first = colliders[i];
					CircleCollider2D second = colliders[j];
					float dx = first.transform.position.x - second.transform.position.x;
					float dy = first.transform.position.y - second.transform.position.y;
					float reach = first.radius + second.radius;
					if((!first.isTrigger && !second.isTrigger) || dx * dx + dy * dy > reach * reach) continue;

					now.Add((first, second));
					if(overlaps.Contains((first, second))) continue;
					SendTrigger(first, second);
					SendTrigger(second, first);
				}
			}
			overlaps = now;
		}

		private static void SendTrigger(Collider2D to, Collider2D other)
		{
			foreach(Component component in to.gameObject.Components())
			{
				if(component is MonoBehaviour behaviour) behaviour.Send("OnTriggerEnter2D", other);
			}
		}
	}
}
