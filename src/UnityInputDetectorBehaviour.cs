using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Turns touches into events. A finger that presses this object's collider (nearest hit of a ray
/// from the camera that sees the object) raises OnTouch, and OnTouchRelease when that finger
/// leaves the screen, wherever it is then. While the collider is off and a Drag3d beside it is on,
/// its children's colliders that have no detector of their own take its touches. Every press and
/// release also raises the static OnTouchAnywhere and OnTouchReleaseAnywhere. Components of the
/// object that did not subscribe get the same calls by name (OnTouch, OnTouchRelease,
/// OnTouchAnywhere, OnTouchReleaseAnywhere), as SendMessage would give them, so each hears a touch
/// once. Disabled detectors hear nothing.
/// </summary>
public class UnityInputDetectorBehaviour : MonoBehaviour
{
	public delegate void TouchHandler(UnityInputDetectorTouch touch);

	public event TouchHandler OnTouch;
	public event TouchHandler OnTouchRelease;
	public static event TouchHandler OnTouchAnywhere;
	public static event TouchHandler OnTouchReleaseAnywhere;

	/// <summary>
	/// Enabled detectors; the first one reads the input for all of them each frame.
	/// </summary>
	private static List<UnityInputDetectorBehaviour> detectors = new List<UnityInputDetectorBehaviour>();
	/// <summary>
	/// Detector each finger down pressed.
	/// </summary>
	private static Dictionary<int, UnityInputDetectorBehaviour> pressedByFinger = new Dictionary<int, UnityInputDetectorBehaviour>();

	private void OnEnable()
	{
		detectors.Add(this);
	}

	private void OnDisable()
	{
		detectors.Remove(this);
	}

	private void Update()
	{
		detectors.RemoveAll(detector => detector == null);
		if (detectors.Count == 0 || detectors[0] != this)
		{
			return;
		}

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				Press(touch);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				Release(touch);
			}
		}
	}

	private static void Press(Touch touch)
	{
		UnityInputDetectorBehaviour pressed = null;
		foreach (UnityInputDetectorBehaviour detector in detectors)
		{
			if (detector.IsHitAt(touch.position))
			{
				pressed = detector;
				break;
			}
		}

		UnityInputDetectorTouch detectorTouch = new UnityInputDetectorTouch(touch.fingerId, touch.position, pressed);
		if (pressed != null)
		{
			pressedByFinger[touch.fingerId] = pressed;
			Notify(pressed.gameObject, "OnTouch", pressed.OnTouch, detectorTouch);
		}
		NotifyAll("OnTouchAnywhere", OnTouchAnywhere, detectorTouch);
	}

	private static void Release(Touch touch)
	{
		UnityInputDetectorBehaviour pressed;
		pressedByFinger.TryGetValue(touch.fingerId, out pressed);
		pressedByFinger.Remove(touch.fingerId);

		UnityInputDetectorTouch detectorTouch = new UnityInputDetectorTouch(touch.fingerId, touch.position, pressed);
		if (pressed != null)
		{
			Notify(pressed.gameObject, "OnTouchRelease", pressed.OnTouchRelease, detectorTouch);
		}
		NotifyAll("OnTouchReleaseAnywhere", OnTouchReleaseAnywhere, detectorTouch);
	}

	private bool IsHitAt(Vector2 screenPosition)
	{
		Collider touchCollider = collider;
		if (touchCollider == null)
		{
			return false;
		}
		if (touchCollider.enabled)
		{
			return IsNearestHitAt(touchCollider, screenPosition);
		}
		// An ingredient whose pieces took over its physics (a mixture or a grated ingredient on its
		// plate) has its own collider off: while it can be dragged, a touch on a piece that has no
		// detector of its own is a touch on it.
		Drag3d drag = GetComponent<Drag3d>();
		if (drag == null || !drag.enabled)
		{
			return false;
		}
		foreach (Collider piece in GetComponentsInChildren<Collider>())
		{
			if (piece.enabled && piece.GetComponent<UnityInputDetectorBehaviour>() == null && IsNearestHitAt(piece, screenPosition))
			{
				return true;
			}
		}
		return false;
	}

	private static bool IsNearestHitAt(Collider touchCollider, Vector2 screenPosition)
	{
		Camera camera = FindCameraSeeing(touchCollider.bounds.center);
		RaycastHit hit;
		return camera != null
			&& Physics.Raycast(camera.ScreenPointToRay(screenPosition), out hit)
			&& hit.collider == touchCollider;
	}

	/// <summary>
	/// The main camera when the point is in its view, else the first enabled camera that has it in
	/// view.
	/// </summary>
	private static Camera FindCameraSeeing(Vector3 point)
	{
		if (Sees(Camera.main, point))
		{
			return Camera.main;
		}
		foreach (Camera camera in Camera.allCameras)
		{
			if (Sees(camera, point))
			{
				return camera;
			}
		}
		return null;
	}

	private static bool Sees(Camera camera, Vector3 point)
	{
		if (camera == null)
		{
			return false;
		}
		Vector3 viewportPoint = camera.WorldToViewportPoint(point);
		return viewportPoint.z > 0f && viewportPoint.x >= 0f && viewportPoint.x <= 1f
			&& viewportPoint.y >= 0f && viewportPoint.y <= 1f;
	}

	private static void NotifyAll(string message, TouchHandler handlers, UnityInputDetectorTouch touch)
	{
		if (handlers != null)
		{
			handlers(touch);
		}
		foreach (UnityInputDetectorBehaviour detector in detectors.ToArray())
		{
			if (detector != null)
			{
				CallUnsubscribed(detector.gameObject, message, handlers, touch);
			}
		}
	}

	private static void Notify(GameObject target, string message, TouchHandler handlers, UnityInputDetectorTouch touch)
	{
		if (handlers != null)
		{
			handlers(touch);
		}
		CallUnsubscribed(target, message, handlers, touch);
	}

	/// <summary>
	/// Calls the method named message (with the touch, or with nothing) on each component of the
	/// object that is not among the handlers.
	/// </summary>
	private static void CallUnsubscribed(GameObject target, string message, TouchHandler handlers, UnityInputDetectorTouch touch)
	{
		if (target == null)
		{
			return;
		}
		List<object> subscribers = new List<object>();
		if (handlers != null)
		{
			foreach (Delegate handler in handlers.GetInvocationList())
			{
				subscribers.Add(handler.Target);
			}
		}
		foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
		{
			if (behaviour == null || subscribers.Contains(behaviour))
			{
				continue;
			}
			MethodInfo method = FindMessage(behaviour.GetType(), message);
			if (method != null)
			{
				method.Invoke(behaviour, method.GetParameters().Length == 1 ? new object[] { touch } : null);
			}
		}
	}

	private static MethodInfo FindMessage(Type type, string message)
	{
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			MethodInfo withoutTouch = null;
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (method.Name != message)
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType == typeof(UnityInputDetectorTouch))
				{
					return method;
				}
				if (parameters.Length == 0)
				{
					withoutTouch = method;
				}
			}
			if (withoutTouch != null)
			{
				return withoutTouch;
			}
		}
		return null;
	}
}
