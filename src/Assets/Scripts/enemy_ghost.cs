/*
 * Drives one ghost enemy. It walks at a fixed velocity until it touches a "Battle" or "Tower"
 * trigger, then stops and raises _bAttack. Its health and attack damage per stage come from tables
 * indexed by the saved "current_stage". updateHeathEnemy shrinks the tk2d health bar, and Update
 * treats a bar of width zero or less as death: it may drop coins, then starts a one-second iTween
 * fade whose die and fade_complete callbacks fade and then destroy the object. Axe, light, ice and
 * fire triggers start timed coroutines that freeze and tint the body, sharing a counter so
 * overlapping effects end together.
 */
using UnityEngine;
using System.Collections;

public class enemy_ghost : MonoBehaviour
{
    /// <summary>
    /// Object holding the Animator; its speed is saved in Start and set to zero during hit effects.
    /// </summary>
    public GameObject ghost;
    /// <summary>
    /// Local-space velocity per second, applied by Transform.Translate scaled by Time.deltaTime.
    /// </summary>
    public Vector3 _speed;
    public GameObject tower;
    /// <summary>
    /// Health bar sprite; its width is both what the player sees and the death signal read by
    /// Update.
    /// </summary>
    public tk2dSlicedSprite heath;
    public GameObject hp;
    /// <summary>
    /// Sprites that every hit effect and the death fade tint, and that Awake places in a sorting
    /// layer.
    /// </summary>
    public GameObject[] bodys;

    /// <summary>
    /// Set true on touching a "Battle" or "Tower" trigger; never cleared in this class.
    /// </summary>
    [HideInInspector]
    public bool _bAttack;

