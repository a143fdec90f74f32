using UnityEngine;

public class FacebookLink : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Slides the texture down 100 pixels per second until its inset reaches zero or below.
		if(guiTexture.pixelInset.y > 0) {
		Rect inset = guiTexture.pixelInset;
		inset.y -= Time.deltaTime * 100;
		guiTexture.pixelInset = inset;
		}
	}
	
	void OnMouseDown ()
	{
		Application.OpenURL("http://www.facebook.com/apps/application.php?id=YOUR_FACEBOOK_APP_ID");
	}
}
