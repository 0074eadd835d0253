/*
 * Fires bullets from this position at the parent Defender's current target at the Defender's rate,
 * playing a shot sound if one is set.
 */
using UnityEngine;

public class MagicShooter : MonoBehaviour
{
    [SerializeField]
    private GameObject bullet;

    private Defender defender;

    private float initialShootInterval;
    private float shootInterval;
    private GameObject bulletInst;

    [SerializeField]
    private AudioClip shootSound;

    private void Awake()
    {
        defender = GetComponentInParent<Defender>();
    }

    private void Start()
    {
        // Seconds between shots, e.g. 2 fires per second gives 0.5.
        initialShootInterval = 1f / defender.noOfFiresInSecond;
    }

    private void Update()
    {
        ShootAtTarget();
    }

    private void ShootAtTarget()
    {
        if (defender.CurrentTarget == null) return;

        // shootInterval starts at 0, so the first shot is immediate; the countdown pauses while
        // there is no target.
        if (shootInterval <= 0)
        {
            // The sound plays only when the stored sound state is 1.
            if (shootSound != null && PlayerPrefsManager.GetSoundState() == 1)
            {
                AudioSource.PlayClipAtPoint(shootSound, transform.position);
            }

            bulletInst = Instantiate(bullet, transform.position, transform.rotation);
            bulletInst.GetComponent<Bullet>().SetTarget(defender.CurrentTarget);

            shootInterval = initialShootInterval;
        }
        else
        {
            shootInterval -= Time.deltaTime;
        }
    }
}
