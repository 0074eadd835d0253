/*
 * Routes the button's click to PlaceBuildingNoButton on a DefenderBuilding or, failing that, a
 * Spell found among its parents.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceBuildingNoButton : MonoBehaviour
{
    private DefenderBuilding defenderBuilding;
    private Spell spell;
    private Button button;

    private void Awake()
    {
        // Looked up once in Awake, so later reparenting does not change which object is called.
        defenderBuilding = GetComponentInParent<DefenderBuilding>();
        spell = GetComponentInParent<Spell>();
        button = GetComponent<Button>();

        button.onClick.AddListener(() =>
        {
            CancelBuilding();
        });
    }

    private void CancelBuilding()
    {
        if (defenderBuilding != null)
        {
            defenderBuilding.PlaceBuildingNoButton();
        }
        else if(spell != null)
        {
            spell.PlaceBuildingNoButton();
        }
    }
}
