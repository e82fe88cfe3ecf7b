/*
 * Shows _fValueHp on this object's tk2d text mesh, eases it 0.5 units up over 0.5 s, then destroys
 * it after 0.6 s.
 */
using UnityEngine;

public class hp : MonoBehaviour {
	public float _fValueHp;
	
	// Use this for initialization
	void Start () {
		tk2dTextMesh txt_hp = GetComponent<tk2dTextMesh>();
		txt_hp.text = _fValueHp.ToString();
		txt_hp.Commit();
		
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.localPosition.y + 0.5f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		Destroy(gameObject, 0.6f);
	}
}
