/*
 * The kind of play in progress, set by GameSetup.setupPlay from the play's header entry 0.
 */
public enum PlayType { Run, Pass, Punt, FG, Kickoff }
