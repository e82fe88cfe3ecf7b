/*
 * Runs a smaller enemy through the same cycle of walking, attacking, status effects and death.
 * Awake first picks a sprite sorting layer from king's height. Start then loads per-stage health,
 * damage and reward, and records the health bar's size. Update moves the parent until a trigger or
 * attack() sets isMove, and it drops coins and calls destroy once updateHeathEnemy empties the
 * bar. Trigger hits start status coroutines that stop motion and animation and count themselves in
 * _iHitEffects, so only the last one to end restores the enemy.
 */
using UnityEngine;
using System.Collections;

public class enemy_pig_king_small : MonoBehaviour {
	
	//Vector3 _speed.
	public Vector3 _speed;

	//live.
	public GameObject live;
	
	//die.
	public GameObject die;
	
	//hp.
	public GameObject hp;
	
	//skill.
	public GameObject skill;
	
	//tower.
	public GameObject tower;
	
	//heath_bar.
	public GameObject[] bodys;
	
	public tk2dSlicedSprite heath;
	
	//check_destroy
	private bool isDie= true;
	
	public GameObject king;
	
	//Heath init.
	private int _iHp;
	
	/// <summary>
	/// Tables indexed by current_stage - 1, so the saved stage must be 1..40; stage 5 reads entry 4
	/// and gets 4 damage, 34 health and 10 coins.
	/// </summary>
	private int[] _iArrDamage = {2,2,3,3,4,4,5,5,6,6,
											7,7,8,8,9,9,10,10,11,11,
											12,12,13,13,14,14,15,15,16,16,
											17,17,18,18,19,19,20,20,21,21};
	
	private int[] _iArrHeath = {30, 31, 32, 33, 34, 35, 36, 37, 38,39, 
											    40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 
											    50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 
												60, 61, 62, 63, 64, 65, 66, 67, 68, 69};
	
	private int[] _iArrMoney = {10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 
										   20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 
										   30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 
										   40, 40, 40, 40, 40, 40, 40, 40, 40, 40 
										   };
	
	private int _iCurrentStage;
	
	private int _iHitDamage;
	
	private float _fUpdateHeath_X;
	
	private float _fUpdateHeath_Y;
	
	public bool isMove;
	
	private bool isDeath;
	
	private bool isCheck;
	
	//Animator.
	private Animator animator;
	
	private float animator_speed;
	
	/// <summary>
	/// Durations in seconds chosen by each element's saved skill level, which must be 0..5; a fire
	/// level of 4 stuns for 2 seconds.
	/// </summary>
	private int[] _iIceFreeze = {5,5,5,7,7,7};
	private int[] _iFireStun = {1,1,1,2,2,2};
	private int[] _iLightParalyze = {1,1,1,2,2,2};
	
	/// <summary>
	/// _bIced makes non-ice hits start nothing; _iHitEffects holds how many effect coroutines are
	/// still waiting.
	/// </summary>
	private bool _bIced;
	private int _iHitEffects;
	
	//Awake.
	void Awake()
	{
		// king must be assigned before Awake runs. An exact y of -3.2 or -2.5 each selects its own
		// sorting layer, and any other height falls back to Enemy6.
		if(king.transform.position.y == -3.2f)
		{
			for(int i =0; i< bodys.Length; i++)
				bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy32";
		}
		else if(king.transform.position.y == -2.5f)
		{
			for(int i =0; i< bodys.Length; i++)
				bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy19";
		}
		else {
			for(int i =0; i< bodys.Length; i++)
				bodys[i].GetComponent<SpriteRenderer>().sortingLayerName = "Enemy6";
		}
	}
	
	void Start()
	{
		//Get components.
		animator = GetComponent<Animator>();
		
		// Stored so the coroutines can restore this rate after pausing the animation with a speed
		// of zero.
		animator_speed = animator.speed;
		
		_iCurrentStage = ES2.Load<int>("current_stage");
		
		_iHp = _iArrHeath[_iCurrentStage-1];
		
		heath = heath.GetComponent<tk2dSlicedSprite>();
		
		// The initial width is what later damage is subtracted from; the height is reused
		// unchanged on each resize.
		_fUpdateHeath_X = heath.dimensions.x;
		
		_fUpdateHeath_Y = heath.dimensions.y;
	}
	
