// A plain stand-in for the sprite-animation player, written from how the game's scripts call it.
// The art is missing, so a root is a blank placeholder that keeps real state (see
// Script_SpriteStudio_Root.cs). This file holds the player's namespace: the colour-blend kinds,
// the colour-blend overwrite a root hands out, and the helper that finds a root on an object.
using UnityEngine;

namespace Library_SpriteStudio
{
	// How a colour is blended over the parts of a root. NON = no blend.
	public enum KindColorOperation { NON, MIX, MUL }

	// Written as a class so both `Control.ColorBlendOverwrite` and
	// `Library_SpriteStudio.Control.ColorBlendOverwrite` resolve.
	public static class Control
	{
		// The colour laid over a whole root; one per root (Script_SpriteStudio_Root.DataGetColorBlendOverwrite).
		public class ColorBlendOverwrite
		{
			public KindColorOperation Operation { get; private set; } = KindColorOperation.NON;
			public Color Color { get; private set; } = new Color(1f, 1f, 1f, 1f);

			public void SetOverall(KindColorOperation operation, ref Color color)
			{
				Operation = operation;
				Color = color;
			}

			public override string ToString() => Operation == KindColorOperation.NON ? "NON" : Operation + " " + Color;
		}
	}

	public static class Utility
	{
		public static class Parts
		{
			// The root on obj itself, or else the first one under it.
			public static Script_SpriteStudio_Root RootGetChild(GameObject obj)
			{
				return obj.GetComponentInChildren<Script_SpriteStudio_Root>();
			}
		}
	}
}
