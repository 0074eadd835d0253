/*
 * Mirrors the object horizontally toward its parent Defender's current target, exposing the facing
 * as Direction (1 right, -1 left).
 */
using UnityEngine;

public class LookDirection : MonoBehaviour
{
    public int Direction { get; private set; }

    private Defender defender;

    private void Awake()
    {
        defender = GetComponentInParent<Defender>();
    }

    private void Start()
    {
        // Before Start runs, Direction is 0; with no target, the last facing and scale are kept.
        Direction = 1;
    }

    private void Update()
    {
        if (defender == null) return;

        if (defender.CurrentTarget != null)
        {
            if (defender.CurrentTarget.transform.position.x < transform.position.x)
            {
                Direction = -1;
            }
            else
            {
                Direction = 1;
            }

            transform.localScale = new Vector3(Direction, 1, 1);
        }
    }
}
