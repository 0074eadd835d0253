using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upgrade button of a placed building's menu.
/// </summary>
public class UpgradeBuilding : MonoBehaviour
{
    private DefenderBuilding defenderBuilding;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => { Upgrade(); });
    }

    public void SetParentGameObject(GameObject parent)
    {
        defenderBuilding = parent.GetComponent<DefenderBuilding>();
    }

    /// <summary>
    /// Charges the next level's price and upgrades; at level three or without the money it only
    /// closes the menu.
    /// </summary>
    private void Upgrade()
    {
        int nextLevel = (int)defenderBuilding.buildingLevel + 1;
        if (defenderBuilding.buildingLevel != BuildingLevel.Three
            && GameManager.Instance.Money >= Constans.BUY_PRICES[defenderBuilding.buildingKey][nextLevel])
        {
            GameManager.Instance.UpdateMoney(-Constans.BUY_PRICES[defenderBuilding.buildingKey][nextLevel]);
            defenderBuilding.UpgdadeBuilding();
        }
        else
        {
            defenderBuilding.CloseUpgradeButtons();
        }
    }
}
