using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks a route of 1-unit grid cells to the castle around the placed buildings and wears the
/// castle down once there; pays its value as money and score when killed.
/// </summary>
public class Enemy : MonoBehaviour
{
    public string enemyKey;

    private float healthPoints;
    private Castle castle;
    private List<Vector2> path = new List<Vector2>();

    private bool isFrozen;
    private bool isBurning;
    private bool isDefenceDecreased;

    private void Awake()
    {
        castle = FindObjectOfType<Castle>();
        healthPoints = Constans.ENEMY_STATS[Constans.ENEMY_HEALTH][enemyKey];
    }

    private void Start()
    {
        ResetPathToTarget();
    }

    private void Update()
    {
        if (GameManager.Instance.IsGameOver || castle == null) return;

        if (isBurning)
        {
            LoseHealth(Constans.ENEMY_STATS[Constans.ENEMY_HEALTH][enemyKey] * Constans.FIRE_SPELL_PERCENT_DAMAGE_PER_SECOND / 100 * Time.deltaTime);
        }

        if (path.Count == 0)
        {
            castle.TakeDamage(Constans.ENEMY_STATS[Constans.ENEMY_DAMAGE_PER_SECOND][enemyKey] * Time.deltaTime);
            return;
        }

        float speed = Constans.ENEMY_STATS[Constans.ENEMY_SPEED][enemyKey];
        if (isFrozen)
        {
            speed = speed * Constans.FREEZE_SPELL_SPEED_PERCENT / 100;
        }
        transform.position = Vector2.MoveTowards(transform.position, path[0], speed * Time.deltaTime);
        if (Vector2.Distance(transform.position, path[0]) < 0.01f)
        {
            path.RemoveAt(0);
        }
    }

    /// <summary>
    /// Finds the route anew from where the enemy is, breadth first over the cells of the field, past
    /// every cell that a placed building covers. With no way round it walks straight at the castle.
    /// </summary>
    public void ResetPathToTarget()
    {
        path.Clear();
        if (castle == null) return;

        var blocked = new HashSet<(int, int)>();
        foreach (DefenderBuilding building in FindObjectsOfType<DefenderBuilding>())
        {
            if (!building.IsBuildingActive) continue;
            Vector2 position = building.transform.position;
            for (int x = Mathf.RoundToInt(position.x) - 1; x <= Mathf.RoundToInt(position.x) + 1; x++)
            {
                for (int y = Mathf.RoundToInt(position.y) - 1; y <= Mathf.RoundToInt(position.y) + 1; y++)
                {
                    if (Mathf.Abs(x - position.x) < 1 && Mathf.Abs(y - position.y) < 1) blocked.Add((x, y));
                }
            }
        }

        var start = (Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.y));
        var goal = (Mathf.RoundToInt(castle.transform.position.x), Mathf.RoundToInt(castle.transform.position.y));
        var cameFrom = new Dictionary<(int, int), (int, int)>() { { start, start } };
        var queue = new Queue<(int x, int y)>();
        queue.Enqueue(start);
        while (queue.Count > 0 && !cameFrom.ContainsKey(goal))
        {
            var cell = queue.Dequeue();
            foreach (var next in new[] { (cell.x + 1, cell.y), (cell.x, cell.y + 1), (cell.x, cell.y - 1), (cell.x - 1, cell.y) })
            {
                // The field is the view and the spawn column left of it.
                if (cameFrom.ContainsKey(next) || blocked.Contains(next) || Mathf.Abs(next.Item1) > 9 || Mathf.Abs(next.Item2) > 5) continue;
                cameFrom[next] = cell;
                queue.Enqueue(next);
            }
        }

        if (!cameFrom.ContainsKey(goal))
        {
            path.Add(castle.transform.position);
            return;
        }
        for (var cell = goal; cell != start; cell = cameFrom[cell])
        {
            path.Insert(0, new Vector2(cell.Item1, cell.Item2));
        }
        path.Insert(0, new Vector2(start.Item1, start.Item2));
    }

    /// <summary>
    /// A bullet's hit, harder while the decrease defence spell covers the enemy.
    /// </summary>
    public void TakeDamage(float damage)
    {
        if (isDefenceDecreased)
        {
            damage = damage * (1 + Constans.DECREASE_DEFENCE_SPELL_PERCENT / 100);
        }
        LoseHealth(damage);
    }

    private void LoseHealth(float damage)
    {
        // Paid once, even when several hits land in the frame that kills it.
        if (healthPoints <= 0 || GameManager.Instance.IsGameOver) return;

        healthPoints -= damage;
        if (healthPoints <= 0)
        {
            int value = (int)Constans.ENEMY_STATS[Constans.ENEMY_VALUE][enemyKey];
            GameManager.Instance.UpdateMoney(value);
            GameManager.Instance.UpdateScore(value);
            Destroy(gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        Spell spell = other.GetComponent<Spell>();
        if (spell == null || !spell.IsSpellActive) return;

        if (spell.spellKey == Constans.SPELL_FREEZE_KEY) isFrozen = true;
        if (spell.spellKey == Constans.SPELL_FIRE_ATTACK_KEY) isBurning = true;
        if (spell.spellKey == Constans.SPELL_DECREASE_DEFENCE_KEY) isDefenceDecreased = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Any exit clears every effect; a spell that still covers the enemy sets its own again at the
        // next Stay.
        isFrozen = false;
        isBurning = false;
        isDefenceDecreased = false;
    }
}
