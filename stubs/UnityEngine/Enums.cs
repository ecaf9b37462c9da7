// Stand-in for the Unity engine: the small enums, with Unity's numeric values.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum Space { World = 0, Self = 1 }

	/// <summary>
	/// WrapMode, ForceMode and several others here lack Unity's other members, such as PingPong and
	/// Impulse.
	/// </summary>
	public enum WrapMode { Once = 1, Loop = 2 }

	public enum ForceMode { Force = 0, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezeRotation = 112
	}

	public enum RigidbodyInterpolation { Interpolate = 1 }

	public enum CameraClearFlags { Skybox = 1, Depth = 3 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum BlendWeights { FourBones = 4 }
}
