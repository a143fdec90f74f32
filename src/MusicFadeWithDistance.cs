/*
 * Pauses or resumes its audio to follow the music option, and scales volume linearly from 1 at the
 * target to 0 at maxDistance.
 */
using UnityEngine;

public class MusicFadeWithDistance : MonoBehaviour
{
	public Transform target;
	public float maxDistance = 0;
	 
	void Update()
	{
		if (audio.isPlaying && !UserOptions.musicOn) {
			audio.Pause();
		} else if (!audio.isPlaying && UserOptions.musicOn) {
			audio.Play();
		}

		if(target) {
			float distance = Vector3.Distance(transform.position, target.position);
			audio.volume = (maxDistance - distance) / maxDistance;
		}
	}
}
