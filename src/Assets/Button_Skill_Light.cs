/*
 * A skill button that runs a cooldown, lets the player drag a light preview, and casts light
 * objects on release. The saved skill level sets both the cooldown and the casting pattern. While
 * cooling down, the collider is off and the skill_load sprites are dimmed. An iTween value tween
 * runs from -1 to 0, calling reload_skill on every step and reload_skill_complete at the end.
 * Press, drag and release then show, move and hide light_skill; a successful release restarts the
 * same tween. All input is ignored while Constants._bFinishStage is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class Button_Skill_Light : MonoBehaviour {
	public GameObject light_skill;
	public GameObject skill_delay;
	public GameObject skill_load;
	public GameObject shadow;

	int _iTimeDelay;

	int _iLightSkillLevel;
	/// <summary>
	/// Cooldown in seconds, indexed by skill level, so the saved level must be 0 to 5.
	/// </summary>
	int[] _iArrTimeDelay = new int[]{30, 30, 30, 25, 25, 25};

	// Use this for initialization
	void Start () {
		if(ES2.Exists("light_level_skill")){
			_iLightSkillLevel = ES2.Load<int>("light_level_skill");
			_iTimeDelay = _iArrTimeDelay[_iLightSkillLevel];
		}
		else{
			_iLightSkillLevel = 0;
			_iTimeDelay = _iArrTimeDelay[_iLightSkillLevel];
		}
		// Turning the collider off stops the OnMouse handlers from firing until
		// reload_skill_complete turns it back on.
		this.gameObject.GetComponent<Collider>().enabled = false;
		for(int i=0; i<skill_load.transform.childCount; ++i){
			skill_load.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		// The first cooldown is a fixed 10 seconds rather than _iTimeDelay.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", -1f, "to", 0f, "time", 10, "onupdate", "reload_skill", "oncomplete", "reload_skill_complete", "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {

	}

	void reload_skill(float value){
		// Stops the shadow's pulsing scale tween that reload_skill_complete started, so the shadow
		// stops pulsing while reloading.
		iTween.Stop(shadow);
		// The clip rect's y follows the tween value; for example, halfway through it is -0.5,
		// giving Rect(0, -0.5, 1, 1).
		skill_delay.GetComponent<tk2dClippedSprite> ().ClipRect = new Rect(0, value, 1, 1);
	}

	void reload_skill_complete(){
		for(int i=0; i<skill_load.transform.childCount; ++i){
			skill_load.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
		}
		// Leaves the clipped sprite with its bottom-left corner at the origin once loading ends.
		skill_delay.GetComponent<tk2dClippedSprite> ().clipBottomLeft = new Vector2 (0, 0);
		this.gameObject.GetComponent<Collider> ().enabled = true;
		// This ping-pong loop runs until the next reload_skill call stops it.
		iTween.ScaleTo(shadow, iTween.Hash("delay", 0, "scale", new Vector3(1.1f, 1.1f, 1.1f), "looptype", "pingpong", "easetype", "easeInOutExpo", "time", 0.5));

	}

	void OnMouseDown(){
		if(!Constants._bFinishStage)
			light_skill.SetActive(true);
	}

	void OnMouseDrag(){
		if(!Constants._bFinishStage){
			// Set on every drag frame while a stage is running and cleared on release.
			Constants._bOnDrag = true;
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The preview keeps the button's depth and takes only x and y from the pointer.
			touchPos.z = this.gameObject.transform.position.z;
			light_skill.transform.position = touchPos;
		}
	}

	void OnMouseUp(){
		if(!Constants._bFinishStage){
			light_skill.SetActive(false);

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// With default arguments, the raycast is true if the ray hits any collider, including
			// this button's own enabled collider. Releasing over something therefore casts nothing
			// and keeps the skill ready.
			if(!Physics.Raycast(ray)){
				StartCoroutine(spawn_light());
				this.gameObject.GetComponent<Collider> ().enabled = false;
				for(int i=0; i<skill_load.transform.childCount; ++i){
					skill_load.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				}
				// Later cooldowns use the level's delay; for example, level 3 gives a 25-second
				// tween.
				iTween.ValueTo(this.gameObject, iTween.Hash("from", -1f, "to", 0f, "time", _iTimeDelay, "onupdate", "reload_skill", "oncomplete", "reload_skill_complete", "easetype", iTween.EaseType.linear));
			}

			Constants._bOnDrag = false;
		}
	}

	/// <summary>
	/// Each level spawns a "splash" object at the origin, destroyed after 1.1 seconds, then a
	/// pattern of lights around the preview's x and z. Levels 0 to 5 spawn one, one, two, three,
	/// four and five lights, and any other level spawns nothing.
	/// </summary>
	IEnumerator spawn_light(){
		GameObject light = Resources.Load("Light") as GameObject;

		switch(_iLightSkillLevel){
		case 0:
			GameObject splash0 = Resources.Load("splash") as GameObject;

			GameObject _splash0 = (GameObject)Instantiate(splash0, new Vector3(0, 0, 0), Quaternion.identity);
			Destroy(_splash0, 1.1f);

			Instantiate(light, new Vector3(light_skill.transform.position.x, 0, light_skill.transform.position.z), Quaternion.identity);
			break;
		case 1:
			GameObject splash1 = Resources.Load("splash") as GameObject;
			
			GameObject _splash1 = (GameObject)Instantiate(splash1, new Vector3(0, 0, 0), Quaternion.identity);
			Destroy(_splash1, 1.1f);

			Instantiate(light, new Vector3(light_skill.transform.position.x, 0, light_skill.transform.position.z), Quaternion.identity);
			break;
		case 2:
			GameObject splash2 = Resources.Load("splash") as GameObject;
			
			GameObject _splash2 = (GameObject)Instantiate(splash2, new Vector3(0, 0, 0), Quaternion.identity);
			Destroy(_splash2, 1.1f);

			Instantiate(light, new Vector3(light_skill.transform.position.x, 0.5f, light_skill.transform.position.z), Quaternion.identity);
			// At level 2, the second light comes 0.3 seconds after the first, 1.5 units to its
			// right.
			yield return new WaitForSeconds(0.3f);
			Instantiate(light, new Vector3(light_skill.transform.position.x+1.5f, 0.5f, light_skill.transform.position.z), Quaternion.identity);
			break;
		case 3:
			GameObject splash3 = Resources.Load("splash") as GameObject;
			
			GameObject _splash3 = (GameObject)Instantiate(splash3, new Vector3(0, 0, 0), Quaternion.identity);
			Destroy(_splash3, 1.1f);

			Instantiate(light, new Vector3(light_skill.transform.position.x-0.5f, 0.5f, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x+1, 1, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x+0.5f, 0, light_skill.transform.position.z), Quaternion.identity);
			break;
		case 4:
			GameObject splash4 = Resources.Load("splash") as GameObject;
			
			GameObject _splash4 = (GameObject)Instantiate(splash4, new Vector3(0, 0, 0), Quaternion.identity);
			Destroy(_splash4, 1.1f);

			Instantiate(light, new Vector3(light_skill.transform.position.x-0.5f, 0, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x-1.5f, 0.5f, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x+1.5f, 0, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x+0.5f, 0.5f, light_skill.transform.position.z), Quaternion.identity);
			break;
		case 5:
			GameObject splash5 = Resources.Load("splash") as GameObject;
			
			GameObject _splash5 = (GameObject)Instantiate(splash5, new Vector3(0, 0, 0), Quaternion.identity);
			Destroy(_splash5, 1.1f);

			Instantiate(light, new Vector3(light_skill.transform.position.x-0.5f, 0, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x-1.5f, 0.5f, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x+1.5f, 0, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x+0.5f, 0.5f, light_skill.transform.position.z), Quaternion.identity);
			Instantiate(light, new Vector3(light_skill.transform.position.x-2.5f, 0, light_skill.transform.position.z), Quaternion.identity);
			break;
		}
	}
}
