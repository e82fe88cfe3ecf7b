/*
 * Shows a tower upgrade popup using the TowerUpgrade component on the main camera. It displays the
 * icon, name, and current and upgraded HP text. The OK and exit buttons both hide the backdrop and
 * destroy the popup.
 */
using UnityEngine;

public class InfoTower : MonoBehaviour {

    public GameObject plane;
    public tk2dUIItem button_ok;
    public tk2dUIItem button_exit;

    public tk2dSprite icon;
    public tk2dTextMesh txt_name;
    public tk2dTextMesh txt_current_hp;
    public tk2dTextMesh txt_upgrade_hp;

    private TowerUpgrade tower;

    void Start()
    {
        plane.SetActive(true);
        tower = Camera.main.GetComponent<TowerUpgrade>();

        icon.SetSprite(tower.Icon);

        txt_name.text = tower.Name;
        txt_name.Commit();

        // HPCurrent and HPUpgrade are assigned straight to text, so they are already formatted
        // strings.
        txt_current_hp.text = tower.HPCurrent;
        txt_current_hp.Commit();

        txt_upgrade_hp.text = tower.HPUpgrade;
        txt_upgrade_hp.Commit();
    }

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
