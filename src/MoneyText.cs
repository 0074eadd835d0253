/*
 * Shows GameManager's money in this Text, rewritten every frame so changes appear at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyText : MonoBehaviour 
{
	Text text;
	GameplayManager gameplayManager;

	void Awake () 
	{
		text = GetComponent<Text>();

		gameplayManager = FindObjectOfType<GameplayManager>();	
	}
	
	void Update () 
	{
		text.text = GameManager.Instance.Money.ToString();
	}
}
