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
		
		// The wake fades from the material's colour to transparent.
		this.startColor = renderer.material.color;
		this.endColor = this.startColor;
		this.endColor.a = 0;
	}
	
	private void LateUpdate ()
	{
		Vector3 position = transform.position;
		float now = Time.time;
		
		while (this.sections.Count > 0 && now - this.sections[0].time > this.time)
			this.sections.RemoveAt(0);
		
		// A section is recorded once the object has moved more than minDistance from the newest.
		if (this.sections.Count == 0 || (this.sections[this.sections.Count - 1].point - position).sqrMagnitude > this.minDistance * this.minDistance)
		{
			TrailSection section = new TrailSection();
			section.point = position;
			section.upDir = transform.rotation * this.vector;
			section.time = now;
			this.sections.Add(section);
		}
		
		// Two vertices a section in local space, joined to the next section by two triangles.
		Vector3[] vertices = new Vector3[this.sections.Count * 2];
		Color[] colors = new Color[vertices.Length];
		int[] triangles = new int[(this.sections.Count - 1) * 6];
		for (int i = 0; i < this.sections.Count; i++)
		{
			TrailSection section = this.sections[i];
			vertices[i * 2] = transform.InverseTransformPoint(section.point);
			vertices[i * 2 + 1] = transform.InverseTransformPoint(section.point + section.upDir);
			colors[i * 2] = colors[i * 2 + 1] = Color.Lerp(this.startColor, this.endColor, (now - section.time) / this.time);
			if (i > 0)
			{
				int t = (i - 1) * 6;
				triangles[t] = i * 2 - 2;
				triangles[t + 1] = triangles[t + 4] = i * 2 - 1;
				triangles[t + 2] = triangles[t + 3] = i * 2;
				triangles[t + 5] = i * 2 + 1;
			}
		}
		this.mesh.Clear();
		this.mesh.vertices = vertices;
		this.mesh.colors = colors;
		this.mesh.triangles = triangles;
	}
}
