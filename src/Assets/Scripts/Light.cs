/*
 * Drives a lightning skill effect that drops in, holds briefly and vanishes. Awake plays the sound
 * before Start runs, so it sounds as soon as the object is created. Start loads the saved light
 * skill level, moves the object down from y 10 in 0.1 s and installs a one-shot
 * animation-completed handler. move_complete then runs a 1 s shake, and the end of that shake
 * destroys the object. Enemies entering its trigger before then take damage from the table for the
 * current level.
 */
using UnityEngine;

public class Light : MonoBehaviour {
	
	private int _iLightSkillLevel;
	/// <summary>
	/// Same values as the fire table; the index must be 0 to 5, so level 1, for example, deals 10.
	/// </summary>
	private int [] _iArrDamage = new int[]{5,10,15,20,30,40};
	
	GameObject _splash;
	public tk2dSpriteAnimator animator;
	
	void Awake()
	{
		// SoundManager
		GameObject.Find("SoundManager").SendMessage("play_audio_skill_light",SendMessageOptions.DontRequireReceiver);
	}
	
	// Use this for initialization
	void Start () {
		
		// A missing save key means level 0, which deals 5.
		if(ES2.Exists("light_level_skill"))
		{
		
		_iLightSkillLevel = ES2.Load<int>("light_level_skill");
			
		}else{
			
			_iLightSkillLevel = 0;
		}
		
		iTween.MoveFrom(gameObject, 
						iTween.Hash(
									"y",10,
									"time",0.1,
									"oncomplete","move_complete",
									"easetype",iTween.EaseType.linear
									)
					   );
		
		
		// Replaces any existing completion handler with one that only clears itself, so the
		// callback slot ends empty after the first clip completes.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
			animator.AnimationCompleted = null;
		};
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void move_complete()
	{
		// The object is removed only when this 1 s shake ends, via shake_complete.
		iTween.ShakePosition(gameObject,
							 iTween.Hash(
										"x", 0,
										"time", 1f,
										"oncomplete","shake_complete",
										"easetype",iTween.EaseType.easeInCirc
										)
							);
		
	}
	
	void shake_complete()
	{
		Destroy(gameObject);
		
	}
	
	// Attack
	void OnTriggerEnter2D (Collider2D coll)
	{
		// A tag without a branch here is ignored; each matched tag assumes its enemy component is
		// present on the collider's object.
		if(coll.gameObject.tag == "Pig_Fly")
		{
			
			coll.GetComponent<enemy_fly>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_PingPong")
		{
			coll.GetComponent<enemy_pingpong>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Green")
		{
						
			coll.GetComponent<enemy_pig_green>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
			
		}else if(coll.gameObject.tag == "Pig_Brown")
		{
			
			coll.GetComponent<enemy_pig_brown>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Small")
		{
			
			coll.GetComponent<enemy_small>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Small_Bum")
		{
			
			coll.GetComponent<enemy_small_bum>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Blu"  )
		{
					
			coll.GetComponent<enemy_pig_blu>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}else if(coll.gameObject.tag =="Pig_King")
		{
			
			coll.GetComponent<enemy_pig_king>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}else if(coll.gameObject.tag == "Ghost")
		{
			coll.GetComponent<enemy_ghost>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}else if(coll.gameObject.tag == "pig_king_small")
		{
			coll.GetComponent<enemy_pig_king_small>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
		
		}else if(coll.gameObject.tag == "machine_pig_3")
		{
			coll.GetComponent<enemy_pig_machine_3>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
		
		}else if(coll.gameObject.tag =="machine_pig_4")
		{
			coll.GetComponent<enemy_pig_machine_4>().updateHeathEnemy(_iArrDamage[_iLightSkillLevel]);
			
		}
	}
	
}
