// A plain stand-in for the sprite-animation player, written from how the game's scripts call it.
// The art is missing, so a root is a blank placeholder that keeps real state: its parts by name
// and which are hidden, its animations by name (30 frames each unless set), the animation playing,
// its frame, and its colour-blend overwrite. Nothing is drawn; Describe() prints the state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Script_SpriteStudio_Root : MonoBehaviour
{
	// Every play is NORMAL (no ping-pong); the style passed is ignored.
	public enum PlayStyle { NO_CHANGE = -1, NORMAL = 0 }

	public const int DefaultAnimationLength = 30;
	const double Eps = 1e-6;

	// Parts: id = index. Id 0 is the root part "".
	readonly List<string> _parts = new List<string> { "" };
	readonly List<bool> _hidden = new List<bool> { false };
	bool _hideNewParts;	// parts first named after the root was hidden with its children start hidden

	// Animations: id = index.
	readonly List<string> _animations = new List<string>();
	readonly List<int> _lengths = new List<int>();

	// Playback.
	int _start, _end, _times, _playsDone;
	double _elapsed;	// frames played into the current pass of the range
	Library_SpriteStudio.Control.ColorBlendOverwrite _blend;

	public int AnimationNo { get; private set; } = -1;
	public int FrameNow { get; private set; }
	public float Rate { get; private set; } = 1f;
	public bool IsPlaying { get; private set; }

	// ---- parts ----

	// A stable id per part name; a new name is registered. "" (or null) is the root, id 0.
	public int IDGetParts(string name)
	{
		name = name ?? "";
		int id = _parts.IndexOf(name);
		if (id >= 0) return id;
		_parts.Add(name);
		_hidden.Add(_hideNewParts);
		return _parts.Count - 1;
	}

	// Hides or shows a part. The root is the parent of every part, so the root with its
	// children sets every part (and parts named later).
	public void HideSetForce(int id, bool hide, bool includeChildren)
	{
		if (id < 0 || id >= _parts.Count) return;
		_hidden[id] = hide;
		if (id == 0 && includeChildren)
		{
			for (int i = 0; i < _hidden.Count; i++) _hidden[i] = hide;
			_hideNewParts = hide;
		}
	}

	public bool IsHidden(int id) => id >= 0 && id < _hidden.Count && _hidden[id];

	// Names of the hidden parts, in id order (the root is "").
	public List<string> HiddenParts
	{
		get
		{
			var list = new List<string>();
			for (int i = 0; i < _parts.Count; i++) if (_hidden[i]) list.Add(_parts[i]);
			return list;
		}
	}

	// ---- animations ----

	// A stable id per animation name; a new name is registered with the default length.
	public int IndexGetAnimation(string name)
	{
		name = name ?? "";
		int id = _animations.IndexOf(name);
		if (id >= 0) return id;
		_animations.Add(name);
		_lengths.Add(DefaultAnimationLength);
		return _animations.Count - 1;
	}

	public string AnimationName(int id) => id >= 0 && id < _animations.Count ? _animations[id] : null;

	// The name of the current animation (null before any play).
	public string AnimationName() => AnimationName(AnimationNo);

	public void SetAnimationLength(string name, int frames) => _lengths[IndexGetAnimation(name)] = Math.Max(1, frames);

	public int AnimationLength(int id) => id >= 0 && id < _lengths.Count ? _lengths[id] : 0;

	// "_start" is frame 0, "_end" the last frame; any other label is unknown (-1).
	public int LabelGetFrame(int id, string label)
	{
		if (label == "_start") return 0;
		if (label == "_end") return AnimationLength(id) - 1;
		return -1;
	}

	// Plays animation `no` from label(labelStart)+offsetStart to label(labelEnd)+offsetEnd
	// (null labels = "_start" / "_end"; clamped to the animation; swapped if reversed),
	// `times` passes (0 or less = forever), advancing rateTime frames per 1/60 s (negative =
	// backwards from the end frame). frameInitial is the starting offset into the range,
	// counted from the end when playing backwards. False if `no` or a label is unknown.
	public bool AnimationPlay(int no, int times, int frameInitial, float rateTime, PlayStyle style,
		string labelStart, int offsetStart, string labelEnd, int offsetEnd)
	{
		if (no < 0 || no >= _animations.Count) return false;
		int a = LabelGetFrame(no, labelStart ?? "_start");
		int b = LabelGetFrame(no, labelEnd ?? "_end");
		if (a < 0 || b < 0) return false;
		int last = AnimationLength(no) - 1;
		a = Math.Clamp(a + offsetStart, 0, last);
		b = Math.Clamp(b + offsetEnd, 0, last);
		if (b < a) (a, b) = (b, a);

		AnimationNo = no;
		_start = a;
		_end = b;
		_times = Math.Max(0, times);
		_playsDone = 0;
		Rate = rateTime;
		_elapsed = Math.Clamp(frameInitial, 0, _end - _start);
		IsPlaying = true;
		ShowFrame();
		return true;
	}

	public bool AnimationCheckPlay() => IsPlaying;

	// Stops; the frame stays where it is.
	public void AnimationStop() => IsPlaying = false;

	public Library_SpriteStudio.Control.ColorBlendOverwrite DataGetColorBlendOverwrite()
		=> _blend ?? (_blend = new Library_SpriteStudio.Control.ColorBlendOverwrite());

	// Called once per frame step by the engine stand-in.
	private void Update()
	{
		if (!IsPlaying) return;
		int range = _end - _start + 1;
		_elapsed += Math.Abs(Rate) * 60.0 * Time.deltaTime;
		while (_elapsed >= range - Eps)
		{
			_playsDone++;
			if (_times > 0 && _playsDone >= _times)
			{
				_elapsed = range - 1;	// rest on the last frame of the pass
				IsPlaying = false;
				break;
			}
			_elapsed -= range;
			if (_elapsed < 0) _elapsed = 0;
		}
		ShowFrame();
	}

	void ShowFrame()
	{
		int step = (int)Math.Floor(_elapsed + Eps);
		FrameNow = Rate < 0 ? _end - step : _start + step;
	}

	// One line for the printed screen, e.g. "run frame 5 playing, hidden: parts".
	public string Describe()
	{
		string text = (AnimationName() ?? "(no animation)") + " frame " + FrameNow + (IsPlaying ? " playing" : " stopped");
		var hidden = HiddenParts;
		if (hidden.Count > 0)
			text += ", hidden: " + string.Join(" ", hidden.ConvertAll(n => n == "" ? "(root)" : n));
		if (_blend != null && _blend.Operation != Library_SpriteStudio.KindColorOperation.NON)
			text += ", blend " + _blend;
		return text;
	}
}
