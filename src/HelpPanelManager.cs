/*
 * Runs a three-page help panel in which the buttons swap which page is active. Closing it records
 * that help was seen and sets time scale back to 1.
 */
using UnityEngine;

public class HelpPanelManager : MonoBehaviour
{
   [SerializeField]
   GameObject page1;
    [SerializeField]
    GameObject page2;
    [SerializeField]
    GameObject page3;


    void Start()
    {
        page1.SetActive(true);
        page2.SetActive(false);
        page3.SetActive(false);
    }

    public void CloseHelpPanel()
    {
            PlayerPrefsManager.SetHelpDone();
            // Sets time scale to 1 so the game runs at normal speed after the panel closes.
            Time.timeScale = 1;
            gameObject.SetActive(false);
        
    }

    public void Page1ToPage2()
    {
        page1.SetActive(false);
        page2.SetActive(true);
    }

    public void Page2ToPage3()
    {
        page2.SetActive(false);
        page3.SetActive(true);
    }

    public void Page3ToPage2()
    {
        page3.SetActive(false);
        page2.SetActive(true);
    }
    
    public void Page2ToPage1()
    {
        page2.SetActive(false);
        page1.SetActive(true);
    }

}
