// A plain stand-in for the game engine: the text, sprite and sound components the scripts touch.
// Nothing is drawn or heard; they only hold their state.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class SpriteRenderer : Component
	{
		public Color color { get; set; } = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public string clip { get; set; }
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		// As in the engine, a source that is disabled or on an inactive object does not play.
		public void Play()
		{
			if( enabled && gameObject.activeInHierarchy ) isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
