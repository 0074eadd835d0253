/*
 * Runs one spell from placement until it expires. Start builds move and place buttons on the
 * canvas and a tinted radius sprite sized from the spell key. While inactive, the spell follows
 * the mouse during a drag and the buttons and radius track it. Confirming charges the price,
 * starts the cooldown and leaves placing mode. From then on Update counts down the active time and
 * destroys everything at zero, while fire and freeze coroutines spawn effects inside the radius.
 */
using UnityEngine;
using System.Collections;
using System;

public class Spell : MonoBehaviour
{
    private GameplayManager gameplayManager;
    public string spellKey;
    GameObject moveArrowInst;
    GameObject spellRadiusinst;
    GameObject canvas;
    /// <summary>
    /// False during placement; set true only by PlaceBuildingOkButton, which switches Update from
    /// dragging to the countdown.
    /// </summary>
    public bool IsSpellActive { get; private set; }
    bool isDragged;
    CircleCollider2D myCollider;
    float timeActive;
    GameObject spellRadius;
    private Collider2D moverCollider;
    private GameObject fireAttackAnimation;
    private GameObject snowflakeAnimation;



    /// <summary>
    /// Awake runs before Start, so canvas and colliders are ready when Start parents the buttons
    /// and sizes the collider.
    /// </summary>
    private void Awake()
    {
        gameplayManager = FindObjectOfType<GameplayManager>();
        canvas = GameObject.Find("Canvas");
        myCollider = GetComponentInChildren<CircleCollider2D>();
        moverCollider = GetComponent<Collider2D>();
    }

    void Start()
    {
        IsSpellActive = false;


        GameObject MoveArrowButtonsPreFab = (GameObject)Resources.Load("Prefabs/Move And Place Buttons");
        moveArrowInst = Instantiate(MoveArrowButtonsPreFab, transform);
        moveArrowInst.name = MoveArrowButtonsPreFab.name;
        // Passing false keeps the prefab's local layout under the canvas instead of keeping its
        // world position.
        moveArrowInst.transform.SetParent(canvas.transform, false);


        spellRadius = (GameObject)Resources.Load("Prefabs/SpellRadius");
        spellRadiusinst = Instantiate(spellRadius, transform.position, Quaternion.identity);
        spellRadiusinst.name = spellRadius.name;
        spellRadiusinst.transform.parent = transform;
        float radius = Constans.DEFENDER_DETECTION_RADIUS[spellKey][0];


        // Scale is the diameter, so a radius of 1.5 gives a scale of 3 on x and y.
        spellRadiusinst.transform.localScale = new Vector3(radius * 2, radius * 2, 1);

        var spriteRenderer = spellRadiusinst.GetComponent<SpriteRenderer>();

        // Alpha 60 of 255 makes each tint see-through; other keys keep the prefab's own colour.
        if (spellKey == Constans.SPELL_DECREASE_DEFENCE_KEY)
        {
            spriteRenderer.color = new Color32(0, 0, 0, 60);
        }
        else if (spellKey == Constans.SPELL_FIRE_ATTACK_KEY)
        {
            spriteRenderer.color = new Color32(255, 0, 0, 60);
        }
        else if (spellKey == Constans.SPELL_FREEZE_KEY)
        {
            spriteRenderer.color = new Color32(0, 138, 255, 60);
        }


        myCollider.radius = Constans.DEFENDER_DETECTION_RADIUS[spellKey][0];
        timeActive = Constans.SPELL_TIME_ACTIVE[spellKey];

        if (spellKey == Constans.SPELL_FIRE_ATTACK_KEY)
        {
            fireAttackAnimation = (GameObject)Resources.Load("Prefabs/Fire Attack Animation");
            StartCoroutine(FireAttackAnimationIE());
        }

        if (spellKey == Constans.SPELL_FREEZE_KEY)
        {
            snowflakeAnimation = (GameObject)Resources.Load("Prefabs/Snowflake");
            StartCoroutine(FreezeSnowAnimationIE());
        }
    }

