/*
 * Keeps four strings, read and written unchanged through properties.
 */
using UnityEngine;

public class TowerUpgrade : MonoBehaviour {
	
	string icon;
	/// <summary>
	/// Hides the inherited name inside this class, so Name reads and writes this string, not the
	/// object's name.
	/// </summary>
	string name;
	string hp_current;
	string hp_upgrade;
	
	public string Icon
	{
		get{return this.icon;}
		set{this.icon = value;}
	}
	
	public string Name
	{
		get{return this.name;}
		set{this.name = value;}
	}
	
	public string HPCurrent
	{
		get{return this.hp_current;}
		set{this.hp_current = value;}
	}
	
	public string HPUpgrade
	{
		get{return this.hp_upgrade;}
		set{this.hp_upgrade = value;}
	}
	
}
