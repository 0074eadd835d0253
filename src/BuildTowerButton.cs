using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A buy button of the building or spell named by buildingKey: chooses it for placing when the money
/// covers its level-one price; a spell's button cools down once the spell is cast.
/// </summary>
public class BuildTowerButton : MonoBehaviour
{
    /// <summary>
    /// The key that the next tap on the field builds.
    /// </summary>
    public static string ChosenKey { get; private set; }

    [SerializeField]
    private string buildingKey;

    private Button button;
    private Image image;
    private GameplayManager gameplayManager;
    private float cooldown;

    private void Awake()
    {
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        gameplayManager = FindObjectOfType<GameplayManager>();

        button.onClick.AddListener(() => { Choose(); });
    }

    private void Update()
    {
        if (GameManager.Instance.CooldownItem == buildingKey)
        {
            cooldown = Constans.SPELL_COOLDOWN[buildingKey];
            GameManager.Instance.SetCooldownItem(null);
        }

        cooldown -= Time.deltaTime;
        button.interactable = cooldown <= 0;
    }

    private void Choose()
    {
        if (GameManager.Instance.Money < Constans.BUY_PRICES[buildingKey][0] || cooldown > 0) return;

        ResetAllBuyButtons();
        ChosenKey = buildingKey;
        image.color = Color.green;
        gameplayManager.SetIsPlacingMode(true);
    }

    /// <summary>
    /// Unmarks every buy button and forgets the choice.
    /// </summary>
    public void ResetAllBuyButtons()
    {
        foreach (BuildTowerButton buyButton in FindObjectsOfType<BuildTowerButton>())
        {
            buyButton.image.color = Color.white;
        }
        ChosenKey = null;
    }
}
