// Stand-in for the 2D Toolkit's sprites, text and camera (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite,
// tk2dClippedSprite, tk2dTextMesh, tk2dCamera), written from how Hero Tower's scripts call them. Not tk2d's code.
// Sprite ids come from one shared table of sprite names, so the host can read which sprite is shown.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	static List<string> names = new List<string>();
	public int spriteId = -1;
	public Color color = Color.white;

	public int GetSpriteIdByName(string name)
	{
		if (!names.Contains(name)) names.Add(name);
		return names.IndexOf(name);
	}

	public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }

	// The host's view: the name of the sprite shown.
	public string CurrentSpriteName { get { return spriteId >= 0 && spriteId < names.Count ? names[spriteId] : ""; } }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(90, 10);
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
	public Vector2 clipBottomLeft;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public void Commit() { }
}

public class tk2dCamera : MonoBehaviour { }
