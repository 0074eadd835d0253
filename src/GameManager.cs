/*
 * Keeps one GameManager alive across scene loads and holds the run's score, money, game-over flag
 * and a cooldown item name. Other code changes these only through its public methods, and
 * StartNewGame resets the first three.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager Instance;

	public int Score { get; private set; }

	public int Money { get; private set; }

	public bool IsGameOver { get; private set; }

	public string CooldownItem { get; private set; }

	private void Awake()
	{
		MakeSingelton();
	}

	private void MakeSingelton()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	private void Start()
	{
		PlayerPrefsManager.GetPlayerID();
	}

	public void StartNewGame()
	{
		Money = 20;
		Score = 0;
		IsGameOver = false;
	}

	public void UpdateScore(int _score)
	{
		Score += _score;
		// The running total, not the increment, is passed on after every change.
		PlayerPrefsManager.SetBestScore(Score);
	}

	public void UpdateMoney(int _money)
	{
		Money += _money;
	}

	public void SetGameOver(bool _state)
	{
		IsGameOver = _state;
	}

	public void SetCooldownItem(string _item)
	{
		CooldownItem = _item;
	}
}
