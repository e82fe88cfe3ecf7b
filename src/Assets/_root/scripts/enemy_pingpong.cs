/*
 * Moves an enemy leftward along a sine-wave path, tracks its health as the width of a sliced
 * sprite bar, and hands it to physics once that bar is empty. Start reads the saved stage to pick
 * the hit-point total and records the bar's starting size. updateHeathEnemy, called from outside,
 * shrinks the bar, and Update watches its width. The flags isMove and isDeath are shared by
 * Update, OnTriggerEnter2D and hit_damage to pick between moving left, moving right or standing
 * still.
 */
using UnityEngine;
using System.Collections;

public class enemy_pingpong : MonoBehaviour {
	
	public GameObject hp;
	public GameObject hit;
	public tk2dSlicedSprite heath;
	public GameObject spawner;
	
	/// <summary>
	/// Hit points for this stage; each full _iHp of damage equals 90 units of bar width in
	/// updateHeathEnemy.
	/// </summary>
	private int _iHp;
	private int _iCurrentStage;
	/// <summary>
	/// Running bar width that damage is subtracted from; the height is kept only so it can be
	/// written back unchanged.
	/// </summary>
	private float _fUpdateHeath_X;
	private float _fUpdateHeath_Y;
	
	private int[] _iArrHeath	= { 	1,2,3,4,5,6,7,8,9,10,
										11,12,13,14,15,16,17,18,19,20,
										21,22,23,24,25,26,27,28,29,30,
										31,32,33,34,35,36,37,38,39,40
	};
	
	private int[] _iArrMoney	= { 	1,2,3,4,5,6,7,8,9,10,
										11,12,13,14,15,16,17,18,19,20,
										21,22,23,24,25,26,27,28,29,30,
										31,32,33,34,35,36,37,38,39,40
	};
	
	private float _x;
	private float _y;
	private bool isMove = false;
	private bool isDeath = false;
	
	public int _iIdEnemy; // id_enemy = 0 -> Enemyetkm id_enemy = 1 -> Defendgood id_enemy = 2 -> Enemyspotma
	
	// Use this for initialization
	void Start () {
		spawner= GameObject.Find ("Spawner");
		heath = heath.GetComponent<tk2dSlicedSprite> ();
		_iCurrentStage 		=	ES2.Load<int>("current_stage");
		// The saved stage is 1-based, so it must be 1 to 40. Stage 3, for example, reads index 2
		// and gives 3 hit points.
		_iHp 				=	_iArrHeath[_iCurrentStage-1];
		_fUpdateHeath_X 	=	heath.dimensions.x;
		_fUpdateHeath_Y 	=	heath.dimensions.y;
		
		// The start point is the base of the path: _x advances with time and _y is the centre line
		// the wave moves around.
		_x	= this.transform.position.x;
		_y	= this.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		// Scripted motion runs only while isDeath is false, so the 0.1 s flag set by hit_damage
		// freezes the enemy for that time.
		if (isMove == false && isDeath == false) {
			_x -= Time.deltaTime;
			// The sine is taken on x, so the bob follows distance travelled: peaks are 2π/3 apart
			// in x and half a unit high after the /2.
			float vertical = Mathf.Sin (3f*_x);
			this.transform.localPosition =  new Vector3(_x, _y + vertical/2, 0) ;
		} else if (isMove == true && isDeath == false) {
			_x += Time.deltaTime;
			float vertical = Mathf.Sin (3f*_x);
			this.transform.localPosition =  new Vector3(_x, _y + vertical/2, 0) ;
		}

		// check heath
		if (heath.dimensions.x <= 0) {
			isMove = true;
			isDeath = true;
			this.rigidbody2D.isKinematic = false;
		}
	}
	
