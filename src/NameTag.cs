/*
 * Keeps a name label on the target each frame. When GuiOr3D is set it is a GUIText at the target's
 * viewport point; otherwise it is a TextMesh at the target's world position, rotated to match the
 * camera.
 */
using UnityEngine;

public class NameTag : MonoBehaviour
{
	public Transform target;
	Camera mainCam;
	public bool GuiOr3D;

	public string playerName = "";
	TextMesh textMesh;

	void Start ()
	{
		mainCam = Camera.mainCamera;
		textMesh = gameObject.GetComponent<TextMesh>();
	}

	void Update ()
	{
		if(GuiOr3D) {
			Vector3 screenPos = mainCam.WorldToViewportPoint(target.position);
			transform.position = screenPos;
			guiText.text = playerName;
		} else {
			transform.position = target.position;
			transform.rotation = mainCam.transform.rotation;
			textMesh.text = playerName;
		}
	}
}
