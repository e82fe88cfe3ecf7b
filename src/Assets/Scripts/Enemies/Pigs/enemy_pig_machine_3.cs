/*
 * Drives one pig machine enemy along its lane. It walks at a fixed velocity until a trigger stops
 * it, then switches its animator to attack, and skill_machine_3_active launches a projectile
 * carrying stage-scaled damage. Hits arrive through updateHeathEnemy, which shrinks a sliced
 * health bar, and Update watches that bar's width to run the death sequence once, sometimes
 * dropping coins. Skill contacts start status coroutines that halt the machine and tint its body
 * sprites; they share a counter, so only the last one to expire restores speed and colour.
 * updateHeathEnemy relies on Start having loaded the stage and set _iHp.
 */
using UnityEngine;
using System.Collections;

public class enemy_pig_machine_3 : MonoBehaviour
{
    /// <summary>
    /// Root object that Update moves and destroy() removes; its starting height also picks the
    /// sorting layer in Awake.
    /// </summary>
    public GameObject machine_3;
    public GameObject skill;
    public Vector3 _speed;
    /// <summary>
    /// Sprite parts that Awake assigns a sorting layer and that status effects tint.
    /// </summary>
    public GameObject[] bodys;
    /// <summary>
    /// The bar's width is the live health state: updateHeathEnemy shrinks it, and Update treats a
    /// width of zero or less as death.
    /// </summary>
    public tk2dSlicedSprite heath;
    /// <summary>
    /// Prefab for the floating damage number spawned on each hit.
    /// </summary>
    public GameObject hp;
    private bool _bLine;
    /// <summary>
    /// Hit points for the current stage; used to turn damage into bar width.
    /// </summary>
    private int _iHp;
    private int _iCurrentStage;
    private int _iHitDamage;
    /// <summary>
    /// Running bar width, lowered on each hit and written back to the bar.
    /// </summary>
    private float _fUpdateHeath_X;
    private float _fUpdateHeath_Y;
    private float _x;
    private float _y;
    /// <summary>
    /// Becomes true on reaching a Battle or Tower trigger or on death; it stops translation, and
    /// while no effect holds the machine it keeps the attack flag on.
    /// </summary>
    private bool isMove;
    /// <summary>
    /// True while a status effect holds the machine; it blocks both walking and setting the attack
    /// flag.
    /// </summary>
    private bool isDeath;
    private bool attack;
    Animator animator;
    float animator_speed;
    /// <summary>
    /// Set during an ice freeze; axe, light and fire effects won't start while it is set, but a new
    /// ice hit still will.
    /// </summary>
    bool _bIced = false;
    /// <summary>
    /// Number of status coroutines still waiting to finish.
    /// </summary>
    int _iHitEffects;
    /// <summary>
    /// Stays true until the death sequence has run, so that sequence runs only once.
    /// </summary>
    bool isDie = true;

    /// <summary>
    /// Indexed by stage minus one, so these cover stages 1 to 40; at stage 1 the machine has 90 hit
    /// points and deals 7 damage.
    /// </summary>
    int[] _iArrDamage = { 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13, 14, 14, 15, 15, 16, 16, 17, 17, 18, 18, 19, 19, 20, 20, 21, 21, 22, 22, 23, 23, 24, 24, 25, 25, 26, 26 };
    int[] _iArrHeath = { 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126, 127, 128, 129 };
    int[] _iArrMoney = { 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47 };
    /// <summary>
    /// Indexed directly by saved skill level, so levels 0 to 5; for example, ice level 3 freezes
    /// for 7 seconds.
    /// </summary>
    int[] _iIceFreeze = { 5, 5, 5, 7, 7, 7 };
    int[] _iFireStun = { 1, 1, 1, 2, 2, 2 };
    int[] _iLightParalyze = { 1, 1, 1, 2, 2, 2 };

    void Awake()
    {
        // The exact starting height chooses the layer: -3.2 and -2.5 each have their own, and any
        // other height falls to the third. The exact float comparison means a spawn height must
        // match these values precisely.
        if (machine_3.transform.position.y == -3.2f)
        {
            for (int i = 0; i < bodys.Length; i++)
            {
                bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy37";
            }
        }
        else if (machine_3.transform.position.y == -2.5f)
        {
            for (int i = 0; i < bodys.Length; i++)
            {
                bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy24";
            }
        }
        else
        {
            for (int i = 0; i < bodys.Length; i++)
            {
                bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy11";
            }
        }
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        // Kept so effects can set the speed to 0 and later put it back.
        animator_speed = animator.speed;

        // Call value current stage, heath
        _iCurrentStage = ES2.Load<int>("current_stage");
        // Stage 1 reads index 0, giving 90.
        _iHp = _iArrHeath[_iCurrentStage - 1];
        heath = heath.GetComponent<tk2dSlicedSprite>();
        _fUpdateHeath_X = heath.dimensions.x;
        _fUpdateHeath_Y = heath.dimensions.y;
        _x = this.transform.position.x;
        _y = this.transform.position.y;
    }

