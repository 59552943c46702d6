/*
 * Who controls the sides of a quick match: the user plays one team, only calls the plays (coach
 * mode), plays against the computer, or shares the match with a second player.
 */
public enum QuickMatchType { SinglePlayer, CoachMode, PlayerVsAI, ThreePlayer }
