/*
 * Lets the player drag a new building, confirm or cancel its placement, and later open upgrade and
 * sell buttons for it. Start instantiates two button prefabs, moves them under the Canvas and
 * links them back to this object, and Update keeps them on the building. Until IsBuildingActive
 * becomes true, the building follows the mouse while dragged, is semi-transparent, and turns red
 * while its trigger overlaps anything. PlaceBuildingOkButton commits it; after that a click opens
 * the upgrade buttons, which Upgrade, Sell or Close hide again.
 */
using UnityEngine;
public class DefenderBuilding : MonoBehaviour
{
    private GameplayManager gameplayManager;
    public BuildingLevel buildingLevel;

    public string buildingKey;

    private Color inactiveColor;
    private Color activeColor;
    private Color collidingColor;

    [SerializeField]
    private GameObject level1Building;
    [SerializeField]
    private GameObject level2Building;
    [SerializeField]
    private GameObject level3Building;

    private SpriteRenderer[] buildingSprites;

    private GameObject moveArrowInst;
    private GameObject upgradeButtonsInst;
    private GameObject canvas;

    public bool IsBuildingActive { get; private set; }
    /// <summary>
    /// Set every physics step by OnTriggerStay2D and cleared by OnTriggerExit2D; placement is
    /// refused while it is true.
    /// </summary>
    public bool isCollidingWithObjects { get; private set; }
    private bool isDragged;

    private Collider2D moverCollider;
    private RangeRadius rangeRadius;

    private void Awake()
    {
        gameplayManager = FindObjectOfType<GameplayManager>();
        canvas = GameObject.Find("Canvas");
        moverCollider = GetComponent<Collider2D>();
    }

    private void Start()
    {
        GameObject moveArrow = (GameObject)Resources.Load("Prefabs/Move And Place Buttons");
        GameObject upgradeButtons = (GameObject)Resources.Load("Prefabs/Upgrade Sell Buttons");

        // Instantiating under this transform and then calling SetParent with worldPositionStays
        // false moves the buttons under the Canvas but keeps the prefab's local position, rotation
        // and scale; assigning the prefab name drops the "(Clone)" suffix.
        moveArrowInst = Instantiate(moveArrow, transform);
        moveArrowInst.name = moveArrow.name;
        moveArrowInst.transform.SetParent(canvas.transform, false);

        upgradeButtonsInst = Instantiate(upgradeButtons, transform);
        upgradeButtonsInst.name = upgradeButtons.name;
        upgradeButtonsInst.transform.SetParent(canvas.transform, false);
        // The sell, upgrade and cancel components are given this building, so their actions call
        // back into it.
        upgradeButtonsInst.GetComponentInChildren<SellBuilding>().SetParentGameObject(gameObject);
        upgradeButtonsInst.GetComponentInChildren<UpgradeBuilding>().SetParentGameObject(gameObject);

        upgradeButtonsInst.GetComponentInChildren<UpgradeBuildingCancel>().SetParentGameObject(gameObject);

        buildingLevel = BuildingLevel.One;
        level1Building.SetActive(true);
        level2Building.SetActive(false);
        level3Building.SetActive(false);
        IsBuildingActive = false;

        buildingSprites = level1Building.GetComponentsInChildren<SpriteRenderer>();

        upgradeButtonsInst.SetActive(false);
    }

    private void Update()
    {
        moveArrowInst.transform.position = transform.position;
        upgradeButtonsInst.transform.position = transform.position;

        // Everything below applies only while placing; a placed building is no longer dragged or
        // tinted.
        if (IsBuildingActive) return;

        if (isDragged)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector2(mousePos.x, mousePos.y);
        }

