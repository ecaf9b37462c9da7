/*
 * Stores one scale per cooking container and changes every piece of an ingredient, meaning each
 * Renderer under this object, to fit a station. Most methods gather the renderers with
 * GetComponentsInChildren. They then change the textures, shader values, colliders or Rigidbodies
 * of each piece, or attach station behaviours to it. The Prepare and Put methods set pieces up for
 * a station, and the boiling methods push, clamp or toggle gravity on pieces that already have
 * Rigidbodies. ResetComponents strips the added behaviours so the same object can be set up again.
 * All public methods are virtual, so subclasses can replace any step.
 */
using UnityEngine;
using System.Collections.Generic;

public class IMixtureStateModel : MonoBehaviour {

    /// <summary>
    /// One scale per container, each starting at unit size (1,1,1).
    /// </summary>
    public Vector3 sizeInPot = new Vector3(1,1,1);
    public Vector3 sizeInPan = new Vector3(1,1,1);
	public Vector3 sizeInCuttingBoard = new Vector3(1,1,1);
	public Vector3 sizeInMixer = new Vector3(1,1,1);
	public Vector3 sizeInWok = new Vector3(1,1,1);
	public Vector3 sizeInSaladBowl = new Vector3(1,1,1);
	public Vector3 sizeInOven = new Vector3(1,1,1);
	public Vector3 sizeInFinalPot = new Vector3(1,1,1);
	public Vector3 sizeInPastaPlate = new Vector3(1,1,1);
	public Vector3 sizeInRecycleBin = new Vector3(1,1,1);
	public Vector3 sizeInPlate = new Vector3(1,1,1);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Passing true also includes renderers on inactive children, unlike the other methods here,
	/// which only reach active ones. Each material gets the raw texture as _MainTex and the cooked
	/// one as _Texture2.
	/// </summary>
	public virtual void SetTexture(Texture2D rawTexture, Texture2D cookedTexture){
		Renderer[] list = GetComponentsInChildren<Renderer>(true);
		foreach (Renderer i in list) 
		{
			i.material.SetTexture("_MainTex",rawTexture);
			i.material.SetTexture("_Texture2",cookedTexture);
		}
	}

	/// <summary>
	/// Overridable entry point that currently just runs the shared cleanup in ResetComponents.
	/// </summary>
	public virtual void ResetIngredientComponents(){
		ResetComponents();
	}

	/// <summary>
	/// Destroys every component on this object and its children except a keep list. Colliders,
	/// MeshFilter, MeshRenderer, Transform and GratterPoint are kept on any object. On the root
	/// object, Drag3d, UnityInputDetectorBehaviour and this model itself are also kept. Rigidbodies
	/// and every other added behaviour are removed.
	/// </summary>
	protected void ResetComponents(){
		List<UnityInputDetectorBehaviour> toDestroy = new List<UnityInputDetectorBehaviour>();
		Component[] list = transform.GetComponentsInChildren<Component>();
		foreach (Component c in list) 
		{
			bool isTransform = c is Transform;
			bool isRenderer = c is MeshFilter || c is MeshRenderer;
			bool isCollider = c is Collider;
			bool isRootGameObject = c.gameObject == this.gameObject;
			bool isDrag3d = c is Drag3d;
			bool isUnityInputDetector = c is UnityInputDetectorBehaviour;
			bool ismixture = c is IMixtureStateModel;
			bool isGratter = c is GratterPoint;
			bool isRigid	= c is Rigidbody;

			if(isCollider) { continue; }
			if(isRenderer) { continue; }
			if(isTransform) { continue; }
			if(isGratter) { continue; }
			// Input detectors on child objects are collected here and destroyed only after the
			// main loop has finished.
			if(!isRootGameObject && isUnityInputDetector){
				toDestroy.Add((UnityInputDetectorBehaviour) c);
				continue;
			}
			if(isRootGameObject && (isCollider
			                        || isDrag3d
			                        || isUnityInputDetector
			                        || ismixture)){
				continue;
			}
			DestroyImmediate(c);
		}
		foreach (UnityInputDetectorBehaviour ucomp in toDestroy) {
			DestroyImmediate(ucomp);
		}
	}

