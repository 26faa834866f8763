using UnityEngine;

/// <summary>
/// One leaderboard entry: a fighter's name, its seconds alive and the fighter itself.
/// </summary>
public class Score {

	public string Name;
	public int Timer;
	public Transform Role;
}
