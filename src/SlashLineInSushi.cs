using UnityEngine;

/// <summary>
/// The lines drawn over the roll to show where to cut: shown when cutting starts, hidden when it
/// is done.
/// </summary>
public class SlashLineInSushi : MonoBehaviour
{
	public void Initailization()
	{
		ShowLines(true);
	}

	public void CuttingDone()
	{
		ShowLines(false);
	}

	private void ShowLines(bool show)
	{
		foreach (Renderer line in GetComponentsInChildren<Renderer>())
		{
			line.enabled = show;
		}
	}
}
