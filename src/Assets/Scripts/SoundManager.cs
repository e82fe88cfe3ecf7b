using UnityEngine;

/// <summary>
/// Skills reach these methods through SendMessage by string name with DontRequireReceiver. Renaming
/// a method makes those calls do nothing, without any error.
/// </summary>
public class SoundManager : MonoBehaviour {
	
	public AudioClip audio_hit;
	public AudioClip audio_coin;
	public AudioClip audio_buy_success;
	public AudioClip audio_buy_fail;
	public AudioClip audio_equip_weapon;
	public AudioClip audio_equip_armor;
	public AudioClip audio_throw_axe;
	public AudioClip audio_skill_light;
	public AudioClip audio_skill_fire;
	public AudioClip audio_skill_ice;
	public AudioClip audio_finish_stage;
	public AudioClip audio_star;
	public AudioClip audio_start_game;
	public AudioClip audio_pig_small_death;
	public AudioClip audio_pig_medium_death;
	public AudioClip audio_pig_large_death;
	public AudioClip audio_pig_jetback;
	public AudioClip audio_pig_jetback_explode;
	public AudioClip tower;
	
	void play_audio_hit()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so sound stays off until "sound" is
		// saved as nonzero.
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_hit);
		
		}
	}
	
	void play_audio_coin()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_coin);
		
		}
	}
	
	void play_audio_buy_success()
	{
		
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_buy_success);
		
		}
		
	}
	
	void play_audio_buy_fail()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_buy_fail);
		
		}
	}
	
	void play_audio_equip_weapon()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_equip_weapon);
		
		}
	}
	
	void play_audio_equip_armor()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_equip_armor);
		
		}
	}
	
	void play_audio_throw_axe()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_throw_axe);
		
		}
		
	}
	
	void play_audio_skill_light()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_skill_light);
		
		}
	}
	
	void play_audio_skill_fire()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_skill_fire);
		
		}
	}
	
	void play_audio_skill_ice()
	{
		
	
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_skill_ice);
		
		}
	}
	
	void play_audio_finish_stage()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		
		PlaySound(audio_finish_stage);
		
		}
		
	}
	
	void play_audio_star()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_star);
		
		}
	}
	
	void play_audio_tower()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		// The clip field is named tower, unlike the audio_ prefix on the other clips.
		PlaySound(tower);
		
		}
	}
	
	void play_audio_start_game()
	{
		
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_start_game);
		
		}
	}
	
	void play_audio_pig_small_death()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_pig_small_death);
		
		}
		
	}
	
	void play_audio_pig_medium_death()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_pig_medium_death);
		
		}
	}
	
	void play_audio_pig_large_death()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		PlaySound(audio_pig_large_death);
		
		}
		
	}
	
	void play_audio_pig_jetback_explode()
	{
		if(PlayerPrefs.GetInt("sound") != 0)
		{
			
		
		PlaySound(audio_pig_jetback_explode);
		
		}
		
	}
	
	/// <summary>
	/// Depends on tk2dUIAudioManager.Instance existing in the scene when any sound plays.
	/// </summary>
	void PlaySound(AudioClip source)
	{
		tk2dUIAudioManager.Instance.Play(source);
	}
}
