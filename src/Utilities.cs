using UnityEngine;
using System.Collections.Generic;

public static class Utilities
{
	static int screenWidth;
	static int screenHeight;
	static List<System.Action> screenSizeChangeCallbacks = new List<System.Action>();

	/// <summary>
	/// Called once a level starts: remembers the screen size and drops the callbacks of an earlier
	/// level.
	/// </summary>
	public static void Init ()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		screenSizeChangeCallbacks.Clear();
	}

	public static void AddScreenSizeChangeCallback (System.Action callback)
	{
		screenSizeChangeCallbacks.Add(callback);
	}

	public static void Update ()
	{
		if (Screen.width != screenWidth || Screen.height != screenHeight) {
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			foreach (System.Action callback in screenSizeChangeCallbacks)
				callback();
		}
	}

	/// <summary>
	/// Pushes the two roots apart on the water plane until the colliders no longer overlap, half
	/// each, or all of it to a when bStays.
	/// </summary>
	public static void ResolveCollision (Transform a, Transform b, CapsuleCollider ca, CapsuleCollider cb, bool bStays)
	{
		Vector3 delta = ca.transform.position - cb.transform.position;
		delta.y = 0;
		float overlap = ca.radius + cb.radius - delta.magnitude;
		if (overlap <= 0)
			return;

		Vector3 push = delta.normalized * overlap;
		if (bStays) {
			a.position += push;
		} else {
			a.position += push / 2;
			b.position -= push / 2;
		}
	}
}
