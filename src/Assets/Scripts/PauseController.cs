/*
 * Drives a pause menu that slides in from x=10 on start and then spawns a "splash" prefab from
 * Resources once the slide finishes. While the menu is enabled, three tk2d buttons are wired up.
 * Back slides the menu out, then destroys it and the splash. Resume loads the "Shop" scene. Sound
 * flips a saved PlayerPrefs flag and swaps its icon. Both ways out set Time.timeScale back to 1
 * and clear Button_Pause._bPause.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {
	
	public GameObject back;
	public GameObject resume;
	public GameObject sound;

	private bool _bSound = false;
	/// <summary>
	/// Holds the splash created in move_complete; it stays null if the menu closes before the
	/// slide-in ends, which is why both exits check it.
	/// </summary>
	private GameObject _splash = null;

	// Use this for initialization
	void Start () {
	
		// MoveFrom puts the object at x=10 and eases it back to its placed position over 0.5s.
		// ignoretimescale keeps the tween moving even when Time.timeScale is 0.
		iTween.MoveFrom(
			gameObject,
			iTween.Hash(
				"x",10,
				"time",0.5,
				"oncomplete","move_complete",
				"easetype",iTween.EaseType.spring,
				"ignoretimescale",true
				)
			);

		// A missing "sound" key reads as 0, so the icon starts as off until the player turns sound
		// on.
		if(PlayerPrefs.GetInt("sound") == 0){
			sound.GetComponent<tk2dSprite>().spriteId = sound.GetComponent<tk2dSprite>().GetSpriteIdByName("mussic off");
		}else{
			sound.GetComponent<tk2dSprite>().spriteId = sound.GetComponent<tk2dSprite>().GetSpriteIdByName("mussic on");
		}
	}

	void move_complete(){
		GameObject go = Resources.Load<GameObject>("splash");
		_splash = Instantiate (go, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
	}

	private void OnEnable () {
		back.GetComponent<tk2dUIItem>().OnClick += click_back;
		resume.GetComponent<tk2dUIItem>().OnClick += click_resume;
		sound.GetComponent<tk2dUIItem>().OnClick += click_sound;
	}
	
	private void OnDisable () {
		back.GetComponent<tk2dUIItem>().OnClick -= click_back;
		resume.GetComponent<tk2dUIItem>().OnClick -= click_resume;
		sound.GetComponent<tk2dUIItem>().OnClick -= click_sound;
	}

	void click_back () {

		// Slides back out to x=10; the menu is destroyed only in resume_complete, after the tween
		// ends.
		iTween.MoveTo(
			gameObject,
			iTween.Hash (
				"x",10,
				"time",0.5,
				"easetype",iTween.EaseType.spring,
				"ignoretimescale",true,
				"oncomplete","resume_complete"
				)
			);
	}

	void click_resume () {
		Application.LoadLevel ("Shop");
		// Time.timeScale is global, so it must be restored here or the loaded scene would keep the
		// paused scale.
		Time.timeScale = 1;
		Button_Pause._bPause = false;
		if(_splash != null) Destroy (_splash.gameObject);
	}

	void resume_complete () {
		if(_splash != null) Destroy (_splash.gameObject);
		Destroy (gameObject);
		Time.timeScale = 1;
		Button_Pause._bPause = false;
	}

	void click_sound () {

		// 1 becomes 0 with the off icon; any other value, including a missing key, becomes 1 with
		// the on icon.
		if(PlayerPrefs.GetInt("sound") == 1){
			sound.GetComponent<tk2dSprite>().spriteId = sound.GetComponent<tk2dSprite>().GetSpriteIdByName("mussic off");
			PlayerPrefs.SetInt("sound",0);
		}else{
			sound.GetComponent<tk2dSprite>().spriteId = sound.GetComponent<tk2dSprite>().GetSpriteIdByName("mussic on");
			PlayerPrefs.SetInt("sound",1);
		}
	}

}
