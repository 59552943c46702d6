/*
 * Which mode a match belongs to: a stand-alone quick match or a week of season mode.
 */
public enum GameType { QuickMatch, SeasonMode }
