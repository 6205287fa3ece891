using System.Collections.Generic;
using UnityEngine;

public static class EffectUitl
{
	/// <summary>Sets a loaded effect's shaders back to the game's own; nothing is drawn here, so there is nothing to set.</summary>
	public static void resetShader (Transform effect, bool children = true)
	{
	}
}

public static class DestoryUtil
{
	public static void disposeUISprite (List<UISprite> sprites)
	{
		foreach (UISprite s in sprites)
			Object.Destroy (s.gameObject);
		sprites.Clear ();
	}
}
