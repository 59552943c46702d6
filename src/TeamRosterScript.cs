/*
 * Supplies team data by index 0 to 31. The index picks a resource name from teamFiles;
 * GetTeamStats builds a rating table from "PlayerStats/" and GetTeamNames a roster table from
 * "Rosters/". GetTeamColors returns fixed values from a switch. Awake must run before the Get
 * methods because it fills the arrays they read. Both tables have 31 rows: row 0 is reserved and
 * rows 1 to 30 hold one player each.
 */
using UnityEngine;

public class TeamRosterScript : MonoBehaviour 
{
	private string[] positions;
	private string[] teamFiles;

	/// <summary>
	/// Entry k of positions is the position for roster row k + 1. The 30 player lines of each file
	/// must follow this order: 1 QB, 2 RB, 5 WR, 1 TE, 5 OL, a punter, a kicker, 4 DL, 4 LB and 6
	/// DB. The teamFiles order defines the team index used by every Get method, and each name must
	/// match a resource file exactly.
	/// </summary>
	void Awake()
	{
		// Define position types
		positions = new string[30]{"QB",  
								 "RB",
								 "RB",
								 "WR",
								 "WR",
								 "WR",
								 "WR",
								 "WR",
								 "TE",
								 "OL",
								 "OL",
								 "OL",
								 "OL",
								 "OL",
								 "PNT",
								 "KCK",
								 "DL", // 16
								 "DL",
								 "DL",
								 "DL",
								 "LB",
								 "LB",
								 "LB",
								 "LB",
								 "DB",
								 "DB",
								 "DB",
								 "DB",
								 "DB",
								 "DB"}; // 29

		// Define team order
		teamFiles = new string[32]{"arizona", 
								   "atlanta",
								   "baltimore",
								   "buffalo",
								   "carolina",
								   "chicago",
								   "cincinatti",
								   "cleveland",
								   "dallas",
								   "denver",
								   "detroit",
								   "greenbay", // 11
								   "houston",
								   "indianapolis",
								   "jacksonville",
								   "kansascity",
								   "miami",
								   "minnesota",
								   "newengland",
								   "neworleans",
								   "newyorkhulks",
								   "newyorkrockets", // 21
								   "oakland",
								   "philadelphia",
								   "pittsburgh",
								   "sandiego",
								   "sanfrancisco",
								   "seattle",
								   "stlouis",
								   "tampabay",
								   "tennessee",
								   "washington"}; // 31
	}

	/*****************************************************************************************
	Get methods
	******************************************************************************************/
	public short[,] GetTeamStats(int i)
	{
		// An index outside 0 to 31 throws here, whereas GetTeamColors returns null for it.
		return 	BuildStatsFromFile(teamFiles[i]);
	}

	public short [] GetTeamColors(int i)
	{
		// Each case returns a new array of six values, written as two groups of three. Indices
		// without a case give null, so callers must check before use.
		switch(i)
		{
		case 0:
			return new short [] {146, 14, 4,    146, 14, 4};
		case 1:
			return new short [] {204, 36, 82,    204, 36, 82};
		case 2:
			return new short [] {78, 49, 147,    196, 156, 57};
		case 3:
			return new short [] {193, 27, 31,    28, 93, 163};
		case 4:
			return new short [] {0, 132, 196,    0, 99, 147};
		case 5:
			return new short [] {236, 112, 48,    28, 28, 64};
		case 6:
			return new short [] {243, 105, 35,    243, 105, 35};
		case 7:
			return new short [] {143, 85, 45,    232, 106, 41};
		case 8:
			return new short [] {22, 73, 141,    13, 42, 82};
		case 9:
			return new short [] {231, 83, 5,   14, 25, 62};
		case 10:
			return new short [] {0, 108, 178,    6, 53, 72};
		case 11:
			return new short [] {35, 70, 40,    35, 70, 40};
		case 12:
			return new short [] {31, 74, 126,    188, 32, 72};
		case 13:
			return new short [] {2, 79, 172,    2, 79, 172};
		case 14:
			return new short [] {2, 75, 100,    2, 75, 100};
		case 15:
			return new short [] {242, 8, 57,    242, 8, 57};
		case 16:
			return new short [] {32, 154, 139,    32, 154, 139};
		case 17:
			return new short [] {96, 52, 154,    96, 52, 154};
		case 18:
			return new short [] {223, 0, 0,    0, 34, 82};
		case 19:
			return new short [] {193, 167, 70,    201, 176, 117};
		case 20:
			return new short [] {33, 47, 107,    33, 47, 107};
		case 21:
			return new short [] {42, 129, 78,    27, 76, 50};
		case 22:
			return new short [] {70, 70, 70,    52, 52, 52};
		case 23:
			return new short [] {17, 123, 97,    43, 136, 99};
		case 24:
			return new short [] {255, 194, 14,    198, 149, 0};
		case 25:
			return new short [] {0, 75, 168,    0, 40, 89};
		case 26:
			return new short [] {209, 186, 112,     173, 147, 47};
		case 27:
			return new short [] {52, 72, 108,    171, 224, 1};
		case 28:
			return new short [] {189, 150, 67,    0, 41, 92};
		case 29:
			return new short [] {189, 21, 44,    111, 96, 82};
		case 30:
			return new short [] {125, 181, 226,    39, 89, 162};
		case 31:
			return new short [] {124, 20, 21,    255, 195, 12};
		default:
			return null;
		}
	}

