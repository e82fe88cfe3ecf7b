/*
 * Runs the main menu. Awake sets the frame-rate target, defaults the sound preference to on, and
 * starts analytics. Start slides the buttons in from below and schedules the eye blink. Update
 * quits on Escape and keeps the music mute in step with the "sound" pref each frame. Play shakes
 * its button and then loads the ChoseMap scene asynchronously. Info toggles a sliding info table,
 * using isInfo to track whether it is open.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {

    public AudioSource bg_audio;
    public GameObject eyes;
	public GameObject play;
    public GameObject rate;
    public GameObject info;
    public tk2dUIItem tk2dPlay;
    public tk2dUIItem tk2dRate;
    public tk2dUIItem tk2dInfo;

    public GameObject go;
    public GameObject loading;
    public tk2dTextMesh progress;

    public GameObject info_table;
    /// <summary>
    /// True from the moment the info table opens until info_complete runs after its slide-out
    /// finishes.
    /// </summary>
    private bool isInfo;

	void Awake () {
        Application.targetFrameRate = 60;
        // Only writes the default when no value exists, so a saved 0 (muted) is kept.
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
	}
	

	void Start () {
        // Resets time scale so the menu runs even if a pause (timeScale 0, as the axe tutorial
        // sets) was left in effect.
        Time.timeScale = 1;

        SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Menu Screen");
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Menu", "View", "Menu screen");

        // MoveFrom starts each button at y = -5 and animates it back to its placed position. Rate
        // and Info start 0.5 s later.
        iTween.MoveFrom(play, iTween.Hash("y", -5));
        iTween.MoveFrom(rate, iTween.Hash("y", -5, "delay", 0.5));
        iTween.MoveFrom(info, iTween.Hash("y", -5, "delay", 0.5));
        // Blinks the eyes every 3 s, starting after 1 s.
        InvokeRepeating("chopchop", 1, 3);
	}
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // The preference is polled every frame, so a change made anywhere takes effect on the next
        // frame.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            bg_audio.mute = true;
        }
        else
        {
            bg_audio.mute = false;
        }
	}

    void OnEnable()
    {
        tk2dPlay.OnUp += click_play;
        tk2dRate.OnUp += click_rate;
        tk2dInfo.OnUp += click_info;
    }

    void OnDisable()
    {
        tk2dPlay.OnUp -= click_play;
        tk2dRate.OnUp -= click_rate;
        tk2dInfo.OnUp -= click_info;
    }

    void click_play()
    {
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Menu", "click", "Button Play");
        // The scene load starts only after the 1 s shake finishes, through click_play_complete on
        // this object.
        iTween.ShakePosition(play, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0.2f), "time", 1, "oncomplete", "click_play_complete", "oncompletetarget", gameObject));
    }

    void click_rate()
    {
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Menu", "click", "Button Rate");
        UniRate.Instance.RateIfNetworkAvailable();
    }




    void click_info()
    {
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Menu", "click", "Button Info");
        // The first press slides the table in from y = 8. A second press slides it out, and
        // info_complete hides it and resets state.
        if (isInfo == false)
        {
            isInfo = true;
            info_table.SetActive(true);
            iTween.MoveFrom(info_table, iTween.Hash("y", 8, "time", 0.5, "easetype", iTween.EaseType.spring));
        }
        else
        {
            iTween.MoveTo(info_table, iTween.Hash("y", 8, "time", 0.5, "oncomplete", "info_complete", "easetype", iTween.EaseType.spring, "oncompletetarget", gameObject));
        }
    }

    void info_complete()
    {
        isInfo = false;
        info_table.SetActive(false);
        // Puts the table back at its resting local position, so the next MoveFrom animates toward
        // the right spot.
        info_table.transform.localPosition = new Vector3(2,-2.5f,0);
    }




    void click_play_complete()
    {
        StartCoroutine(loadAsync("ChoseMap"));
    }

    IEnumerator loadAsync(string levelName)
    {
        // A visible loading panel means a load is already underway, so a repeated call does
        // nothing.
        if (loading.activeSelf) yield break;
        loading.SetActive(true);
        AsyncOperation operation = Application.LoadLevelAsync(levelName);
        while (!operation.isDone)
        {
            progress.text = "Loading...";
            progress.Commit();
            // Yielding a bool makes Unity wait one frame, so the loop checks isDone once per
            // frame.
            yield return operation.isDone;
        }
    }


    
    void switch_scenes()
    {
        Application.LoadLevel("ChoseMap");
    }

    void chopchop()
    {
        StartCoroutine(nhaymat());
    }

    /// <summary>
    /// Hides the eyes for 1 s and then shows them again, giving a blink.
    /// </summary>
    IEnumerator nhaymat()
    {
        eyes.SetActive(false);
        yield return new WaitForSeconds(1);
        eyes.SetActive(true);
    }
}
