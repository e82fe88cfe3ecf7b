/*
 * Shows a read-only detail popup for a skill. Start pulls the Skill component from the main camera
 * and copies its icon, name, damage, magic name and value, and delay into text meshes. The OK and
 * exit buttons both hide the backdrop and destroy the popup.
 */
using UnityEngine;

public class InfoSkillController : MonoBehaviour {

    public GameObject plane;
    public tk2dUIItem button_ok;
    public tk2dUIItem button_exit;

    public tk2dSprite icon;
    public tk2dTextMesh txt_name;
    public tk2dTextMesh txt_damage;
    public tk2dTextMesh txt_magic_name;
    public tk2dTextMesh txt_magic_value;
    public tk2dTextMesh txt_delay;
                     
    private Skill skill;
    
    void Start()
    {
        plane.SetActive(true);
        // The Skill data must already be on the main camera before this Start runs.
        skill = Camera.main.GetComponent<Skill>();

        icon.SetSprite(skill.Icon);

        txt_name.text = skill.Name;
        txt_name.Commit();

        txt_damage.text = skill.Damage.ToString();
        txt_damage.Commit();

        txt_magic_name.text = skill.MagicName;
        txt_magic_name.Commit();

        txt_magic_value.text = skill.MagicValue.ToString();
        txt_magic_value.Commit();

        txt_delay.text = skill.Delay.ToString();
        txt_delay.Commit();
    }

    /// <summary>
    /// Handlers are attached while enabled and removed on disable, so destroying the popup detaches
    /// them.
    /// </summary>
    void OnEnable()
    {
        button_ok.OnClick += onClick_Ok;
        button_exit.OnClick += onClick_Exit;
    }

    void OnDisable()
    {
        button_ok.OnClick -= onClick_Ok;
        button_exit.OnClick -= onClick_Exit;
    }

    void onClick_Ok()
    {
        plane.SetActive(false);
        Destroy(gameObject);
    }

    void onClick_Exit()
    {
        plane.SetActive(false);
        Destroy(gameObject);
    }
}
