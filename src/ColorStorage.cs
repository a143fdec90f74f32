/*
 * Applies a ship's chosen appearance. Index fields pick entries from the hull, decal and detail
 * colour arrays and from the sail texture array. GetPlayerPrefColors loads those indices from
 * PlayerPrefs, and UpdateColors then pushes them to the materials. SetColors instead applies a
 * passed index array directly. The hull gets three named shader colours, the optional steer
 * renderer gets the same three, and the sails get a texture.
 */
using UnityEngine;

public class ColorStorage : MonoBehaviour {
	
	public Renderer hull;
	public Renderer steer;
	public Renderer sails;
	
	public Color[] hullColors;
	public int currentHullColor;
	
	public Color[] decalColors;
	public int currentDecalColor;
	
	public Color[] detailColors;
	public int currentDetailColor;
	
	public Texture2D[] sailPictures;
	public int currentSailPicture;
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a first run selects the first entry of
	/// every array.
	/// </summary>
	public void GetPlayerPrefColors ()
	{
		this.currentHullColor = PlayerPrefs.GetInt("HullColor");
		this.currentDecalColor = PlayerPrefs.GetInt("DecalColor");
		this.currentDetailColor = PlayerPrefs.GetInt("DetailColor");
		this.currentSailPicture = PlayerPrefs.GetInt("SailPicture");
	}
	
	public void UpdateColors () {
		hull.material.SetColor("_Hull", hullColors[currentHullColor]);
		hull.material.SetColor("_Decal", decalColors[currentDecalColor]);
		hull.material.SetColor("_Detail", detailColors[currentDetailColor]);
		
		// steer is optional; when it is unassigned, only the hull and sails change.
		if (steer)
		{
			steer.material.SetColor("_Detail", detailColors[currentDetailColor]);
			steer.material.SetColor("_Decal", decalColors[currentDecalColor]);
			steer.material.SetColor("_Hull", hullColors[currentHullColor]);
		}
		
		sails.material.mainTexture = sailPictures[currentSailPicture];
	}
	
	/// <summary>
	/// colors holds indices in the order hull, decal, detail, sail picture, so it needs at least
	/// four entries. The current index fields are left untouched.
	/// </summary>
	public void SetColors (int [] colors)
	{
		this.hull.material.SetColor("_Hull", this.hullColors[colors[0]]);
		this.hull.material.SetColor("_Decal", this.decalColors[colors[1]]);
		this.hull.material.SetColor("_Detail", this.detailColors[colors[2]]);
		
		if (this.steer)
		{
			this.steer.material.SetColor("_Hull", this.hullColors[colors[0]]);
			this.steer.material.SetColor("_Decal", this.decalColors[colors[1]]);
			this.steer.material.SetColor("_Detail", this.detailColors[colors[2]]);
		}
		this.sails.material.mainTexture = this.sailPictures[colors[3]];
	}
}
