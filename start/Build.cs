// Helpers for the scene builders: make objects, widgets, buttons and prefabs in code, as the editor would.
using UnityEngine;

public static class Build
{
	// a new root, inactive at once: wire it, then SetActive(true)
	public static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// an active child at that local position
	public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	public static UISprite Sprite(GameObject parent, string name, string spriteName, float x = 0, float y = 0)
	{
		UISprite sprite = Add<UISprite>(Child(parent, name, x, y));
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static UILabel Label(GameObject parent, string name, string text = "", float x = 0, float y = 0)
	{
		UILabel label = Add<UILabel>(Child(parent, name, x, y));
		label.text = text;
		return label;
	}

	// with a blank Material
	public static UITexture Texture(GameObject parent, string name, float x = 0, float y = 0)
	{
		UITexture texture = Add<UITexture>(Child(parent, name, x, y));
		texture.material = new Material("blank");
		return texture;
	}

	// sprite, button with that sprite for every state, onClick -> target.method, 100x100 collider
	public static UIButton Button(GameObject parent, string name, string spriteName, MonoBehaviour target, string method, float x = 0, float y = 0)
	{
		UISprite sprite = Sprite(parent, name, spriteName, x, y);
		UIButton button = Add<UIButton>(sprite.gameObject);
		button.normalSprite = spriteName;
		button.hoverSprite = spriteName;
		button.pressedSprite = spriteName;
		button.disabledSprite = spriteName;
		if (target != null) EventDelegate.Add(button.onClick, new EventDelegate(target, method));
		Collider(sprite.gameObject, 100f, 100f);
		return button;
	}

	public static BoxCollider Collider(GameObject go, float w, float h)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.size = new Vector3(w, h, 0f);
		return box;
	}

	// a blank placeholder texture with that name
	public static Texture2D Tex(string name)
	{
		Texture2D tex = new Texture2D();
		tex.name = name;
		return tex;
	}

	// keys (t0, v0, t1, v1, ...)
	public static AnimationCurve Curve(params float[] timeValuePairs)
	{
		Keyframe[] keys = new Keyframe[timeValuePairs.Length / 2];
		for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timeValuePairs[i * 2], timeValuePairs[i * 2 + 1]);
		return new AnimationCurve(keys);
	}

	// a new inactive root named after the last path part; finish it, then Register
	public static GameObject Prefab(string path)
	{
		return Root(path.Substring(path.LastIndexOf('/') + 1));
	}

	public static void Register(string path, GameObject prefab)
	{
		Host.RegisterPrefab(path, prefab);
	}
}
