using UnityEngine;

/// <summary>
/// A shared UI button. Hidden it neither shows nor takes touches; a touch while shown raises
/// OnUIButtonTouch with the button's type. ShowButton and HideButton pop it in and out, ButtonAppear
/// and ButtonDisappear switch it at once.
/// </summary>
[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class AsianKitchenButton : MonoBehaviour
{
	public delegate void UIButtonHandler(UIButtonType buttonType);
	public event UIButtonHandler OnUIButtonTouch;

	public UIButtonType buttonType;
	/// <summary>
	/// Largest angle in degrees of the swing that calls for a touch.
	/// </summary>
	public float swingAngle = 15f;

	private bool visible;
	private bool swinging;
	private float swingTime;
	private Vector3 shownScale;
	private Quaternion restRotation;

	private void Awake()
	{
		shownScale = transform.localScale;
		restRotation = transform.localRotation;
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		SetShown(false);
	}

	private void Update()
	{
		if (swinging)
		{
			swingTime += Time.deltaTime;
			transform.localRotation = restRotation * Quaternion.Euler(0f, 0f, swingAngle * Mathf.Sin(swingTime * 2f * Mathf.PI));
		}
	}

	private void OnTouch(UnityInputDetectorTouch touch)
	{
		if (visible && OnUIButtonTouch != null)
		{
			OnUIButtonTouch(buttonType);
		}
	}

	public bool IsVisible()
	{
		return visible;
	}

	public void ShowButton()
	{
		ButtonAppear();
		transform.localScale = Vector3.zero;
		LeanTweenParams parms = new LeanTweenParams();
		parms.easeType = LeanTweenType.easeOutBack;
		LeanTween.scale(gameObject, shownScale, 0.3f, parms.ToHash());
	}

	/// <summary>
	/// Touches stop at once; the button shrinks and then disappears.
	/// </summary>
	public void HideButton()
	{
		LeanTween.cancel(gameObject);
		StopSwing();
		visible = false;
		collider.enabled = false;
		LeanTweenParams parms = new LeanTweenParams();
		parms.easeType = LeanTweenType.easeInBack;
		parms.onComplete = "ButtonDisappear";
		parms.onCompleteTarget = gameObject;
		LeanTween.scale(gameObject, Vector3.zero, 0.3f, parms.ToHash());
	}

	public void ButtonAppear()
	{
		LeanTween.cancel(gameObject);
		SetShown(true);
	}

	public void ButtonDisappear()
	{
		StopSwing();
		SetShown(false);
	}

	public void SwingButton()
	{
		swinging = true;
		swingTime = 0f;
	}

	public void StopSwing()
	{
		swinging = false;
		transform.localRotation = restRotation;
	}

	private void SetShown(bool shown)
	{
		visible = shown;
		transform.localScale = shownScale;
		collider.enabled = shown;
		foreach (Renderer part in GetComponentsInChildren<Renderer>())
		{
			part.enabled = shown;
		}
	}
}
