/*
 * Turns Fire1 and Fire2 releases into single or double clicks, returning at most one result per
 * call. Check must be called every frame, because single clicks are reported only by a later call.
 */
using UnityEngine;

public class MouseClickCatcher
{
	float leftDoubleClickStart = 0;
	float rightDoubleClickStart = 0;
	float delay = 0.25F;

	public MouseClickState Check ()
	{
		if(Input.GetButtonUp("Fire1")) {
			if(Time.time - leftDoubleClickStart < delay) {
				leftDoubleClickStart = 0;
				return MouseClickState.DoubleLeftClick;
			} else {
				leftDoubleClickStart = Time.time;
			}
		}

		if(Input.GetButtonUp("Fire2")) {
			if(Time.time - rightDoubleClickStart < delay) {
				rightDoubleClickStart = 0;
				return MouseClickState.DoubleRightClick;
			} else {
				rightDoubleClickStart = Time.time;
			}
		}
		
		// A pending release with no second release within 0.25 s counts as a single click, so
		// single clicks arrive that late. Zero marks that nothing is pending.
		if(leftDoubleClickStart != 0 && Time.time - leftDoubleClickStart > delay) {
			leftDoubleClickStart = 0;
			return MouseClickState.LeftClick;
		}

		if(rightDoubleClickStart != 0 && Time.time - rightDoubleClickStart > delay) {
			rightDoubleClickStart = 0;
			return MouseClickState.RightClick;
		}

		return MouseClickState.None;
	}
}
