/*
 * Routes the button's click to PlaceBuildingOkButton on a parent DefenderBuilding, or on a Spell
 * if there is none, then resets the buy buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceBuildingOkButton : MonoBehaviour
{
    private DefenderBuilding defenderBuilding;
    private Spell spell;
    private Button button;

    private void Awake()
    {
        defenderBuilding= GetComponentInParent<DefenderBuilding>();
        spell = GetComponentInParent<Spell>();
        button = GetComponent<Button>();

        button.onClick.AddListener(() =>
        {
            PlaceBuilding();
        });
    }

    private void PlaceBuilding()
    {
        if (defenderBuilding != null)
        {
            defenderBuilding.PlaceBuildingOkButton();
        }
        else if(spell != null)
        {
            spell.PlaceBuildingOkButton();
        }

        // Buy buttons are reset after every press, even when the placement call declined because
        // of an overlap.
        BuildTowerButton towerButton = FindObjectOfType<BuildTowerButton>();
        if(towerButton !=null)
        {
            towerButton.ResetAllBuyButtons();
        }
    }
}
