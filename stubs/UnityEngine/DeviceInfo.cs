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

	// The device lies flat and still: gravity along -z.
	public static class iPhoneInput
	{
		public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
	}

	public class Gyroscope { }
}
