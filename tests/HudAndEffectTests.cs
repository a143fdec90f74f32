/*
 * Checks drawing and effect components against hand-computed values: minimap draw calls, trail
 * mesh data, the range deformer's formula and the hit text's rise and fade.
 */
using UnityEngine;
using Xunit;

public class HudAndEffectTests : EngineTest
{
	[Fact]
	public void MinimapDrawsShipsAndIslandsInRangeRoundItsCentre ()
	{
		Minimap minimap = new Minimap();
		minimap.background = new Texture2D(128, 128) { name = "background" };
		minimap.enemyIndicator = new Texture2D(8, 8) { name = "enemy" };
		minimap.islandIndicator = new Texture2D(8, 8) { name = "island" };
		minimap.center = new Vector2(64, 64);
		Transform owner = new GameObject("Owner") { tag = "Player" }.transform;
		owner.position = new Vector3(100, 0, 100);
		new GameObject("Enemy") { tag = "Player" }.transform.position = new Vector3(150, 0, 80);
		new GameObject("Far") { tag = "Player" }.transform.position = new Vector3(800, 0, 100);
		minimap.Init(new Rect(10, 20, 128, 128), 8, new[] { new Vector3(100, 0, 200), new Vector3(-600, 0, 100) });

		// Ten world units per pixel with z up the screen: the enemy, 50 right and 20 behind the
		// owner, lands 5 right and 2 down of the centre (74, 84), less half the 8-pixel icon,
		// giving (75, 82); the island 100 ahead gives (70, 70). The owner and everything 700 units
		// off are not drawn.
		minimap.Draw(owner);
		Assert.Equal(new[] {
			("Texture", "background", new Rect(10, 20, 128, 128)),
			("Texture", "enemy", new Rect(75, 82, 8, 8)),
			("Texture", "island", new Rect(70, 70, 8, 8)) }, Engine.drawn);
	}

	[Fact]
	public void TrailRecordsSectionsIntoTheMeshAndDropsOldOnes ()
	{
		Trail trail = Make<Trail>("Ship");
		trail.gameObject.AddComponent<MeshFilter>();
		trail.gameObject.AddComponent<Renderer>().material.color = new Color(1, 1, 1);
		trail.time = 1;
		trail.minDistance = 1;
		trail.vector = Vector3.right;
		Engine.Frame();
		for (int i = 0; i < 3; i++) {
			trail.transform.position += new Vector3(0, 0, 2);
			Engine.Frame();
		}
		Engine.Frame();

		Mesh mesh = trail.GetComponent<MeshFilter>().mesh;
		Assert.Equal(8, mesh.vertices.Length);
		// Vertices are local and paired per section: the first section, at world z 0, is now 6
		// behind the ship, shifted by vector to x 1.
		Assert.Equal(new Vector3(1, 0, -6), mesh.vertices[1]);
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3, 2, 3, 4, 4, 3, 5, 4, 5, 6, 6, 5, 7 }, mesh.triangles);
		// Alpha is 1 − age/time with time 1: the newest pair is one 1/60 s frame old, the oldest
		// four.
		Assert.Equal(1 - 1 / 60f, mesh.colors[7].a, 3);
		Assert.Equal(1 - 4 / 60f, mesh.colors[0].a, 3);

		Engine.Frame(1.5f);
		Assert.Equal(2, mesh.vertices.Length);
		Assert.Empty(mesh.triangles);
	}

	[Fact]
	public void RangeDeformerClampsBetweenMinAndTheForwardBound ()
	{
		RangeDeformer deformer = new RangeDeformer();
		Assert.Equal(20, deformer.DeformDistance(5, 20, 100, 1));
		// Past the bound 100 the result is 0.9·100 plus 0.5·100 times the last argument, 90 + 25 =
		// 115; below 20 it rises to 20.
		Assert.Equal(0.9f * 100 + 0.5f * 100 * 0.5f, deformer.DeformDistance(500, 20, 100, 0.5f));
		Assert.Equal(50, deformer.DeformDistance(50, 20, 100, 1));
	}

	[Fact]
	public void HitTextRisesFacesTheCameraAndFadesOverItsTime ()
	{
		GameObject cameraObject = new GameObject("Camera") { tag = "MainCamera" };
		cameraObject.AddComponent<Camera>();
		cameraObject.transform.rotation = Quaternion.Euler(20, 0, 0);
		HitText hit = Make<HitText>("Hit");
		hit.gameObject.AddComponent<TextMesh>();
		hit.gameObject.AddComponent<Renderer>().material.color = new Color(1, 1, 1);
		hit.fadeOutTime = 2;
		hit.text = "-25";
		for (int i = 0; i < 3; i++)
			Engine.Frame(0.5f);

		Assert.Equal("-25", hit.GetComponent<TextMesh>().text);
		// After 1.5 of 2 seconds alpha is 1 − 0.75^5 ≈ 0.76, so the text stays nearly opaque until
		// late; by 2.1 s it is gone.
		Assert.Equal(1 - Mathf.Pow(0.75f, 5), hit.renderer.material.color.a, 3);
		Assert.True(hit.transform.position.y > 2);
		Assert.Equal(cameraObject.transform.rotation, hit.transform.rotation);
		Engine.Frame(0.6f);
		Assert.False(hit.gameObject);
	}
}
