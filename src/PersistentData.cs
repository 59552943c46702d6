/*
 * Holds match settings, season progress and game stats that survive scene loads. The first
 * instance keeps itself across loads and becomes `pd`. Any later copy, such as one in a reloaded
 * scene, destroys itself, so the first instance's values stay in use.
 */
using UnityEngine;

public class PersistentData
    : MonoBehaviour
{
    public int userTeamIndex;
    public int compTeamIndex;
    public int difficulty;
    public bool userIsHome;

    public static PersistentData pd;

    public string saveSlot;
    public int seasonWeek;

    public int userScore;
    public int compScore;

    public int userRushYards;
    public int userPassYards;
    public int compRushYards;
    public int compPassYards;

    public int userTurnovers;
    public int compTurnovers;

    public int userSacks;
    public int compSacks;

    public bool simulateWeek;

    public QuickMatchType quickMatchType;
    public GameType gameType;

    private void Awake()
    {
        if (pd == null)
        {
            DontDestroyOnLoad(gameObject);
            // `simulateWeek` is reset only when the first instance is set up, not on later scene
            // loads.
            simulateWeek = false;
            pd = this;
        }
        else if (pd != this)
        {
            Destroy(gameObject);
        }
    }
}
