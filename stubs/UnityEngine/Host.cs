// Stand-in for the Unity engine's player loop. Host is not Unity API: it is the call the host
// program (the example, a test) makes to run one frame, and to start over.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		internal static readonly List<Invocation> invokes = new List<Invocation>();

		// Runs one frame of frameTime seconds: Start once for behaviours new to the loop, then
		// FixedUpdate, Update, due Invoke calls and OnGUI on active enabled behaviours.
		public static void RunFrame(float frameTime = 0.02f)
		{
			Time.Advance(frameTime);
			foreach (MonoBehaviour b in Live())
				if (!b.started) { b.started = true; b.Call("Start"); }
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in Live())
					if (b.started) b.Call(message);
			foreach (Invocation i in invokes.ToList())
			{
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				while (invokes.Contains(i) && i.due <= Time.time && i.target.gameObject.activeInHierarchy)
				{
					i.target.Call(i.method);
					if (i.rate <= 0) invokes.Remove(i); else i.due += i.rate;
				}
			}
			GUI.log.Clear();
			foreach (MonoBehaviour b in Live())
				if (b.started) b.Call("OnGUI");
			Input.EndFrame();
			GUI.click = null;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject g in GameObject.scene.ToList())
				foreach (Component c in g.components.ToList())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && b.enabled && g.activeInHierarchy) yield return b;
				}
		}

		// Destroys the objects a level load doesn't keep (all of them when everything is true).
		internal static void Unload(bool everything)
		{
			foreach (GameObject g in GameObject.scene.ToList())
				if (g.transform.parent == null && (everything || !g.keepOnLoad)) g.DestroyHierarchy();
			Time.timeSinceLevelLoad = 0;
		}

		// Starts over: an empty scene, empty prefs, the clock at zero and input at rest.
		public static void Reset()
		{
			Unload(true);
			invokes.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			Screen.dpi = 320;
			Application.loadedLevel = 0;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			QualitySettings.SetQualityLevel(0, true);
			AudioListener.volume = 1;
			Social.Active = null;
			EventSystem.current = null;
			GUI.click = null;
			Random.InitState(0);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float frameTime)
		{
			unscaledDeltaTime = frameTime;
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += frameTime;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
		}
	}
}
