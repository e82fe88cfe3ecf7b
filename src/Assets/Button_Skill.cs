/*
 * Reads the saved level of its skill to set the reload time, and reloads for 10 seconds at the
 * start. When a drag ends away from every 3D collider, it places the Ice or Fire prefab at the
 * dragged marker's x and z with y 0, then reloads again.
 */
using UnityEngine;

// The launcher of the Ice and Fire prefabs: Button_Skill_Light's reload, drag and release, dropping one skill
public class Button_Skill : Button_Skill_Light {
	public string skill_name; // Ice or Fire

	int _iTimeDelay;

	int _iSkillLevel;
	/// <summary>
	/// Reload seconds are indexed by the saved skill level, so level 3 gives Ice 15 and Fire 25;
	/// without a save the level stays 0.
	/// </summary>
	int[] _iArrIceDelay = new int[]{20, 20, 20, 15, 15, 15};
	int[] _iArrFireDelay = new int[]{30, 30, 30, 25, 25, 25};

	// Use this for initialization
	void Start () {
		string key = skill_name == "Ice" ? "ice_level_skill" : "fire_level_skill";
		if(ES2.Exists(key)){
			_iSkillLevel = ES2.Load<int>(key);
		}
		_iTimeDelay = skill_name == "Ice" ? _iArrIceDelay[_iSkillLevel] : _iArrFireDelay[_iSkillLevel];
		reload(10);
	}

	void reload(int time){
		this.gameObject.GetComponent<Collider>().enabled = false;
		for(int i=0; i<skill_load.transform.childCount; ++i){
			skill_load.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		iTween.ValueTo(this.gameObject, iTween.Hash("from", -1f, "to", 0f, "time", time, "onupdate", "reload_skill", "oncomplete", "reload_skill_complete", "easetype", iTween.EaseType.linear));
	}

	void OnMouseUp(){
		if(!Constants._bFinishStage){
			light_skill.SetActive(false);

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Raycast hits any 3D collider, such as a skill or UI button, so releasing over one
			// drops nothing.
			if(!Physics.Raycast(ray)){
				Instantiate(Resources.Load(skill_name), new Vector3(light_skill.transform.position.x, 0, light_skill.transform.position.z), Quaternion.identity);
				reload(_iTimeDelay);
			}

			Constants._bOnDrag = false;
		}
	}
}