	/// <summary>
	/// While isDeath is set by an effect, neither branch runs and the enemy stays put; otherwise it
	/// walks at _speed per second until isMove turns on, then stops and plays the attack animation.
	/// </summary>
	void Update()
	{
		//Move.
		if(!isDeath && !isMove)
		{
			transform.parent.Translate(_speed * Time.deltaTime);
		}
		else if(!isDeath && isMove)
		{
			transform.parent.Translate(Vector3.zero);
			animator.SetBool("attack", true);
		}
		
		//Destroy.
		if(heath.dimensions.x <= 0 && isDie)
		{
			// Reset before spawning so this block runs a single time even though the bar remains
			// at zero afterwards.
			isDie = false;
			GameObject coin = Resources.Load<GameObject>("Coin");
			// setCoin is called on the prefab itself, so every clone made below carries this
			// stage's reward; the five coins spread over at most 0.15 units right and down.
			coin.GetComponent<Coin>().setCoin(_iArrMoney[_iCurrentStage-1]);
			//Add coins.
			Instantiate(coin, new Vector3(transform.position.x, transform.position.y, transform.position.z),Quaternion.identity);
			Instantiate(coin, new Vector3(transform.position.x + 0.15f, transform.position.y, transform.position.z),Quaternion.identity);
			Instantiate(coin, new Vector3(transform.position.x+0.15f, transform.position.y- 0.15f, transform.position.z),Quaternion.identity);
			Instantiate(coin, new Vector3(transform.position.x, transform.position.y- 0.15f, transform.position.z),Quaternion.identity);
			Instantiate(coin, new Vector3(transform.position.x+ 0.075f, transform.position.y- 0.075f, transform.position.z),Quaternion.identity);
			destroy();
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Battle"){
			// Entering the battle zone halts movement so Update plays the attack animation.
			isMove= true;
		}
		
		if(coll.gameObject.tag == "Axe1"){
			GameObject.Find("SoundManager").SendMessage("play_audio_hit", SendMessageOptions.DontRequireReceiver);
				// A frozen enemy ignores axe, light and fire effects, but the axe sound is still
				// played.
				if(!_bIced)
				StartCoroutine(hit_damage_axe(0.1f));
		}
		
		if(coll.gameObject.tag == "Light"){
			if(!_bIced)
			{
				StartCoroutine(hit_damage_light(_iLightParalyze[ES2.Load<int>("light_level_skill")]));
			}
		}
		
		if(coll.gameObject.tag == "Ice"){
			// Freezing is allowed while already frozen; the extra count keeps the first freeze
			// from ending the second.
			StartCoroutine(hit_damage_ice(_iIceFreeze[ES2.Load<int>("ice_level_skill")]));
		}
		
		if(coll.gameObject.tag == "Fire"){
			if(!_bIced)
			{
				StartCoroutine(hit_damage_fire(_iFireStun[ES2.Load<int>("fire_level_skill")]));
			}
		}
		//Hit tower.
		if(coll.gameObject.tag == "Tower"){
			// Latched here so attack() and move() stop changing movement after the tower is
			// reached.
			isCheck = true;
			tower = coll.gameObject;
			isMove = true;
		}
	}
	
	public void skill_pig_king_active()
	{
		// Damage is set on the loaded prefab, so the clone fired from the skill anchor deals this
		// stage's value.
		GameObject skill_pig_king_small = Resources.Load<GameObject>("skill_pig_king_small");
		skill_pig_king_small.GetComponent<skill_pig_blu>()._fDamage = attack_damage();
		skill_pig_king_small.GetComponent<skill_pig_blu>().explode_clip_name = 1;
		Instantiate(skill_pig_king_small, skill.transform.position,Quaternion.identity);
	}
	

	//hit_and_run.
	private void hit_and_run(){
		isMove = true;
		isDeath = false;
	}
	
	//stop_hit_and_run.
	private void stop_hit_and_run(){
		isMove = false;
		isDeath = false;
	}
	
