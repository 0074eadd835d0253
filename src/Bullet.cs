using UnityEngine;

/// <summary>
/// Flies at its target and hits it with the bullet's power, raised by the strongest placed support
/// building near where it was fired. It is gone on the hit or when the target is gone.
/// </summary>
public class Bullet : MonoBehaviour
{
    public string bulletKey;

    [SerializeField]
    private float speed = 10;

    private GameObject target;
    private float power;

    public void SetTarget(GameObject _target)
    {
        target = _target;

        float supportPercent = 0;
        foreach (DefenderBuilding building in FindObjectsOfType<DefenderBuilding>())
        {
            if (building.IsBuildingActive && building.buildingKey == Constans.BUILDING_SUPPORT_ATTACK_KEY
                && Vector2.Distance(building.transform.position, transform.position) <= Constans.SUPPORT_BUILDING_RADIUS)
            {
                supportPercent = Mathf.Max(supportPercent, Constans.SUPPORT_POWER_UPGRADE[(int)building.buildingLevel]);
            }
        }
        power = Constans.BULLET_POWER[bulletKey] * (1 + supportPercent / 100);
    }

    private void Update()
    {
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

        transform.position = Vector2.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
        if (Vector2.Distance(transform.position, target.transform.position) < 0.01f)
        {
            target.GetComponent<Enemy>().TakeDamage(power);
            Destroy(gameObject);
        }
    }
}
