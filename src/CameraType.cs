/*
 * The match camera: behind the user's player, or the high coach view used in coach mode.
 */
public enum CameraType { Normal, Coach }
