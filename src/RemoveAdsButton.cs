/*
 * Sits on a remove-ads object; its Start and Update are empty.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
