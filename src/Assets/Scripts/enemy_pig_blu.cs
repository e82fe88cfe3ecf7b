/*
 * Drives one stage-scaled enemy that walks by _speed until a trigger tagged Battle or Tower stops
 * it and sets its attack animation. The stage saved with ES2 selects hit points and attack damage
 * from 40-entry tables, while saved skill levels set how long ice, fire and light hits last.
 * Damage reaches it through updateHeathEnemy, which shrinks the health bar. Update sees the bar
 * reach zero, may drop coins, and calls destroy, which swaps to the die sprite and fades it out
 * before removing the object. An active ice freeze stops the other hit effects from starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy_pig_blu : MonoBehaviour {
	public Vector3 _speed;

	/// <summary>
	/// Stage tables, indexed by stage minus one, with 40 entries each; for example, stage 7 gives
	/// damage 7 and 32 hit points.
	/// </summary>
	private int[] _iArrDamage = { 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13, 14, 14, 15, 15, 16, 16, 17, 17, 18, 18, 19, 19, 20, 20, 21, 21, 22, 22, 23, 23 };
	private int[] _iArrHeath = { 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65};
	private int[] _iArrMoney = { 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49 };
	/// <summary>
	/// Effect lengths in seconds, indexed by saved skill level 0 to 5; for example, ice level 3
	/// freezes for 7 seconds and fire level 0 stuns for 1.
	/// </summary>
	private int[] _iIceFreeze = { 5, 5, 5, 7, 7, 7 };
	private int[] _iFireStun = { 1, 1, 1, 2, 2, 2 };
	private int[] _iLightParalyze = { 1, 1, 1, 2, 2, 2 };
	/// <summary>
	/// live and die are swapped on death, and die is the object that gets faded out.
	/// </summary>
	public GameObject live;
	public GameObject die;
	public GameObject skill;
	public GameObject tower;
	private int _iHp;
	private int _iCurrentStage;
	private int _iHitDamage;
	private float _fUpdateHeath_X;
	private float _fUpdateHeath_Y;
	private bool isMove = false;
	private bool isDie = true;
	private bool isDeath;
	private Animator animator;
	private float animator_speed;
	public GameObject hp;
	public GameObject[] bodys;
	public tk2dSlicedSprite heath;

	// Use this for initialization
	void Awake () {
		// Exact height comparisons choose the sorting layer for all body sprites; any other y uses
		// the last layer.
		if (this.transform.position.y == -3.2f) {
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy30";
			}
		} else if (transform.position.y == -2.5f) {
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy17";
			}
		} else {
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy4";
			}
		}
	}
	void Start () {
		animator = GetComponent<Animator> ();
		animator_speed = animator.speed;
		// The stage must be 1 to 40 for the table lookups to stay in range.
		_iCurrentStage = ES2.Load<int> ("current_stage");
		_iHp = _iArrHeath [_iCurrentStage - 1];
		heath = heath.GetComponent<tk2dSlicedSprite> ();
		_fUpdateHeath_X = heath.dimensions.x;
		_fUpdateHeath_Y = heath.dimensions.y;
	}
	void Update () {
		// While an effect holds isDeath, the enemy neither moves nor sets the attack animation.
		if (!isDeath && !isMove) {
			transform.Translate (_speed * Time.deltaTime);
		} else if (!isDeath && isMove){
			animator.SetBool ("attack", true);
		}
		// Runs once: a 50% coin drop (coins set with 3) scaled by stage tier like the other
		// enemies, then destroy.
		if (heath.dimensions.x <= 0 && isDie) {
			isDie = false;
			if (Random.Range (0, 2) == 0) {
				GameObject coin = Resources.Load<GameObject> ("Coin");
				coin.GetComponent<Coin> ().setCoin (3);
				if (_iCurrentStage <= 5) {
					switch_coin (1, coin);
				} else if (_iCurrentStage > 5 && _iCurrentStage <= 10) {
					switch_coin (2, coin);
				} else if (_iCurrentStage > 10 && _iCurrentStage <= 15) {
					switch_coin (3, coin);
				} else if (_iCurrentStage > 15 && _iCurrentStage <= 20) {
					switch_coin (4, coin);
				} else {
					switch_coin (5, coin);
				}
			}
			// destroy runs whether or not coins dropped, and it starts the fade-out.
			destroy ();
		}
	}
	void switch_coin(int number, GameObject gameobject) {
		switch (number) {
		case 1:
			Instantiate (gameobject, transform.position, Quaternion.identity);
			break;
		case 2:
			Instantiate (gameobject, new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x + 0.12f, this.transform.position.y, this.transform.position.z), Quaternion.identity);
			break;
		case 3:
			Instantiate (gameobject, new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x + 0.12f, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x - 0.12f, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
			break;
		case 4:
			Instantiate (gameobject, new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x + 0.15f, this.transform.position.y, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x + 0.15f, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
			break;
		case 5:
			Instantiate (gameobject, new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x + 0.15f, this.transform.position.y, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x + 0.15f, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x, this.transform.position.y - 0.15f, this.transform.position.z), Quaternion.identity);
			Instantiate (gameobject, new Vector3 (this.transform.position.x + 0.075f, this.transform.position.y - 0.075f, this.transform.position.z), Quaternion.identity);
			break;
		}
	}

	/// <summary>
	/// _bIced stays true for the length of an ice freeze and keeps axe, fire and light effects from
	/// starting during it; further ice hits still stack.
	/// </summary>
	bool _bIced = false;
	int _iHitEffects;
	void OnTriggerEnter2D(Collider2D coll) 
	{
		if (coll.gameObject.tag == "Battle") {
			isMove = true;
		} else if (coll.gameObject.tag == "Axe1") {
			if (!_bIced) {
				StartCoroutine (hit_damage_axe (0.1f));
			}
		} else if (coll.gameObject.tag == "Light") {
			if (!_bIced) {
				// The skill level is read from ES2 on each hit and must be 0 to 5 to index the
				// six-entry tables.
				StartCoroutine (hit_damage_light (_iLightParalyze[ES2.Load<int> ("light_level_skill")]));
			}
		} else if (coll.gameObject.tag == "Ice") {
			StartCoroutine (hit_damage_ice (_iIceFreeze[ES2.Load<int>("ice_level_skill")]));
		} else if (coll.gameObject.tag == "Fire") {
			if (!_bIced) {
				StartCoroutine (hit_damage_fire (_iFireStun[ES2.Load<int>("fire_level_skill")]));
			}
		} else if (coll.gameObject.tag == "Tower") {
			// Stops walking so Update switches to the attack animation; unlike the other enemy, no
			// tower reference is kept.
			isMove = true;
		}
	}
	/// <summary>
	/// Gives the loaded skill prefab this stage's damage and clip index 0, then clones it at the
	/// skill object.
	/// </summary>
	public void skill_pig_blue_active() {
		GameObject skill_pig_small_blue = Resources.Load<GameObject> ("skill_pig_blu");
		skill_pig_small_blue.GetComponent<skill_pig_blu> ()._fDamage = attack_damage ();
		skill_pig_small_blue.GetComponent<skill_pig_blu> ().explode_clip_name = 0;
		Instantiate(skill_pig_small_blue, skill.transform.position, Quaternion.identity);
	}
	/// <summary>
	/// Hides the skill object.
	/// </summary>
	public void skill_pig_brown_unactive() {
		skill.SetActive(false);
	}
	public void updateHeathEnemy(float value) 
	{
		GameObject _hp = (GameObject) Instantiate (hp, new Vector3 (this.transform.position.x - 0.2f, this.transform.position.y + 0.8f, 0), Quaternion.identity);
		_hp.transform.parent = this.gameObject.transform;
		_hp.GetComponent<hp> ()._fValueHp = value;
		// With _iHp 26, a hit of 13 removes 45 of the 90 width units that span full health; less
		// than half a point remaining counts as dead.
		_fUpdateHeath_X -= value * 90 / _iHp;
		if (heath.dimensions.x <= 0 || _fUpdateHeath_X * _iHp / 90 < 0.5f) {
			GameObject.Find ("SoundManager").SendMessage ("play_audio_pig_large_death", SendMessageOptions.DontRequireReceiver);
			heath.dimensions = new Vector2(0, _fUpdateHeath_Y);
		}
		else {
			GameObject.Find ("SoundManager").SendMessage ("play_audio_hit", SendMessageOptions.DontRequireReceiver);
			heath.dimensions = new Vector2(_fUpdateHeath_X, _fUpdateHeath_Y);
		}	
	}
	int attack_damage()
	{
		return _iArrDamage [_iCurrentStage - 1];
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
	/// A fixed 0.1 s pause that leaves the counter and the tint alone.
	/// </summary>
	IEnumerator hit_damage() {
		isDeath = true;
		yield return new WaitForSeconds (0.1f);
		isDeath = false;
	}
	IEnumerator hit_damage_axe(float time) {
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0f;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = Color.red;
		}
		yield return new WaitForSeconds (time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = new Color (255, 144, 100, 255);
		}
	}
	IEnumerator hit_damage_ice(float time) {
		_iHitEffects++;
		isDeath = true;
		// _bIced is cleared only by whichever effect brings the counter to zero, so the freeze's
		// block on other effects lasts until every running effect has ended.
		_bIced = true;
		animator.speed = 0f;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = new Color32(0, 255, 255, 255);
		}
		yield return new WaitForSeconds (time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		_bIced = false;
		animator.speed = animator_speed;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = new Color32(255, 255, 255, 255);
		}
	}
	IEnumerator hit_damage_fire(float time) {
		_iHitEffects++;
		isDeath = true;
		animator.speed = 0f;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = new Color32(255, 69, 0, 255);
		}
		yield return new WaitForSeconds (time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = Color.white;
		}
	}
	IEnumerator hit_damage_light(float time) {
		_iHitEffects++;
		isDeath = true;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = Color.yellow;
		}
		yield return new WaitForSeconds (time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
		animator.speed = animator_speed;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = Color.white;
		}
	}
	/// <summary>
	/// Stops animation and movement, disables the collider so no more triggers arrive, shows the
	/// die object and fades it to alpha 0 over one second; iTween then calls fade_complete on this
	/// object.
	/// </summary>
	void destroy() {
		animator.enabled = false;
		isMove = true;
		die.SetActive (true);
		live.SetActive (false);
		this.gameObject.GetComponent<Collider2D> ().enabled = false;
		iTween.FadeTo (die, iTween.Hash("alpha", 0, "time", 1, "oncomplete", "fade_complete", "oncompletetarget", this.gameObject));
	}
	/// <summary>
	/// Called by iTween when the fade ends, and removes the whole enemy.
	/// </summary>
	void fade_complete() {
		Destroy (this.gameObject);
	}
}
