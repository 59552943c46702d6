/*
 * How the ball is spotted for the next possession: at the kickoff spot or where the play ended.
 */
public enum ChangePosType { Kickoff, AtPos }
