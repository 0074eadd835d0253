/*
 * Shows a range circle sized from the Constans detection radius while its parent building is being
 * placed, and removes it once placed.
 */
using UnityEngine;

public class Supporter : MonoBehaviour
{
    [SerializeField][Header("Set in Constans")]
    private float detectionRadius;

    private DefenderBuilding defenderBuilding;

    private GameObject rangeRadiusDisplay;
    private GameObject rangeRadiusDisplayInst;

    private void Awake()
    {
        defenderBuilding = GetComponentInParent<DefenderBuilding>();
        rangeRadiusDisplay = (GameObject)Resources.Load("Prefabs/RangeRadius");

        // Overrides the serialized value with the table entry for this building's key and current
        // level.
        detectionRadius = Constans.DEFENDER_DETECTION_RADIUS[defenderBuilding.buildingKey][(int)defenderBuilding.buildingLevel];
    }

    private void Start()
    {
        rangeRadiusDisplayInst = Instantiate(rangeRadiusDisplay, transform.position, Quaternion.identity);
        rangeRadiusDisplayInst.name = rangeRadiusDisplay.name;
        rangeRadiusDisplayInst.transform.parent = transform.parent;
        // Scale is the diameter: a radius of 1.5 gives a 3 by 3 circle.
        rangeRadiusDisplayInst.transform.localScale = new Vector3(detectionRadius * 2, detectionRadius * 2, 1);
    }

    private void Update()
    {
        if (!defenderBuilding.IsBuildingActive) return;

        // The null check keeps later frames from destroying it again after the first removal.
        if (rangeRadiusDisplayInst != null)
        {
            Destroy(rangeRadiusDisplayInst);
        }
    }
}
