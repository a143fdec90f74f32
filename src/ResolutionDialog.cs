/*
 * Offers a resolution picker before the next level. On platforms other than the two web players it
 * loads the next level at once; otherwise it shows a window of toggles over Screen.resolutions.
 * Full screen saves the chosen index to PlayerPrefs and applies it, while Pop up loads the next
 * level unchanged.
 */
using UnityEngine;

public class ResolutionDialog : MonoBehaviour {


	public Vector2 windowPositionNormalized;
	public Vector2 windowSize;

	public GUISkin skin;

	private Vector2 scrollPosition;
	
	private int selected = 0;
	private float value;
	private Resolution[] resolutions;
	private bool draw = false;
	
	void Start () {
		resolutions = Screen.resolutions;
		// -1 means nothing was saved, in which case the last entry is chosen, as it is when the
		// saved index is past the end of a shorter list.
		selected = PlayerPrefs.GetInt("SelectedResolution", -1);

		if(selected == -1 || selected >= resolutions.Length)
			selected = resolutions.Length-1;

		if(Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer) {
			Application.LoadLevel(Application.loadedLevel + 1);
		} else {
			draw = true;
		}

		// The scroll view clamps this infinite offset to its end, so the list starts scrolled to
		// the bottom.
		scrollPosition.y = float.PositiveInfinity;
	}
	
	void OnGUI() {
		if(draw) {
			GUI.skin = skin;

			// Centers the window on the normalized point. A 1024x768 screen, point (0.5, 0.5) and
			// size (400, 300) give x 312 and y 234.
			Rect position = new Rect(Screen.width * windowPositionNormalized.x - windowSize.x * 0.5f, Screen.height * windowPositionNormalized.y - windowSize.y * 0.5f, windowSize.x, windowSize.y);
			GUI.Window(1, position, ResolutionWindow, "Select resolution");
		}
	}

	private void ResolutionWindow (int id) {
		GUILayout.Space(20);

		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		for(int i = 0; i < resolutions.Length; i++) {
			bool isSelected = false;

			if(selected == i)
				isSelected = true;

			// The toggles act as a radio group. Turning one on makes it the selection, and turning
			// the selected one off leaves selected unchanged, so it is drawn as on again.
			isSelected = GUILayout.Toggle(isSelected, resolutions[i].width.ToString() + " x " + resolutions[i].height.ToString());

			if(isSelected)
				selected = i;
		}
		GUILayout.EndScrollView();

		GUILayout.Space(20);

		GUILayout.FlexibleSpace();

		if(GUILayout.Button("Play in Full screen", GUILayout.Height(45))) {
			PlayerPrefs.SetInt("SelectedResolution", selected);
			Screen.SetResolution(resolutions[selected].width, resolutions[selected].height, true, resolutions[selected].refreshRate);

			Application.LoadLevel(Application.loadedLevel + 1);
		}

		GUILayout.Space(20);

		if(GUILayout.Button("Play in Pop up", GUILayout.Height(45))) {
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
}
