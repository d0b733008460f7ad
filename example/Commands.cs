using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>Turns one typed line into input for the coming frame, a host call or a report.</summary>
public static class Commands
{
	public static TextWriter Out = Console.Out;

	/// <summary>Where a touch starts: the middle of the 1080 x 1920 screen.</summary>
	static readonly Vector2 Centre = new Vector2(540, 960);

	public static void Run(string line)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0)
			line = line.Substring(0, hash);
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try {
			Execute(words);
		} catch (Exception e) {
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Out.WriteLine("error: " + e.Message);
		}
	}

	static void Execute(string[] words)
	{
		switch (words[0]) {
		case "frames":
			Host.Frames(Int(Arg(words, 1)));
			return;
		case "call":
			Call(Arg(words, 1), Arg(words, 2), words.Skip(3).ToArray());
			break;
		case "trigger":
		case "exit":
			Trigger(words[0] == "trigger" ? "OnTriggerEnter" : "OnTriggerExit", Find(Arg(words, 1)), words.Length > 2 ? Find(words[2]) : Rider());
			break;
		case "collide":
			Collide(Find(Arg(words, 1)), new Vector3(Float(Arg(words, 2)), Float(Arg(words, 3)), Float(Arg(words, 4))), words.Length > 5 ? Find(words[5]) : Rider());
			break;
		case "swipe":
			Vector2[] path = new Vector2[Math.Max(1, (words.Length - 1) / 2)];
			for (int i = 0; i < path.Length; i++)
				path[i] = Centre + new Vector2(Float(Arg(words, 2 * i + 1)), Float(Arg(words, 2 * i + 2)));
			Touch(Centre, path);
			return;
		case "tap":
			Touch(Centre, Centre);
			return;
		case "tilt":
			// A phone upright in portrait reads (0, -1, 0); tilted sideways the reading turns while staying one g long.
			float x = Float(Arg(words, 1));
			Input.SetAcceleration(new Vector3(x, -Mathf.Sqrt(Mathf.Max(0f, 1f - x * x)), 0));
			break;
		case "key":
			KeyCode key;
			if (Enum.TryParse(Arg(words, 1), true, out key))
				Input.PressKey(key);
			else if (words[1].Equals("Jump", StringComparison.OrdinalIgnoreCase))
				Input.SetButtonDown("Jump");
			else
				throw new ArgumentException("no key " + words[1]);
			break;
		case "suspend":
			Host.Broadcast("OnApplicationPause", true);
			break;
		case "show":
			Show();
			return;
		case "load":
			Host.LoadScene(Arg(words, 1));
			break;
		case "join":
			PhotonNetwork.AddRemotePlayer(Arg(words, 1));
			break;
		case "leave":
			PhotonNetwork.RemoveRemotePlayer(Arg(words, 1));
			break;
		case "friend":
			if (words.Length < 4)
				throw new ArgumentException("usage: friend ID NAME SCORE");
			FB.AddFriend(words[1], string.Join(" ", words, 2, words.Length - 3), Int(words[words.Length - 1]));
			return;
		default:
			throw new ArgumentException("unknown command " + words[0]);
		}
		Host.Frame();
	}

	static string Arg(string[] words, int i)
	{
		if (i >= words.Length)
			throw new ArgumentException(words[0] + ": missing argument " + i);
		return words[i];
	}

	static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
	static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>An object by name: an active one first, else any live one.</summary>
	public static GameObject Find(string name)
	{
		GameObject any = null;
		foreach (GameObject go in Host.Objects) {
			if (go == null || go.name != name)
				continue;
			if (go.activeInHierarchy)
				return go;
			if (any == null)
				any = go;
		}
		if (any == null)
			throw new ArgumentException("no object " + name);
		return any;
	}

	/// <summary>The rider the scene names "Player": in SinglePlayer the rider, in Multiplayer the local race rider.</summary>
	static GameObject Rider()
	{
		foreach (GameObject go in Host.Objects) {
			if (go != null && go.name == "Player" && go.activeInHierarchy) {
				PhotonView view = go.GetComponent<PhotonView>();
				if (view == null || view.isMine)
					return go;
			}
		}
		throw new ArgumentException("no active rider (Player)");
	}

	/// <summary>A method of a component of the object, by reflection, its arguments converted to the parameter types.</summary>
	static void Call(string objectName, string componentMethod, string[] args)
	{
		GameObject go = Find(objectName);
		int dot = componentMethod.LastIndexOf('.');
		if (dot < 0)
			throw new ArgumentException("call OBJECT Component.Method [args]");
		string typeName = componentMethod.Substring(0, dot), methodName = componentMethod.Substring(dot + 1);
		// GameObject.SetActive is what a button that closes its window calls.
		object component = typeName == "GameObject" ? go : go.GetComponents<Component>().FirstOrDefault(c => IsType(c.GetType(), typeName));
		if (component == null)
			throw new ArgumentException(objectName + " has no " + typeName);
		for (Type t = component.GetType(); t != null; t = t.BaseType) {
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != methodName || ps.Length != args.Length && !(ps.Length > 0 && ps.Length < args.Length && ps[ps.Length - 1].ParameterType == typeof(string)))
					continue;
				object[] values = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					values[i] = Convert(i == ps.Length - 1 ? string.Join(" ", args, i, args.Length - i) : args[i], ps[i].ParameterType);
				object result = m.Invoke(component, values);
				if (result is IEnumerator routine && component is MonoBehaviour mb)
					mb.StartCoroutine(routine);
				return;
			}
		}
		throw new ArgumentException(typeName + " has no method " + methodName + " taking " + args.Length + " argument(s)");
	}

	static bool IsType(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
			if (t.Name == name || t.FullName == name)
				return true;
		return false;
	}

	static object Convert(string s, Type type)
	{
		if (type == typeof(string))
			return s;
		if (type == typeof(GameObject))
			return Find(s);
		if (typeof(Component).IsAssignableFrom(type))
			return Find(s).GetComponents<Component>().First(c => type.IsInstanceOfType(c));
		if (type.IsEnum)
			return Enum.Parse(type, s, true);
		return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}

	/// <summary>Both sides of a trigger contact, as the physics engine would: each gets the other's Collider.</summary>
	static void Trigger(string message, GameObject obj, GameObject other)
	{
		Collider objCollider = ColliderOf(obj), otherCollider = ColliderOf(other);
		obj.SendMessage(message, otherCollider);
		other.SendMessage(message, objCollider);
	}

	/// <summary>Both sides of a collision: the object's contact normal is n (pointing from the other into it), the other's -n.</summary>
	static void Collide(GameObject obj, Vector3 n, GameObject other)
	{
		obj.SendMessage("OnCollisionEnter", new Collision(other, n));
		other.SendMessage("OnCollisionEnter", new Collision(obj, -n));
	}

	static Collider ColliderOf(GameObject go)
	{
		return go.GetComponent<Collider>() ?? go.AddComponent<Collider>();
	}

	/// <summary>A finger put down at from (one frame), moved through each point of path but the last (one frame each)
	/// and lifted at the last (the next), as InputManager reads touches.</summary>
	static void Touch(Vector2 from, params Vector2[] path)
	{
		Input.SetTouches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began, tapCount = 1 });
		Host.Frame();
		for (int i = 0; i < path.Length; i++) {
			Vector2 last = i == 0 ? from : path[i - 1];
			Input.SetTouches(new Touch { fingerId = 0, position = path[i], deltaPosition = path[i] - last,
				phase = i == path.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved, tapCount = 1 });
			Host.Frame();
		}
	}

	/// <summary>Every active Text and TextMesh as "objectName: text" (line breaks shown as \n).</summary>
	static void Show()
	{
		foreach (GameObject go in Host.Objects) {
			if (go == null || !go.activeInHierarchy)
				continue;
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled)
				Out.WriteLine(go.name + ": " + text.text.Replace("\n", "\\n"));
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null)
				Out.WriteLine(go.name + ": " + mesh.text.Replace("\n", "\\n"));
		}
	}
}
