/*
 * Puts other names on SpriteBase calls; gotoAndStop halts any animation before it sets the frame.
 */
using UnityEngine;

// A UIButton with frame animations.
public class UIButtonMaxi : UIButton {
	public void playAnimCode(int index) { PlayAnim(index); }
	public void playAnimCode(string name) { PlayAnim(name); }
	public void gotoAndStop(int frame) { StopAnim(); SetCurFrame(frame); }
	public int GetCurrentFrame() { return CurFrame; }
}
