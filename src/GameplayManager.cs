using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the waves, the placing of buildings and spells, the help at the start and the game over
/// when the castle falls.
/// </summary>
public class GameplayManager : MonoBehaviour
{
    [SerializeField]
    private GameObject castle;
    [SerializeField]
    private Transform spawnPosition;
    [SerializeField]
    private GameObject wavePanel;
    [SerializeField]
    private GameObject helpPanel;
    [SerializeField]
    private GameObject gameOverPanel;

    public int WaveNo { get; private set; }
    public bool IsPlacingTowerMode { get; private set; }
    public bool IsPlaceOrUpgradeButtonsActive { get; private set; }

    private void Start()
    {
        // The game waits, paused, until the help is closed.
        if (!PlayerPrefsManager.IsHelpDone())
        {
            helpPanel.SetActive(true);
            Time.timeScale = 0;
        }

        StartCoroutine(WavesIE());
    }

    private void Update()
    {
        if (castle == null && !GameManager.Instance.IsGameOver)
        {
            GameManager.Instance.SetGameOver(true);
            gameOverPanel.SetActive(true);
        }
    }

    public void SetIsPlacingMode(bool state)
    {
        IsPlacingTowerMode = state;
    }

    public void SetIsPlacingOrUpgradeButtonsActive(bool state)
    {
        IsPlaceOrUpgradeButtonsActive = state;
    }

    /// <summary>
    /// True while no building or spell waits for its OK or No.
    /// </summary>
    public bool IsNotInBuildMode()
    {
        foreach (DefenderBuilding building in FindObjectsOfType<DefenderBuilding>())
        {
            if (!building.IsBuildingActive) return false;
        }
        foreach (Spell spell in FindObjectsOfType<Spell>())
        {
            if (!spell.IsSpellActive) return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the building or spell chosen on the buy panel, unless another waits for its OK or No or
    /// the choice was reset.
    /// </summary>
    public void BuildTower(Vector2 point)
    {
        if (!IsNotInBuildMode() || BuildTowerButton.ChosenKey == null) return;

        GameObject prefab = (GameObject)Resources.Load("Prefabs/" + BuildTowerButton.ChosenKey);
        GameObject building = Instantiate(prefab, point, Quaternion.identity);
        building.name = prefab.name;
    }

    /// <summary>
    /// Wave N sends N enemies of type N, type 16 from wave 16 on, one a second after the wave's
    /// countdown; the next wave comes when all of them are gone.
    /// </summary>
    IEnumerator WavesIE()
    {
        while (!GameManager.Instance.IsGameOver)
        {
            WaveNo += 1;
            GameObject panel = Instantiate(wavePanel, wavePanel.transform.parent);
            panel.name = wavePanel.name;
            panel.SetActive(true);
            yield return new WaitForSeconds(Constans.PREPARE_TIME);

            GameObject enemy = (GameObject)Resources.Load("Prefabs/enemy_" + Mathf.Min(WaveNo, 16));
            for (int i = 0; i < WaveNo && !GameManager.Instance.IsGameOver; i++)
            {
                Instantiate(enemy, spawnPosition.position, Quaternion.identity).name = enemy.name;
                yield return new WaitForSeconds(1f);
            }

            while (FindObjectsOfType<Enemy>().Length > 0)
            {
                yield return null;
            }
        }
    }
}
