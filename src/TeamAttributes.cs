/*
 * One team's 30 players as GameSetup loads them from the roster files: ratings, name, position,
 * number, skin colour and stat index per slot. TransferAttributes puts a slot onto an on-field
 * player before each play.
 */
using UnityEngine;

public class TeamAttributes
{
	public bool onUserTeam;
	public short[] acceleration = new short[30], speed = new short[30], trackSkills = new short[30], agility = new short[30], strength = new short[30];
	public short[] tackling = new short[30], throwingAcc = new short[30], kickingPower = new short[30], kickingAcc = new short[30], awareness = new short[30];
	public int[] skinColor = new int[30];
	public string[] playerName = new string[30];
	public string[] position = new string[30];
	public int[] number = new int[30];
	public int[] statsIndex = new int[30];

	public void SetAttributes(int i, short acc, short spd, short track, short agil, short str, short tackle, short throwAcc, short kickPow, short kickAcc, short aware, int skin, string nam, string pos, int num)
	{
		acceleration[i] = acc;
		speed[i] = spd;
		trackSkills[i] = track;
		agility[i] = agil;
		strength[i] = str;
		tackling[i] = tackle;
		throwingAcc[i] = throwAcc;
		kickingPower[i] = kickPow;
		kickingAcc[i] = kickAcc;
		awareness[i] = aware;
		skinColor[i] = skin;
		playerName[i] = nam;
		position[i] = pos;
		number[i] = num;
	}

	/// <summary>
	/// Ball security comes from awareness, catching from ball tracking, and breaking tackles and
	/// blocks from agility and strength.
	/// </summary>
	public void TransferAttributes(int i, PlayerAI player)
	{
		player.onUserTeam = onUserTeam;
		player.statsIndex = statsIndex[i];
		player.init(speed[i], agility[i], awareness[i], trackSkills[i], strength[i], throwingAcc[i], kickingPower[i], kickingAcc[i], strength[i], tackling[i], number[i], playerName[i], position[i]);
	}
}
