/// <summary>
/// Picks the image encoding, JPG or PNG, for camera output.
/// </summary>
public enum AndroidCameraImageFormat
{
	JPG = 0,
	PNG = 1
}
