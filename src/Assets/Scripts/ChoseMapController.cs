/*
 * Runs the stage-selection screen. Start reads the star counts, the current stage and the unlocked
 * stage from ES2 storage. It enables and reskins the buttons of unlocked stages, places a star
 * object above each one, and puts a pulsing highlight on the highest unlocked stage. The next and
 * previous buttons tween the scroll area, guarded by _bCheckClick until iTween calls complete. A
 * stage button saves its number as current_stage and loads the Shop scene in the background, and
 * Escape loads Menu. Awake must fill _tk2dStage before OnEnable subscribes to it; Unity calls
 * Awake first for the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChoseMapController : MonoBehaviour 
{
	/// <summary>
	/// Update mutes or unmutes this every frame according to the "sound" PlayerPrefs key.
	/// </summary>
	public AudioSource bg_audio;
	/// <summary>
	/// Its active state is the guard in loadAsync, so it also blocks a second scene load from
	/// starting.
	/// </summary>
	public GameObject loading;
	public tk2dTextMesh progress;
	/// <summary>
	/// Prefab instantiated over the highest unlocked stage and scaled in a loop.
	/// </summary>
	public GameObject light_map_effect;
	public GameObject[] maps;
	
	/// <summary>
	/// Stage button objects in order, with index i holding stage i+1; OnEnable subscribes to slots
	/// 0 through 19, so at least 20 objects are needed here.
	/// </summary>
	public GameObject[] _gStage;
	
	/// <summary>
	/// Its Value is driven by the next and previous tweens; for example, 0 tweens to 1.002, and
	/// from there a previous click tweens back to 0.
	/// </summary>
	public tk2dUIScrollableArea scroll;
	public tk2dUIItem btn_next;
	public tk2dUIItem btn_prev;
	
	/// <summary>
	/// Overwritten for each unlocked stage in Start and used only to look up sprite ids by name.
	/// </summary>
	public tk2dSprite _tk2dSprite;
	
	/// <summary>
	/// One-based stage number, matching the values the click handlers save under current_stage.
	/// </summary>
	private int _iCurrentStage;
	/// <summary>
	/// One-based count of unlocked stages; Start raises it to at least _iCurrentStage.
	/// </summary>
	private int _iUnlockStage;
	/// <summary>
	/// True while a scroll tween runs, so extra next or previous clicks are ignored until complete
	/// clears it.
	/// </summary>
	private bool _bCheckClick = false;
	
	/// <summary>
	/// Filled in Awake from _gStage; its indices are the same as the stage indices used by OnEnable
	/// and Start.
	/// </summary>
	private tk2dUIItem[] _tk2dStage = new tk2dUIItem[20];
	/// <summary>
	/// Star count per zero-based stage index; it is replaced by the stored array when one exists.
	/// </summary>
	private int[] _iStar = new int[40];
	
	/// <summary>
	/// Runs before OnEnable, so the click items exist before their handlers are attached.
	/// </summary>
	void Awake( )
	{
		// Asks Unity to cap the frame rate at 60.
		Application.targetFrameRate = 60;
		for( int i = 0 ; i < _gStage.Length ; ++i )
		{
			_tk2dStage[i] = _gStage[i].GetComponent<tk2dUIItem>();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("ChoseMap Screen");
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "View", "ChoseMap Screen");
		
		// On the first run, the all-zero array is stored so later loads always find the key.
		if(ES2.Exists("star") == false)
		{
			ES2.Save(_iStar, "star");
		}
		else _iStar = ES2.LoadArray<int>("star");
		// The default is stage 1, written and then read back, so the field and storage agree.
		if(ES2.Exists("current_stage") == false)
		{
			ES2.Save(1, "current_stage");
			_iCurrentStage = ES2.Load<int>("current_stage");
		}
		else _iCurrentStage = ES2.Load<int>("current_stage");
		// The unlocked stage is kept no lower than the current stage: stored unlock 3 with current
		// 5 becomes 5 and is saved again. On the first run, it is 1 whatever the current stage is.
		if(ES2.Exists("unlock_stage") == false)
		{
			ES2.Save(1, "unlock_stage");
			_iUnlockStage = ES2.Load<int> ("unlock_stage");
		}
		else
		{
			_iUnlockStage = ES2.Load<int>("unlock_stage");
			if(_iCurrentStage > _iUnlockStage)
			{
				_iUnlockStage = _iCurrentStage;
				ES2.Save(_iUnlockStage, "unlock_stage");
			}
		}
		// Zero-based loop over unlocked stages, so _iUnlockStage must not exceed the number of
		// _gStage entries; unlock 3 handles indices 0, 1 and 2.
		for( int i = 0 ; i < _iUnlockStage ; ++i )
		{
			_tk2dSprite = _gStage[i].GetComponent<tk2dSprite>();
			// Turning the collider on is what lets the tk2d item receive the click that leads to
			// its handler.
			_gStage[i].GetComponent<Collider>().enabled = true;
			// Index 9 (stage 10) and index 19 (stage 20) get their own sprites; every other
			// unlocked stage gets "la co 1".
			switch(i)
			{
			case 9:
				_gStage[i].GetComponent<tk2dSprite>().spriteId = _tk2dSprite.GetSpriteIdByName("thanh3");
				break;
			case 19:
				_gStage[i].GetComponent<tk2dSprite>().spriteId = _tk2dSprite.GetSpriteIdByName("thanh4");
				break;
			default:
				_gStage[i].GetComponent<tk2dSprite>().spriteId = _tk2dSprite.GetSpriteIdByName("la co 1");
				break;
			}
			
			// The star count is set on the loaded prefab before Instantiate, so the clone carries
			// it over.
			GameObject star = Resources.Load<GameObject>("star");
			star.GetComponent<star>()._iStar = _iStar[i];	
			// Placed half a unit above the button and parented to its item, so it moves with the
			// scroll area.
			GameObject star_click = (GameObject)Instantiate(star, new Vector3( _gStage[i].transform.position.x, _gStage[i].transform.position.y+0.5f, _gStage[i].transform.position.z ), Quaternion.identity);
			star_click.transform.parent = _tk2dStage[i].transform;
		}
		// Uses the last unlocked index: unlock 3 puts the highlight on index 2, the third button.
		// The stored defaults keep _iUnlockStage at 1 or more, so the index is never negative.
		GameObject map_effect = (GameObject)Instantiate(light_map_effect, _gStage[_iUnlockStage-1].transform.position, Quaternion.identity);
		map_effect.transform.parent = _tk2dStage[_iUnlockStage-1].transform;
		// Scales to 1.4 and back over 0.5 s on a ping-pong loop, starting at once.
		iTween.ScaleTo(map_effect,iTween.Hash("delay", 0, "scale", new Vector3(1.4f,1.4f,1.4f), "looptype", "pingpong", "easetype", "easeInOutExpo", "time", 0.5) );
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			StartCoroutine( loadAsync("Menu") );
		}
		// GetInt returns 0 for a missing key, so the music stays muted until "sound" is set to a
		// nonzero value.
		if(PlayerPrefs.GetInt("sound") == 0)
		{
			bg_audio.mute = true;
		}
		else bg_audio.mute = false;
	}
	
	void OnEnable()
	{
		// Each += here is matched by a -= in OnDisable, so re-enabling the object does not stack
		// duplicate handlers; only stages 1 through 20 are wired.
		btn_next.OnClick += click_next;
		btn_prev.OnClick += click_prev;
		_tk2dStage[0].OnClick += click_stage_1;
		_tk2dStage[1].OnClick += click_stage_2;
		_tk2dStage[2].OnClick += click_stage_3;
		_tk2dStage[3].OnClick += click_stage_4;
		_tk2dStage[4].OnClick += click_stage_5;
		_tk2dStage[5].OnClick += click_stage_6;
		_tk2dStage[6].OnClick += click_stage_7;
		_tk2dStage[7].OnClick += click_stage_8;
		_tk2dStage[8].OnClick += click_stage_9;
		_tk2dStage[9].OnClick += click_stage_10;
		_tk2dStage[10].OnClick += click_stage_11;
		_tk2dStage[11].OnClick += click_stage_12;
		_tk2dStage[12].OnClick += click_stage_13;
		_tk2dStage[13].OnClick += click_stage_14;
		_tk2dStage[14].OnClick += click_stage_15;
		_tk2dStage[15].OnClick += click_stage_16;
		_tk2dStage[16].OnClick += click_stage_17;
		_tk2dStage[17].OnClick += click_stage_18;
		_tk2dStage[18].OnClick += click_stage_19;
		_tk2dStage[19].OnClick += click_stage_20;
		
	}
	void OnDisable()
	{
		btn_next.OnClick -= click_next;
		btn_prev.OnClick -= click_prev;
		_tk2dStage[0].OnClick -= click_stage_1;
		_tk2dStage[1].OnClick -= click_stage_2;
		_tk2dStage[2].OnClick -= click_stage_3;
		_tk2dStage[3].OnClick -= click_stage_4;
		_tk2dStage[4].OnClick -= click_stage_5;
		_tk2dStage[5].OnClick -= click_stage_6;
		_tk2dStage[6].OnClick -= click_stage_7;
		_tk2dStage[7].OnClick -= click_stage_8;
		_tk2dStage[8].OnClick -= click_stage_9;
		_tk2dStage[9].OnClick -= click_stage_10;
		_tk2dStage[10].OnClick -= click_stage_11;
		_tk2dStage[11].OnClick -= click_stage_12;
		_tk2dStage[12].OnClick -= click_stage_13;
		_tk2dStage[13].OnClick -= click_stage_14;
		_tk2dStage[14].OnClick -= click_stage_15;
		_tk2dStage[15].OnClick -= click_stage_16;
		_tk2dStage[16].OnClick -= click_stage_17;
		_tk2dStage[17].OnClick -= click_stage_18;
		_tk2dStage[18].OnClick -= click_stage_19;
		_tk2dStage[19].OnClick -= click_stage_20;
	}
	/// <summary>
	/// Scrolls one page forward over 1 s with exponential easing. iTween calls scroll_next with
	/// each value and complete at the end, both by name.
	/// </summary>
	private void click_next()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Button Next");
        if( scroll.Value < 1 && _bCheckClick == false )
		{
			_bCheckClick = true;
			iTween.ValueTo(gameObject, iTween.Hash("time", 1.0, "from", scroll.Value, "to", scroll.Value+1.002f, "easetype", iTween.EaseType.easeInOutExpo, "onupdate", "scroll_next", "oncomplete", "complete"));
		}
	}
	/// <summary>
	/// Mirror of click_next, moving Value down by 1.002 and only while it is above 0.
	/// </summary>
	private void click_prev()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Button Preview");
        if( scroll.Value > 0 && _bCheckClick == false )
		{
			_bCheckClick = true;
			iTween.ValueTo(gameObject, iTween.Hash("time", 1.0, "from", scroll.Value, "to", scroll.Value-1.002f, "easetype", iTween.EaseType.easeInOutExpo, "onupdate", "scroll_prev", "oncomplete", "complete"));
		}
	}
	/// <summary>
	/// iTween finds this by name through "oncomplete", so renaming it would leave _bCheckClick
	/// stuck true.
	/// </summary>
	void complete()
	{
		_bCheckClick = false;
	}
	/// <summary>
	/// Called by name from the "onupdate" of the next tween; it copies each tweened value into the
	/// scroll area.
	/// </summary>
	void scroll_next( float value )
	{
		scroll.Value = value;
	}
	/// <summary>
	/// Same as scroll_next, for the previous tween.
	/// </summary>
	void scroll_prev( float value )
	{
		scroll.Value = value;
	}
	/// <summary>
	/// Called by name when the camera fade in the higher-numbered stage handlers finishes; it loads
	/// Shop without the loading overlay.
	/// </summary>
	void SwitchScene()
	{
		Application.LoadLevel("Shop");
	}
	/// <summary>
	/// Shows the loading object, then polls the async load once a frame. Yielding a bool makes
	/// Unity resume the coroutine on the next frame.
	/// </summary>
	IEnumerator loadAsync(string levelName)
	{
		// A load already in progress makes any later call return at once.
		if(loading.activeSelf) yield break;
		loading.SetActive(true);
		
		AsyncOperation operation = Application.LoadLevelAsync(levelName);
		while (!operation.isDone) {
			progress.text = "Loading...";
			// tk2d text meshes are only rebuilt on Commit, so the new text would not show without
			// it.
			progress.Commit();
			yield return operation.isDone;
		}
	}
	#region CLICKSTAGE
	/// <summary>
	/// StartCoroutine runs the coroutine up to its first yield and returns, then the save runs, so
	/// current_stage is written before Shop finishes loading. The save still happens when loadAsync
	/// exits early because a load is already running.
	/// </summary>
	void click_stage_1()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 1");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(1, "current_stage");
	}
	void click_stage_2()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 2");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(2, "current_stage");
	}
	void click_stage_3()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 3");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(3, "current_stage");
	}
	void click_stage_4()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 4");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(4, "current_stage");
	}
	void click_stage_5()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 5");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(5, "current_stage");
	}
	void click_stage_6()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 6");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(6, "current_stage");
	}
	void click_stage_7()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 7");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(7, "current_stage");
	}
	void click_stage_8()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 8");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(8, "current_stage");
	}
	void click_stage_9()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 9");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(9, "current_stage");
	}
	/// <summary>
	/// Stage 10, the button given the "thanh3" sprite once unlocked.
	/// </summary>
	void click_stage_10()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 10");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(10, "current_stage");
	}
	void click_stage_11()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 11");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(11, "current_stage");
	}
	void click_stage_12()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 12");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(12, "current_stage");
	}
	void click_stage_13()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 13");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(13, "current_stage");
	}
	void click_stage_14()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 14");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(14, "current_stage");
	}
	void click_stage_15()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 15");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(15, "current_stage");
	}
	void click_stage_16()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 16");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(16, "current_stage");
	}
	void click_stage_17()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 17");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(17, "current_stage");
	}
	void click_stage_18()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 18");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(18, "current_stage");
	}
	void click_stage_19()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 19");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(19, "current_stage");
	}
	/// <summary>
	/// Stage 20, the last handler subscribed in OnEnable and the button given the "thanh4" sprite.
	/// </summary>
	void click_stage_20()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 20");
		StartCoroutine( loadAsync("Shop") );
		ES2.Save(20, "current_stage");
	}
	/// <summary>
	/// Fades the camera fully over 0.5 s, then iTween calls SwitchScene on this object. The stage
	/// number is saved at once, before the fade ends.
	/// </summary>
	void click_stage_21()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 21");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(21, "current_stage");
	}
	void click_stage_22()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 22");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(22, "current_stage");
	}
	void click_stage_23()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 23");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(23, "current_stage");
	}
	void click_stage_24()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 24");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(24, "current_stage");
	}
	void click_stage_25()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 25");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(25, "current_stage");
	}
	void click_stage_26()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 26");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(26, "current_stage");
	}
	void click_stage_27()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 27");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(27, "current_stage");
	}
	void click_stage_28()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 28");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(28, "current_stage");
	}
	void click_stage_29()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 29");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(29, "current_stage");
	}
	void click_stage_30()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 30");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(30, "current_stage");
	}
	void click_stage_31()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 31");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(31, "current_stage");
	}
	void click_stage_32()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 32");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(32, "current_stage");
	}
	void click_stage_33()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 33");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(33, "current_stage");
	}
	void click_stage_34()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 34");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(34, "current_stage");
	}
	void click_stage_35()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 35");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(35, "current_stage");
	}
	void click_stage_36()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 36");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(36, "current_stage");
	}
	void click_stage_37()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 37");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(37, "current_stage");
	}
	void click_stage_38()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 38");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(38, "current_stage");
	}
	void click_stage_39()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 39");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(39, "current_stage");
	}
	/// <summary>
	/// Saves the highest number any handler writes, 40.
	/// </summary>
	void click_stage_40()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ChoseMap", "Click", "Map 40");
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5, "oncomplete", "SwitchScene", "oncompletetarget", gameObject));
		ES2.Save(40, "current_stage");
	}
	#endregion
}
