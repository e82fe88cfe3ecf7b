/*
 * Runs the end-of-stage result panel: it slides in, reveals its three buttons, animates the earned
 * stars, counts up coins and jewels, saves progress and finally leaves for another scene. Start
 * loads the saved per-stage star array and jewel total, then tweens the panel in; its completion
 * calls move_complete, whose last button tween calls star_rate, which computes the jewel reward
 * and saves. Each button tweens the panel off-screen along x and then calls switch_scenes with a
 * scene id. A rating prompt is subscribed in Awake and unsubscribed in OnDestroy, and the saved
 * "rate" flag stops it from showing again.
 */
using System.Collections;
using UnityEngine;

public class FinishStageController : MonoBehaviour
{
	public GameObject splash;
	public tk2dTextMesh txt_coin;
	public tk2dTextMesh txt_jewel;
	public GameObject tk2dReplay;
	public GameObject tk2dMenu;
	public GameObject tk2dBack;
	public GameObject star;
	public GameObject oneStar;
	public GameObject twoStar;
	public GameObject threeStar;

	/// <summary>
	/// Set by other code before star_rate runs; only 0 to 3 select a case, and any other value
	/// leaves the stars hidden and the jewel reward at 0.
	/// </summary>
	[HideInInspector]
	public int	_iStarNumber;

	/// <summary>
	/// Stage numbers start at 1, since the star array is read at _iCurrentStage - 1; this value
	/// also gates the rating prompt to stage 5 onward.
	/// </summary>
	public int _iCurrentStage;
	
	/// <summary>
	/// Jewels earned on this finish, found in star_rate as the gain over the stage's previous best
	/// star count.
	/// </summary>
	int	_iJewel;

	int	_iTotalJewel;

	/// <summary>
	/// Best star count per stage, loaded from and saved back to the "star" key; it stays null when
	/// nothing was saved yet.
	/// </summary>
	int	[] _iStar;

	GameObject			_splash;

	/// <summary>
	/// The rating events come from a singleton that outlives this scene, so these handlers are
	/// removed again in OnDestroy.
	/// </summary>
	void Awake ()
	{
		UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
		UniRate.Instance.OnUserDeclinedToRate += OnUserDeclinedToRate;
		UniRate.Instance.OnUserWantReminderToRate += OnUserWantReminderToRate;
	}

	void OnUserAttemptToRate ()
	{
		// A nonzero "rate" makes the check in move_complete fail, so the prompt is never offered
		// again after the user chose to rate.
		PlayerPrefs.SetInt ("rate", 1);
	}

	void OnUserDeclinedToRate ()
	{

	}

	void OnUserWantReminderToRate ()
	{
	}

	void Start ()
	{
		SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Gameplay", "View", "Finish Game");

		_splash = (GameObject)Instantiate (splash, Vector3.zero, Quaternion.identity);

		if (ES2.Exists ("star"))
		{
			_iStar = ES2.LoadArray<int> ("star");
		}

		if (ES2.Exists ("jewel"))
		{
			_iTotalJewel = ES2.Load<int> ("jewel");
		} else
		{
			_iTotalJewel = 0;
		}

		// The panel starts at x = -10 and eases to its placed position in 0.7 s; move_complete
		// fires only when this tween ends, so the buttons and stars wait for it.
		iTween.MoveFrom (gameObject, iTween.Hash ("position", new Vector3 (-10, -0.5f, 0), "time", 0.7, "oncomplete", "move_complete", "easetype", iTween.EaseType.easeInCubic));

		GameObject.Find ("SoundManager").SendMessage ("play_audio_finish_stage", SendMessageOptions.DontRequireReceiver);
	}

	void OnEnable()
	{
		// Subscriptions are paired with the removals in OnDisable so that disabling and
		// re-enabling the panel does not add a second handler per button.
		tk2dReplay.GetComponent<tk2dUIItem> ().OnClick += click_next_game;
		tk2dMenu.GetComponent<tk2dUIItem> ().OnClick += click_menu;
		tk2dBack.GetComponent<tk2dUIItem> ().OnClick += click_back;
	}

	void OnDisable()
	{
		tk2dReplay.GetComponent<tk2dUIItem> ().OnClick -= click_next_game;
		tk2dMenu.GetComponent<tk2dUIItem> ().OnClick -= click_menu;
		tk2dBack.GetComponent<tk2dUIItem> ().OnClick -= click_back;
	}

	void Update ()
	{

	}

