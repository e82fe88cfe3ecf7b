// Host data helpers: the objects a Unity scene file would hold, built in code, named after the Inspector fields
// that point at them (array elements: the field's name and the index from 0).
using UnityEngine;

static class Make
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = null) where T : Component
	{
		return Obj(name, parent, x, y, active, tag).AddComponent<T>();
	}

	public static tk2dSprite Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0, bool active = true)
	{
		tk2dSprite s = Add<tk2dSprite>(name, parent, x, y, active);
		s.SetSprite(sprite);
		return s;
	}

	public static tk2dTextMesh Text(string name, GameObject parent, string text = "", float x = 0, float y = 0, bool active = true)
	{
		tk2dTextMesh t = Add<tk2dTextMesh>(name, parent, x, y, active);
		t.text = text;
		return t;
	}

	// A tk2d button: its item, its sprite and the 3D collider that tk2d's UI casts against.
	public static tk2dUIItem Button(string name, GameObject parent, float x, float y, string sprite = null, bool active = true)
	{
		tk2dUIItem item = Add<tk2dUIItem>(name, parent, x, y, active);
		item.gameObject.AddComponent<Collider>().size = new Vector3(0.8f, 0.8f, 1);
		item.gameObject.AddComponent<tk2dSprite>().SetSprite(sprite ?? name);
		return item;
	}

	public static tk2dSlicedSprite Bar(string name, GameObject parent, float x, float y)
	{
		tk2dSlicedSprite bar = Add<tk2dSlicedSprite>(name, parent, x, y);
		bar.SetSprite("thanh mau");
		return bar;
	}

	public static GameObject Camera()
	{
		GameObject camera = Obj("Main Camera", null, 0, 0, true, "MainCamera");
		camera.AddComponent<Camera>();
		return camera;
	}

	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	public static Sprite Picture(string name) { return new Sprite { name = name }; }

	public static GameObject Loading(GameObject parent, out tk2dTextMesh progress)
	{
		GameObject loading = Obj("loading", parent, 0, 0, false);
		progress = Text("progress", loading);
		return loading;
	}

	public static T[] Array<T>(int count, System.Func<int, T> make)
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++) items[i] = make(i);
		return items;
	}
}
