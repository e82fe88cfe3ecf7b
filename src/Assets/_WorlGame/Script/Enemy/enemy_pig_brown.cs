/*
 * Drives one brown pig enemy. It walks at a fixed velocity each frame, stops to attack at a
 * "Battle" or "Tower" trigger, and freezes with a colour tint when axe, fire, ice or light hits
 * arrive. Start reads the saved "current_stage", which indexes the per-stage health and damage
 * tables. updateHeathEnemy turns each hit into a narrower health bar, and Update treats a
 * zero-width bar as death: it may drop coins, then calls destroy, which fades the corpse and
 * removes the object. Overlapping hit effects share one counter, so only the last one to end
 * restores normal state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class enemy_pig_brown : MonoBehaviour {

	public Vector3 _speed;
	/// <summary>
	/// tower is taken from the parent of the "Battle" trigger. It stays null when the pig stops at
	/// a "Tower" trigger instead, and then skill_pig_brown_active deals no damage.
	/// </summary>
	public GameObject live,die,skill,tower;
	public tk2dSlicedSprite heath;
	public GameObject hp;
    public GameObject[] bodys;

	private int _iHp,_iCurrentStage,_iHitDamage;
	private float _fUpdateHeath_X, _fUpdateHeath_Y;
	/// <summary>
	/// isMove switches walking to attacking, and isDeath pauses both while a hit effect runs. isDie
	/// starts true and is cleared by the first death check, so coins and destroy run once.
	/// </summary>
	private bool isMove,isDeath,isDie = true;
    
	private Animator animator;
	private float animator_speed;
	private bool _bIced;
	private int _iHitEffects;

    /// <summary>
    /// These tables are read at stage minus one, so with 40 entries the saved stage must be 1 to
    /// 40; at stage 1 the pig has 9 health and deals 2 damage.
    /// </summary>
    int[] _iArrDamage = {2,2,3,3,4,4,5,5,6,6,
						 7,7,8,8,9,9,10,10,11,11,
						 12,12,13,13,14,14,15,15,16,
						 16,17,17,18,18,19,19,20,20,21,21};

	int[] _iArrHeath = {
						9,10,11,12,13,14,15,16,17,18,
						19,20,21,22,23,24,25,26,27,28,
						29,30,31,32,33,34,35,36,37,38,
						39,40,41,42,43,44,45,46,47,48
						};
	int[] _iArrMoney = {
						3,4,5,6,7,8,9,10,11,12,13,
						14,15,16,17,18,19,20,21,22,
						23,24,25,26,27,28,29,30,31,
						32,33,34,35,36,37,38,39,40,41,42
						};
	/// <summary>
	/// Durations in seconds, indexed by the saved skill level, which must be 0 to 5; ice at level 3
	/// freezes for 7 seconds.
	/// </summary>
	int[] _iIceFreeze = {5,5,5,7,7,7};
    int[] _iFireStun = {1,1,1,2,2,2};
    int[] _iLightParalyze = {1,1,1,2,2,2};

	void Awake(){
        // This is an exact float comparison on spawn height, so a y that differs even slightly
        // from these values falls through to the last layer.
        if (this.transform.position.y == -3.2f){
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy28";
			}
		}else if(this.transform.position.y == -2.5f){
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy15";
			}
		}else{
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy2";
			}
		}
	} 

	void Start () {
		animator = GetComponent<Animator> ();
		animator_speed = animator.speed;
        _iCurrentStage = ES2.Load<int>("current_stage");
        _iHp = _iArrHeath [_iCurrentStage-1];
        heath = heath.GetComponent<tk2dSlicedSprite> ();
        // The starting width becomes the running value that each hit subtracts from, and the
        // height is reused unchanged.
        _fUpdateHeath_X = heath.GetComponent<tk2dSlicedSprite>().dimensions.x;
        _fUpdateHeath_Y = heath.GetComponent<tk2dSlicedSprite>().dimensions.y;

	}
	

	void Update () {
        if (!isDeath && !isMove){
			this.transform.Translate(_speed * Time.deltaTime);
		}else if(!isDeath && isMove){
			animator.SetBool("attack",true);
		}
        // Death is read from the bar width, which updateHeathEnemy sets to zero, so this fires on
        // the next frame.
        if (heath.GetComponent<tk2dSlicedSprite>().dimensions.x <= 0 && isDie ){
            isDie = false;
		if(Random.Range(0,2) == 0){
                GameObject coin = Resources.Load<GameObject>("Coin");
                // setCoin changes the loaded prefab itself, and the clones made in switch_coin
                // copy that value.
                coin.GetComponent<Coin>().setCoin(1);
				// Coin count rises in bands of five stages: stages 1–5 give one coin, 6–10 two,
				// 11–15 three, 16–20 four and higher stages five, so stage 12 drops three coins in
				// a triangle.
				if(_iCurrentStage <= 5){
                    switch_coin(1, coin);
				}else if(_iCurrentStage > 5 && _iCurrentStage <= 10){
                    switch_coin(2, coin);
				}else if(_iCurrentStage > 10 && _iCurrentStage <= 15){
                    switch_coin(3, coin);
				}else if(_iCurrentStage > 15 && _iCurrentStage <= 20){
                    switch_coin(4, coin);
				}else{
                    switch_coin(5, coin);
				}
		}
            destroy();
        } 
    }
    
    

	/// <summary>
	/// Lays out number clones as a single coin, a pair, a triangle, a square, or a square with a
	/// centre coin; a number outside 1–5 spawns nothing.
	/// </summary>
	void switch_coin(int number, GameObject gameobject){
		switch(number){
		case 1:
			Instantiate (gameobject, transform.position, Quaternion.identity);
			break;

		case 2:
			Instantiate (gameobject, new Vector3(transform.position.x, transform.position.y , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x+0.12f, transform.position.y , transform.position.z), Quaternion.identity);
			break;
		case 3:
			Instantiate (gameobject, new Vector3(transform.position.x, transform.position.y , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x+0.12f,transform.position.y - 0.15f , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x-0.12f,transform.position.y - 0.15f , transform.position.z), Quaternion.identity);
			break;
		case 4:
			Instantiate (gameobject, new Vector3(transform.position.x, transform.position.y , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x+0.15f, transform.position.y  , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x+0.15f, transform.position.y - 0.15f , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x, transform.position.y - 0.15f , transform.position.z), Quaternion.identity);
			break;
		case 5:
			Instantiate (gameobject, new Vector3(transform.position.x, transform.position.y , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x+0.15f, transform.position.y  , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x+0.15f, transform.position.y - 0.15f , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x, transform.position.y - 0.15f , transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3(transform.position.x+0.075f, transform.position.y - 0.075f , transform.position.z), Quaternion.identity);
			break;
		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "Battle"){
			tower = coll.gameObject.transform.parent.gameObject;
			isMove = true;
		}else if(coll.gameObject.tag == "Axe1"){
			// Axe, light and fire hits are ignored while iced, but a new ice hit always starts
			// another freeze.
			if(!_bIced){
				StartCoroutine(hit_damage_axe(0.1f));
			}
		}else if(coll.gameObject.tag == "Light"){
			if(!_bIced){
				StartCoroutine(hit_damage_light(_iLightParalyze[ES2.Load<int>("light_level_skill")]));
			}
		}else if(coll.gameObject.tag == "Ice"){
			StartCoroutine(hit_damage_ice(_iIceFreeze[ES2.Load<int>("ice_level_skill")]));
		}
		else if(coll.gameObject.tag == "Fire"){
			if(!_bIced){
				StartCoroutine(hit_damage_fire(_iFireStun[ES2.Load<int>("fire_level_skill")]));
			}
		}else if(coll.gameObject.tag == "Tower"){
			isMove = true;
		}
	}

	/// <summary>
	/// Deals the stage's attack damage to the recorded tower, if there is one, and shows the skill
	/// object until skill_pig_brown_unactive hides it.
	/// </summary>
	public void skill_pig_brown_active(){
		if(tower != null) {
			tower.GetComponent<Tower>().update_heath_tower(attack_damage());
		}
		skill.SetActive(true);
	}

	public void skill_pig_brown_unactive(){
		skill.SetActive(false);
	}

    //Ham cap nhap thanh mau cho enemy
    public void updateHeathEnemy(float value){
		GameObject _effect = (GameObject)Instantiate (hp, new Vector3(this.transform.position.x - 0.2f, this.transform.position.y + 0.8f, 0 ), Quaternion.identity);
		_effect.transform.parent = this.gameObject.transform;
		_effect.GetComponent<hp>()._fValueHp = value;
        // _iHp stays at the maximum and acts as the scale: with 9 health, a hit of 3 removes
        // 3*90/9 = 30 width.
        _fUpdateHeath_X -= value*90/_iHp;

		// Converting the width back to health and treating less than half a point as dead zeroes
		// the bar instead of leaving a sliver.
		if(heath.GetComponent<tk2dSlicedSprite>().dimensions.x <= 0 || _fUpdateHeath_X * _iHp / 90 < 0.5f){
			GameObject.Find("SoundManager").SendMessage("play_audio_pig_medium_death",SendMessageOptions.DontRequireReceiver);
			heath.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2 (0 , _fUpdateHeath_Y);
		}else{
			GameObject.Find("SoundManager").SendMessage("play_audio_hit",SendMessageOptions.DontRequireReceiver);
			heath.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2 (_fUpdateHeath_X , _fUpdateHeath_Y);
		}
	}

    int attack_damage(){
		return _iArrDamage [_iCurrentStage - 1];
	}

	public void setHitDamage(int value){
		_iHitDamage = value;
	}
    
    int getHitDamage(){
		return _iHitDamage;
	}

	//effect animation bullet
	IEnumerator hit_damage(float time){
		isDeath = true;
		yield return new WaitForSeconds(time);
		isDeath = false;
	}

	//effect den do
	IEnumerator hit_damage_axe(float time){
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0;
		for (var i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = Color.red;
		}
		yield return new WaitForSeconds(time);
		// If another effect started during the wait, this one leaves the restoring to whichever
		// ends last. For example, an axe hit at 0 s and an ice hit at level 0 at 0.05 s are undone
		// by the ice coroutine about 5 s later.
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for (var i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = new Color (255f, 144f, 100f, 255f);
		}
	}

	IEnumerator hit_damage_ice(float time){
		_iHitEffects++;
		isDeath = true;
		_bIced = true;
		animator.speed = 0;
		for (var i = 0; i < bodys.Length; i++) {
			bodys[i].GetComponent<SpriteRenderer>().color = new Color32(0,255,255,255);
		}
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		_bIced = false;
		animator.speed = animator_speed;
		for (var i = 0; i < bodys.Length; i++) {
			bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		}
	}

	IEnumerator hit_damage_fire(float time){
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0;
		for (var i = 0; i < bodys.Length; i++) {
			bodys[i].GetComponent<SpriteRenderer>().color = new Color32(255,69,0,255);
		}
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for (var i = 0; i < bodys.Length; i++) {
			bodys[i].GetComponent<SpriteRenderer>().color = Color.white;
		}
	}

	IEnumerator hit_damage_light(float time){
		_iHitEffects++;
		isDeath = true;
		for (var i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = Color.yellow;
		}
		yield return new WaitForSeconds(time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for (var i = 0; i < bodys.Length; i++) {
			bodys[i].GetComponent<SpriteRenderer>().color = Color.white;
		}
	}

	//effect animation
	IEnumerator delay(){
		isMove = true;
		yield return new WaitForSeconds(2f);
		isMove  = false;
	}

	/// <summary>
	/// Halts walking, swaps the live body for the corpse and disables the collider so no more
	/// triggers arrive. iTween then fades the corpse to zero alpha over one second and calls
	/// fade_complete, which destroys the object.
	/// </summary>
	void destroy(){
		isMove = true;
		die.SetActive (true);
		live.SetActive (false);
		this.gameObject.GetComponent<Collider2D> ().enabled = false;
		iTween.FadeTo(die, iTween.Hash("alpha",0, "time",1,"oncomplete","fade_complete","oncompletetarget",this.gameObject));
	}

	void fade_complete(){
		Destroy (this.gameObject);
	}
}
