/*
 * Switches a leaderboard view between two panels, keeping one of top100 and topMonth100 active;
 * the monthly panel shows first.
 */
using UnityEngine;

public class BestPlayersPanelManager : MonoBehaviour
{
    [SerializeField]
    GameObject top100;
    [SerializeField]
    GameObject topMonth100;
    
    void Start()
    {
        top100.SetActive(false);
        topMonth100.SetActive(true);
    }

    public void ShowTop100()
    {
        top100.SetActive(true);
        topMonth100.SetActive(false);
    }

    public void ShowTopMonth100()
    {
        top100.SetActive(false);
        topMonth100.SetActive(true);
    }
}
