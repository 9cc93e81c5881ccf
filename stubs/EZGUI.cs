// Stand-in for the EZGUI interface kit: controls, sprites, texts, panels, the scroll list, the slider and the
// fade/position animations the scripts use. It draws nothing; the host clicks a control with UIButton.Click().
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IUIObject {
	GameObject gameObject { get; }
	Transform transform { get; }
	string name { get; set; }
}

public delegate void EZValueChangedDelegate(IUIObject obj);
public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO {
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG, RELEASE_OFF }
	public INPUT_EVENT evt;
}

public class UVAnimation {
	public string name;
	public int[] frames;
}

public class SpriteRoot : MonoBehaviour {
	public Color color = Color.white;
	bool hidden;
	public void SetColor(Color c) { color = c; }
	/// <summary>
	/// Only a flag is kept here. EZGUI's Hide also stops the sprite from being drawn.
	/// </summary>
	public void Hide(bool hide) { hidden = hide; }
	public bool IsHidden() { return hidden; }
}

/// <summary>A sprite with frame animations: an animation steps through its frames at 15 a second (real time), then calls the anim-complete delegate.</summary>
public class SpriteBase : SpriteRoot {
	public delegate void AnimCompleteDelegate(SpriteBase sprite);
	public List<UVAnimation> animations = new List<UVAnimation>();
	public int CurFrame { get; private set; }
	UVAnimation playing;
	int step;
	float clock;
	AnimCompleteDelegate animComplete;

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animComplete = del; }
	public void PlayAnim(int index) { Play(index >= 0 && index < animations.Count ? animations[index] : null); }
	public void PlayAnim(string name) { Play(animations.Find(a => a.name == name)); }
	public void StopAnim() { playing = null; }
	public bool IsAnimating() { return playing != null; }
	public void SetCurFrame(int frame) { CurFrame = frame; }

	void Play(UVAnimation anim) {
		if (anim == null || anim.frames == null || anim.frames.Length == 0) {
			playing = null;
			if (animComplete != null) animComplete(this);
			return;
		}
		playing = anim;
		step = 0;
		clock = 0;
		CurFrame = anim.frames[0];
	}

	void Update() {
		if (playing == null) return;
		clock += Time.unscaledDeltaTime;
		while (playing != null && clock >= 1f / 15) {
			clock -= 1f / 15;
			if (++step < playing.frames.Length) {
				CurFrame = playing.frames[step];
			} else {
				playing = null;
				if (animComplete != null) animComplete(this);
			}
		}
	}
}

public class PackedSprite : SpriteBase {}

public class UIButton : SpriteBase, IUIObject {
	EZValueChangedDelegate changed;
	EZInputDelegate input;
	public void SetValueChangedDelegate(EZValueChangedDelegate del) { changed = del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { changed += del; }
	public void RemoveValueChangedDelegate(EZValueChangedDelegate del) { changed -= del; }
	public void AddInputDelegate(EZInputDelegate del) { input += del; }

	/// <summary>The host's click: a tap on the control runs its input delegates, then its value-changed delegates.</summary>
	public void Click() {
		if (input != null) {
			POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
			input(ref ptr);
		}
		if (changed != null) changed(this);
	}
}

public class UIListItem : UIButton {}

public class SpriteText : SpriteRoot {
	public enum Anchor_Pos { Upper_Left, Upper_Center, Upper_Right, Middle_Left, Middle_Center, Middle_Right, Lower_Left, Lower_Center, Lower_Right }
	public string Text = "";
	public Anchor_Pos anchor;
	public float maxWidth;
	public float characterSize;
	public Anchor_Pos Anchor { get { return anchor; } set { anchor = value; } }
	public void SetCharacterSize(float size) { characterSize = size; }
}

public class EZTransition {}

/// <summary>BringIn runs the panel's transition (transitionTime seconds, real time), then its temporary delegates once.</summary>
public class UIPanelBase : MonoBehaviour {
	public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);
	public float transitionTime = 1;
	TransitionCompleteDelegate temporary;
	EZTransition running;
	float left;

	public void AddTempTransitionDelegate(TransitionCompleteDelegate del) { temporary += del; }
	public void BringIn() { running = new EZTransition(); left = transitionTime; }

