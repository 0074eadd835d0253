/*
 * Gives a castle hit points and a health bar. Awake spawns the bar under the scene's Canvas and
 * sizes its slider, Update moves it and sets its value each frame, and TakeDamage lowers the
 * points.
 */
using UnityEngine;
using UnityEngine.UI;

public class Castle : MonoBehaviour
{
   [SerializeField]
   float healthPoints;

    GameObject healthBar;
    [SerializeField]
    Transform healthBarPlace;
    Slider healthSlider;

   void Awake()
   {
        healthBar = Instantiate(Resources.Load("Prefabs/CastleHealthBar")) as GameObject;
        healthBar.name = "HealthBar";

        GameObject myCanvas = GameObject.Find("Canvas");
        healthBar.transform.SetParent(myCanvas.transform,false);

        healthSlider = healthBar.GetComponentInChildren<Slider>();

        healthSlider.maxValue = healthPoints;
   }

   void Start()
   {

   }

   void Update()
   {
       ManageHealthBar();
   }

   void ManageHealthBar()
   {
       if (healthBar == null)return;

       // The anchor's world x and y are used directly as the bar's position, and z is dropped.
       Vector2 positionOnScreen = new Vector2(healthBarPlace.position.x,healthBarPlace.position.y);
       healthBar.transform.position = positionOnScreen;
       healthSlider.value = healthPoints; 
   }

   public void TakeDamage(float damage)
   {
       healthPoints -= damage;
       // At zero or below, the bar is destroyed too, since it is parented to the Canvas and not to
       // the castle.
       if (healthPoints <= 0)
       {
           Destroy(healthBar);
           Destroy(gameObject);
       }

   }

}