    void Update()
    {
        if (IsSpellActive)
        {

            // With 5 seconds left at 60 frames per second, this reaches zero after about 300
            // frames.
            timeActive -= Time.deltaTime;
            if (timeActive <= 0)
            {
                DestroyAll();
            }
            // Returning here stops dragging and button tracking once the spell is live.
            return;
        }

        moveArrowInst.transform.position = transform.position;
        spellRadiusinst.transform.position = transform.position;

        if (isDragged)
        {
            Vector2 mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector2(mousePoint.x, mousePoint.y);
        }

        if (!IsSpellActive)
        {
            moveArrowInst.SetActive(true);
        }
    }

    public void PlaceBuildingOkButton()
    {
        SetColliderActive(true);
        // On the first press IsSpellActive is still false, so the SetColliderActive call above
        // leaves the collider unchanged. This guard charges the price only once if OK is pressed
        // again.
        if (!IsSpellActive)
        {
            IsSpellActive = true;
            moveArrowInst.SetActive(false);
            // The price is negated, so UpdateMoney deducts it.
            GameManager.Instance.UpdateMoney(-Constans.BUY_PRICES[spellKey][0]);
            GameManager.Instance.SetCooldownItem(spellKey);
            gameplayManager.SetIsPlacingMode(false);
        }
    }

    public void PlaceBuildingNoButton()
    {
        // Cancelling destroys the spell without charging money or starting a cooldown.
        gameplayManager.SetIsPlacingMode(false);
        DestroyAll();
    }

    void OnMouseDown()
    {
        isDragged = true;
    }

    void OnMouseUp()
    {
        isDragged = false;
    }

    void DestroyAll()
    {
        SetColliderActive(true);
        // The buttons were reparented to the canvas, so destroying this object alone would leave
        // them behind.
        Destroy(moveArrowInst);
        Destroy(gameObject);
    }

    public void SetColliderActive(bool state)
    {
        // Before activation the mover collider is left as it is.
        if (!IsSpellActive)
        {
            return;
        }
        moverCollider.enabled = state;
    }

    IEnumerator FireAttackAnimationIE()
    {
        // The loop ends only when this object is destroyed, since its coroutines stop with it.
        while (true)
        {
            if (IsSpellActive)
            { 
                Vector3 position = RandomCircle(transform.position, Constans.DEFENDER_DETECTION_RADIUS[spellKey][0]);
                GameObject fireAttackAnim = Instantiate(fireAttackAnimation, position, Quaternion.identity);
                fireAttackAnim.name = fireAttackAnimation.name;
                // A new flame appears every 0.6 seconds and lasts 1 second, so up to two overlap.
                Destroy(fireAttackAnim, 1f);

            }
            yield return new WaitForSeconds(0.6f);
        }
    }

    IEnumerator FreezeSnowAnimationIE()
    {
        while (true)
        {
            if (IsSpellActive)
            {
                Vector3 position = RandomCircle(transform.position, Constans.DEFENDER_DETECTION_RADIUS[spellKey][0]);
                GameObject snowflakeAnim = Instantiate(snowflakeAnimation, position, Quaternion.identity);
                snowflakeAnim.name = snowflakeAnimation.name;
                // A new flake appears every 0.5 seconds and lasts 3 seconds, so about six exist at
                // once.
                Destroy(snowflakeAnim, 3f);

            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    Vector3 RandomCircle(Vector3 center, float radius)
    {
        // Random.value spans 0 to 1, so the angle spans 0 to 360 degrees.
        float ang = UnityEngine.Random.value * 360;
        Vector3 pos;
        // Example with radius 2 and ang 90: x falls between center.x and center.x+2, and y is
        // center.y.
        pos.x = UnityEngine.Random.Range(center.x, center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad));
        pos.y = UnityEngine.Random.Range(center.y, center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad));
        pos.z = center.z;
        return pos;
    }
}
