// Stand-in for the Unity engine: scene objects, their components and transforms.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		// Only textures are destroyed by the scripts; the stand-in has nothing to free for them.
		public static void DestroyObject(Object o) { }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal bool zagnan;										//START ŽE KLICAN
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator korutina) => Application.Nadaljuj(new Korutina { it = korutina, lastnik = this });
		public static void print(object sporocilo) => System.Console.WriteLine(sporocilo);
	}

	public class Collider : Component {
		public float radius = 0.5f;									//POLMER KROGLE
	}

	public class Light : Component {
		public float intensity = 1;
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		// Both in the object's own axes, as in Unity.
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
	}

	public class GameObject : Object {
		// Every object of the loaded scene; the host reads it to show the scene.
		public static readonly List<GameObject> All = new List<GameObject>();
		internal readonly List<Component> komponente = new List<Component>();
		public readonly Transform transform = new Transform();

		public GameObject(string name) { this.name = name; All.Add(this); }
		public T AddComponent<T>() where T : Component, new() {
			T k = new T { gameObject = this };
			komponente.Add(k);
			return k;
		}
		public Component GetComponent(string type) => komponente.Find(k => k.GetType().Name == type);
		public static GameObject Find(string name) => All.Find(g => g.name == name);
	}
}
