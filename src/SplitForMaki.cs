/*
 * Turns a mouse drag across the roll into cuts, while the Step4 manager reports that its step has
 * started. A press records a start point. A release samples the screen line back from the release
 * point and raycasts at each sample until a ray hits a direct child named SeaweedAndRice. A plane
 * across the roll at that hit splits every ShatterTool below this object. Pieces on the far side
 * of the hit from sushiMiddlePoint go under a new "sushi" object that gets its own SplitForMaki,
 * so it can be cut again; the rest stay here. Each accepted cut is reported through AddCutTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplitForMaki : MonoBehaviour {
	
	public Step4 step4Manager;
	public Transform sushiMiddlePoint;
	
	private bool started;
	private Vector3 start;
	private Vector3 end;
	private BoxCollider boxCollider;
	private GameObject newSushi;
	/// <summary>
	/// Screen-pixel spacing between ray samples: a 35-pixel drag gives (int)(35 / 3.5) = 10
	/// samples, and a drag shorter than 3.5 pixels gives 0 samples, so nothing is cut.
	/// </summary>
	private float density = 3.5f;
	
	void Update () {
		if(step4Manager.GetIfStepStarted()){
		if(Input.GetMouseButtonDown(0))
		{
			start = Input.mousePosition;
			started = true;
		}
		// End Line Recording
		if(Input.GetMouseButtonUp(0) && started)
		{
			end = Input.mousePosition;
			started = false;
			
			Camera cam = Camera.main;
			float nearz = cam.near;
			float dist = Vector3.Distance(start, end);
			int steps = (int)(dist/density);
		
			for (int i = 0; i < steps; i++)
			{
				// t runs from 0 up to (steps - 1) / steps, so samples start at the press point and
				// stop just short of the release point.
				Ray ray = cam.ScreenPointToRay(Vector3.Lerp(start, end, (float)i/(float)steps));
				RaycastHit hit;
				if(Physics.Raycast(ray,out hit))
				{
					// Only colliders parented directly to this object count. Pieces held by
					// another "sushi" object are handled by that object's own SplitForMaki.
					if(hit.collider.transform.parent == transform){
						if (hit.collider.gameObject.name == "SeaweedAndRice")
						{	
							// The three points are the hit, hit + up and hit + forward (minus
							// Vector3.back). The plane therefore holds the y and z directions, and
							// its normal lies along x, so it cuts across the roll at hit.point.x.
							Plane p = new Plane((hit.point + Vector3.up), (hit.point - Vector3.back), hit.point);
						// Point3 = Hitpoint
						
							boxCollider = (BoxCollider)transform.FindChild("SeaweedAndRice").collider;
							// A hit within 0.12 units in x of either end of the seaweed collider
							// makes no cut. The break below still ends the sampling loop, so such
							// a drag does nothing.
							if(Mathf.Abs(hit.point.x - boxCollider.bounds.min.x) > 0.12f){
								if(Mathf.Abs(hit.point.x - boxCollider.bounds.max.x) > 0.12f){
									
									List<GameObject> newObjects = new List<GameObject>();
									
									//Get all children's split
											ShatterTool[] shatterTool = GetComponentsInChildren<ShatterTool>();
											foreach (ShatterTool clearItem in shatterTool)
											{
												// Each ShatterTool object is unparented before
												// Split. Its pieces are collected in newObjects and
												// parented again in the passes below.
												clearItem.transform.parent = null;
												List<GameObject> objs = clearItem.Split (new Plane[] { p });
												newObjects.AddRange(objs);
												
											}
											//Create a new piece of sushi
											GameObject newSushi = new GameObject("sushi");
											newSushi.transform.parent = transform.parent;
											
											//Loop again pieces of ingredients, separate seaweed and other
											foreach (GameObject obj in newObjects){
												//if item is seaweed
												if(obj.name == "SeaweedAndRice"){
													
													if(IfOnTheNewSide(hit.point, obj)){
														
														// The new object is moved to the piece's bounds
														// centre before the piece is attached. Each seaweed
														// piece attached on either side lowers its parent's
														// local x scale by 0.01, for example from 1 to 0.99.
														newSushi.transform.position = obj.renderer.bounds.center;
						  								obj.transform.parent = newSushi.transform;
														Vector3 temp = newSushi.transform.localScale;
														temp.x = temp.x - 0.01f;
														newSushi.transform.localScale = temp;
													}else{
														
														transform.position = obj.renderer.bounds.center;
														obj.transform.parent = transform;
														Vector3 temp2 = transform.localScale;
														temp2.x = temp2.x - 0.01f;
														transform.localScale = temp2;
													}
												
												}else{
													
													// The temporary parent is scaled in x by a random
													// factor between 1 and 1.01 around the piece's
													// centre. Moving the piece back up one level keeps
													// that stretch in world space, and then the helper
													// object is removed.
													GameObject ingredientParent = new GameObject("IngredientParent");
													ingredientParent.transform.parent = transform.parent;
													ingredientParent.transform.position = obj.renderer.bounds.center;
													obj.transform.parent = ingredientParent.transform;
													
													//add little random to it 
													Vector3 temp = ingredientParent.transform.localScale;
													temp.x = temp.x + UnityEngine.Random.Range(0.0f,0.01f);
													ingredientParent.transform.localScale = temp;
													obj.transform.parent = ingredientParent.transform.parent;
													Destroy(ingredientParent);
												}
												
											}
					
											// The new piece gets the same middle point and
											// manager, so IfOnTheNewSide and GetIfStepStarted
											// behave the same for it.
											SplitForMaki newSplitForMaki = newSushi.AddComponent<SplitForMaki>();
											newSplitForMaki.sushiMiddlePoint = sushiMiddlePoint;
											newSplitForMaki.step4Manager = step4Manager;
											
											//pass all the new pieces to new parent
											foreach (GameObject obj in newObjects)
											{
												if(IfOnTheNewSide(hit.point, obj)){
													obj.transform.parent = newSushi.transform;
												}else{
													obj.transform.parent = transform;
												}
											}
									
									// No seaweed on the new side means the cut left nothing there.
									// The empty object is then destroyed at once, and the cut is
									// not counted.
									Transform seaweed = newSushi.transform.FindChild("SeaweedAndRice");
									if(seaweed != null){
										boxCollider = (BoxCollider)seaweed.collider;
										// A piece left of the hit is shifted left by one ninth of
										// its seaweed width (0.9 wide gives 0.1). Otherwise it is
										// shifted 0.02 to the right.
										if(boxCollider.bounds.center.x < hit.point.x){
											Vector3 temp = newSushi.transform.localPosition;
											temp.x -= boxCollider.bounds.size.x / 9.0f;
											newSushi.transform.localPosition = temp;
										}else {
											Vector3 temp = newSushi.transform.localPosition;
											temp.x += 0.02f;
											newSushi.transform.localPosition = temp;
										}
										
										step4Manager.AddCutTime();
									}else{
										DestroyImmediate(newSushi);
									}
								}
							}
						// The break comes after the first seaweed hit, whether or not a cut was
						// made, so one drag makes at most one cut.
						break;
						}
					}
				}
			}
			
		}
		}
	}
	
	/// <summary>
	/// The new side is the side of the hit that lies away from sushiMiddlePoint. With the middle at
	/// x 0 and a hit at 0.3, a piece centred at 0.5 returns true and one at 0.1 returns false. A
	/// piece centred exactly at hit.x returns false on both branches.
	/// </summary>
	private bool IfOnTheNewSide(Vector3 hitPoint, GameObject newGameObject){
		//seaweed part always right, and dead body always left, if the new x is biger than hitpoint x
		//then the new object is on the new side
		if(hitPoint.x > sushiMiddlePoint.position.x){
			if(newGameObject.renderer.bounds.center.x > hitPoint.x)
				return true;
		}else{
			if(newGameObject.renderer.bounds.center.x < hitPoint.x)
				return true;
		}
		return false;
	}
}