    /// <summary>
    /// Per-stage tables indexed by stage minus one, so stages 1 to 40 are valid. Damage rises by
    /// one every two stages, from 2 at stage 1 to 21 at stage 40.
    /// </summary>
    private int[] _iArrDamage = { 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13, 14, 14, 15, 15, 16, 16, 17, 17, 18, 18, 19, 19, 20, 20, 21, 21 };
    /// <summary>
    /// Max HP, from 9 at stage 1 up to 48 at stage 40; it sets how much bar width each damage point
    /// removes.
    /// </summary>
    private int[] _iArrHeath = { 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48 };
    private int[] _iArrMoney = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42 };
    /// <summary>
    /// Effect durations in seconds, indexed directly by the saved skill level, so levels 0 to 5 are
    /// valid; e.g. ice level 3 freezes for 7 seconds.
    /// </summary>
    private int[] _iIceFreeze = { 5, 5, 5, 7, 7, 7 };
    private int[] _iFireStun = { 1, 1, 1, 2, 2, 2 };
    private int[] _iLightParalyze = { 1, 1, 1, 2, 2, 2 };

    /// <summary>
    /// HP for the current stage, used only to scale bar width and never decremented.
    /// </summary>
    private int _iHp;
    private int _iCurrentStage;
    private int _iHitDamage;
    /// <summary>
    /// Running bar width and height; the width is reduced on each hit and copied into the sprite.
    /// </summary>
    private float _fUpdateHeath_X;
    private float _fUpdateHeath_Y;

    /// <summary>
    /// isMove is set once a target is reached or the fade starts, and stops the walk in Update.
    /// isDeath is a temporary freeze set by hit effects, not real death. isDie starts true and is
    /// cleared once, so the death branch in Update runs a single time.
    /// </summary>
    private bool isMove;
    private bool isDeath;
    private bool isDie = true;

    private Animator animator;
    private float animator_speed;
    private bool _bIced;
    /// <summary>
    /// Number of hit-effect coroutines still running; only the one that brings it to zero restores
    /// speed and color.
    /// </summary>
    private int _iHitEffects;

    /// <summary>
    /// Picks the sprites' sorting layer from an exact match on spawn height, so ghosts in different
    /// lanes draw in separate layers; any height other than -3.2 or -2.5 falls to "Enemy8".
    /// </summary>
    private void Awake()
    {
        if (this.transform.position.y == -3.2f)
        {
            for (int i = 0; i < this.bodys.Length; i++)
            {
                this.bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy34";
            }
        }
        else if (this.transform.position.y == -2.5f)
        {
            for (int i = 0; i < this.bodys.Length; i++)
            {
                this.bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy21";
            }
        }
        else
        {
            for (int i = 0; i < this.bodys.Length; i++)
            {
                this.bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy8";
            }
        }

    }

    /// <summary>
    /// Caches the animator's speed so effects can restore it, and reads the stage once; the stage
    /// must be 1 to 40 to index the health table.
    /// </summary>
    void Start()
    {
        animator = ghost.GetComponent<Animator>();
        animator_speed = animator.speed;
        this._iCurrentStage = ES2.Load<int>("current_stage");
        this._iHp = this._iArrHeath[this._iCurrentStage - 1];
        this.heath = this.heath.GetComponent<tk2dSlicedSprite>();
        // Starting bar size; the height is kept so later resizes change only the width.
        this._fUpdateHeath_X = this.heath.dimensions.x;
        this._fUpdateHeath_Y = this.heath.dimensions.y;
        
    }

    void Update()
    {
        // Walks only while neither frozen by a hit effect nor stopped at a target.
        if (!this.isDeath && !this.isMove)
        {
            this.transform.Translate(_speed * Time.deltaTime);
        }
        else if (!this.isDeath && this.isMove)
        {

        }

        // Death is detected from the bar width rather than HP. isDie is cleared first so later
        // frames, where the width stays zero, skip this block.
        if (this.heath.dimensions.x <= 0 && this.isDie)
        {
            this.isDie = false;
            this.isMove = true;
            // Disabling the collider stops further trigger hits while the fade runs.
            this.gameObject.GetComponent<Collider2D>().enabled = false;
            GameObject.Find("SoundManager").SendMessage("play_audio_pig_jetback_explode", SendMessageOptions.DontRequireReceiver);

            // Coins drop on half of deaths; the integer form of Random.Range returns 0 or 1.
            if (Random.Range(0, 2) == 0)
            {
                // setCoin is called on the loaded prefab before any clone is made.
                GameObject coin = Resources.Load<GameObject>("Coin");
                coin.GetComponent<Coin>().setCoin(1);
                // Coin count by stage band: stages 1 to 5 give one coin, 6 to 10 two, 11 to 15
                // three, 16 to 20 four, and above 20 five; e.g. stage 12 drops three.
                if (_iCurrentStage <= 5)
                {

                    switch_coin(1, coin);
                }
                else if (_iCurrentStage > 5 && _iCurrentStage <= 10)
                {
                    switch_coin(2, coin);
                }
                else if (_iCurrentStage > 10 && _iCurrentStage <= 15)
                {
                    switch_coin(3, coin);
                }
                else if (_iCurrentStage > 15 && _iCurrentStage <= 20)
                {
                    switch_coin(4, coin);
                }
                else if (_iCurrentStage > 20)
                {
                    switch_coin(5, coin);
                }
            }
            destroy();
        }
    }

    /// <summary>
    /// Spawns that many coin copies in a small cluster around the ghost, at offsets of 0.12 to 0.15
    /// units; values outside 1 to 5 spawn nothing.
    /// </summary>
    private void switch_coin(int number, GameObject gameobject)
    {
        switch (number)
        {
            case 1:
                Instantiate(gameobject, this.transform.position, Quaternion.identity);
                break;
            case 2:

                Instantiate(gameobject, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.12f, this.transform.position.y, this.transform.position.z), Quaternion.identity);

                break;
            case 3:
                Instantiate(gameobject, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.12f, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x - 0.12f, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);

                break;
            case 4:
                Instantiate(gameobject, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.15f, this.transform.position.y, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.15f, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
                break;
            case 5:
                Instantiate(gameobject, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.15f, this.transform.position.y, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.15f, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
                Instantiate(gameobject, new Vector3(this.transform.position.x, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
                // The fifth coin sits at the centre of the 0.15-unit square formed by the previous
                // four.
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.075f, this.transform.position.y - 0.075f, this.transform.position.z), Quaternion.identity);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Routes trigger contacts by tag. The axe sound plays even while iced, but axe, light and fire
    /// effects are skipped during a freeze, while ice can always start again.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Battle")
        {
            this.isMove = true;
            _bAttack = true;
        }
        else if (coll.gameObject.tag == "Axe1")
        {
            GameObject.Find("SoundManager").SendMessage("play_audio_hit", SendMessageOptions.DontRequireReceiver);
            if (!this._bIced)
            {
                StartCoroutine(hit_damage_axe(0.1f));
            }

        }
        else if (coll.gameObject.tag == "Light")
        {
            if (!this._bIced)
            {
                // The skill level is read from save data on every hit and used as an index into
                // the duration table.
                StartCoroutine(hit_damage_light(_iLightParalyze[ES2.Load<int>("light_level_skill")]));
            }
        }
        else if (coll.gameObject.tag == "Ice")
        {
            StartCoroutine(hit_damage_ice(_iIceFreeze[ES2.Load<int>("ice_level_skill")]));
        }
        else if (coll.gameObject.tag == "Fire")
        {
            if (!this._bIced)
            {
                StartCoroutine(hit_damage_fire(_iFireStun[ES2.Load<int>("fire_level_skill")]));
            }           
        }
        else if (coll.gameObject.tag == "Tower")
        {
            tower = coll.gameObject;
            this.isMove = true;
            this._bAttack = true;
        }
    }

    /// <summary>
    /// Shows a floating damage number parented to the ghost, then shrinks the bar. Each point of
    /// damage removes 90 / _iHp width: at stage 1 (_iHp 9), a hit of 3 removes 30.
    /// </summary>
    public void updateHeathEnemy(float value)
    {
        GameObject _hp = (GameObject)Instantiate(this.hp, new Vector3(this.transform.position.x - 0.2f, this.transform.position.y + 0.8f, 0), Quaternion.identity);
        _hp.transform.parent = this.gameObject.transform;
        _hp.GetComponent<hp>()._fValueHp = value;

        this._fUpdateHeath_X = this._fUpdateHeath_X - value * 90 / this._iHp;
        // Converts the remaining width back to HP; below half a point the bar snaps to zero, which
        // Update then reads as death. E.g. a width of 4 at _iHp 9 gives 0.4, so the bar empties.
        if (this.heath.dimensions.x <= 0 || this._fUpdateHeath_X * this._iHp / 90 < 0.5f)
        {
            this.heath.dimensions = new Vector2(0, this._fUpdateHeath_Y);
        }
        else
        {
            this.heath.dimensions = new Vector2(this._fUpdateHeath_X, this._fUpdateHeath_Y);
        }
    }

    /// <summary>
    /// Damage this ghost deals, looked up for the current stage; stage 10 gives 6.
    /// </summary>
    public int attack_damage()
    {
        return this._iArrDamage[this._iCurrentStage - 1];
    }

    /// <summary>
    /// Stores a damage value that only getHitDamage reads in this class.
    /// </summary>
    public void setHitDamage(int value)
    {
        this._iHitDamage = value;
    }

    private int getHitDamage()
    {
        return this._iHitDamage;
    }

	IEnumerator hit_damage(float time)
	{
		this.isDeath = true;
		yield return new WaitForSeconds(time);
		this.isDeath = false;
	}

	/// <summary>
	/// Each effect coroutine increments _iHitEffects, freezes movement and animation, tints the
	/// body, waits, then decrements. If another effect is still counted, it leaves the restore to
	/// that one. E.g. an axe hit during a 5-second freeze ends at 0.1 s with the count at 1 and
	/// returns, so the ice coroutine restores state.
	/// </summary>
	IEnumerator hit_damage_axe(float time)
	{
		this._iHitEffects++;
		this.isDeath = true;
		this.animator.speed = 0;
		for (int i = 0; i < this.bodys.Length; i++)
		{
			this.bodys[i].GetComponent<SpriteRenderer>().color = Color.red;
		}
		yield return new WaitForSeconds(time);
		if (--this._iHitEffects > 0) yield break;
		this.isDeath = false;
		this.animator.speed = this.animator_speed;
		for (int i = 0; i < this.bodys.Length; i++)
		{
			this.bodys[i].GetComponent<SpriteRenderer>().color = new Color(255f, 144f, 100f, 255f);
		}
	}

    IEnumerator hit_damage_ice(float time) //cyan
    {
        this._iHitEffects++;
        this.isDeath = true;
        // _bIced blocks axe, fire and light effects in OnTriggerEnter2D until this freeze is the
        // last effect to finish.
        this._bIced = true;
        this.animator.speed = 0;
        for (int i = 0; i < this.bodys.Length; i++)
        {
            this.bodys[i].GetComponent<SpriteRenderer>().color = new Color32(0, 255, 255, 255);
        }
        yield return new WaitForSeconds(time);
        if (--this._iHitEffects > 0) yield break;
        this.isDeath = false;
        this._bIced = false;
        this.animator.speed = this.animator_speed;
        for (int i = 0; i < this.bodys.Length; i++)
        {
            this.bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
    }

    IEnumerator hit_damage_fire(float time)  //color OrangeRed
    {
        this._iHitEffects++;
        this.isDeath = true;
        this.animator.speed = 0;
        for (int i = 0; i < this.bodys.Length; i++)
        {
            this.bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255, 69, 0, 255);
        }
        yield return new WaitForSeconds(time);
        if (--this._iHitEffects > 0) yield break;
        this.isDeath = false;
        this.animator.speed = this.animator_speed;
        for (int i = 0; i < this.bodys.Length; i++)
        {
            this.bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
    }

    IEnumerator hit_damage_light(float time)
    {
        this._iHitEffects++;
        this.isDeath = true;
        this.animator.speed = 0;
        for (int i = 0; i < this.bodys.Length; i++)
        {
            this.bodys[i].GetComponent<SpriteRenderer>().color = Color.yellow;
        }
        yield return new WaitForSeconds(time);
        if (--this._iHitEffects > 0) yield break;
        this.isDeath = false;
        this.animator.speed = this.animator_speed;
        for (int i = 0; i < this.bodys.Length; i++)
        {
            this.bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
    }

	/// <summary>
	/// Pauses walking for two seconds, then resumes.
	/// </summary>
	IEnumerator delay()
	{
		isMove = true;
		yield return new WaitForSeconds(2f);
		isMove = false;
	}

	/// <summary>
	/// Fades body alpha linearly from 1 to 0 over one second; iTween calls die on each step and
	/// fade_complete at the end. isMove keeps the ghost from walking during the fade.
	/// </summary>
	void destroy()
	{
		this.isMove = true;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 1.0, "onupdate", "die", "oncomplete", "fade_complete", "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Receives the tween's current value and uses it as the alpha of every body sprite.
	/// </summary>
	void die(float value)
	{
		for (int i = 0; i < this.bodys.Length; i++)
		{
			this.bodys[i].GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255, value);
		}
    }

    void fade_complete()
    {
        Destroy(gameObject);
    }

}
