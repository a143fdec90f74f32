using UnityEngine;

public class HitText : MonoBehaviour
{
	public float fadeOutTime = 1.0F;
	public string text = "";
	public float speed = 2;

	private Transform cameraTransform;
	private float currentTime = 0.0F;

	void Start ()
	{
		TextMesh textComp = gameObject.GetComponent<TextMesh>();
		if(textComp)
			textComp.text = text;

		cameraTransform = Camera.mainCamera.transform;
	}

	void Update () 
	{
		currentTime += Time.deltaTime;

		Color color = renderer.material.color;
		// Alpha follows the fifth power of the elapsed fraction of fadeOutTime: about 0.97 halfway
		// and 0 at the end.
		float fraction = Mathf.Pow(currentTime / fadeOutTime, 5);
		color.a = 1 - fraction;

		transform.Translate(Vector3.up * Time.deltaTime * speed);
		renderer.material.color = color;

		// Matches the camera rotation so the text faces the viewer.
		transform.rotation = cameraTransform.rotation;

		if(currentTime > fadeOutTime) {
			Destroy(gameObject);
		}
	}
}
