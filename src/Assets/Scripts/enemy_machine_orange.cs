/*
 * Drives one stage-scaled enemy. It walks by _speed each frame until a trigger tagged Battle or
 * Tower stops it, then loops its attack animation. The stage number loaded with ES2 picks its hit
 * points and attack damage from 40-entry tables, so only stages 1 to 40 index them. Hits arrive
 * through updateHeathEnemy, which shrinks the tk2d health bar, and Update watches that bar's width
 * to run a one-time death that disables the collider and may drop coins. Skill triggers start
 * timed coroutines that pause movement and tint the body sprites; they share a counter so that
 * overlapping effects restore state only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy_machine_orange : MonoBehaviour {
	public Vector3 _speed;

	/// <summary>
	/// Per-stage tables, indexed by stage minus one, with 40 entries each; for example, stage 12
	/// gives damage 4 and 20 hit points.
	/// </summary>
	private int[] _iArrDamage = { 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 5, 5, 5, 5, 5, 6, 6, 6, 6, 6, 7, 7, 7, 7, 7, 8, 8, 8, 8, 8, 9, 9, 9, 9, 9 };
	private int[] _iArrHeath = { 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48};
	private int[] _iArrMoney = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42 };
	public GameObject skill;
	public GameObject tower;
	/// <summary>
	/// _iHp is the stage's full hit points and is fixed after Start; current health exists only as
	/// the bar width in _fUpdateHeath_X.
	/// </summary>
	private int _iHp;
	private int _iCurrentStage;
	private int _iHitDamage;
	private float _fUpdateHeath_X;
	private float _fUpdateHeath_Y;
	public GameObject heath_bar;
	public tk2dSlicedSprite heath;
	public GameObject hp;
	/// <summary>
	/// isMove stops walking; isDie stays true until death has been handled once; isDeath is true
	/// while a hit effect pauses the enemy.
	/// </summary>
	private bool isMove = false;
	private bool isDie = true;
	private bool isDeath;
	/// <summary>
	/// Number of hit-effect coroutines still waiting, so that only the last one to finish restores
	/// movement and colour.
	/// </summary>
	private int _iHitEffects;
	private Animator animator;
	private float animator_speed;
	/// <summary>
	/// Last animator bool set by SetAnimation, so repeated per-frame calls with the same name do
	/// nothing.
	/// </summary>
	string currentAnimation = string.Empty;

	public GameObject[] bodys;
	// Use this for initialization
	void Awake () {
		// Exact height comparisons pick the sorting layer for every body sprite; any y other than
		// -3.2 or -2.5 falls through to the last layer.
		if (this.transform.position.y == -3.2f) {
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy39";
			}
		} else if (transform.position.y == -2.5f) {
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy26";
			}
		} else {
			for (int i = 0; i < bodys.Length; i++) {
				bodys [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Enemy13";
			}
		}
	}
	void Start () {
		animator = GetComponent<Animator> ();
		animator_speed = animator.speed;
		// The stage comes from ES2 save data and must be 1 to 40, or the table lookups here and in
		// attack_damage throw.
		_iCurrentStage = ES2.Load<int> ("current_stage");
		_iHp = _iArrHeath [_iCurrentStage - 1];
		heath = heath.GetComponent<tk2dSlicedSprite> ();
		// The starting bar width is the full-health width; damage is subtracted from this copy,
		// which is then written back into the sprite.
		_fUpdateHeath_X = heath.dimensions.x;
		_fUpdateHeath_Y = heath.dimensions.y;
	}
	void Update () {
		// While a hit effect holds isDeath, neither branch runs, so the enemy neither moves nor
		// changes animation.
		if (!isDeath && !isMove) {
			SetAnimation("run", true);
			transform.Translate (_speed * Time.deltaTime);

		} else if (!isDeath && isMove) {
			SetAnimation("attack", true);
		}
		// Death is detected from the bar width, not from _iHp, and clearing isDie makes this block
		// run only once.
		if (heath.dimensions.x <= 0 && isDie) {
			isDie = false;
			animator.SetTrigger ("die");
			isMove = true;
			this.gameObject.GetComponent<Collider2D> ().enabled = false;
			// Random.Range with int arguments excludes the upper bound, so a drop has a 50%
			// chance; the coin count grows one step per five stages, e.g. stage 12 spawns three
			// coins and any stage above 20 spawns five.
			if (Random.Range (0, 2) == 0) {
				GameObject coin = Resources.Load<GameObject> ("Coin");
				// The value is set on the loaded prefab before cloning, so every coin spawned
				// below carries it.
				coin.GetComponent<Coin> ().setCoin (1);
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
		}
	}

	/// <summary>
	/// Calls SetBool only when the name changes, not every frame; the previously set parameter is
	/// not cleared.
	/// </summary>
	private void SetAnimation(string name, bool para)
	{
		if (name == currentAnimation)
		{
			return;
		}

		animator.SetBool(name, para);
		currentAnimation = name;
	}

	/// <summary>
	/// Spawns 1 to 5 coin clones in a small cluster, offset up to 0.15 units from the enemy; any
	/// other number spawns nothing.
	/// </summary>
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
	void OnTriggerEnter2D(Collider2D coll) 
	{
		// Battle and Tower stop walking; the four skill tags start a pause with fixed lengths: axe
		// 0.1 s, light 0.5 s, ice 3 s and fire 0.5 s.
		if (coll.gameObject.tag == "Battle") {
			isMove = true;
		} else if (coll.gameObject.tag == "Axe1") {
			StartCoroutine (hit_damage_axe (0.1f));
		} else if (coll.gameObject.tag == "Light") {
			StartCoroutine (hit_damage_light(0.5f));
		} else if (coll.gameObject.tag == "Ice") {
			StartCoroutine (hit_damage_ice(3.0f));
		} else if (coll.gameObject.tag == "Fire") {
			StartCoroutine (hit_damage_fire(0.5f));
		} else if (coll.gameObject.tag == "Tower") {
			// Tower contact also stores the touched object in the public tower field.
			tower = coll.gameObject;
			isMove = true;
		}
	}
	/// <summary>
	/// Sets this stage's attack damage and clip index 3 on the loaded skill prefab, then clones it
	/// at the skill object's position.
	/// </summary>
	public void skill_machine_blue_active() {
		GameObject skill_machine_small_orange = Resources.Load<GameObject> ("skill_machine_small_orange");
		skill_machine_small_orange.GetComponent<skill_pig_blu> ()._fDamage = attack_damage ();
		skill_machine_small_orange.GetComponent<skill_pig_blu> ().explode_clip_name = 3;
		Instantiate(skill_machine_small_orange, skill.transform.position, Quaternion.identity);
	}
	public void updateHeathEnemy(float value) 
	{
		// The damage popup is spawned up and to the left of the enemy and parented to it, so it
		// follows the enemy's movement.
		GameObject _hp = (GameObject) Instantiate (hp, new Vector3 (this.transform.position.x - 0.2f, this.transform.position.y + 0.8f, 0), Quaternion.identity);
		_hp.transform.parent = this.gameObject.transform;
		_hp.GetComponent<hp> ()._fValueHp = value;
		// Converts points to bar width, with 90 width units spanning _iHp points: with _iHp 9, a
		// hit of 3 removes 30 units. The test below converts the remaining width back to points
		// and treats less than half a point as dead.
		_fUpdateHeath_X -= value * 90 / _iHp;
		if (heath.dimensions.x <= 0 || _fUpdateHeath_X * _iHp / 90 < 0.5f) {
			heath_bar.SetActive (false);
			// Needs a GameObject named SoundManager in the scene for Find to return.
			GameObject.Find ("SoundManager").SendMessage ("play_audio_pig_medium_death", SendMessageOptions.DontRequireReceiver);
			// Forcing the width to 0 is what lets Update start the death sequence.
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
	/// Pauses movement for the given seconds without touching the effect counter or the tint.
	/// </summary>
	IEnumerator hit_damage(float time) {
		isDeath = true;
		yield return new WaitForSeconds (time);
		isDeath = false;
	}
	/// <summary>
	/// Each effect increments _iHitEffects, freezes the animator and tints the bodies. After the
	/// wait, only the coroutine that brings the count to zero restores movement, speed and colour.
	/// For example, an axe hit (0.1 s) during a 3 s ice freeze ends first, sees a count of 1, and
	/// leaves the freeze in place.
	/// </summary>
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
		animator.speed = 0f;
		for (int i = 0; i < bodys.Length; i++) {
			bodys [i].GetComponent<SpriteRenderer> ().color = new Color32(0, 255, 255, 255);
		}
		yield return new WaitForSeconds (time);
		if (--_iHitEffects > 0) yield break;
		isDeath = false;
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
	/// <summary>
	/// Unlike the other effects, this one leaves the animator speed as it is, yet still sets it
	/// back to the stored speed at the end.
	/// </summary>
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
	/// Holds the enemy still for two seconds, then lets it walk again.
	/// </summary>
	IEnumerator delay() {
		isMove = true;
		yield return new WaitForSeconds (2f);
		isMove = false;
	}
	/// <summary>
	/// Both remove the whole enemy object at once.
	/// </summary>
	void destroy() {
		Destroy (this.gameObject);
	}

	void fade_complete() {
		Destroy (this.gameObject);
	}
}
