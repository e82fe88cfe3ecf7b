/*
 * Holds the descriptive values of one skill (icon, name, damage, delay, and a magic name and
 * value) as properties that read and write their backing fields with no checks or conversion.
 */
using UnityEngine;

public class Skill : MonoBehaviour {
	
	string icon;
	string name;
	int damage;
	int delay;
	string magic_name;
	int magic_value;
	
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

    public int Damage
    {
        get { return this.damage; }
        set { this.damage = value; }
    }

    public int Delay
    {
        get { return this.delay; }
        set { this.delay = value; }
    }

    public string MagicName
    {
        get { return this.magic_name; }
        set { this.magic_name = value; }
    }

    public int MagicValue
    {
        get { return this.magic_value; }
        set { this.magic_value = value; }
    }
	
}
