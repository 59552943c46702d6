/*
 * Keeps the achievements earned in a match. Each one is stored once in PlayerPrefs as
 * "Achievement<id>"; there is no platform service here to report them to.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
	public static AchievementManager am;

	void Awake()
	{
		am = this;
	}

	public void EarnAchievement(int id)
	{
		if (PlayerPrefs.GetInt("Achievement" + id) == 0)
		{
			PlayerPrefs.SetInt("Achievement" + id, 1);
			PlayerPrefs.Save();
			Debug.Log("Achievement earned: " + id);
		}
	}
}
