/*
 * Checks single game components in isolation: each test builds one on a fresh object with Make,
 * sets its public fields, then calls its methods or runs Engine.Frame with a chosen frame length
 * and reads back materials, transforms, text, audio or click results. Saved settings come in
 * through PlayerPrefs and UserOptions, and mouse releases through Engine.buttonsUp.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BehaviourTests : EngineTest
{
	[Fact]
	public void ShipColoursComeFromSavedIndicesOrAnArray ()
	{
		ColorStorage storage = Make<ColorStorage>("Ship");
		storage.hull = Make<Renderer>("Hull");
		storage.steer = Make<Renderer>("Steer");
		storage.sails = Make<Renderer>("Sails");
		Color red = new Color(1, 0, 0), green = new Color(0, 1, 0), blue = new Color(0, 0, 1);
		storage.hullColors = storage.decalColors = storage.detailColors = new[] { red, green, blue };
		storage.sailPictures = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		// Detail colour is never saved, so its expected red relies on PlayerPrefs.GetInt returning
		// 0 for a missing key; hull 1 and decal 2 pick green and blue.
		PlayerPrefs.SetInt("HullColor", 1);
		PlayerPrefs.SetInt("DecalColor", 2);
		PlayerPrefs.SetInt("SailPicture", 1);

		storage.GetPlayerPrefColors();
		storage.UpdateColors();
		foreach (Renderer renderer in new[] { storage.hull, storage.steer }) {
			Assert.Equal(green, renderer.material.GetColor("_Hull"));
			Assert.Equal(blue, renderer.material.GetColor("_Decal"));
			Assert.Equal(red, renderer.material.GetColor("_Detail"));
		}
		Assert.Same(storage.sailPictures[1], storage.sails.material.mainTexture);

		// The array is read as hull, decal, detail, sail, so hull 2 gives blue and detail 1 gives
		// green.
		storage.SetColors(new[] { 2, 0, 1, 0 });
		Assert.Equal(blue, storage.steer.material.GetColor("_Hull"));
		Assert.Equal(green, storage.steer.material.GetColor("_Detail"));

		// A ship with no steer renderer still colours its hull and sails.
		storage.steer = null;
		storage.SetColors(new[] { 0, 1, 2, 1 });
		Assert.Equal(red, storage.hull.material.GetColor("_Hull"));
		storage.UpdateColors();
		Assert.Same(storage.sailPictures[1], storage.sails.material.mainTexture);
	}

	[Fact]
	public void EachHitLowersHealthAndRaisesTheSmoke ()
	{
		ShipHealth health = Make<ShipHealth>("Ship");
		health.maxHealth = 100;
		health.maxEmission = 40;
		health.particles = health.gameObject.AddComponent<ParticleEmitter>();
		Engine.Frame();

		health.RecordHit(25);
		Assert.Equal(75, health.currentHealth);
		Assert.True(health.particles.emit);
		// Smoke follows health lost: 25 of 100 lost times maxEmission 40 gives 10, and after the
		// second hit 50 lost gives 20, with both emission bounds equal.
		Assert.Equal(10, health.particles.minEmission);
		health.RecordHit(25);
		Assert.Equal(20, health.particles.minEmission);
		Assert.Equal(20, health.particles.maxEmission);
	}

	[Fact]
	public void NameTagFollowsItsShipInTheWorldOrOnTheScreen ()
	{
		GameObject cameraObject = new GameObject("Camera") { tag = "MainCamera" };
		cameraObject.AddComponent<Camera>();
		cameraObject.transform.rotation = Quaternion.Euler(0, 30, 0);
		Transform ship = new GameObject("Ship").transform;
		// 5 and 5·√3 put the ship 10 units from the origin at 30 degrees from +z toward +x, the
		// same yaw as the camera, so it sits on the view axis.
		ship.position = new Vector3(5, 0, 5 * Mathf.Pow(3, 0.5f));
		NameTag tag3D = Make<NameTag>("Tag");
		tag3D.gameObject.AddComponent<TextMesh>();
		NameTag tagGUI = Make<NameTag>("Label");
		tagGUI.gameObject.AddComponent<GUIText>();
		tagGUI.GuiOr3D = true;
		foreach (NameTag tag in new[] { tag3D, tagGUI }) {
			tag.target = ship;
			tag.playerName = "Anne";
		}
		Engine.Frame();

		Assert.Equal(ship.position, tag3D.transform.position);
		// The world-space tag sits on the ship and copies the camera rotation so it faces the
		// viewer.
		Assert.Equal(cameraObject.transform.rotation, tag3D.transform.rotation);
		Assert.Equal("Anne", tag3D.GetComponent<TextMesh>().text);
		// The ship is straight ahead of the camera, ten units away.
		Assert.Equal(0.5f, tagGUI.transform.position.x, 3);
		Assert.Equal(0.5f, tagGUI.transform.position.y, 3);
		Assert.Equal(10, tagGUI.transform.position.z, 3);
		Assert.Equal("Anne", tagGUI.guiText.text);
	}

	[Fact]
	public void MusicFadesWithDistanceAndFollowsTheOption ()
	{
		MusicFadeWithDistance music = Make<MusicFadeWithDistance>("Music");
		music.gameObject.AddComponent<AudioSource>();
		music.maxDistance = 100;
		music.target = new GameObject("Ship").transform;
		// With maxDistance 100 and the ship 25 units from the music at the origin, volume is 1 −
		// 25/100 = 0.75.
		music.target.position = new Vector3(0, 0, 25);
		Engine.Frame();
		Assert.True(music.audio.isPlaying);
		Assert.Equal(0.75f, music.audio.volume, 3);

		UserOptions.musicOn = false;
		Engine.Frame();
		Assert.False(music.audio.isPlaying);
		UserOptions.musicOn = true;
		Engine.Frame();
		Assert.True(music.audio.isPlaying);
	}

	[Fact]
	public void ClicksAreSingleOnlyAfterTheDelayAndDoubleWithinIt ()
	{
		MouseClickCatcher catcher = new MouseClickCatcher();
		Engine.Frame(1);
		foreach ((string button, MouseClickState single, MouseClickState twice) in new[] {
			("Fire1", MouseClickState.LeftClick, MouseClickState.DoubleLeftClick),
			("Fire2", MouseClickState.RightClick, MouseClickState.DoubleRightClick) }) {
			// A release is held back: nothing at once or after 0.2 s, then a single click once 0.3
			// s have passed, so the wait lies between those two.
			Engine.buttonsUp.Add(button);
			Assert.Equal(MouseClickState.None, catcher.Check());
			Engine.Frame(0.2f);
			Assert.Equal(MouseClickState.None, catcher.Check());
			Engine.Frame(0.1f);
			Assert.Equal(single, catcher.Check());

			Engine.buttonsUp.Add(button);
			Assert.Equal(MouseClickState.None, catcher.Check());
			Engine.Frame(0.2f);
			// A second release 0.2 s after the first falls inside the wait and turns the pair into
			// one double click.
			Engine.buttonsUp.Add(button);
			Assert.Equal(twice, catcher.Check());
			// A further 0.3 s yields nothing, so the second release does not also count as a
			// pending single.
			Engine.Frame(0.3f);
			Assert.Equal(MouseClickState.None, catcher.Check());
		}
	}

	[Fact]
	public void ScoreboardPutsMostKillsFirst ()
	{
		List<PlayerClass> players = new List<PlayerClass> {
			new PlayerClass { kills = 3 }, new PlayerClass { kills = 7 }, new PlayerClass { kills = 5 } };
		players.Sort(new PlayerListSorter());
		Assert.Equal(new[] { 7, 5, 3 }, players.ConvertAll(player => player.kills));
	}

	[Fact]
	public void DistortionGrowsFadesAndGoes ()
	{
		DistortGrow grow = Make<DistortGrow>("Distortion");
		grow.gameObject.AddComponent<Renderer>();
		Engine.Frame(0.1f);
		// At 0.1 s the scale is 0.31, and the bump amount is 64 times what remains of the way to a
		// scale of 3: (1 − 0.31/3)·64 ≈ 57.4.
		Assert.Equal(0.31f, grow.transform.localScale.x, 3);
		Assert.Equal((1 - 0.31f / 3) * 64, grow.renderer.material.GetFloat("_BumpAmt"), 3);

		for (int i = 0; i < 8; i++)
			Engine.Frame(0.1f);
		// After nine frames, 0.9 s, the object still exists; the tenth, at 1.0 s, destroys it, and
		// a destroyed object converts to false.
		Assert.True(grow.gameObject);
		Engine.Frame(0.1f);
		Assert.False(grow.gameObject);
		Assert.Null(GameObject.Find("Distortion"));
	}

	[Fact]
	public void LinkSlidesDownAndOpensItsPage ()
	{
		FacebookLink link = Make<FacebookLink>("FacebookLink");
		link.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 50, 128, 32);
		Engine.Frame(0.25f);
		// The inset drops 100 pixels per second, 50 to 25 in 0.25 s; by 1.25 s it would pass −25,
		// so reading −25 shows it stops there.
		Assert.Equal(25, link.guiTexture.pixelInset.y, 3);
		Engine.Frame(0.5f);
		Engine.Frame(0.5f);
		Assert.Equal(-25, link.guiTexture.pixelInset.y, 3);

		Engine.Send(link.gameObject, "OnMouseDown");
		Assert.Contains(Engine.shown, line => line.StartsWith("URL opened: http://www.facebook.com/"));
	}

	[Fact]
	public void RotatesByItsVectorOverTime ()
	{
		RotateByVector rotate = Make<RotateByVector>("Wheel");
		rotate.rotation = new Vector3(0, 90, 0);
		Engine.Frame(0.5f);
		// 90 degrees per second over 0.5 s gives 45.
		Assert.Equal(45, rotate.transform.eulerAngles.y, 3);
	}
}
