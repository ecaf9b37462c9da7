// Stand-in for the Unity engine: QualitySettings, SystemInfo and the device sensors (a desk PC, lying still).
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static BlendWeights blendWeights;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
	}

	// A desk PC has no accelerometer: it reads still (zero) but while the player shakes the device.
	public static class iPhoneInput
	{
		public static Vector3 acceleration { get; private set; }
		public static void SetAcceleration(Vector3 value) { acceleration = value; }
	}

	public class Gyroscope { }
}
