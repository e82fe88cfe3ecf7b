/*
 * Runs a flying enemy that moves itself along a straight or wavy path, passes its stage damage to
 * a Tower it touches, and fades out after either dying or striking. Start reads the saved stage to
 * pick health and damage from the tables; updateHeathEnemy shrinks the bar and Update treats a
 * zero width as death, dropping coins once and calling destroy2. Touching a "Tower" calls
 * update_heath_tower and destroy1 instead. Both end paths swap the live sprite for a death sprite,
 * then an iTween fade drives FadeOut and fade_complete destroys the object.
 */
using UnityEngine;
using System.Collections;

public class enemy_fly : MonoBehaviour 
{
	public Vector3 _speed;
	public GameObject body;
	/// <summary>
	/// Shown while alive; destroy1 and destroy2 hide it and show die1 or die2.
	/// </summary>
	public GameObject live;
	public GameObject die1;
	public GameObject die2;
	public tk2dSlicedSprite heath;
	public GameObject hp;
	private bool _bLine;
	
	/// <summary>
	/// Damage passed to a tower per stage, climbing by one every two stages: stage 1 deals 5, stage
	/// 40 deals 24. Read at index stage minus one.
	/// </summary>
	private int[] _iArrDamage = {5,5,6,6,7,7,8,8,9,9,10,10,11,11,12,12,13,13,14,14,15,15,16,16,17,17,18,18,19,19,20,20,21,21,22,22,23,23,24,24};
	private int[] _iArrHeath = {2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36,37,38,39,40,41};
	private int[] _iArrMoney = {8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36,37,38,39,40,41,42,43,44,45,46,47};
	
	private int _iHp;
	private int _iCurrentStage;
	private int _iHitDamage;
	private float _fUpdateHeath_X;
	private float _fUpdateHeath_Y;
	private float _x;
	private float _y;
	private bool isMove = false;
	private bool isDeath = false;
	/// <summary>
	/// One-shot latch so the death branch in Update runs once even though the bar stays at zero
	/// afterwards.
	/// </summary>
	private bool isDie = true;

