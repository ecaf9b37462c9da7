using System.Collections;
using UnityEngine;

/// <summary>
/// Options of a LeanTween call, kept under LeanTween's keys; ToHash gives a table of the options
/// that were set.
/// </summary>
public class LeanTweenParams
{
	private Hashtable values = new Hashtable();

	public LeanTweenType easeType { get { return (LeanTweenType)values["ease"]; } set { values["ease"] = value; } }
	/// <summary>
	/// Method called when the tween ends, on onCompleteTarget or else on the tweened object.
	/// </summary>
	public string onComplete { get { return (string)values["onComplete"]; } set { values["onComplete"] = value; } }
	public GameObject onCompleteTarget { get { return (GameObject)values["onCompleteTarget"]; } set { values["onCompleteTarget"] = value; } }

	public Hashtable ToHash()
	{
		return new Hashtable(values);
	}
}
