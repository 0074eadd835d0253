using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sell button of a placed building's menu.
/// </summary>
public class SellBuilding : MonoBehaviour
{
    private DefenderBuilding defenderBuilding;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => { defenderBuilding.SellTower(); });
    }

    public void SetParentGameObject(GameObject parent)
    {
        defenderBuilding = parent.GetComponent<DefenderBuilding>();
    }
}
