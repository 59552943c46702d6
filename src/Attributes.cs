/*
 * The ten rating columns of a PlayerStats file, in file order, as TeamRosterScript.GetTeamStats
 * returns them.
 */
public enum Attributes { acceleration, speed, trackSkills, agility, strength, tackling, throwingAcc, kickingPower, kickingAcc, awareness }
