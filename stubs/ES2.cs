// Stand-in for Easy Save 2 (ES2), written from how Hero Tower's scripts call it. Not Easy Save's code.
// Every key is kept in one JSON file, so that progress survives a restart of the program.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class ES2
{
	// The save file; the host may point it elsewhere, and tests start each case from an empty one.
	public static string file = "HeroTower.es2";

	static Dictionary<string, JsonElement> Read()
	{
		return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
	}

	static void Write(string key, object value)
	{
		Dictionary<string, JsonElement> all = Read();
		all[key] = JsonSerializer.SerializeToElement(value);
		File.WriteAllText(file, JsonSerializer.Serialize(all));
	}

	public static bool Exists(string key) { return Read().ContainsKey(key); }
	public static void Save<T>(T value, string key) { Write(key, value); }
	public static void Save<T>(T[] value, string key) { Write(key, value); }

	// As Easy Save, loading a key that was never saved fails.
	public static T Load<T>(string key) { return Read()[key].Deserialize<T>(); }
	public static T[] LoadArray<T>(string key) { return Read()[key].Deserialize<T[]>(); }
}
