/*
 * Drives one small enemy: it walks by _speed until it touches a tower or battle trigger, then
 * deals stage-scaled damage once, switches to its death sprite and fades out. Hit points and
 * damage come from tables indexed by the saved current stage, read in Start. Incoming damage
 * arrives through updateHeathEnemy, which shrinks the health bar width; Update sees the bar at
 * zero, may drop coins and starts the same fade. Skill hits run coroutines that halt and tint the
 * body, sharing a counter so only the last effect to end restores the enemy.
 */
using UnityEngine;
using System.Collections;

public class enemy_small_bum : MonoBehaviour 
{
	/// <summary>
	/// Displacement per second passed to Translate each frame while walking, so it is applied in
	/// local space.
	/// </summary>
	public Vector3 _speed;
	public GameObject  live;
	public GameObject  die;
	public GameObject  skill;
	public GameObject  tower;
	public tk2dSlicedSprite  heath;
	public GameObject  hp;
	/// <summary>
	/// Sprite parts whose sorting layer is set in Awake and whose colour the hit effects tint and
	/// restore.
	/// </summary>
	public GameObject[] bodys;	
	/// <summary>
	/// Set once the enemy reaches a tower or battle trigger or starts dying; it stops walking and
	/// makes Update keep requesting the attack animation.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// True while a hit effect holds the enemy; it blocks both walking and the attack animation in
	/// Update.
	/// </summary>
	private bool isDeath;
	/// <summary>
	/// Starts true and is cleared the first time Update sees an empty bar, so coins and the fade
	/// run once.
	/// </summary>
	private bool isDie = true;

	private Animator animator;
	
	private float animator_speed;
	
    /// <summary>
    /// Maximum hit points for this stage, used to scale damage against the bar's width of 90.
    /// </summary>
    private int _iHp;
	private int _iCurrentStage;
	private int _iHitDamage;
	/// <summary>
	/// Stage tables read at index current stage minus one, so stages 1 to 40 map to entries 0 to
	/// 39; stage 1 gives 2 damage and 12 hit points, stage 40 gives 21 and 51.
	/// </summary>
	private int[] _iArrDamage = new int[] {2,2,3,3,4,4,5,5,6,6,7,7,8,8,9,9,10,10,11,11,12,12,13,13,14,14,15,15,16,16,17,17,18,18,19,19,20,20,21,21};
	private int[] _iArrHeath = new int[] {12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36,37,38,39,40,41,42,43,44,45,46,47,48,49,50,51};
	private int[] _iArrMoney = new int[] {5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36,37,38,39,40,41,42,43,44};
	/// <summary>
	/// Effect durations in seconds, indexed directly by the saved skill level, so levels 0 to 5;
	/// ice holds 5 or 7 seconds, fire and light 1 or 2.
	/// </summary>
	private int[] _iIceFreeze = new int[] {5,5,5,7,7,7};
	private int[] _iFireStun = new int[] {1,1,1,2,2,2};
	private int[] _iLightParalyze = new int[] {1,1,1,2,2,2};
	/// <summary>
	/// Current bar width and fixed bar height, cached in Start; each hit subtracts from the width.
	/// </summary>
	private float _fUpdateHeath_X;
	private float _fUpdateHeath_Y;
	
	/// <summary>
	/// True while frozen; axe, fire and light hits are ignored until the freeze ends.
	/// </summary>
	private bool _bIced = false;	
	/// <summary>
	/// Number of hit coroutines still running; each decrements it on finishing and only the one
	/// reaching zero restores speed, colour and movement.
	/// </summary>
	private int _iHitEffects;
	
	void Awake()
	{
		// Picks one sorting layer for every body part from the exact spawn height; any height
		// other than the two listed gets the third layer.
		if(this.transform.position.y == -3.2f)
		{
			for(int i = 0; i < bodys.Length; i ++)
			bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy33";
		}
		else if(this.transform.position.y == -2.5f)
		{
			for(int i = 0; i < bodys.Length; i ++)
			bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy20";
		}
		else
		{
			for(int i = 0; i < bodys.Length; i ++)
			bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy7";
		}
	}
	
