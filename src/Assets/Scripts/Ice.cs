/*
 * Drives an ice skill effect that rises into place, grows, lingers and fades. Start loads the
 * saved ice skill level and moves the object up from y -10 in 0.1 s. move_complete then plays the
 * ice sound and scales the object to 1.5 times its size. When that ends, destroy starts a delayed
 * fade rather than removing the object at once, and fade_complete is the step that actually
 * destroys it. Enemies entering its trigger during this whole sequence take damage from the table
 * for the current level.
 */
using UnityEngine;

public class Ice : MonoBehaviour {
	
	private int _iIceSkillLevel;
	/// <summary>
	/// Damage per level; the saved level must be 0 to 5, and level 4, for example, deals 15.
	/// </summary>
	private int [] _iArrDamage = new int[]{3,5,7,9,15,25};
	public GameObject graphic;
	
	// Use this for initialization
	void Start () {
		// A missing save key falls back to level 0, which deals 3.
		if(ES2.Exists("ice_level_skill"))
		{
		
		_iIceSkillLevel = ES2.Load<int>("ice_level_skill");
			
		}else{
			
			_iIceSkillLevel = 0;
		}
		
		iTween.MoveFrom(gameObject, 
						iTween.Hash(
									"y", -10,
									"time", 0.1,
									"oncomplete", "move_complete",
									"easetype", iTween.EaseType.linear
									)
					   );
		
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void move_complete()
	{
		// SoundManager
		GameObject.Find("SoundManager").SendMessage("play_audio_skill_ice",SendMessageOptions.DontRequireReceiver);
		
		// The scale is given as a speed instead of a time, so the duration depends on how far the
		// scale has to change.
		iTween.ScaleTo(gameObject, 
					   iTween.Hash(
									"scale", new Vector3(1.5f,1.5f,1.5f),
									"islocal", true,
									"speed", 3.5f,
									"oncomplete", "destroy"
								  )
					  );
		
	}
	
	void destroy()
	{
		// Keeps the effect visible for 1.5 s, then fades only the graphic child from opaque to
		// clear over 0.5 s.
		iTween.ValueTo(gameObject, 
					   iTween.Hash(
									"from", 1,
									"to", 0,
									"delay", 1.5f,
									"time", 0.5,
									"onupdate", "FadeOut",
									"onComplete", "fade_complete",
									"easeType", iTween.EaseType.linear
									)
					  );
	}
	
	void FadeOut(float value)
	{
		// Only the alpha changes; the trigger stays active until fade_complete destroys the
		// object.
		graphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,value);
	}
	
	void fade_complete()
	{
		Destroy(gameObject);
	}
	
	// Attack
	void OnTriggerEnter2D (Collider2D coll)
	{
		// Same tag-to-component mapping as the other skills; only the damage table differs, and
		// other tags are ignored.
		if(coll.gameObject.tag == "Pig_Fly")
		{
			
			coll.GetComponent<enemy_fly>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_PingPong")
		{
			coll.GetComponent<enemy_pingpong>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Green")
		{					
			coll.GetComponent<enemy_pig_green>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);							
			
		}else if(coll.gameObject.tag == "Pig_Brown")
		{
			
			coll.GetComponent<enemy_pig_brown>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Small")
		{
			
			coll.GetComponent<enemy_small>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Small_Bum")
		{
			
			coll.GetComponent<enemy_small_bum>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}else if(coll.gameObject.tag == "Pig_Blu"  )
		{
					
			coll.GetComponent<enemy_pig_blu>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}else if(coll.gameObject.tag =="Pig_King")
		{
			
			coll.GetComponent<enemy_pig_king>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}else if(coll.gameObject.tag == "Ghost")
		{
			coll.GetComponent<enemy_ghost>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}else if(coll.gameObject.tag == "pig_king_small")
		{
			coll.GetComponent<enemy_pig_king_small>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
		
		}else if(coll.gameObject.tag == "machine_pig_3")
		{
			coll.GetComponent<enemy_pig_machine_3>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
		
		}else if(coll.gameObject.tag =="machine_pig_4")
		{
			coll.GetComponent<enemy_pig_machine_4>().updateHeathEnemy(_iArrDamage[_iIceSkillLevel]);
			
		}
	}
	
}