	void Update() {
		if (running == null) return;
		left -= Time.unscaledDeltaTime;
		if (left > 0) return;
		EZTransition done = running;
		TransitionCompleteDelegate del = temporary;
		running = null;
		temporary = null;
		if (del != null) del(this, done);
	}
}

public class UIPanel : UIPanelBase {}

/// <summary>Lays its items out one under another, itemSpacing apart, as children of the list.</summary>
public class UIScrollList : MonoBehaviour {
	public float itemSpacing = 100;
	readonly List<UIListItem> items = new List<UIListItem>();
	public void AddItem(UIListItem item) {
		item.transform.parent = transform;
		item.transform.localPosition = new Vector3(0, -items.Count * itemSpacing, 0);
		items.Add(item);
	}
}

/// <summary>Setting Value calls methodToInvoke on scriptWithMethodToInvoke.</summary>
public class UISlider : MonoBehaviour, IUIObject {
	public float defaultValue;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	float value;
	public float Value {
		get { return value; }
		set {
			this.value = Mathf.Clamp01(value);
			if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke)) Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
		}
	}
}

public class UITextField : MonoBehaviour, IUIObject {
	public string Text = "";
}

/// <summary>An animation of a control, run in real time over its duration after its delay; then it calls its completion delegate.</summary>
public class EZAnimation {
	public enum ANIM_MODE { To, From, FromTo, By }
	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);

	public static Interpolator linear = (t, start, delta, duration) => start + delta * t / duration;
	public static Interpolator spring = (t, start, delta, duration) =>
		start + delta * (1 - Mathf.Abs((float)System.Math.Cos(t / duration * 4.5 * System.Math.PI)) * (float)System.Math.Exp(-6 * t / duration));

	internal static readonly List<EZAnimation> running = new List<EZAnimation>();
	protected Object target;
	Interpolator interpolator;
	float duration, delay, elapsed;
	bool begun;
	CompletionDelegate started, completed;

	protected void Begin(Object target, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel) {
		this.target = target;
		interpolator = interp;
		this.duration = duration;
		this.delay = delay;
		started = startDel;
		completed = endDel;
		running.Add(this);
	}

	internal static void Tick(float dt) {
		foreach (EZAnimation a in running.ToList()) {
			if (!running.Contains(a)) continue;
			if (a.target == null) { running.Remove(a); continue; }
			a.elapsed += dt;
			if (a.elapsed < a.delay) continue;
			if (!a.begun) {
				a.begun = true;
				if (a.started != null) a.started(a);
			}
			float t = a.elapsed - a.delay;
			if (t >= a.duration) a.End();
			else a.Apply(a.interpolator(t, 0, 1, a.duration));
		}
	}

	/// <summary>Jumps to the end and calls the completion delegate, once.</summary>
	public void End() {
		if (!running.Remove(this)) return;
		Apply(1);
		if (completed != null) completed(this);
	}

	public void Stop() { running.Remove(this); }

	protected virtual void Apply(float k) {}
}

public class FadeSprite : EZAnimation {
	SpriteRoot sprite;
	Color from, to;

	/// <summary>
	/// mode is ignored in this stub, so every fade runs from the current colour to the given one,
	/// as To. In EZGUI, From runs the other way and By adds the value.
	/// </summary>
	public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color color, Interpolator interp, float duration, float delay, CompletionDelegate startDel = null, CompletionDelegate endDel = null) {
		FadeSprite fade = new FadeSprite { sprite = sprite, from = sprite.color, to = color };
		fade.Begin(sprite, interp, duration, delay, startDel, endDel);
		return fade;
	}

	protected override void Apply(float k) { sprite.color = Color.Lerp(from, to, k); }
}

public class AnimatePosition : EZAnimation {
	Transform moved;
	Vector3 from, to;

	/// <summary>
	/// mode is ignored here too: every call moves from the current local position to pos, as To
	/// does in EZGUI.
	/// </summary>
	public static AnimatePosition Do(GameObject sprite, ANIM_MODE mode, Vector3 pos, Interpolator interp, float duration, float delay, CompletionDelegate startDel = null, CompletionDelegate endDel = null) {
		AnimatePosition anim = new AnimatePosition { moved = sprite.transform, from = sprite.transform.localPosition, to = pos };
		anim.Begin(sprite, interp, duration, delay, startDel, endDel);
		return anim;
	}

	protected override void Apply(float k) { moved.localPosition = from + (to - from) * k; }
}
