using UnityEngine;

/// <summary>
/// Speed and position of an Animation's clips. The percentage forms work on the default clip.
/// </summary>
public class AnimationHelper
{
	/// <summary>
	/// A negative speed plays backwards; 0 holds the current pose.
	/// </summary>
	public static void SetPlaySpeed(Animation animation, float speed)
	{
		foreach (AnimationState state in animation)
		{
			state.speed = speed;
		}
	}

	public static void SetPlaySpeed(Animation animation, float speed, string clipName)
	{
		animation[clipName].speed = speed;
	}

	/// <summary>
	/// Poses the default clip at a fraction of its length (0 start, 1 end) without playing it.
	/// </summary>
	public static void SetToPercentage(Animation animation, float percentage)
	{
		AnimationState state = animation[animation.clip.name];
		state.normalizedTime = percentage;
		animation.Sample();
	}

	/// <summary>
	/// Plays the default clip from a fraction of its length; from 1 with speed -1 it plays back to
	/// the start.
	/// </summary>
	public static void SetToPercentageAndPlay(Animation animation, float percentage, float speed)
	{
		animation.Play();
		AnimationState state = animation[animation.clip.name];
		state.normalizedTime = percentage;
		state.speed = speed;
	}
}