    void Update()
    {
        // Each frame the machine walks while free, or once stopped and free it holds the attack
        // animation.
        if (isDeath == false && isMove == false)
        {
            machine_3.transform.Translate(_speed * Time.deltaTime);
        }
        else if (isDeath == false && isMove == true)
        {
            animator.SetBool("attack", true);
        }
        // Death is detected from the bar, not from a hit-point count.
        if (heath.dimensions.x <= 0)
        {
            if (isDie == true)
            {
                // Cleared first so later frames skip this block while the die animation plays.
                isDie = false;
                animator.SetTrigger("die");
                isMove = true;
                // Turning off the collider stops any further trigger contacts and hits.
                this.gameObject.GetComponent<Collider2D>().enabled = false;
                GameObject.Find("SoundManager").SendMessage("play_audio_pig_jetback_explode", SendMessageOptions.DontRequireReceiver);
                // With integer arguments the upper bound is exclusive, so this yields 0 or 1, and
                // coins drop half the time.
                if (Random.Range(0, 2) == 0)
                {
                    GameObject coin = Resources.Load<GameObject>("Coin");
                    // Set on the loaded prefab before cloning, so every coin spawned from it
                    // carries the value.
                    coin.GetComponent<Coin>().setCoin(2);
                    // Stage brackets set the coin count: stages 1–5 give 1, 6–10 give 2, 11–15
                    // give 3, 16–20 give 4, and above that 5; stage 12, for example, drops 3.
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
                    else
                    {
                        switch_coin(5, coin);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns the given number of coins in a small cluster around the machine: a pair, a triangle,
    /// a square, or a square with a centre coin. Any other number spawns nothing.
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
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.15f, this.transform.position.y, this.transform.position.z), Quaternion.identity);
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
                Instantiate(gameobject, new Vector3(this.transform.position.x + 0.075f, this.transform.position.y - 0.075f, this.transform.position.z), Quaternion.identity);
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {

        // Battle and Tower both stop the walk; each skill tag starts its own status effect.
        if (coll.gameObject.tag == "Battle")
        {
            isMove = true;
        }
        else if (coll.gameObject.tag == "Axe1")
        {
            if (_bIced == false)
            {
                StartCoroutine(hit_damage_axe(0.1F));
            }
        }
        else if (coll.gameObject.tag == "Light")
        {
            if (_bIced == false)
            {
                // The skill level is read from save data on every contact and picks that effect's
                // duration in seconds.
                StartCoroutine(hit_damage_light(_iLightParalyze[ES2.Load<int>("light_level_skill")]));
            }
        }
        else if (coll.gameObject.tag == "Ice")
        {
            // Ice skips the _bIced check, so a second freeze stacks on the counter and the freeze
            // lasts until the later one ends.
            StartCoroutine(hit_damage_ice(_iIceFreeze[ES2.Load<int>("ice_level_skill")]));
        }
        else if (coll.gameObject.tag == "Fire")
        {
            if (_bIced == false)
            {
                StartCoroutine(hit_damage_fire(_iFireStun[ES2.Load<int>("fire_level_skill")]));
            }
        }
        else if (coll.gameObject.tag == "Tower")
        {
            isMove = true;
        }
    }

    /// <summary>
    /// Sets this stage's damage and explode clip 3 on the orange projectile prefab, then spawns it
    /// at the skill point.
    /// </summary>
    public void skill_machine_3_active()
    {
        GameObject skill_machine_small_orange = Resources.Load<GameObject>("skill_machine_small_orange");
        skill_machine_small_orange.GetComponent<skill_pig_blu>()._fDamage = attack_damage();
        skill_machine_small_orange.GetComponent<skill_pig_blu>().explode_clip_name = 3;
        Instantiate(skill_machine_small_orange, skill.transform.position, Quaternion.identity);
    }

    public void updateHeathEnemy(float value)
    {
        // The damage number is parented to the machine so it follows it.
        GameObject hp_gameobject = (GameObject)Instantiate(hp, new Vector3(this.transform.position.x - 0.2f, this.transform.position.y + 0.8f, 0), Quaternion.identity);
        hp_gameobject.transform.parent = this.gameObject.transform;
        hp_gameobject.GetComponent<hp>()._fValueHp = value;
        // Damage is scaled by 90 over max hit points; at stage 11 (100 hit points) a 10-point hit
        // shrinks the width by 9.
        _fUpdateHeath_X -= value * 90 / _iHp;
        // Multiplying back by _iHp / 90 turns the remaining width into hit points; under half a
        // point counts as dead, so the bar snaps to zero and Update runs the death sequence next
        // frame.
        if (heath.dimensions.x <= 0 || _fUpdateHeath_X * _iHp / 90 < 0.5f)
        {
            GameObject.Find("SoundManager").SendMessage("play_audio_pig_medium_death", SendMessageOptions.DontRequireReceiver);
            heath.dimensions = new Vector2(0, _fUpdateHeath_Y);
        }
        else
        {
            GameObject.Find("SoundManager").SendMessage("play_audio_hit", SendMessageOptions.DontRequireReceiver);
            heath.dimensions = new Vector2(_fUpdateHeath_X, _fUpdateHeath_Y);
        }

    }

    int attack_damage()
    {
        // Stage 1 gives 7; the same table sets the projectile's damage.
        return _iArrDamage[_iCurrentStage - 1];
    }

    public void setHitDamage(int value)
    {
        _iHitDamage = value;
    }

    int getHitDamage()
    {
        return _iHitDamage;
    }

    /// <summary>
    /// Halts the machine for the given time without touching the counter, the tint or the animator.
    /// </summary>
    IEnumerator hit_damage(float time)
    {
        isDeath = true;
        yield return new WaitForSeconds(time);
        isDeath = false;
    }

    /// <summary>
    /// A 0.1-second red flash that pauses the animator.
    /// </summary>
    IEnumerator hit_damage_axe(float time)
    {
        _iHitEffects++;
        isDeath = true;
        animator.speed = 0;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].GetComponent<SpriteRenderer>().color = Color.red;
        }
        yield return new WaitForSeconds(time);
        // If another effect is still running, this one leaves state to it. For example, axe at 0 s
        // and ice at 0.05 s: the axe ends with the counter at 1 and returns, and the ice restores
        // everything later.
        if (--_iHitEffects > 0) yield break;
        isDeath = false;
        animator.speed = animator_speed;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].GetComponent<SpriteRenderer>().color = new Color(255, 144, 100, 255);
        }
    }

    IEnumerator hit_damage_ice(float time)
    {
        _iHitEffects++;
        isDeath = true;
        // Raised so other effects can't start during the freeze.
        _bIced = true;
        animator.speed = 0;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].GetComponent<SpriteRenderer>().color = new Color32(0, 255, 255, 255);
        }
        yield return new WaitForSeconds(time);
        if (--_iHitEffects > 0) yield break;
        isDeath = false;
        _bIced = false;
        animator.speed = animator_speed;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
    }

    IEnumerator hit_damage_fire(float time)
    {
        _iHitEffects++;
        isDeath = true;
        animator.speed = 0;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255, 69, 0, 255);
        }
        yield return new WaitForSeconds(time);
        if (--_iHitEffects > 0) yield break;
        isDeath = false;
        animator.speed = animator_speed;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    /// <summary>
    /// Unlike the other effects, this one doesn't set the animator speed to 0, but at the end it
    /// still restores the saved speed.
    /// </summary>
    IEnumerator hit_damage_light(float time)
    {
        _iHitEffects++;
        isDeath = true;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].GetComponent<SpriteRenderer>().color = Color.yellow;
        }
        yield return new WaitForSeconds(time);
        if (--_iHitEffects > 0) yield break;
        isDeath = false;
        animator.speed = animator_speed;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    /// <summary>
    /// Holds the machine still for 2 seconds, then lets it walk again.
    /// </summary>
    IEnumerator delay()
    {
        isMove = true;
        yield return new WaitForSeconds(2);
        isMove = false;
    }

    void destroy()
    {
        // Removes the root machine object.
        Destroy(machine_3.gameObject);
    }

    void fade_complete()
    {
        // Removes the object this script sits on.
        Destroy(this.gameObject);
    }
}
