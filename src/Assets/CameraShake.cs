/*
 * Shakes the attached transform around the pose saved by Shake, and mutes or unmutes background
 * music from a saved setting. Shake records the pose and sets intensity 0.05 and decay 0.002.
 * Update then jitters the transform each frame and subtracts the decay, about 25 frames in total,
 * before restoring the pose.
 */
using UnityEngine;
using System;

public class CameraShake : MonoBehaviour {
	private Vector3 originPosition;
	private Quaternion originRotation;
	public float shake_decay;
	public float shake_intensity;

	public AudioSource bg_audio;
	
	void Awake(){
	}
	void Update () {

		if (shake_intensity > 0){
			transform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
			// Each quaternion component is nudged by up to a tenth of the current intensity.
			transform.rotation = new Quaternion(
				originRotation.x + UnityEngine.Random.Range(-shake_intensity,shake_intensity)*.1f,
				originRotation.y + UnityEngine.Random.Range(-shake_intensity,shake_intensity)*.1f,
				originRotation.z + UnityEngine.Random.Range(-shake_intensity,shake_intensity)*.1f,
				originRotation.w + UnityEngine.Random.Range(-shake_intensity,shake_intensity)*.1f);
			shake_intensity -= shake_decay;
			// Snapping back to the saved pose leaves no leftover offset from the last jitter.
			if(shake_intensity <= 0){
				transform.position = originPosition;
				transform.rotation = originRotation;
			}
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so music stays muted until "sound" is
		// saved as nonzero.
		if(PlayerPrefs.GetInt("sound") == 0)
			bg_audio.mute = true;
		else
			bg_audio.mute = false;
	}

	public void Shake(){
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = 0.05f;
		shake_decay = 0.002f;
	}
}
