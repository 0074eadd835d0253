using UnityEngine;

/// <summary>
/// Chooses the target of an attacking building's shooters: the nearest enemy within the detection
/// radius of the building's level, once it is placed.
/// </summary>
public class Defender : MonoBehaviour
{
    private DefenderBuilding defenderBuilding;

    public GameObject CurrentTarget { get; private set; }

    /// <summary>
    /// The fire rate of the building's current level.
    /// </summary>
    public float noOfFiresInSecond
    {
        get { return Constans.DEFENDER_FIRES_IN_SECOND[defenderBuilding.buildingKey][(int)defenderBuilding.buildingLevel]; }
    }

    private void Awake()
    {
        defenderBuilding = GetComponent<DefenderBuilding>();
    }

    private void Update()
    {
        CurrentTarget = null;
        if (!defenderBuilding.IsBuildingActive) return;

        float nearest = Constans.DEFENDER_DETECTION_RADIUS[defenderBuilding.buildingKey][(int)defenderBuilding.buildingLevel];
        foreach (Enemy enemy in FindObjectsOfType<Enemy>())
        {
            float distance = Vector2.Distance(enemy.transform.position, transform.position);
            if (distance <= nearest)
            {
                nearest = distance;
                CurrentTarget = enemy.gameObject;
            }
        }
    }
}
