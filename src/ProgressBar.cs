/*
 * Serializable progress bar settings: screen rect, label, fill texture and color, behaviour and a
 * fade flag.
 */
using UnityEngine;

[System.Serializable]
public class ProgressBar {

	public Rect position;
	public string text;
	public Texture2D fillTexture;
	public Color fillColor;
	public ProgressBarBehaviour behaviour;
	public bool fade = true;

	private Rect fillRect;

	private float lastValue;
}