	void move_complete()
	{
		tk2dBack.SetActive (true);
		tk2dMenu.SetActive (true);
		tk2dReplay.SetActive (true);

		// The delays of 0.1, 0.3 and 0.5 s bring the buttons up one after another from y = -5;
		// only the last tween calls star_rate, on this object.
		iTween.MoveFrom (tk2dBack, iTween.Hash ("y", -5, "time", 0.3f, "delay", 0.1f));
		iTween.MoveFrom (tk2dMenu, iTween.Hash ("y", -5, "time", 0.3f, "delay", 0.3f));
		iTween.MoveFrom (tk2dReplay, iTween.Hash ("y", -5, "time", 0.3f, "delay", 0.5f, "oncomplete", "star_rate", "oncompletetarget", gameObject));

		GameObject.Find ("Admob_Ads").SendMessage ("show_interstitial", SendMessageOptions.DontRequireReceiver);

		// A missing "rate" key reads as 0, so the prompt is also offered on a first run once the
		// stage is 5 or higher.
		if (PlayerPrefs.GetInt ("rate") == 0 && _iCurrentStage >= 5)
		{
			UniRate.Instance.PromptIfNetworkAvailable ();
		}
	}

	void star_rate()
	{
		star.SetActive (true);

		// In each case the reward is the new star count minus the stored best, never below 0:
		// earning 3 with a best of 1 gives 2 jewels, earning 2 with a best of 3 gives 0. The
		// stored best is raised only when the new count is higher or equal, so it never drops.
		switch(_iStarNumber)
		{
			// 0 star
		case 0:
			oneStar.SetActive (false);
			twoStar.SetActive (false);
			threeStar.SetActive (false);

			if (_iStar[_iCurrentStage - 1] == 0)
			{
				_iJewel = 0;
			}
			else if (_iStar[_iCurrentStage - 1] == 1)
			{
				_iJewel = 0;
			}
			else if (_iStar[_iCurrentStage - 1] == 2)
			{
				_iJewel = 0;
			}
			else if (_iStar[_iCurrentStage - 1] == 3)
			{
				_iJewel = 0;
			}

			if (_iStar[_iCurrentStage - 1] <= 0)
			{
				_iStar[_iCurrentStage - 1] = 0;
			}
			break;

			// 1 star
		case 1:
			StartCoroutine("display_star", 1);

			if (_iStar[_iCurrentStage - 1] == 0)
			{
				_iJewel = 1;
			}
			else if (_iStar[_iCurrentStage - 1] == 1)
			{
				_iJewel = 0;
			}
			else if (_iStar[_iCurrentStage - 1] == 2)
			{
				_iJewel = 0;
			}
			else if (_iStar[_iCurrentStage - 1] == 3)
			{
				_iJewel = 0;
			}

			if (_iStar[_iCurrentStage - 1] <= 1)
			{
				_iStar[_iCurrentStage - 1] = 1;
			}
			break;

			// 2 star
		case 2:
			StartCoroutine("display_star", 2);

			if (_iStar[_iCurrentStage - 1] == 0)
			{
				_iJewel = 2;
			}
			else if (_iStar[_iCurrentStage - 1] == 1)
			{
				_iJewel = 1;
			}
			else if (_iStar[_iCurrentStage - 1] == 2)
			{
				_iJewel = 0;
			}
			else if (_iStar[_iCurrentStage - 1] == 3)
			{
				_iJewel = 0;
			}

			if (_iStar[_iCurrentStage - 1] <= 2)
			{
				_iStar[_iCurrentStage - 1] = 2;
			}
			break;

			// 3 star
		case 3:
			StartCoroutine("display_star", 3);

			if (_iStar[_iCurrentStage - 1] == 0)
			{
				_iJewel = 3;
			}
			else if (_iStar[_iCurrentStage - 1] == 1)
			{
				_iJewel = 2;
			}
			else if (_iStar[_iCurrentStage - 1] == 2)
			{
				_iJewel = 1;
			}
			else if (_iStar[_iCurrentStage - 1] == 3)
			{
				_iJewel = 0;
			}

			if (_iStar[_iCurrentStage - 1] <= 3)
			{
				_iStar[_iCurrentStage - 1] = 3;
			}
			break;
		}
		
		// Both counters run from 0 to their final value after 0.5 s, with update_txt_coin and
		// update_txt_jewel writing each step to the text meshes.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", Constants._iTotalCoin, "delay", 0.5f, "onupdate", "update_txt_coin", "easetype", iTween.EaseType.linear));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", _iJewel, "delay", 0.5f, "onupdate", "update_txt_jewel", "easetype", iTween.EaseType.linear));

		// The total coin count is saved as it stands in Constants, which is where Hero reads it
		// back from the "coin" key.
		ES2.Save<int> (Constants._iTotalCoin, "coin");
		// The reward is added to the total loaded in Start, so saving overwrites the "jewel" key
		// with the old total plus this finish's gain.
		_iTotalJewel = _iTotalJewel + _iJewel;
		ES2.Save<int> (_iTotalJewel, "jewel");
		
		ES2.Save<int> (_iStar, "star");
	}
	
