/*
 * Breaks an omelette apart one EggOmelettePiece at a time. Starting a drag schedules detaches
 * every 1.5–3 seconds, and they keep going while the drag lasts. A frying-pan collision also
 * counts as a stir, and enough stirs detach a piece. Pieces go from high detach priority to low,
 * chosen at random within a level. Once none are left, the object destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnDetachedEgg : MonoBehaviour {

	List<EggOmelettePiece> unDetachedEggPieces ;
	Bounds newBounds = new Bounds();
	/// <summary>
	/// Starts at 4 and only ever goes down, so a level is never searched again once it is used up.
	/// </summary>
	int currentDetachPriority = 4;
	bool isDragging;
	float nextDetachTime;
	PhysicDrag3d physicDrag;
	int currentStiredTimes;
	int nextNeedStiringTime;


	void Start () {
		unDetachedEggPieces = new List<EggOmelettePiece>(transform.GetComponentsInChildren<EggOmelettePiece>());
		nextNeedStiringTime = CreateRandomStirTimes();
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnTouch()
	{
	}
	
	/// <summary>
	/// Random.Range(1,3) returns 1 or 2, and the count must go above it. So a piece detaches on the
	/// 2nd or 3rd frying-pan collision, and then a new threshold is drawn.
	/// </summary>
	private void OnCollisionEnter(Collision col)
	{

	    FryingPanCustomDrag3d physicDrag = col.transform.GetComponent(typeof(FryingPanCustomDrag3d)) as FryingPanCustomDrag3d;
		if(physicDrag != null)
		{
					currentStiredTimes++; 		
		 	if(currentStiredTimes > nextNeedStiringTime)
			{
				DetachPieces();
				currentStiredTimes = 0;
				nextNeedStiringTime = CreateRandomStirTimes();

			}
		}
	}

	/// <summary>
	/// Cancelling first keeps a second drag from queueing a parallel detach chain.
	/// </summary>
	private void OnDragStart()
	{
		CancelInvoke("DetachPieces");
		Invoke("DetachPieces",CreateRandomTime());
		isDragging = true; 
	}
	
	private void OnTouchReleaseAnywhere()
	{
		isDragging = false;
	}
	

	/// <summary>
	/// Reschedules itself only while dragging. When no piece is left, it destroys the egg, and this
	/// can also happen from a stir.
	/// </summary>
	void DetachPieces()
	{	
		EggOmelettePiece eggPiece = ChooseAnEggPiece();
		if(eggPiece != null)
		{
			eggPiece.DetachFromEgg();
			if(isDragging)
			{
				Invoke("DetachPieces",CreateRandomTime());
			}
		}
		else
		{
			OnDetachComplete();
		}
	}
	
	/// <summary>
	/// Moves down the priority levels until one has pieces. For example, with nothing at 4 and two
	/// pieces at 3, the level drops to 3 and one of the two is picked and removed. Below 0 the
	/// method returns null.
	/// </summary>
	private EggOmelettePiece ChooseAnEggPiece()
	{
		EggOmelettePiece eggPiece = null;
		
		List<EggOmelettePiece> eggPiecesByCurrentPriority = new List<EggOmelettePiece>();	
		
		
		while(eggPiecesByCurrentPriority.Count == 0)
		{
			
			eggPiecesByCurrentPriority  = unDetachedEggPieces.FindAll(p => p.detahPriority == currentDetachPriority);
			if(eggPiecesByCurrentPriority.Count == 0)
			{
				currentDetachPriority--;
			}
			if(currentDetachPriority<0)
				break;
			}
		if(eggPiecesByCurrentPriority.Count != 0)
		{
			
			RandomList<EggOmelettePiece> eggRandomList = new RandomList<EggOmelettePiece>(eggPiecesByCurrentPriority);
			eggPiece = eggRandomList.GetAny();
			
			unDetachedEggPieces.Remove(eggPiece);
		}
		
		return eggPiece;
	}
	
	private void OnDetachComplete()
	{
		Debug.Log("Finish detach all pieces");
		Destroy(gameObject);
	}
	float CreateRandomTime()
	{
		return Random.Range(1.5f,3f);
	}

	private int CreateRandomStirTimes()
	{
		return Random.Range(1,3);
	}
	
	/// <summary>
	/// Encapsulates each remaining piece's local position into the bounds field, then replaces its
	/// center with FindAboundsCenter. The collider gets 0.3 of padding on x and y, and its size
	/// drops to zero when no pieces remain.
	/// </summary>
	void ReshapeCollider()
	{
		
		newBounds.size = new Vector3(0.01f,0.01f,0.01f);
		unDetachedEggPieces.ForEach(p => {newBounds.Encapsulate(p.transform.localPosition);
			}); 
		newBounds.center = FindAboundsCenter();
		
		GetComponent<BoxCollider>().center = newBounds.center;
		GetComponent<BoxCollider>().size = newBounds.size + new Vector3(0.3f,0.3f,0f);
		
		Debug.Log("!!!! " + GetComponent<BoxCollider>().size);
		if(unDetachedEggPieces.Count == 0)
		{
			GetComponent<BoxCollider>().size = Vector3.zero;
		}
		
	}
	
	
	/// <summary>
	/// The centers of x and z are the midpoints of the pieces' extremes, so x from -1 to 3 gives 1.
	/// Y is the first piece's y. With no pieces the result is (0.01, 0.01, 0.01).
	/// </summary>
	Vector3 FindAboundsCenter()
	{
		float miniX;
		float maxX;
		float miniZ;
		float maxZ;
		Vector3 center = new Vector3(0.01f,0.01f,0.01f);
		if(unDetachedEggPieces.Count != 0)
		{
			miniX = unDetachedEggPieces[0].transform.localPosition.x;
			maxX = unDetachedEggPieces[0].transform.localPosition.x;
			miniZ = unDetachedEggPieces[0].transform.localPosition.z;
			maxZ = unDetachedEggPieces[0].transform.localPosition.z;
			float lowestY = unDetachedEggPieces[0].transform.localPosition.y;
			unDetachedEggPieces.ForEach(p => {
				if(miniX > p.transform.localPosition.x)
				{
					miniX = p.transform.localPosition.x;
				}
				if(maxX < p.transform.localPosition.x)
				{
					maxX = p.transform.localPosition.x;
				}
				if(miniZ > p.transform.localPosition.z)
				{
					miniZ = p.transform.localPosition.z;
				}
				if(maxZ < p.transform.localPosition.z)
				{
					maxZ = p.transform.localPosition.z;
				}
			});
			//Find the center of undetached pieces, using the min and max X and Z
			float centerX = (miniX + maxX)/2;
			float centerZ = (miniZ + maxZ)/2;
			center = new Vector3(centerX, lowestY, centerZ);
		}
		
		return center;
	}
}
