/*
 * Pauses the game on a click of its tk2d button by setting the shared flag, setting the time scale
 * to 0 and showing one pause panel at the origin; while the flag stays set, further clicks do
 * nothing.
 */
using UnityEngine;

public class Button_Pause : MonoBehaviour {
	public static bool _bPause = false;
	public GameObject pause;
	
	private void OnEnable () {
		GetComponent<tk2dUIItem>().OnClick += click_pause;
	}
	
	private void OnDisable () {
		GetComponent<tk2dUIItem>().OnClick -= click_pause;
	}
	
	void click_pause () {
		if(!_bPause){
			_bPause = true;
			Time.timeScale = 0;
			Instantiate(pause, new Vector3(0, 0, 0), Quaternion.identity);
		}
	}
}