	/// <summary>
	/// Each star pops to 1.5 scale over 0.3 s and back to 1 after a 0.3 s delay, with a sound;
	/// further stars follow 0.9 s apart, so three stars take about 1.8 s to start.
	/// </summary>
	IEnumerator display_star(int index)
	{
		switch(index)
		{
		case 1:
			oneStar.SetActive (true);

			iTween.ScaleTo(oneStar, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.3f));
			iTween.ScaleTo(oneStar, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "delay", 0.3f));

			GameObject.Find ("SoundManager").SendMessage ("play_audio_star", SendMessageOptions.DontRequireReceiver);
			break;

		case 2:
			oneStar.SetActive (true);

			iTween.ScaleTo(oneStar, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.3f));
			iTween.ScaleTo(oneStar, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "delay", 0.3f));

			GameObject.Find ("SoundManager").SendMessage ("play_audio_star", SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds (0.9f);

			twoStar.SetActive (true);

			iTween.ScaleTo(twoStar, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.3f));
			iTween.ScaleTo(twoStar, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "delay", 0.3f));

			GameObject.Find ("SoundManager").SendMessage ("play_audio_star", SendMessageOptions.DontRequireReceiver);
			break;

		case 3:
			oneStar.SetActive (true);

			iTween.ScaleTo(oneStar, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.3f));
			iTween.ScaleTo(oneStar, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "delay", 0.3f));

			GameObject.Find ("SoundManager").SendMessage ("play_audio_star", SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds (0.9f);

			twoStar.SetActive (true);

			iTween.ScaleTo(twoStar, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.3f));
			iTween.ScaleTo(twoStar, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "delay", 0.3f));

			GameObject.Find ("SoundManager").SendMessage ("play_audio_star", SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds (0.9f);

			threeStar.SetActive (true);

			iTween.ScaleTo(threeStar, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.3f));
			iTween.ScaleTo(threeStar, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "delay", 0.3f));

			GameObject.Find ("SoundManager").SendMessage ("play_audio_star", SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
	
	/// <summary>
	/// iTween calls this on each step of the coin ValueTo; Commit rebuilds the mesh so the new text
	/// shows.
	/// </summary>
	void update_txt_coin(int value)
	{
		txt_coin.text = value.ToString();
		txt_coin.Commit ();
	}
	
	void update_txt_jewel(int value)
	{
		txt_jewel.text = value.ToString();
		txt_jewel.Commit ();
	}

	void click_next_game()
	{
		SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Gameplay", "Click", "Next Button");

		// The panel moves from x = 0 to 10 over 1 s through move_finish_state, then switch_scenes
		// receives id 2, which loads "Shop".
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 10, "time", 1, "onupdate", "move_finish_state", "oncomplete", "switch_scenes", "oncompleteparams", 2, "easetype", iTween.EaseType.easeOutCirc));
	}

	void click_menu()
	{
		SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Gameplay", "Click", "Menu Button");

		// Same off-screen tween as the other buttons, ending with id 1, which loads "Menu".
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 10, "time", 1, "onupdate", "move_finish_state", "oncomplete", "switch_scenes", "oncompleteparams", 1, "easetype", iTween.EaseType.easeOutCirc));
	}

	void click_back()
	{
		SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Gameplay", "Click", "Back Button");

		// Same off-screen tween, ending with id 0, which loads "ChoseMap".
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 10, "time", 1, "onupdate", "move_finish_state", "oncomplete", "switch_scenes", "oncompleteparams", 0, "easetype", iTween.EaseType.easeOutCirc));
	}

	/// <summary>
	/// Only x changes, taking the tweened value directly, so the panel leaves at its current height
	/// and depth.
	/// </summary>
	void move_finish_state(float value)
	{
		transform.position = new Vector3 (value, transform.position.y, transform.position.z);
	}

	void switch_scenes(int id)
	{
		// The flag is toggled, not set; Hero's Update reads it to stop throws while it is true.
		Constants._bFinishStage = !Constants._bFinishStage;

		switch(id)
		{
		case 0:
			Application.LoadLevel ("ChoseMap");
			break;

		case 1:
			Application.LoadLevel ("Menu");
			break;

		case 2:
			Application.LoadLevel ("Shop");
			break;
		}

		// The splash copy made in Start is destroyed here; an id outside 0 to 2 loads nothing but
		// still removes it.
		Destroy (_splash);
	}

	void OnDestroy()
	{
		UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
		UniRate.Instance.OnUserDeclinedToRate -= OnUserDeclinedToRate;
		UniRate.Instance.OnUserWantReminderToRate -= OnUserWantReminderToRate;
	}
}
