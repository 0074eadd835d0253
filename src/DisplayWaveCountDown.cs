/*
 * Counts down once per second from Constans.PREPARE_TIME and shows GET READY! at zero; on the next
 * tick it destroys the parent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayWaveCountDown : MonoBehaviour 
{
	int startTime;

	Text text;
	GameplayManager gameplayManager;

	void Awake () 
	{
		text = GetComponent<Text>();

		gameplayManager = FindObjectOfType<GameplayManager>();	
	}

	void Start () 
	{
		startTime = Constans.PREPARE_TIME;
		text.text = startTime.ToString();

		InvokeRepeating("Countdown", 1.0f, 1.0f);
	}
	
	void Countdown() 
	{
		// This branch is reached only on the tick after GET READY! was shown.
		if (startTime <= 0)
		{
			Destroy(transform.parent.gameObject);
			return;
		}
		else
		{
			startTime -= 1;
			if (startTime <= 0)
			{	
				text.text = "GET READY!";
			}
			else
			{
				text.text = startTime.ToString();
			}
		}		
	}
}
