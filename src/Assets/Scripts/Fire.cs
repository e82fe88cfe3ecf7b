/*
 * Drives a fire skill effect from its arrival to its removal. Start reads the saved fire skill
 * level and slides the object in from 3 units left and height 10 over half a second. iTween then
 * calls move_complete, which removes the falling graphic and calls bum. bum shows the blast, plays
 * its sound, shakes the main camera and fades the blast out, and FadeOutComplete then destroys the
 * whole object. While the object exists, each tagged enemy entering its trigger loses health by
 * the damage for the current level.
 */
using UnityEngine;

public class Fire : MonoBehaviour {
	
	private int _iFireSkillLevel;
	/// <summary>
	/// Damage per skill level, indexed by _iFireSkillLevel, so the saved level must be 0 to 5; for
	/// example level 2 deals 15.
	/// </summary>
	private int [] _iArrDamage = new int[]{5,10,15,20,30,40};
	public GameObject fire_bum;
	public GameObject fire_graphic;
		
	// Use this for initialization
	void Start () {
		
		// With no saved level the skill is treated as level 0, the weakest entry of the damage
		// table.
		if(ES2.Exists("fire_level_skill"))
		{
		
		_iFireSkillLevel = ES2.Load<int>("fire_level_skill");
			
		}else{
			
			_iFireSkillLevel = 0;
		}
		
	 	// iTween sends the oncomplete value by name, so it must match the move_complete method
	 	// exactly.
	 	iTween.MoveFrom(gameObject, 
		 				iTween.Hash(
									"x",gameObject.transform.position.x - 3,
								  	"y", 10f,
								  	"time", 0.5,
								  	"oncomplete", "move_complete",
								  	"easetype",iTween.EaseType.linear));
		
	 
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Removing fire_graphic before bum means the falling sprite never overlaps the blast.
	/// </summary>
	void  move_complete()
	{
		Destroy(fire_graphic);
		
		bum();
	}
	
	// enemy
	void OnTriggerEnter2D (Collider2D coll)
	{
		// Each branch looks up the component type that matches the tag and assumes it is present
		// on the collider's object; a tag not listed here takes no damage.
		if(coll.gameObject.tag == "Pig_Fly")
		{
			
			coll.GetComponent<enemy_fly>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_PingPong")
		{
			coll.GetComponent<enemy_pingpong>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Green")
		{
						
			coll.GetComponent<enemy_pig_green>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
			
		}else if(coll.gameObject.tag == "Pig_Brown")
		{
			
			coll.GetComponent<enemy_pig_brown>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Small")
		{
			
			coll.GetComponent<enemy_small>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Small_Bum")
		{
			
			coll.GetComponent<enemy_small_bum>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Blu"  )
		{
					
			coll.GetComponent<enemy_pig_blu>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}else if(coll.gameObject.tag =="Pig_King")
		{
			
			coll.GetComponent<enemy_pig_king>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}else if(coll.gameObject.tag == "Ghost")
		{
			coll.GetComponent<enemy_ghost>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}else if(coll.gameObject.tag == "pig_king_small")
		{
			coll.GetComponent<enemy_pig_king_small>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
		
		}else if(coll.gameObject.tag == "machine_pig_3")
		{
			coll.GetComponent<enemy_pig_machine_3>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
		
		}else if(coll.gameObject.tag =="machine_pig_4")
		{
			coll.GetComponent<enemy_pig_machine_4>().updateHeathEnemy(_iArrDamage[_iFireSkillLevel]);
			
		}
	}
	
	// Attack
	void bum()
	{
		fire_bum.SetActive(true);
		
		// SoundManager
		GameObject.Find("SoundManager").SendMessage("play_audio_skill_fire",SendMessageOptions.DontRequireReceiver);
		
		// Shake camera
		Camera.main.gameObject.GetComponent<CameraShake>().Shake();
		
		// Fades the blast alpha from 1 to 0 over 0.5 s after a 0.2 s delay, calling FadeOut on
		// each step and FadeOutComplete at the end.
		iTween.ValueTo(gameObject, 
					   iTween.Hash(
									"from", 1,
									"to", 0,
									"delay", 0.2,
									"time", 0.5,
									"onupdate", "FadeOut",
									"onComplete", "FadeOutComplete",
									"easeType", iTween.EaseType.linear
									)
					  );
		
	}
	
	void FadeOut(float value)
	{
		// Only alpha changes; white RGB leaves the sprite's own colours as they are.
		fire_bum.GetComponent<tk2dSprite>().color = new Color(1,1,1,value);
	}
	
	void FadeOutComplete()
	{
		Destroy(gameObject);
	}
	
}
