/*
 * Fills one row of the league statistics table for the team at teamIndex, reading the name and
 * season totals from a SeasonHomeScript. Start sets the name, places the row and tints every label
 * when the team is the user's. SetStats copies the numbers and can be called again to refresh
 * them.
 */
using UnityEngine;

public class SeasonStatsUI : MonoBehaviour 
{
	public UILabel	rank;
	public UILabel	teamName;
	public UILabel	totalYards;
	public UILabel	passYards;
	public UILabel	rushYards;
	public UILabel	yardsAllowed;
	public UILabel	passYardsAllowed;
	public UILabel	rushYardsAllowed;
	public UILabel	sacks;
	public UILabel	turnoverMargin;
	public UILabel	pointsScored;
	public UILabel	pointsAllowed;

	public Transform trans;

	public SeasonHomeScript seasonScript;
	/// <summary>
	/// Selects the same entry in every SeasonHomeScript array read here.
	/// </summary>
	public int teamIndex;

	void Start()
	{
		teamName.text = seasonScript.teamNames[teamIndex].ToUpper();

		SetPosition(teamIndex);

		// Change color to highlight user team
		Color userTeamColor = new Color(1f, 1f, 0.5f);
		
		// Other teams keep the labels' default colour; the user's row is tinted (1, 1, 0.5), a
		// pale yellow.
		if(teamIndex == PersistentData.pd.userTeamIndex)
		{
			rank.color = 			userTeamColor;	
			teamName.color = 		userTeamColor;
			totalYards.color = 		userTeamColor;
			passYards.color = 		userTeamColor;
			rushYards.color =		userTeamColor;
			yardsAllowed.color = 	userTeamColor;
			passYardsAllowed.color = userTeamColor;
			rushYardsAllowed.color = userTeamColor;
			sacks.color = 			userTeamColor;
			turnoverMargin.color = 	userTeamColor;
			pointsScored.color =	userTeamColor;
			pointsAllowed.color = 	userTeamColor;
		}
	}

	public void SetStats()
	{
		totalYards.text = 			seasonScript.totalYards[teamIndex].ToString();
		passYards.text = 			seasonScript.passYards[teamIndex].ToString();
		rushYards.text = 			seasonScript.rushYards[teamIndex].ToString();

		yardsAllowed.text = 		seasonScript.totalYardsAllowed[teamIndex].ToString();
		passYardsAllowed.text = 	seasonScript.passYardsAllowed[teamIndex].ToString();
		rushYardsAllowed.text =		seasonScript.rushYardsAllowed[teamIndex].ToString();
		sacks.text =				seasonScript.sacks[teamIndex].ToString();

		string turnovers;

		// Positive margins get an explicit plus, so 3 gives "+3". Negative ones already carry a
		// minus from the number, so -2 gives "-2". Zero gives "0".
		if(seasonScript.turnoverMargin[teamIndex] > 0) // Team has positive turnover margin
		{
			turnovers = "+" + seasonScript.turnoverMargin[teamIndex];
		}
		else if(seasonScript.turnoverMargin[teamIndex] < 0) // Team has negative turnover margin
		{
			turnovers = "" + seasonScript.turnoverMargin[teamIndex];
		}
		else
		{
			turnovers = "0";
		}

		turnoverMargin.text = turnovers;
		pointsScored.text =			seasonScript.pointsScored[teamIndex].ToString();
		pointsAllowed.text =		seasonScript.pointsAllowed[teamIndex].ToString();
	}

	/// <summary>
	/// The rank shows i + 1, and the row sits 25 units lower per step below y = 170. For example, i
	/// = 3 shows rank 4 at y = 95.
	/// </summary>
	public void SetPosition(int i)
	{
		rank.text = "" + (i + 1);
		trans.localPosition = new Vector3 (-515f, 170f - 25f*i, 0f);
	}
}