        if (!IsBuildingActive)
        {
            moveArrowInst.SetActive(true);
            foreach (var item in buildingSprites)
            {
                // Alpha drops to 0.6 each frame while placing; the colour channels are set
                // separately below, so the two tints combine.
                inactiveColor = item.color;
                inactiveColor.a = 0.6f;

                item.color = inactiveColor;
            }
        }
        if (isCollidingWithObjects)
        {
            foreach (var item in buildingSprites)
            {
                // Red while overlapping and plain white otherwise, both keeping the alpha set just
                // above.
                collidingColor = item.color;
                collidingColor.r = 1f;
                collidingColor.g = 0f;
                collidingColor.b = 0f;

                item.color = collidingColor;
            }
        }
        else
        {
            foreach (var item in buildingSprites)
            {
                collidingColor = item.color;
                collidingColor.r = 1f;
                collidingColor.g = 1f;
                collidingColor.b = 1f;

                item.color = collidingColor;
            }
        }
    }

    public void PlaceBuildingOkButton()
    {
        // Nothing happens while overlapping or once already placed, so a second press cannot
        // charge again.
        if (!isCollidingWithObjects && !IsBuildingActive)
        {
            foreach (var item in buildingSprites)
            {
                inactiveColor = item.color;
                inactiveColor.a = 1f;

                item.color = inactiveColor;
            }

            IsBuildingActive = true;
            moveArrowInst.SetActive(false);

            Enemy[] enemies = FindObjectsOfType<Enemy>();
            foreach (Enemy enemy in enemies)
            {
                enemy.ResetPathToTarget();
            }

            // Charges the first entry of the price table for buildingKey; for an entry of 100 the
            // money changes by -100.
            GameManager.Instance.UpdateMoney(-Constans.BUY_PRICES[buildingKey][0]);
            gameplayManager.SetIsPlacingMode(false);
        }
    }

    public void PlaceBuildingNoButton()
    {
        gameplayManager.SetIsPlacingMode(false);
        DestroyAll();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Stay fires each physics step while any overlap remains, so an Exit from one of several
        // overlapping colliders is overridden on the next step.
        isCollidingWithObjects = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        isCollidingWithObjects = false;
    }

    private void OnMouseDown()
    {
        // Set even for placed buildings, but Update returns before dragging once IsBuildingActive
        // is true.
        isDragged = true;

        if (IsBuildingActive && !gameplayManager.IsPlaceOrUpgradeButtonsActive && gameplayManager.IsNotInBuildMode()
            && !gameplayManager.IsPlacingTowerMode)
        {
            // Disabling the collider stops further clicks on this building from reaching
            // OnMouseDown until Close, Upgrade or Sell enables it again.
            SetColliderActive(false);
            upgradeButtonsInst.SetActive(true);
            gameplayManager.SetIsPlacingOrUpgradeButtonsActive(true);
        }
    }

    private void OnMouseUp()
    {
        isDragged = false;
    }

    public void CloseUpgradeButtons()
    {
        upgradeButtonsInst.SetActive(false);
        gameplayManager.SetIsPlacingOrUpgradeButtonsActive(false);
        SetColliderActive(true);
    }

    public void UpgdadeBuilding()
    {
        upgradeButtonsInst.SetActive(false);
        gameplayManager.SetIsPlacingOrUpgradeButtonsActive(false);
        SetColliderActive(true);

        // One goes to Two and Two to Three, swapping which model is shown; at Three only the
        // buttons close.
        if (buildingLevel == BuildingLevel.One)
        {
            buildingLevel = BuildingLevel.Two;
            level1Building.SetActive(false);
            level2Building.SetActive(true);
        }
        else if (buildingLevel == BuildingLevel.Two)
        {
            buildingLevel = BuildingLevel.Three;
            level2Building.SetActive(false);
            level3Building.SetActive(true);
        }
    }

    public void SellTower()
    {
        gameplayManager.SetIsPlacingOrUpgradeButtonsActive(false);

        // The refund is half the price table entry indexed by the current level cast to int, e.g.
        // an entry of 150 returns 75.
        GameManager.Instance.UpdateMoney(Constans.BUY_PRICES[buildingKey][(int)buildingLevel] / 2);
        SetColliderActive(true);
        DestroyAll();
    }

    private void DestroyAll()
    {
        Destroy(moveArrowInst);
        Destroy(upgradeButtonsInst);
        Destroy(this.gameObject);
    }

    public void SetColliderActive(bool state)
    {
        // Ignored until the building is placed, so the collider stays enabled for dragging and
        // overlap checks during placement.
        if (!IsBuildingActive) return;
        moverCollider.enabled = state;
    }
}
