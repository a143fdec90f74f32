/*
 * Draws a radar-style minimap inside a GUI group. Init stores the group rect, the indicator size
 * and the island positions, and must run before Draw, because the island array is set only there.
 * Each Draw places one texture for every other object tagged Player and one for every island,
 * offset from the owner's world position.
 */
using UnityEngine;

[System.Serializable]
public class Minimap
{
	public Texture2D background;
	public Texture2D enemyIndicator;
	public Texture2D islandIndicator;

	private Vector3[] islandPositions;

	private Rect rect;

	public Vector2 center = Vector2.zero;

	private float size = 0;
	private float halfSize;
	private float range = 10;

	public void Init (Rect rect, float size, Vector3[] islandPositions)
	{
		this.rect = rect;
		this.size = size;
		this.halfSize = size / 2;
		this.islandPositions = islandPositions;
	}

	public void Draw (Transform owner)
	{
		Vector3 ownerPosition = owner.position;

		GUI.BeginGroup(rect, background);

		// Draw enemy indicators
		GameObject [] players = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject player in players) {
			if(player.transform != owner) {
				DrawIndicator(ownerPosition, player.transform.position, enemyIndicator);
			}
		}

		// Draw island indicators
		foreach(Vector3 islandPosition in islandPositions) {
			DrawIndicator(ownerPosition, islandPosition, islandIndicator);
		}

		GUI.EndGroup();
	}

	void DrawIndicator (Vector3 ownerPosition, Vector3 realPosition, Texture2D indicator)
	{
		Vector3 delta = realPosition - ownerPosition;
		// Only objects closer than about 632 world units are drawn, since 632 squared is about
		// 400000.
		if(delta.sqrMagnitude < 400000) {
			// Ten world units map to one pixel, world z moves the indicator up and x moves it
			// right, so a delta of (50, 0, -100) places it 5 px right of center and 10 px below
			// it.
			Vector3 relativePosition = delta / range;

			Vector2 indicatorPosition = new Vector2(center.x - halfSize, center.y - halfSize);
			indicatorPosition.y -= relativePosition.z;
			indicatorPosition.x += relativePosition.x;

			Rect rect = new Rect(indicatorPosition.x, indicatorPosition.y, size, size);
			GUI.DrawTexture(rect, indicator);
		}
	}
}
