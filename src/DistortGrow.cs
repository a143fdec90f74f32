using UnityEngine;

public class DistortGrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.localScale = Vector3.one * 0.01f;
		currentScale = 0.01f;
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame's growth is capped at targetScale, so one long frame cannot jump far past the
		// target.
		currentScale += Mathf.Clamp(speed * Time.deltaTime, 0.0f, targetScale);
		transform.localScale = Vector3.one * currentScale;
		
		float normalizedDistance = currentScale / targetScale;
		// Distortion fades from 64 at the start to 0 as the scale reaches targetScale.
		renderer.material.SetFloat("_BumpAmt", (1.0f - normalizedDistance) * 64);
		
		// The object is destroyed only after the scale passes targetScale, so the last frame is
		// drawn with zero or slightly negative distortion.
		if(currentScale > targetScale)
			Destroy(gameObject);
	}
	
	//We need to give our scale variable a value, we shall use this variable to determine most of the distortion
	float currentScale;
	
	//The scale we will grow into before destroying our objec
	public float targetScale = 3f;
	
	//How fast we will grow in scale
	public float speed = 3f;
}