	private void switch_coin(int number, GameObject gameobject){
		switch(number){
			case 1:
				Instantiate(gameobject,this.transform.position,Quaternion.identity);
				break;
			case 2:
				Instantiate(gameobject,new Vector3(this.transform.position.x, this.transform.position.y,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x + 0.12f, this.transform.position.y,this.transform.position.z), Quaternion.identity);
				break;
			case 3:
				Instantiate(gameobject,new Vector3(this.transform.position.x, this.transform.position.y,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x + 0.12f, this.transform.position.y - 0.15f,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x - 0.12f, this.transform.position.y - 0.15f,this.transform.position.z), Quaternion.identity);
				break;
			case 4:
				Instantiate(gameobject,new Vector3(this.transform.position.x, this.transform.position.y,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f, this.transform.position.y,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f, this.transform.position.y - 0.15f,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x, this.transform.position.y - 0.15f,this.transform.position.z), Quaternion.identity);
				break;
			case 5:
				Instantiate(gameobject,new Vector3(this.transform.position.x, this.transform.position.y,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f, this.transform.position.y,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f, this.transform.position.y - 0.15f,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x, this.transform.position.y - 0.15f,this.transform.position.z), Quaternion.identity);
				Instantiate(gameobject,new Vector3(this.transform.position.x + 0.075f, this.transform.position.y - 0.075f,this.transform.position.z), Quaternion.identity);
				break;
		}
	}
	
	void OnTriggerEnter2D (Collider2D coll){
		if(coll.gameObject.tag == "Tower"){
				isMove = true;
				isDeath = true;
				this.rigidbody2D.isKinematic = false;
		} else if(coll.gameObject.tag == "Land"){
			// do nothing
		} else if(coll.gameObject.tag == "line"){
			// Ids 0 and 1 ask the spawner for a new enemy at this position; any other id is
			// destroyed without a replacement.
			switch(_iIdEnemy){
				case 0: // EnemyETKM
					spawner.GetComponent<SpawnerController>().SendMessage("SpawnEnemy0", this.transform.position);
					break;
				case 1: // Defendgood
					spawner.GetComponent<SpawnerController>().SendMessage("SpawnEnemy1", this.transform.position);
					break;
			}
			Destroy(this.gameObject);
		} else if (coll.gameObject.tag=="Axe1"){
			GameObject.Find("SoundManager").SendMessage("play_audio_hit", SendMessageOptions.DontRequireReceiver);
			// The hit pause starts only while the enemy is alive and not on the rightward branch;
			// the sound and hit effect play either way.
			if(isDeath == false && isMove == false){
				StartCoroutine(hit_damage());
			}
			if(!hit.activeSelf) {
				hit.SetActive(true);
			}
		} else if (coll.gameObject.tag=="pingpong"){
			isMove = false;
		} else if (coll.gameObject.tag=="Light"){
			StartCoroutine(hit_damage());
		}
	}
	
	/// <summary>
	/// Shows the damage number as a child popup, then shrinks the bar. With _iHp 3 and a width of
	/// 90, a hit of 1 takes away 30, leaving 60.
	/// </summary>
	public void updateHeathEnemy(float value){
		GameObject _hp = (GameObject)Instantiate(hp,new Vector3(this.transform.position.x - 0.2f, this.transform.position.y + 0.8f, 0), Quaternion.identity);
		_hp.transform.parent = this.gameObject.transform;
		_hp.GetComponent<hp>()._fValueHp = value;
		
		_fUpdateHeath_X 	-= 	(value*90)/_iHp;
		// Remaining hit points are width × _iHp / 90. Below 0.5 the bar snaps to zero, so leftover
		// fractions can't keep the enemy alive.
		if(heath.dimensions.x <= 0 || _fUpdateHeath_X * _iHp / 90 < 0.5f ){
			heath.dimensions = new Vector2(0, _fUpdateHeath_Y);
		}
		else{
			heath.dimensions = new Vector2(_fUpdateHeath_X, _fUpdateHeath_Y);
		}
	}
	
	IEnumerator hit_damage()
	{
		isDeath = true;
		yield return new WaitForSeconds (0.1f);
		isDeath = false;
	}
}
