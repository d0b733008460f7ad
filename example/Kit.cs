using UnityEngine;
using UnityEngine.UI;

/// <summary>Small helpers for building scenes in code: objects under a parent, UI texts and blank art/sound placeholders.</summary>
public static class Kit
{
	/// <summary>A new GameObject named name under parent (none: a root); inactive when active is false.</summary>
	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		if (!active)
			go.SetActive(false);
		return go;
	}

	/// <summary>A new GameObject under parent carrying a T; returns the T.</summary>
	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>A UI Text object under parent.</summary>
	public static Text Text(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>A 3D TextMesh object under parent.</summary>
	public static TextMesh TextMesh(string name, GameObject parent, string text = "")
	{
		TextMesh t = Add<TextMesh>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>A button object under parent (its presses are typed as `call NAME Component.Method`).</summary>
	public static Button Button(string name, GameObject parent)
	{
		return Add<Button>(name, parent);
	}

	/// <summary>An Image object under parent with a blank sprite.</summary>
	public static Image Image(string name, GameObject parent)
	{
		Image i = Add<Image>(name, parent);
		i.sprite = Sprite(name);
		return i;
	}

	/// <summary>A blank sound placeholder.</summary>
	public static AudioClip Clip(string name, float length = 1f)
	{
		return new AudioClip(name, length);
	}

	public static AudioClip[] Clips(params string[] names)
	{
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
			clips[i] = Clip(names[i]);
		return clips;
	}

	/// <summary>A blank art placeholder.</summary>
	public static Sprite Sprite(string name = "blank")
	{
		Sprite s = new Sprite();
		s.name = name;
		return s;
	}

	public static Sprite[] Sprites(string prefix, int count)
	{
		Sprite[] s = new Sprite[count];
		for (int i = 0; i < count; i++)
			s[i] = Sprite(prefix + i);
		return s;
	}

	/// <summary>Tips the loading screens show.</summary>
	public static readonly string[] Tips = {
		"Swipe up to jump, down to lean back.",
		"Swipe left or right in the air for a trick.",
		"Double tap to put on a helmet.",
		"Tilt the phone to change lanes.",
	};

	/// <summary>The sounds the game plays by name, as blank clips: the background music runs two minutes, the level-up tune three seconds.</summary>
	public static AudioClip[] Sounds()
	{
		AudioClip[] clips = Clips("buy", "error", "soda", "speedup", "tada", "tick", "trick", "bgmusic", "levelUp");
		clips[7] = Clip("bgmusic", 120f);
		clips[8] = Clip("levelUp", 3f);
		return clips;
	}

	/// <summary>What every scene has: objects "CachedData", "AudioManager" and "LoadingSceneManager"
	/// (its tips window "LoadingTips", inactive, with the Text "LoadingTipText").</summary>
	public static void Common()
	{
		Add<CachedData>("CachedData");
		AudioManager audio = Add<AudioManager>("AudioManager");
		audio.gameObject.AddComponent<AudioSource>();
		Set(audio, "_clips", Sounds());
		LoadingSceneManager loading = Add<LoadingSceneManager>("LoadingSceneManager");
		GameObject tips = Make("LoadingTips", loading.gameObject, false);
		Set(loading, "_tips", Tips, "_tipsText", Text("LoadingTipText", tips), "_tipsObj", tips);
	}

	/// <summary>Wires several fields at once: Kit.Set(target, "_a", a, "_b", b, ...).</summary>
	public static void Set(object target, params object[] fieldsAndValues)
	{
		for (int i = 0; i < fieldsAndValues.Length; i += 2)
			Wire.Set(target, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
	}
}
