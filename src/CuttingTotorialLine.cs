/*
 * Draws the tutorial swipe as a two-point line. StartDrawingLine pins both ends at the start
 * position, UpdateLine moves the second end and redraws, and StopDrawingLine destroys the line.
 */
using UnityEngine;

public class CuttingTotorialLine : MonoBehaviour {

	public Camera totorialCamera;
	public Material lineMaterial;
	public Vector3 offset = Vector3.zero;
	private VectorLine line;
	private Vector3[] linePoints;

	public void StartDrawingLine( Vector3 startPos) {
		linePoints[0] = linePoints[1] = startPos+offset;
		line = new VectorLine("CuttingTotorialLine",linePoints,Color.white,lineMaterial,20.0f,LineType.Continuous,Joins.Weld);
		Vector.SetCamera(totorialCamera);
	}

	public void StopDrawingLine() {
		DestroyLine();
	}

	private void DestroyLine() {
		Vector.DestroyLine(ref line);
	}

	// Use this for initialization
	void Awake () {
		// Allocated in Awake so that the two points exist before any StartDrawingLine call.
		linePoints = new Vector3[2];
	}
	
	public void UpdateLine(Vector3 fingerPos) {
		// Updates that arrive before StartDrawingLine has created a line are ignored.
		if(line  != null) {
			linePoints[1] = fingerPos+offset;
			DrawLine();
		}
	}

	void DrawLine() {
		line.Resize(linePoints);
		Vector.SetTextureScale(line,1.0f);
		Vector.DrawLine(line);
	}
}
