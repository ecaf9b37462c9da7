/*
 * Slides the condiment table in and out of view with iTween. Start records the table's starting
 * world position and a target marker. EnterFromSide first moves that marker so the table lands
 * against the camera's right edge, then tweens the table to it. DissappearFromSide tweens the
 * table back to the recorded start and sends OnCondimentDissapear to this object when it finishes.
 */
using UnityEngine;

public class CondimentsManager : MonoBehaviour
{
	private Vector3 tableOriginalPosition;
	private Transform tableFinalPosition;
	// Use this for initialization
	void Start ()
	{
		tableOriginalPosition = transform.FindChild("condimentTable").position;
		tableFinalPosition = transform.FindChild("tableFinalPosition");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void EnterFromSide()
	{
		SetTableFinalPosition ();
		MoveTableOnScreenSize ();
	}
	
	public void DissappearFromSide()
	{
		GameObject tableContainer = transform.FindChild ("condimentTable").gameObject;
		
		object[] animationParameters = new object[] {
				"easetype", iTween.EaseType.easeOutCubic,
				"position", tableOriginalPosition,
				"oncompletetarget", gameObject, "oncomplete", "OnCondimentDissapear",
				"time", 1f
			};

		iTween.MoveTo (tableContainer, iTween.Hash (animationParameters));
	}

	private void SetTableFinalPosition ()
	{
		Transform tableModel = transform.FindChild ("condimentTable/tablemodel");

		float tableXBounds = tableModel.renderer.bounds.extents.x;
		Camera targetCamera = GetComponentInChildren<Camera>();

		// Bottom-left corner of the viewport, at a depth equal to the table model's z.
		Vector3 leftDownViewportPoint = targetCamera.ViewportToWorldPoint (new Vector3 (0, 0, tableModel.position.z));

		// Shifting right by half the table width gives where the table's centre sits when its left
		// edge touches the screen's left edge.
		Vector3 tableFinalLeftPositionX = Vector3Helper.ModifyX (leftDownViewportPoint, leftDownViewportPoint.x + tableXBounds);
		Vector3 finalTableLeftViewport = targetCamera.WorldToViewportPoint (tableFinalLeftPositionX);
		// Mirrors that viewport x: a centre at 0.1 becomes 0.9, so the table's right edge meets
		// the screen's right edge. Only the x of this point is used below.
		Vector3 finalTableRightViewport = targetCamera.ViewportToWorldPoint (new Vector3 ((1 - finalTableLeftViewport.x), 0, 1));
		
		tableFinalPosition.position = Vector3Helper.ModifyX (tableFinalPosition.position, finalTableRightViewport.x);
	}
	
	private void MoveTableOnScreenSize ()
	{
		GameObject tableContainer = transform.FindChild ("condimentTable").gameObject;
		
		object[] animationParameters = new object[] {
				"easetype", iTween.EaseType.easeOutCubic,
				"position", tableFinalPosition.position,
				"time", 1f
			};

		iTween.MoveTo (tableContainer, iTween.Hash (animationParameters));
	}
	
}
