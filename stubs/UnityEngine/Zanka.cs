// Stand-in for the Unity engine: the frame loop, coroutines, triggers, scene loading and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; }
		internal static float time;
		internal static int frameCount;
	}

	public class WaitForSeconds {
		internal readonly float konec;
		public WaitForSeconds(float seconds) { konec = Time.time + seconds; }
	}

	public class WaitForEndOfFrame { }

	class Korutina {
		public IEnumerator it;
		public MonoBehaviour lastnik;
		public int okvir;												//OKVIR, V KATEREM JE KORUTINA ZAČELA ČAKATI
	}

	public static class Application {
		// The host registers a builder for each scene index, as the editor saves scenes.
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static string persistentDataPath => Directory.GetCurrentDirectory();

		static readonly List<Korutina> korutine = new List<Korutina>();
		static readonly HashSet<(Collider, Collider)> stiki = new HashSet<(Collider, Collider)>();
		static int naslednjaScena = -1;

		public static void LoadLevel(int index) { naslednjaScena = index; }

		// Destroys the scene's objects and builds scene index now, as the player does at launch.
		public static void Load(int index) {
			GameObject.All.Clear();
			korutine.Clear();
			stiki.Clear();
			scenes[index]();
		}

		// One frame of dt seconds, in Unity's order of messages.
		public static void Frame(float dt) {
			Time.deltaTime = Math.Min(dt, 1 / 3f);						// as in Unity, at most maximumDeltaTime
			Time.time += Time.deltaTime;
			Time.frameCount++;
			List<Component> vse = GameObject.All.SelectMany(g => g.komponente).ToList();
			foreach (Component k in vse.Where(k => !k.zagnan)) {
				k.zagnan = true;
				Poslji(k, "Start");
			}
			Poslji(vse, "Update");
			Zbudi(k => k.it.Current is WaitForSeconds w ? Time.time >= w.konec : !(k.it.Current is WaitForEndOfFrame) && k.okvir < Time.frameCount);
			Prozilci();
			Poslji(vse, "LateUpdate");
			Poslji(vse, "OnGUI");
			GUI.pritisnjeni.Clear();
			Zbudi(k => k.it.Current is WaitForEndOfFrame);
			if (naslednjaScena >= 0) {
				Load(naslednjaScena);
				naslednjaScena = -1;
			}
		}

		// Runs a coroutine to its next yield and keeps it while it has one.
		internal static void Nadaljuj(Korutina k) {
			try {
				if (k.it.MoveNext()) {
					k.okvir = Time.frameCount;
					korutine.Add(k);
				}
			}
			catch (Exception e) { Izpisi(e, k.lastnik, "coroutine"); }
		}

		static void Zbudi(Func<Korutina, bool> pripravljena) {
			foreach (Korutina k in korutine.ToList().Where(pripravljena)) {
				korutine.Remove(k);
				Nadaljuj(k);
			}
		}

		// OnTriggerEnter to both objects when two colliders' spheres begin to overlap.
		static void Prozilci() {
			List<Collider> kolajderji = GameObject.All.SelectMany(g => g.komponente.OfType<Collider>()).ToList();
			for (int i = 0; i < kolajderji.Count; i++)
				for (int j = i + 1; j < kolajderji.Count; j++) {
					Collider a = kolajderji[i], b = kolajderji[j];
					if (a.gameObject == b.gameObject) continue;
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
						stiki.Remove((a, b));
					else if (stiki.Add((a, b))) {
						Poslji(a.gameObject.komponente.ToList(), "OnTriggerEnter", b);
						Poslji(b.gameObject.komponente.ToList(), "OnTriggerEnter", a);
					}
				}
		}

		static void Poslji(List<Component> komponente, string sporocilo, params object[] argumenti) {
			foreach (Component k in komponente) Poslji(k, sporocilo, argumenti);
		}

		// Messages are found by name, private ones too; an exception is printed as a line and the frame goes on.
		static void Poslji(Component k, string sporocilo, params object[] argumenti) {
			MethodInfo metoda = k.GetType().GetMethod(sporocilo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { metoda?.Invoke(k, argumenti); }
			catch (TargetInvocationException e) { Izpisi(e.InnerException, k, sporocilo); }
		}

		static void Izpisi(Exception e, Component k, string kje) =>
			Console.WriteLine($"{e.GetType().Name}: {e.Message} ({k.GetType().Name}.{kje})");
	}
}