	// Use this for initialization
	void Start () 
	{	
		// The Animator's normal speed is kept so hit effects can set it to zero and put it back.
		animator = GetComponent<Animator>();
		animator_speed = animator.speed;

		// The saved stage must be between 1 and 40, or the table lookups here and in attack_damage
		// go out of range.
		_iCurrentStage = ES2.Load<int>("current_stage");
		_iHp = _iArrHeath[_iCurrentStage-1];
	
		heath = heath.GetComponent <tk2dSlicedSprite>();
		_fUpdateHeath_X = heath.dimensions.x;
		_fUpdateHeath_Y = heath.dimensions.y;

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Walk while neither held nor engaged; once engaged, the attack flag is set again every
		// frame.
		if(!isDeath && !isMove)
		{
			transform.Translate(_speed * Time.deltaTime);
		}
		else if(!isDeath && isMove)
		{
			animator.SetBool("attack",true);

		}
		
		// An empty bar is the death signal; isDie limits this branch to one run.
		if(heath.dimensions.x <=0 && isDie)
		{
			isDie = false;
			// Range with int bounds excludes the upper one, so this returns 0 or 1 and half of
			// deaths drop coins.
			if(Random.Range(0, 2) == 0)
			{	
				GameObject coin_prefab = Resources.Load<GameObject>("Coin");
				// setCoin runs on the loaded prefab itself, so every coin instantiated below
				// starts from that value.
				coin_prefab.GetComponent<Coin> ().setCoin (2);
				// One more coin every five stages: stages 1 to 5 drop one, 6 to 10 two, 21 and up
				// five; stage 12 lands in the third band and gets three.
				if(_iCurrentStage<=5)
				{
					switch_coin(1, coin_prefab);
				}
				else if(_iCurrentStage > 5 && _iCurrentStage <= 10)
				{
					switch_coin(2, coin_prefab);
				}else if(_iCurrentStage > 10 && _iCurrentStage <= 15)
				{
					switch_coin(3, coin_prefab);
				}else if(_iCurrentStage > 15 && _iCurrentStage <= 20)
				{
					switch_coin(4, coin_prefab);
				}else if(_iCurrentStage > 20)
				{
					switch_coin(5, coin_prefab);
				}
			}
			destroy();
		}
	}
	
