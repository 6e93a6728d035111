// Replacement for 2D Toolkit's sprite classes that the game calls. Nothing is drawn: each keeps the values that
// would be shown.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int spriteId;
	/// <summary>The names in the sprite's collection, in id order.</summary>
	public string[] spriteNames = new string[0];

	public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dTiledSprite : MonoBehaviour
{
	public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	/// <summary>Nothing is drawn: the text stays as it was set.</summary>
	public void Commit() { }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string playing;

	public void Play(string clipName)
	{
		playing = clipName;
		Console.WriteLine("animation " + name + " plays " + clipName);
	}
	public void Stop() { playing = null; }
}