	public void updateHeathEnemy(float value)
	{
		// Creates the damage readout above the enemy as its child, so it moves along with it.
		GameObject _hp = (GameObject)Instantiate(hp, 
												 new Vector3(transform.position.x-0.2f, transform.position.y + 0.8f,0), 
												 Quaternion.identity);
		_hp.transform.parent = gameObject.transform;
		_hp.GetComponent<hp>()._fValueHp = value;
		// The bar loses 90/_iHp units per damage point, so with 34 health a 17-point hit removes
		// 45. Converting back with *_iHp/90 gives the remaining health, and under 0.5 the width is
		// forced to zero, which Update reads as death.
		_fUpdateHeath_X -=  value * 90 / _iHp;
		if(heath.dimensions.x <= 0 || _fUpdateHeath_X * _iHp / 90 < 0.5f)
		{
			heath.dimensions = new Vector2(0, _fUpdateHeath_Y);
		}
		else
		{
			heath.dimensions = new Vector2(_fUpdateHeath_X, _fUpdateHeath_Y);
		}
	}
	
	private int attack_damage() {
		return _iArrDamage[_iCurrentStage-1];
	}
	
	public void setHitDamage(int value){
		_iHitDamage = value;
	}
	
	private int getHitDamage(){
		return _iHitDamage;
	}
	
	//hit_damage.
	IEnumerator hit_damage(){
		isDeath = true;
		yield return new WaitForSeconds(0.1f);
		isDeath = false;
	}
	
	/// <summary>
	/// Each effect increments the counter, and after its wait it restores colour, speed and
	/// movement only if the decrement reaches zero. A fire stun that ends during a freeze therefore
	/// leaves the freeze untouched.
	/// </summary>
	IEnumerator hit_damage_axe(float time){
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0;
		for(int i =0; i < bodys.Length; i++)
			bodys[i].GetComponent<SpriteRenderer>().color = Color.red;
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for(int i =0; i < bodys.Length; i++)
			bodys[i].GetComponent<SpriteRenderer>().color = new Color(255,144,100,255);
	}
	
	IEnumerator hit_damage_ice(float time){
		_iHitEffects++;
		isDeath = true;
		// Stays set until the last running effect finishes, which keeps other elements from
		// starting new effects meanwhile.
		_bIced = true;
		animator.speed = 0;
		for(int i =0; i < bodys.Length; i++)
			bodys[i].GetComponent<SpriteRenderer>().color = new Color32(0,255,255,255);
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		_bIced = false;
		animator.speed = animator_speed;
		for(int i =0; i < bodys.Length; i++)
			bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
	}
	
	IEnumerator hit_damage_fire(float time)
	{
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0;
		for(int i =0; i < bodys.Length; i++)
			bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255,69,0,255);
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for(int i =0; i < bodys.Length; i++)
			bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
	}
	
	IEnumerator hit_damage_light(float time)
	{
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0;
		for(int i =0; i < bodys.Length; i++)
			bodys[i].GetComponent<SpriteRenderer>().color = Color.yellow;
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for(int i =0; i < bodys.Length; i++)
			bodys[i].GetComponent<SpriteRenderer>().color = Color.white;
	}	
	
	//destroy.
	private void destroy(){
		isMove= true;
		// Shows the dying visuals, hides the living ones and disables the collider to stop further
		// triggers; iTween fades the dying object out over one second, then calls fade_complete on
		// king.
		die.SetActive(true);
		live.SetActive(false);
		gameObject.GetComponent<Collider2D>().enabled = false;
		iTween.FadeTo(die, iTween.Hash("alpha", 0, "time", 1, "oncomplete", "fade_complete", "oncompletetarget", king));
	}
	
	//Call attack.
	public void attack(){
		// Skipped after the tower is reached, so outside callers cannot change the enemy's state
		// there.
		if(!isCheck)
		{
			isMove= true;
			gameObject.GetComponent<Animator>().SetBool("attack", true);
		}
	}
	//Call move.
	public void move(){
		// Also skipped at the tower; otherwise it clears isMove and the attack animation so Update
		// resumes walking.
		if(!isCheck)
		{
			isMove= false;
			gameObject.GetComponent<Animator>().SetBool("attack", false);
		}
	}
}
