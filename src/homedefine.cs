/// <summary>
/// Holds shared home-screen constants: four rotation angles, seven street menu positions, menu
/// margins and an AP charge time.
/// </summary>
internal static class HomeDefine
{
	public const float StreetRotation = 90f;

	public const float HomeRotation = 0f;

	public const float WorkRotation = 180f;

	public const float GymRotation = 270f;

	public static float[] StreetMenuPosition = new float[7] { 907f, 755f, 603f, 452f, 299f, 147f, -5f };

	public const float MenuMargin = 15f;

	public const float MenuMarginDefault = 12.5f;

	public const float APChargeTime = 6f;
}