	/// <summary>
	/// Spawns number copies of the coin in a small cluster, offset at most 0.15 right and 0.15
	/// down; numbers outside 1 to 5 spawn nothing.
	/// </summary>
	void switch_coin(int number,GameObject gameobject)
	{
		switch(number)
		{
			case 1:
				Instantiate(gameobject,transform.position,Quaternion.identity);
				break;
			case 2:
				Instantiate(gameobject,new Vector3(transform.position.x, transform.position.y, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x + 0.15f, transform.position.y, transform.position.z),Quaternion.identity);
				break;
			case 3:
				Instantiate(gameobject,new Vector3(transform.position.x, transform.position.y, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x + 0.12f, transform.position.y - 0.15f, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x - 0.12f, transform.position.y - 0.15f, transform.position.z),Quaternion.identity);
				break;
			case 4:
				Instantiate(gameobject,new Vector3(transform.position.x, transform.position.y, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x + 0.15f, transform.position.y, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x + 0.15f, transform.position.y - 0.15f, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x, transform.position.y - 0.15f, transform.position.z),Quaternion.identity);
				break;
			case 5:
				Instantiate(gameobject,new Vector3(transform.position.x, transform.position.y, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x + 0.15f, transform.position.y, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x + 0.15f, transform.position.y - 0.15f, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x, transform.position.y - 0.15f, transform.position.z),Quaternion.identity);
				Instantiate(gameobject,new Vector3(transform.position.x + 0.075f, transform.position.y - 0.075f, transform.position.z),Quaternion.identity);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Reacts by tag to battle zones, towers and skill hits; other tags are ignored.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Battle")
		{
			// The tower behind the battle trigger is remembered so skill_pig_small_active can
			// damage it again.
			tower =  coll.gameObject.transform.parent.gameObject;
			isMove = true;
			die.SetActive(true);
			live.SetActive(false);
			// Disabling the collider stops further triggers, so the tower takes this damage once
			// per enemy.
			gameObject.GetComponent<Collider2D>().enabled = false;

			tower.GetComponent<Tower>().update_heath_tower(attack_damage());


			// Fades the death sprite from 1 to 0 over 0.5 s after a 0.2 s delay, calling FadeOut
			// each step and fade_complete at the end.
			iTween.ValueTo(gameObject, iTween.Hash("from", 1 , "to", 0,"delay",0.2,"time", 0.5, "onupdate", "FadeOut", "onComplete", "fade_complete","easeType", iTween.EaseType.linear)); 
		
		}
		else if(coll.gameObject.tag =="Axe1")
		{
			if(!_bIced)
			StartCoroutine(hit_damage_axe(0.1f));
		}
		else if(coll.gameObject.tag == "Light")
		{
			if(!_bIced)
			StartCoroutine(hit_damage_light(_iLightParalyze[ES2.Load <int> ("light_level_skill")]));
		}
		else if(coll.gameObject.tag == "Ice")
		{
			// Ice is not blocked by _bIced, so a second freeze adds another counted effect and the
			// enemy stays frozen until the later one ends.
			StartCoroutine(hit_damage_ice(_iIceFreeze[ES2.Load <int> ("ice_level_skill")]));
		}
		else if(coll.gameObject.tag == "Fire")
		{
			if(!_bIced)
			StartCoroutine(hit_damage_fire(_iFireStun[ES2.Load <int> ("fire_level_skill")]));
		}
		else if(coll.gameObject.tag == "Tower")
		{
			// Same as the battle case, but damages the touched tower directly without storing it
			// in tower.
			isMove = true;
			die.SetActive(true);
			live.SetActive(false);
			gameObject.GetComponent<Collider2D>().enabled = false;

			coll.gameObject.GetComponent<Tower>().update_heath_tower(attack_damage());

			iTween.ValueTo(gameObject, iTween.Hash("from", 1 , "to", 0,"delay",0.2,"time", 0.5, "onupdate", "FadeOut", "onComplete", "fade_complete","easeType", iTween.EaseType.linear)); 


		}
	}
	/// <summary>
	/// Deals stage damage again to the remembered tower, if one is set, and shows the skill object;
	/// skill_pig_small_unactive hides it.
	/// </summary>
	public void skill_pig_small_active()
	{
		if(tower != null)
		{
			tower.GetComponent<Tower>().update_heath_tower(attack_damage());
		}
		skill.SetActive(true);
	}
	public void skill_pig_small_unactive()
	{
		skill.SetActive(false);
	}
	
	
	/// <summary>
	/// Spawns a floating number showing value, then shrinks the bar in proportion to max hit
	/// points: with _iHp 12, a 3-point hit removes 3 * 90 / 12 = 22.5 width.
	/// </summary>
	public void updateHeathEnemy(float value)
	{
		GameObject _hp = (GameObject) Instantiate(this.hp, new Vector3(transform.position.x - 0.2f, transform.position.y + 0.8f, 0), Quaternion.identity);
		_hp.transform.parent = gameObject.transform;
		_hp.GetComponent<hp>()._fValueHp = value;
		
		_fUpdateHeath_X -= value * 90 / _iHp;
		
		// Dies once the remaining width maps back to under half a hit point: with _iHp 12, width 4
		// gives 4 * 12 / 90 ≈ 0.53 and survives, width 3 gives 0.4 and the bar is zeroed.
		if(heath.dimensions.x <=0 || _fUpdateHeath_X * _iHp / 90 < 0.5f)
		{
			GameObject.Find("SoundManager").SendMessage("play_audio_pig_small_death",SendMessageOptions.DontRequireReceiver);
			// Zero width is what the death branch in Update looks for on the next frame.
			heath.dimensions = new Vector2(0, _fUpdateHeath_Y);
		}
		else
		{
			GameObject.Find("SoundManager").SendMessage("play_audio_hit",SendMessageOptions.DontRequireReceiver);
			heath.dimensions = new Vector2(_fUpdateHeath_X, _fUpdateHeath_Y);
		}
	}
	
	
	private int attack_damage()
	{
		return _iArrDamage[_iCurrentStage-1];
	}
	
	public void setHitDamage(int value)
	{
		_iHitDamage = value;
	}
	
	private int getHitDamage()
	{
		return _iHitDamage;
	}
	
	/// <summary>
	/// Each hit coroutine raises the shared counter, halts movement and animation and tints the
	/// body, waits, then leaves the restore to whichever effect ends last.
	/// </summary>
	private IEnumerator hit_damage_axe(float time)
	{
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0;
	
		for(int i = 0; i < bodys.Length; i ++)
		bodys[i].GetComponent<SpriteRenderer>().color = Color.red;
		
		yield return new WaitForSeconds(time);
		// Another effect started during the wait, so that one does the restore when it ends.
		if (--_iHitEffects > 0) yield break;
		
		isDeath = false;
		animator.speed = animator_speed;
		
		for(int i = 0; i < bodys.Length; i ++)
		bodys[i].GetComponent<SpriteRenderer>().color = new Color (255f,144f,100f,255f);
		
	}
	
	/// <summary>
	/// Only this coroutine clears _bIced, and only when it is the last effect running.
	/// </summary>
	private IEnumerator hit_damage_ice(float time)
	{
		_iHitEffects++;
		isDeath = true;
		_bIced = true;
		animator.speed = 0;
		
		for(int i = 0; i < bodys.Length; i ++)
		bodys[i].GetComponent<SpriteRenderer>().color = new Color32 (0, 255, 255, 255);
		
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		
		isDeath = false;
		_bIced = false;
		animator.speed = animator_speed;
		
		for(int i = 0; i < bodys.Length; i ++)
		bodys[i].GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 255); 
	}
	