	/// <summary>
	/// Zeroes this object's local position, then each renderer's local position. A piece nested
	/// under another child ends up at its own parent's origin, not necessarily at this object's
	/// origin.
	/// </summary>
	public virtual void ConcentratePiecesInOnePoint(){
		transform.localPosition = new Vector3(0,0,0);
		Renderer[] list = transform.GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			i.transform.localPosition = new Vector3(0,0,0);
		}
	}

	public virtual void SetCookedLevel(float friedLevel){

		// The level is clamped to 0..1 before use. For example, 1.4 becomes 1 and -0.2 becomes 0.
		friedLevel = Mathf.Clamp01(friedLevel);
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			i.material.SetFloat("_Blend",friedLevel);
		}
	}

	/// <summary>
	/// AddComponent is called without checking for an existing Rigidbody, so each piece is expected
	/// to have none yet. The same holds in PrepareBoiledIngredient, PrepareBakeIngredient,
	/// PrepareRecycleIngredient and PrepareSoupBoiledIngredient.
	/// </summary>
	public virtual void PrepareMixIngredient(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			//realiza as alteracoes em cada pedaco
			i.gameObject.AddComponent<Rigidbody>();
			i.rigidbody.velocity = new Vector3(0,0,0);
			i.gameObject.collider.isTrigger = false;
			i.gameObject.AddComponent<IngredientInMixer>();
		}
	}

	/// <summary>
	/// Reverses the physics part of PrepareMixIngredient: removes each piece's Rigidbody and turns
	/// its collider back into a trigger. The IngredientInMixer behaviour stays attached.
	/// </summary>
	public virtual void StopPhysicForMixIngredient(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			//realiza as alteracoes em cada pedaco
			DestroyImmediate(i.rigidbody);
			i.gameObject.collider.isTrigger = true;
		}
	}

    /// <summary>
    /// Reuses an existing Rigidbody or adds one, stops it, enables gravity and makes the collider
    /// solid so pieces rest on the board.
    /// </summary>
    public virtual void PrepareIngredientForTheBoard()
    {
        Renderer[] list = GetComponentsInChildren<Renderer>();
        foreach (Renderer i in list)
        {
            //realiza as alteracoes em cada pedaco
            Rigidbody rigidBody = i.rigidbody;
            if (rigidBody == null)
            {
                rigidBody = i.gameObject.AddComponent<Rigidbody>();
            }
            rigidBody.velocity = new Vector3(0, 0, 0);
            rigidBody.useGravity = true;
            i.gameObject.collider.isTrigger = false;
        }
    }

    /// <summary>
    /// Gives each piece a stopped Rigidbody and a solid collider, then attaches the slicing
    /// behaviours.
    /// </summary>
    public virtual void PrepareSliceableIngredient()
    {
        Renderer[] list = GetComponentsInChildren<Renderer>();
        foreach (Renderer i in list)
        {
            //realiza as alteracoes em cada pedaco
            Rigidbody rigidBody = i.rigidbody;
            if (rigidBody == null)
            {
                rigidBody = i.gameObject.AddComponent<Rigidbody>();
            }
            rigidBody.velocity = new Vector3(0, 0, 0);
            i.gameObject.collider.isTrigger = false;
            i.gameObject.AddComponent <ShatterTool>();
            i.gameObject.AddComponent<TargetUvMapper>();
            i.gameObject.AddComponent<SliceableBehavior>();	
			// Sets the UV mapper target to start at (0.5, 0) with size (0.5, 1).
			i.GetComponent<TargetUvMapper>().targetStart = new Vector2(0.5f,0);
			i.GetComponent<TargetUvMapper>().targetSize = new Vector2(0.5f,1);
        }
    }

	/// <summary>
	/// Pieces get a solid collider and bubbles first, then the pan behaviour, then a stopped
	/// Rigidbody with gravity.
	/// </summary>
	public virtual void PrepareFriedIngredient(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			//realiza as alteracoes em cada pedaco			
			i.gameObject.collider.isTrigger = false;
			CreateBubble bubble = i.gameObject.AddComponent<CreateBubble>();
			bubble.GenerateBubbles();
			PiecesBehaviourInFryingPan piecesBehaviourInPan = i.gameObject.AddComponent<PiecesBehaviourInFryingPan>();
			Rigidbody rigidBody = i.rigidbody;
			if(rigidBody == null){
				rigidBody = i.gameObject.AddComponent<Rigidbody>();
			}
			
			rigidBody.useGravity = true;
			rigidBody.velocity = Vector3.zero;
			
		}
	}

	/// <summary>
	/// Unlike the other setup methods, this one leaves the current velocity unchanged and only
	/// ensures gravity and a solid collider.
	/// </summary>
	public virtual void PrepareIngredientInPlate()
    {
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			//realiza as alteracoes em cada pedaco
			
			
			i.collider.isTrigger = false;
			
			Rigidbody rigidBody = i.rigidbody;
			if(rigidBody == null){
				rigidBody = i.gameObject.AddComponent<Rigidbody>();
			}
			
			rigidBody.useGravity = true;
			
			
		}
    }

    /// <summary>
    /// Moves each piece by the opposite of the vector in world space. For example, (1,0,0) shifts
    /// every piece one unit toward -x. This object's own transform is not moved.
    /// </summary>
    public virtual void SetParentPositionOnly(Vector3 translationVector)
    {
        Renderer[] list = GetComponentsInChildren<Renderer>();
        foreach (Renderer i in list)
        {
            //realiza as alteracoes em cada pedaco
            i.transform.Translate(-translationVector, Space.World);

        }
    }

	/// <summary>
	/// Interpolation smooths the motion of the pot pieces between physics steps. PhysicDragInPot is
	/// given an upward normal (0,1,0) and a maxPower of 1.
	/// </summary>
	public virtual void PrepareBoiledIngredient(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			//realiza as alteracoes em cada pedaco
			i.gameObject.AddComponent<Rigidbody>();
            i.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			i.rigidbody.velocity = new Vector3(0,0,0);
			i.gameObject.collider.isTrigger = false;
            PhysicDragInPot physicDrag = i.gameObject.AddComponent<PhysicDragInPot>();
			physicDrag.normal = new Vector3(0,1,0);
			physicDrag.maxPower = 1;
		}
	}

	/// <summary>
	/// Pieces without a Rigidbody are skipped, so this and DeactivateBoilingPhysic only toggle
	/// gravity on pieces that already have physics.
	/// </summary>
	public virtual void ActivateBoilingPhysic(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			if(i.rigidbody!=null){
				i.rigidbody.useGravity = false;
			}
		}
	}

	public virtual void DeactivateBoilingPhysic(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
            if (i.rigidbody != null)
            {
                i.rigidbody.useGravity = true;
            }
		}
	}

	/// <summary>
	/// Re-enables colliders, such as those disabled by PutIngredientInWokDish, and adds a Rigidbody
	/// where one is missing.
	/// </summary>
	public virtual void ResetIngredientPhysicInPot(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			i.collider.enabled = true;
			if(i.rigidbody == null)
				i.gameObject.AddComponent<Rigidbody>();
		}
	}

	/// <summary>
	/// Expects every piece to have a Rigidbody. Each piece is pushed in a random unit direction, so
	/// a magnitude of 3 gives a force of length 3.
	/// </summary>
	public virtual void UpdateBoilingMove(float boilingMagnitude){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			Vector3 randPoint = Random.onUnitSphere;
			i.rigidbody.AddForce(randPoint*(boilingMagnitude));
		}
	}

	/// <summary>
	/// Any piece above limitY is placed back at that height and given a small downward force of
	/// 0.5. For example, with a limit of 1.0, a piece at y=1.2 is moved to y=1.0.
	/// </summary>
	public virtual void LimitBoilingMoves(float limitY){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			if(i.transform.position.y > limitY){
				i.transform.position = Vector3Helper.ModifyY(i.transform.position, limitY);
				i.rigidbody.AddForce(new Vector3(0,-1,0)*(0.5f));
			}
		}
	}

	public virtual void PrepareBakeIngredient(){
		Renderer[] list = transform.GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			i.gameObject.AddComponent<Rigidbody>();
			i.rigidbody.velocity = new Vector3(0,0,0);
			i.gameObject.collider.enabled = true;
			i.gameObject.collider.isTrigger = false;
		}
	}

    /// <summary>
    /// A BoxCollider is added to pieces with no collider so that every piece can collide in the
    /// bin.
    /// </summary>
    public virtual void PrepareRecycleIngredient()
    {
        Renderer[] list = GetComponentsInChildren<Renderer>();
        foreach (Renderer i in list)
        {
            i.gameObject.AddComponent<Rigidbody>();
            i.rigidbody.velocity = new Vector3(0, 0, 0);
            if (i.collider == null)
            {
                i.gameObject.AddComponent<BoxCollider>();
            }
            i.gameObject.collider.isTrigger = false;
        }
    }

	/// <summary>
	/// Each piece must already have a BoxCollider, since its size is read without a null check.
	/// </summary>
	public virtual void PutIngredientInTheWok(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			//realiza as alteracoes em cada pedaco			
			i.gameObject.collider.isTrigger = false;


            BoxCollider boxCollider = i.gameObject.GetComponent<BoxCollider>();


            Vector3 boxColliderSize = boxCollider.size;

            // Each collider axis is kept at least 0.03 world units so thin pieces do not pass
            // through the wok. Example: size 0.01 at scale 2 gives 0.02, so size becomes 0.015.
            if(boxColliderSize.x * i.transform.localScale.x < 0.03f){
                boxColliderSize.x = 0.03f / i.transform.localScale.x;
            }

            if(boxColliderSize.y * i.transform.localScale.y < 0.03f){
                boxColliderSize.y = 0.03f / i.transform.localScale.y;
            }

            if(boxColliderSize.z * i.transform.localScale.z < 0.03f){
                boxColliderSize.z = 0.03f / i.transform.localScale.z;
            }
            boxCollider.size = boxColliderSize;

            // The wok drag uses an upward normal (0,1,0) with a maxPower of 1.2, which is slightly
            // stronger than the pot's 1.
            PhysicDrag3d physicDragInWok = i.gameObject.AddComponent<PhysicDrag3d>();
            PiecesInWokControl wokPiecesControl = i.gameObject.AddComponent<PiecesInWokControl>();

			physicDragInWok.normal = new Vector3(0,1,0);
			physicDragInWok.maxPower = 1.2f;
			CreateBubble bubble = i.gameObject.AddComponent<CreateBubble>();
			bubble.GenerateBubbles();
			Rigidbody rigidBody = i.rigidbody;
			if(rigidBody == null){
				rigidBody = i.gameObject.AddComponent<Rigidbody>();
			}
			
			rigidBody.useGravity = true;
			rigidBody.velocity = Vector3.zero;
			
			
		}
	}

	/// <summary>
	/// The dish must have an ingredientPosition child holding MaxY, MinY, MaxX, MinX, MaxZ and MinZ
	/// markers, whose world coordinates form the allowed box.
	/// </summary>
	public virtual void PutIngredientInWokDish(DishBase wokDish){

		//realiza a limitacao das bordas
		Transform ingredientPositionTransform = wokDish.transform.Find("ingredientPosition");

		float maxY = (ingredientPositionTransform.FindChild("MaxY").position.y);
		float minY = (ingredientPositionTransform.FindChild("MinY").position.y);
		float maxX = (ingredientPositionTransform.FindChild("MaxX").position.x);
		float minX = (ingredientPositionTransform.FindChild("MinX").position.x);

		float maxZ = (ingredientPositionTransform.FindChild("MaxZ").position.z);
		float minZ = (ingredientPositionTransform.FindChild("MinZ").position.z);

        BoxCollider[] cols = GetComponentsInChildren<BoxCollider>();

		foreach (BoxCollider c in cols) 
		{
			// Each overshoot shifts the piece back by exactly the excess. For example,
			// bounds.max.y of 2.3 against a maxY of 2.0 moves the piece down by 0.3.
			if(c.bounds.max.y > maxY){
				Vector3 newPos = c.transform.position;
				newPos.y += (maxY-c.bounds.max.y);
				c.transform.position = newPos;
			}
			if(c.bounds.min.y < minY){
				Vector3 newPos = c.transform.position;
				newPos.y += (minY-c.bounds.min.y);
				c.transform.position = newPos;
			}
			if(c.bounds.max.x > maxX){
				Vector3 newPos = c.transform.position;
				newPos.x += (maxX-c.bounds.max.x);
				c.transform.position = newPos;
			}
			if(c.bounds.min.x < minX){
				Vector3 newPos = c.transform.position;
				newPos.x += (minX-c.bounds.min.x);
				c.transform.position = newPos;
			}
			if(c.bounds.max.z > maxZ){
				Vector3 newPos = c.transform.position;
				newPos.z += (maxZ-c.bounds.max.z);
				c.transform.position = newPos;
			}
			if(c.bounds.min.z < minZ){
				Vector3 newPos = c.transform.position;
				newPos.z += (minZ-c.bounds.min.z);
				c.transform.position = newPos;
			}
		}

		// After clamping, pieces are frozen: gravity is turned off, Rigidbodies are made kinematic
		// and colliders are disabled, so they stay where they were placed.
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list){
			if(i.rigidbody != null){
				i.rigidbody.useGravity = false;
				i.rigidbody.isKinematic = true;
			}
			if(i.collider != null){
				i.collider.enabled = false;
			}
        }

	}

	public virtual void WokSimulateCook(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			PiecesInWokControl wokPiecesControl = i.transform.GetComponent<PiecesInWokControl>();
			//realiza as alteracoes em cada pedaco
			if(wokPiecesControl!=null){
				// The integer Random.Range returns a value from -50 to 49, so each piece gets a
				// random x and z between -50 and 49 and a fixed 200 for y.
				wokPiecesControl.SimulateCook(Random.Range(-50,50),200,Random.Range(-50,50));
			}

		}
	}

	/// <summary>
	/// Sets up each piece exactly as PrepareBoiledIngredient does: an interpolated, stopped
	/// Rigidbody, a solid collider and upward pot drag.
	/// </summary>
	public virtual void PrepareSoupBoiledIngredient(){
		Renderer[] list = GetComponentsInChildren<Renderer>();
		foreach (Renderer i in list) 
		{
			//realiza as alteracoes em cada pedaco
			i.gameObject.AddComponent<Rigidbody>();
			i.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			i.rigidbody.velocity = new Vector3(0,0,0);
			i.gameObject.collider.isTrigger = false;
			PhysicDragInPot physicDrag = i.gameObject.AddComponent<PhysicDragInPot>();
			physicDrag.normal = new Vector3(0,1,0);
			physicDrag.maxPower = 1;
		}
	}
}
