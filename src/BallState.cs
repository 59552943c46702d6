/*
 * The values GameSetup keeps in ballState and hands to the ball's animator as "BallState":
 * 1 held by a carrier, 2 a forward pass in the air, 5 kicked, 6 loose on the ground.
 */
public enum BallState { Flight = 1, Thrown = 2, Kicked = 5, Fumbled = 6 }
