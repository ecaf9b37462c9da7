/*
 * Collects iTween options in one Hashtable under iTween's lowercase keys, with each typed property
 * reading or writing a single entry; a caller fills the properties and passes ToHash's table to
 * iTween. A key enters the table only once its property is assigned, so options never set are left
 * out rather than given defaults.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Options of an iTween call, kept under iTween's own keys; ToHash gives a table of the options
/// that were set.
/// </summary>
public class iTweenParams
{
	private Hashtable values = new Hashtable();

	public string name { get { return (string)values["name"]; } set { values["name"] = value; } }
	/// <summary>
	/// Reading a value-type option (ease type, time, vectors, flags, from, to) before it is set
	/// unboxes a null entry and throws, so set it first; the string, GameObject and object options
	/// read as null instead.
	/// </summary>
	public iTween.EaseType easeType { get { return (iTween.EaseType)values["easetype"]; } set { values["easetype"] = value; } }
	public float time { get { return (float)values["time"]; } set { values["time"] = value; } }
	public Vector3 position { get { return (Vector3)values["position"]; } set { values["position"] = value; } }
	public Vector3 rotation { get { return (Vector3)values["rotation"]; } set { values["rotation"] = value; } }
	public Vector3 scale { get { return (Vector3)values["scale"]; } set { values["scale"] = value; } }
	public bool isLocal { get { return (bool)values["islocal"]; } set { values["islocal"] = value; } }
	/// <summary>
	/// Start value for iTween.ValueTo.
	/// </summary>
	public float from { get { return (float)values["from"]; } set { values["from"] = value; } }
	/// <summary>
	/// End value for iTween.ValueTo.
	/// </summary>
	public float to { get { return (float)values["to"]; } set { values["to"] = value; } }
	public string onUpdate { get { return (string)values["onupdate"]; } set { values["onupdate"] = value; } }
	public GameObject onUpdateTarget { get { return (GameObject)values["onupdatetarget"]; } set { values["onupdatetarget"] = value; } }
	public string onComplete { get { return (string)values["oncomplete"]; } set { values["oncomplete"] = value; } }
	public GameObject onCompleteTarget { get { return (GameObject)values["oncompletetarget"]; } set { values["oncompletetarget"] = value; } }
	public object onCompleteParams { get { return values["oncompleteparams"]; } set { values["oncompleteparams"] = value; } }

	public Hashtable ToHash()
	{
		// A copy of the table, so properties set afterwards leave a table already handed to iTween
		// unchanged; the values are not cloned.
		return new Hashtable(values);
	}
}