	private IEnumerator hit_damage_fire(float time)
	{
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0;
		
		for(int i = 0; i < bodys.Length; i ++)
		bodys[i].GetComponent<SpriteRenderer>().color = new Color32 (255, 69, 0, 255);
		
		
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		
		isDeath = false;
		animator.speed = animator_speed;
		
		for(int i = 0; i < bodys.Length; i ++)
		bodys[i].GetComponent<SpriteRenderer>().color = Color.white;
	}
	
	/// <summary>
	/// Halts movement with a yellow tint for the paralysis time, with the same shared-counter
	/// restore.
	/// </summary>
	private IEnumerator hit_damage_light(float time)
	{
		_iHitEffects++;
		isDeath = true;				
		
		for(int i = 0; i < bodys.Length; i ++)
		bodys[i].GetComponent<SpriteRenderer>().color = Color.yellow; 
		
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		
		isDeath = false;		
		animator.speed = animator_speed;
		
		for(int i = 0; i < bodys.Length; i ++)
		bodys[i].GetComponent<SpriteRenderer>().color =  Color.white;
		
	}
	
	/// <summary>
	/// Death path from Update: the same switch to the death sprite and fade as a tower hit, but
	/// without dealing damage.
	/// </summary>
	private void destroy()
	{
		isMove = true;
		die.SetActive(true);
		live.SetActive(false);
		gameObject.GetComponent<Collider2D>().enabled = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1 , "to", 0,"delay",0.2,"time", 0.5, "onupdate", "FadeOut", "onComplete", "fade_complete","easeType", iTween.EaseType.linear)); 
	}
	
	/// <summary>
	/// iTween calls this each step with the tweened value, used as the death sprite's alpha.
	/// </summary>
	private void FadeOut(float value)
	{
		die.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,value);
	}
	
	/// <summary>
	/// Removes the whole enemy once the fade ends.
	/// </summary>
	private void fade_complete()
	{
		Destroy(gameObject);
	}
}
