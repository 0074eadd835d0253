/*
 * Turns a click on this button into a tower build at the pointer's world position, only while
 * GameplayManager is in placing mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchAndPlaceTower : MonoBehaviour
{
    Button button;
    GameplayManager gameplayManager;

    void Awake()
    {
        button = GetComponent<Button>();
        gameplayManager = FindObjectOfType<GameplayManager>();
    }

    void Start()
    {
        button.onClick.AddListener(() => {PlaceTower();});
    }

    void PlaceTower()
    {
        if (gameplayManager.IsPlacingTowerMode == false)return;
        // Only x and y are passed on, and the z from ScreenToWorldPoint is dropped.
        Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        gameplayManager.BuildTower(new Vector2(position.x, position.y));
    }
}
