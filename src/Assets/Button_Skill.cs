using UnityEngine;
using System.Collections;

// The launcher of the Ice and Fire prefabs, as Button_Skill_Light is the Light's
public class Button_Skill : MonoBehaviour {
	public string skill_name; // Ice or Fire
	public GameObject skill;
	public GameObject skill_delay;
	public GameObject skill_load;
	public GameObject shadow;

	int _iTimeDelay;

	int _iSkillLevel;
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

	void reload_skill(float value){
		iTween.Stop(shadow);
		skill_delay.GetComponent<tk2dClippedSprite> ().ClipRect = new Rect(0, value, 1, 1);
	}

	void reload_skill_complete(){
		for(int i=0; i<skill_load.transform.childCount; ++i){
			skill_load.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
		}
		skill_delay.GetComponent<tk2dClippedSprite> ().clipBottomLeft = new Vector2 (0, 0);
		this.gameObject.GetComponent<Collider> ().enabled = true;
		iTween.ScaleTo(shadow, iTween.Hash("delay", 0, "scale", new Vector3(1.1f, 1.1f, 1.1f), "looptype", "pingpong", "easetype", "easeInOutExpo", "time", 0.5));
	}

	void OnMouseDown(){
		if(!Constants._bFinishStage)
			skill.SetActive(true);
	}

	void OnMouseDrag(){
		if(!Constants._bFinishStage){
			Constants._bOnDrag = true;
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			touchPos.z = this.gameObject.transform.position.z;
			skill.transform.position = touchPos;
		}
	}

	void OnMouseUp(){
		if(!Constants._bFinishStage){
			skill.SetActive(false);

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(!Physics.Raycast(ray)){
				Instantiate(Resources.Load(skill_name), new Vector3(skill.transform.position.x, 0, skill.transform.position.z), Quaternion.identity);
				reload(_iTimeDelay);
			}

			Constants._bOnDrag = false;
		}
	}
}