	void Start () 
	{
		//hp
		_iCurrentStage = ES2.Load<int>("current_stage");
		// Every table holds 40 entries, so the saved stage must be 1 to 40.
		_iHp = _iArrHeath[_iCurrentStage-1];
		heath = heath.GetComponent<tk2dSlicedSprite>();
		_fUpdateHeath_X = heath.dimensions.x;
		_fUpdateHeath_Y = heath.dimensions.y;
		
		// set position
		_x = this.transform.position.x;
		_y = this.transform.position.y;
		
		// 50/50 choice of path, fixed for this enemy's life.
		if(Random.Range(0,2) == 0)
		{
			_bLine = true;
		}else
		{
			_bLine = false;
		}
	}
	void Update () 
	{
		// Halted for 0.1 s after each hit through isDeath, and for good once it stops or dies
		// through isMove.
		if(!isDeath && !isMove)
		{
			if(_bLine)
			{
				this.transform.Translate(_speed*Time.deltaTime);
			}else
			{
				// Moves left 3 units per second while y follows a sine wave of amplitude 1 around
				// the starting height, written as local position from the starting world values.
				_x -= Time.deltaTime*3;
				float y = Mathf.Sin(2 * _x);
				this.transform.localPosition = new Vector3(_x,_y + y,0);
			}
		}
		// updateHeathEnemy zeroes the width when health runs out; this is where that becomes
		// death.
		if(heath.dimensions.x <= 0 && isDie)
		{
			isDie = false;
			GameObject.Find("SoundManager").SendMessage("play_audio_pig_jetback_explode",SendMessageOptions.DontRequireReceiver);
			if(Random.Range(0,2) == 0)
			{
				GameObject _goCoins = Resources.Load("Coin") as GameObject;
				// Configures the prefab asset itself, so every clone spawned below shares this
				// value.
				_goCoins.GetComponent < Coin > ().setCoin(2);
				// Coin count by stage band: up to 5 one, 6-10 two, 11-15 three, 16-20 four, higher
				// five. Half of deaths drop none.
				if(_iCurrentStage <= 5)
				{
					switch_coin(1,_goCoins);
				}else if(_iCurrentStage > 5 && _iCurrentStage <= 10)
				{
					switch_coin(2,_goCoins);
				}else if(_iCurrentStage > 10 && _iCurrentStage <= 15)
				{
					switch_coin(3,_goCoins);
				}else if(_iCurrentStage > 15 && _iCurrentStage <= 20)
				{
					switch_coin(4,_goCoins);
				}else
				{
					switch_coin(5,_goCoins);
				}
				
			}
			// Shows die2 and starts the fade that destroys this object.
			this.destroy2();	
		}
				
	}
	/// <summary>
	/// Places 1 to 5 prefab copies at fixed offsets of up to 0.15 units around this position; any
	/// other count spawns nothing.
	/// </summary>
	private void switch_coin(int number,GameObject gameobject)
	{
		switch(number)
		{
		case 1:
			Instantiate(gameobject,this.transform.position,Quaternion.identity);
			break;
		case 2:
			Instantiate(gameobject,new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f,this.transform.position.y,this.transform.position.z),Quaternion.identity);
			break;
		case 3:
			Instantiate(gameobject,new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x + 0.12f,this.transform.position.y -0.15f,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x - 0.12f,this.transform.position.y-0.15f,this.transform.position.z),Quaternion.identity);
			break;
		case 4:
			Instantiate(gameobject,new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f,this.transform.position.y,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f,this.transform.position.y -0.15f,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x,this.transform.position.y-0.15f,this.transform.position.z),Quaternion.identity);
			break;
		case 5:
			Instantiate(gameobject,new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f,this.transform.position.y,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x + 0.15f,this.transform.position.y -0.15f,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x,this.transform.position.y -0.15f,this.transform.position.z),Quaternion.identity);
			Instantiate(gameobject,new Vector3(this.transform.position.x+0.075f,this.transform.position.y -0.075f ,this.transform.position.z),Quaternion.identity);
			break;
		default:
			break;
		}
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		// A "Battle" contact stops movement for good but leaves the enemy able to be hit.
		if(coll.gameObject.tag == "Battle")
		{
			this.isMove = true;
		}else if(coll.gameObject.tag == "Axe1")//tag
		{
			GameObject.Find("SoundManager").SendMessage("play_audio_hit",SendMessageOptions.DontRequireReceiver);
			StartCoroutine(hit_damage());
		}else if(coll.gameObject.tag == "Light")
		{
			StartCoroutine(hit_damage());
		}else if(coll.gameObject.tag == "Tower")
		{
			// Collider off first so no further trigger reaches this enemy while it fades.
			this.gameObject.GetComponent<Collider2D>().enabled = false;
			// The amount comes from the stage table; for example stage 7 passes 8.
			coll.gameObject.GetComponent<Tower>().update_heath_tower(attack_damage());
			this.isMove = true;
			// Removes the body object before destroy1 swaps in the die1 sprite.
			Destroy(this.body);
			this.destroy1();

		}
	}

	/// <summary>
	/// Spawns a floating damage number as a child, then takes value*90/_iHp off the bar width.
	/// Example: stage 10 gives _iHp 11, so a hit of 2 removes about 16.4.
	/// </summary>
	public void updateHeathEnemy(float value)
	{
		GameObject _goHP = (GameObject) Instantiate(hp,new Vector3(this.transform.position.x - 0.2f,this.transform.position.y + 0.8f,0),Quaternion.identity);

		_goHP.transform.parent = this.gameObject.transform;
		_goHP.GetComponent<hp>()._fValueHp = value;
		_fUpdateHeath_X = _fUpdateHeath_X - (value*90f/_iHp);
		// Remaining health is width*_iHp/90; under 0.5 the bar is set to 0 so Update treats the
		// enemy as dead.
		if(heath.dimensions.x <= 0 || _fUpdateHeath_X * _iHp / 90 < 0.5f)
		{
			GameObject.Find("SoundManager").SendMessage("play_audio_pig_jetback_explode",SendMessageOptions.DontRequireReceiver);
			heath.dimensions = new Vector2(0,_fUpdateHeath_Y);
		}else
		{
			heath.dimensions = new Vector2(_fUpdateHeath_X,_fUpdateHeath_Y);
		}
	}
	
	private int attack_damage()
	{
		return _iArrDamage[_iCurrentStage -1];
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
	/// Each hit runs its own copy; overlapping copies let the earlier one clear the pause first.
	/// </summary>
	private IEnumerator hit_damage()
	{
		isDeath = true;
		yield return new WaitForSeconds(0.1f);
		isDeath = false;
	}
	private void destroy1()
	{
		GameObject.Find("SoundManager").SendMessage("play_audio_pig_jetback_explode",SendMessageOptions.DontRequireReceiver);
		this.isMove = true;
		live.SetActive(false);
		die1.SetActive(true);
		
		// After 0.2 s, tweens 1 to 0 over 0.5 s, feeding FadeOut each step and calling
		// fade_complete at the end.
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to",0,"delay",0.2,"time",0.5,"onupdate","FadeOut","onComplete","fade_complete","easeType",iTween.EaseType.linear));
	}
	private void destroy2()
	{
		this.isMove = true;
		live.SetActive(false);
		die2.SetActive(true);
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to",0,"delay",0.2,"time",0.5,"onupdate","FadeOut","onComplete","fade_complete","easeType",iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Applies the tweened alpha to both death sprites, whichever one is showing.
	/// </summary>
	private void FadeOut(float value)
	{
		die1.GetComponent < tk2dSprite > ().color = new Color(1,1,1,value);
		die2.GetComponent < tk2dSprite > ().color = new Color(1,1,1,value);
	}
	
	private void fade_complete()
	{
		Destroy(this.gameObject);
	}
}
