using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cancel button of a placed building's menu.
/// </summary>
public class UpgradeBuildingCancel : MonoBehaviour
{
    private DefenderBuilding defenderBuilding;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => { defenderBuilding.CloseUpgradeButtons(); });
    }

    public void SetParentGameObject(GameObject parent)
    {
        defenderBuilding = parent.GetComponent<DefenderBuilding>();
    }
}
