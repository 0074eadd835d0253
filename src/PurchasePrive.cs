using UnityEngine;
using UnityEngine.UI;

public class PurchasePrive : MonoBehaviour
{
    private Text text;

    // Use this for initialization
    void Awake()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so the price shows as soon as Purchaser has one; until then "-" is
        // shown.
        if (Purchaser.instance.PriceRemoveAds1 != null)
        {
            text.text = Purchaser.instance.PriceRemoveAds1.ToString();
        }
        else
        {
            text.text = "-";
        }
    }
}
