/*
 * Slides a conveyor in and out by playing one clip forward or in reverse, and runs a separate
 * rotation clip with its own looping sound.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour
{
	[SerializeField]
	private Animation conveyorRotate;

	[SerializeField]
	private AudioSource rotatingSound;

	[SerializeField]
	private AudioSource SlideInSound;

	[SerializeField]
	private AudioSource SlideOutSound;

	public void SlideIn()
	{
		SlideInSound.Play();
		// Abs undoes the negative speed that SlideOut leaves, so sliding in always plays forward.
		animation["ConveyorSlideIn"].speed = Mathf.Abs(animation["ConveyorSlideIn"].speed);
		animation.Play("ConveyorSlideIn");
	}

	public void SlideOut()
	{
		// Reversing starts from the clip's end so that it plays back to the start.
		animation["ConveyorSlideIn"].normalizedTime = 1f;
		animation["ConveyorSlideIn"].speed *= -1;
		animation.Play("ConveyorSlideIn");
		SlideOutSound.Play();
		StopRotating();
	}

	public void StartRotating()
	{
		// Rotation starts only while the slide clip's speed is positive, which is after SlideIn
		// and not after SlideOut.
		if(animation["ConveyorSlideIn"].speed > 0)
		{
			AnimationHelper.SetPlaySpeed(conveyorRotate,1f);
			conveyorRotate.Play();
			rotatingSound.Play();
		}
	}

	public void StopRotating()
	{
		rotatingSound.Stop();
		// Speed 0 pauses the rotation clip in place rather than rewinding it.
		conveyorRotate["RotateAnimation"].speed = 0;
	}
}
