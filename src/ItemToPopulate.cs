/*
 * Holds the place, name and score Text fields of one ranking row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemToPopulate : MonoBehaviour
{
    public Text place;
    public Text playerName;
    public Text score;


    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
