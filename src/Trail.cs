using UnityEngine;
using System.Collections.Generic;

public class Trail : MonoBehaviour
{
	public float time;
	public float minDistance;
	public Vector3 vector;
	
	private Color startColor;
	private Color endColor;
	
	/// <summary>
	/// Sections are kept oldest first and set the trail's mesh.
	/// </summary>
	private List<TrailSection> sections = new List<TrailSection>();
	
	private Mesh mesh;
	
	private void Start ()
	{
		// Reading .mesh gives this renderer its own mesh instance, so editing it leaves shared
		// assets unchanged.
		this.mesh = GetComponent<MeshFilter>().mesh;
	}
}
