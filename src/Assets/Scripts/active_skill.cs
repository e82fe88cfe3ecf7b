/*
 * Spawns the skill_ghost attack at the skill object's position, but only while the ghost is
 * attacking.
 */
using UnityEngine;

public class active_skill : MonoBehaviour {
	public enemy_ghost ghost;
	public GameObject skill;
	
	
	public void skill_ghost_active()
	{
		if(ghost._bAttack)
		{
			GameObject skill_ghost = Resources.Load<GameObject>("skill_ghost");
			// Damage and clip index are set on the loaded prefab before Instantiate, so the
			// spawned copy carries them.
			skill_ghost.GetComponent<skill_pig_blu>()._fDamage = ghost.attack_damage();
			skill_ghost.GetComponent<skill_pig_blu>().explode_clip_name = 0;
			
			Instantiate(skill_ghost, skill.transform.position, Quaternion.identity);
		}
	}
}