	public string[,] GetTeamNames(int i)
	{
		// Returns the whole roster table: per player, field 2 of the line, the position, and four
		// bio fields.
		return BuildRosterFromFile(teamFiles[i]);
	}
	
	/*****************************************************************************************
	 Build table from file
	******************************************************************************************/
	private short[,] BuildStatsFromFile(string f)
	{
		// Resources.Load finds nothing for a wrong name, and the cast gives null for a non-text
		// asset, so the next line fails if the file is missing.
		TextAsset txtAsset = Resources.Load("PlayerStats/" + f) as TextAsset;
		string txt = txtAsset.text;
		string[] lines = txt.Split("\n"[0]);
		short[,] table = new short[31, 10];

		for (int i = 2; i < 32; i++)
		{
			// Fields are separated by '*'. Fields 0 and 1 are skipped and fields 2 onward fill
			// columns 0 onward, so at most 12 fields fit the 10 columns.
			string[] data = lines[i].Split("*"[0]);
			
			for (int j = 2; j < data.Length; j++)
			{
				// Tabs and spaces are trimmed before parsing, and a non-numeric field makes
				// int.Parse throw. Each value is clamped to 60 to 99, so 55 is stored as 60 and
				// 104 as 99.
				table[i - 1, j - 2] = (short)Mathf.Clamp(int.Parse(data[j].Trim(new char[]{'\t', ' '})), 60, 99);
			}
		}
		
		return table;
	}

	private string[,] BuildRosterFromFile(string f)
	{
		TextAsset txtAsset = Resources.Load("Rosters/" + f) as TextAsset;
		string txt = txtAsset.text;
		string[] lines = txt.Split("\n"[0]);
		// Row 0 gets only the city and nickname in columns 0 and 1; its other columns stay null.
		string[,] table = new string[31, 6];

		// The first line's fields 1 and 2 hold the city and nickname; field 0 is skipped.
		string[] data = lines[0].Split("*"[0]);
		table[0, 0] = data[1].Trim(new char[]{'\t', ' '}); 	// City
		table[0, 1] = data[2].Trim(new char[]{'\t', ' '});  // Nickname
		
		for (int i = 2; i < 32; i++)
		{
			data = lines[i].Split("*"[0]);

			table[i - 1, 0] = data[2].Trim(new char[]{'\t', ' '});
			table[i - 1, 1] = positions[i - 2];

			// Save bio
			table[i - 1, 2] = data[3].Trim(new char[]{'\t', ' '});
			table[i - 1, 3] = data[4].Trim(new char[]{'\t', ' '});
			table[i - 1, 4] = data[5].Trim(new char[]{'\t', ' '});
			table[i - 1, 5] = data[6].Trim(new char[]{'\t', ' '});
		}

		return table;
	}
}
