/*
 * Keeps one bubble particle emitter sized and placed to match the world bounds of this object's
 * mesh or skinned mesh. GenerateBubbles creates the emitter once, parents it here and leaves it
 * stopped. StartBubbleParticle and StopBubbleParticle switch both its playback and the per-frame
 * refit in UpdateBubbles. Each frame UpdateBubbles finds the local axis closest to worldUp,
 * spreads the emitter over the other two axes in the proportions of the bounds, scales emission by
 * the covered area and drops the emitter to the bottom of the bounds. GetObjectBounds gives a
 * zero-size box when no renderer is found, and GenerateBubbles and UpdateBubbles return early on
 * that.
 */
using UnityEngine;

public class CreateBubble : MonoBehaviour
{
    /// <summary>
    /// Direction treated as up: GetUpAxis compares the local axes against it, and UpdateBubbles
    /// shifts the emitter down along it.
    /// </summary>
    public Vector3 worldUp = Vector3.up;
    /// <summary>
    /// One of forward, right or up, as chosen by GetUpAxis; it is used as a mask that selects one
    /// vector component.
    /// </summary>
    private Vector3 upAxis = Vector3.forward;
	public GameObject bubbleParticle;
    private Vector3 extents;
	private float objectAreaSize;
    /// <summary>
    /// Reference footprint area: when the covered area equals this, the emitter keeps the prefab's
    /// own x times z scale and base emission rate.
    /// </summary>
    private float defaultAreaSize = 0.0025f;
	private Vector3 widthVector;
	private Vector3 heightVector;
	/// <summary>
	/// Upper limit on the emission multiplier that UpdateBubbles computes.
	/// </summary>
	private float maxScaleRatio;
	
	private Transform curBubble;
    private float nextBubble;
	/// <summary>
	/// Used only by CreateBubbles, which spawns at most one bubble per this many seconds.
	/// </summary>
	private float bubbleRate = 0.5f;
	
	private bool enableCreateBubble; 

	void Awake() {
		// Replaces any prefab assigned in the inspector; SetBubbleParticlePrefab can still swap it
		// before GenerateBubbles instantiates it.
		bubbleParticle = CookingSceneObjectHelper.GetInstance().GetBubbleModel();
		enableCreateBubble = false;
		maxScaleRatio = 3.0f;
		// On device models matching this check, the emission multiplier is capped at 0.5 instead
		// of 3.
		if(SystemInfo.deviceModel.ToLower().Contains("amazon"))
		{
			maxScaleRatio = 0.5f;
		}
	}

	void Update()
	{
		// The refit runs only after GenerateBubbles has made the emitter and StartBubbleParticle
		// has enabled it.
		if(null != curBubble && enableCreateBubble)
		{
			UpdateBubbles();
		}
	}
		
	public void StartBubbleParticle()
	{
		// Does nothing until GenerateBubbles has created the emitter.
		if(null != curBubble)
		{			
			curBubble.gameObject.GetComponent<ParticleSystem>().Play();
			enableCreateBubble = true;
		}
	}
	
	public void StopBubbleParticle()
	{
		if(null != curBubble)
		{			
			curBubble.gameObject.GetComponent<ParticleSystem>().Stop();			
			enableCreateBubble = false;
		}
	}
	
	public void SetBubbleParticlePrefab(GameObject bubblePrefab)
	{
		bubbleParticle = bubblePrefab;
	}
	
	public void StartCreateBubble(bool flag)
	{
	}
	
	/// <summary>
	/// Creates at most one emitter per component, and none while the object has no mesh bounds.
	/// </summary>
	public void GenerateBubbles() {
		Bounds objectBounds = GetObjectBounds();
		if(objectBounds.size == new Vector3(0, 0, 0))
		{
			return;
		}
		
		if(null != curBubble) 
		{
			return;
		}		
		
		if(null == curBubble)
		{
			GameObject bubbleObj = (GameObject)Instantiate(bubbleParticle,  Vector3.zero, transform.rotation);			
			Vector3 bubblePos = objectBounds.center;			
            // The object is not parented yet, so this places it at the world bounds center;
            // assigning the parent afterwards keeps that world position.
            bubbleObj.transform.localPosition = bubblePos;
            bubbleObj.transform.parent = transform;
			bubbleObj.particleSystem.Play();	
			curBubble = bubbleObj.transform;			
			// The emitter is played and then stopped at once, so it stays silent and unrefitted
			// until StartBubbleParticle is called.
			StopBubbleParticle();
		}
	}
	
	/// <summary>
	/// Checks in this order: when any MeshFilter is found, it returns the bounds of the first
	/// Renderer on this object or its children; otherwise it returns skinned-mesh bounds,
	/// preferring the one under EggSunnyAnimatedRendererWhite; otherwise it returns a zero box at
	/// the origin.
	/// </summary>
	Bounds GetObjectBounds()
	{		
		if(null != GetComponentInChildren<MeshFilter>())
		{
			return GetComponentInChildren<Renderer>().bounds;
		}
		else if(null != GetComponentInChildren<SkinnedMeshRenderer>())
		{
			if(null != GetComponentInChildren<EggSunnyAnimatedRendererWhite>())
			{
				SkinnedMeshRenderer curBounds = GetComponentInChildren<EggSunnyAnimatedRendererWhite>().GetComponentInChildren<SkinnedMeshRenderer>();
				return new Bounds(curBounds.bounds.center, curBounds.bounds.size);
			}
			else {
				SkinnedMeshRenderer curBounds = GetComponentInChildren<SkinnedMeshRenderer>();
				return new Bounds(curBounds.bounds.center, curBounds.bounds.size);
			}
		}
		else {
			return new Bounds(new Vector3(0, 0, 0), new Vector3(0, 0, 0));
		}
	}
	
	/// <summary>
	/// Example: bounds size (0.1, 0.02, 0.1), local up aligned with worldUp and prefab scale (1, 1,
	/// 1) give an area of 0.01 and sizeScaleRatio 4. The width and height are each 2, so the local
	/// scale before inverse parent scaling is (2, 1, 2). The emission multiplier is 4, which is
	/// capped to 3.
	/// </summary>
	private void UpdateBubbles() {
		Bounds objectBounds = GetObjectBounds();
		if(objectBounds.size == new Vector3(0, 0, 0))
		{
			return;
		}
		extents = GetObjectBounds().size;
		Vector3 objScale = transform.lossyScale;
        // The inverse of the world scale cancels the parent's scaling, so the emitter keeps the
        // world-space size computed below.
        objScale.x = 1 / objScale.x;
        objScale.y = 1 / objScale.y;
        objScale.z = 1 / objScale.z;		
		
		upAxis = GetUpAxis();
		
		Vector3 bubbleSize = Vector3.Scale(Vector3.one, upAxis);
		
		float bubbleScaleRatio = ((bubbleParticle.transform.localScale.x) * (bubbleParticle.transform.localScale.z));
        Vector3 areaSize = Vector3.Scale(Vector3.one - upAxis, extents);
        // The product starts at 1 and skips non-positive components. Because the up component was
        // masked to zero, only the two other axes contribute.
        objectAreaSize = 1;
        if (areaSize.x > 0)
        {
            objectAreaSize *= areaSize.x;
        }
        if (areaSize.y > 0)
        {
            objectAreaSize *= areaSize.y;
        }
        if (areaSize.z > 0)
        {
            objectAreaSize *= areaSize.z;
        }				
		float sizeScaleRatio = objectAreaSize / defaultAreaSize * bubbleScaleRatio;
		
		
		// Picks the two axes perpendicular to up: up z gives width x and height y, up y gives
		// width x and height z, and up x gives width y and height z.
		if(bubbleSize.x == 0) {
			widthVector = new Vector3(1, 0, 0);
			if(bubbleSize.y == 0) {
				heightVector = new Vector3(0, 1, 0);
			}
			else {
				heightVector = new Vector3(0, 0, 1);
			}
		}
		else {
			widthVector = new Vector3(0, 1, 0);
			heightVector = new Vector3(0, 0, 1);
		}
		
        float heightSpan  = Vector3.Scale(extents, heightVector).magnitude;
        float widthSpan = Vector3.Scale(extents, widthVector).magnitude;
		float hwRatio = heightSpan / widthSpan;
		
        // The width and height are chosen so that their product equals sizeScaleRatio and height
        // divided by width equals the bounds' aspect.
        float width = Mathf.Sqrt(sizeScaleRatio / hwRatio);
        float height = width * hwRatio;
        // Along the up axis, the emitter keeps the prefab's own y scale.
        bubbleSize = Vector3.Scale(bubbleSize, upAxis * bubbleParticle.transform.localScale.y);
        bubbleSize += width * widthVector;
        bubbleSize += height * heightVector;
		
        curBubble.localScale = Vector3.Scale(bubbleSize, objScale);       
		// This reduces to objectAreaSize / defaultAreaSize, so emission grows with the covered
		// area up to maxScaleRatio.
		float ratio = sizeScaleRatio / bubbleScaleRatio;
		if(ratio > maxScaleRatio)
		{
			ratio = maxScaleRatio;
		}
		
		curBubble.gameObject.GetComponent<ParticleSystem>().emissionRate = bubbleParticle.GetComponent<ParticleSystem>().emissionRate * ratio;
		Vector3 curBubblePos = GetObjectBounds().center;
		// Moves down by half the bounds size on the component picked by upAxis, which places the
		// emitter at the bottom.
		curBubblePos -= Vector3.Scale(upAxis, extents).magnitude * worldUp * 0.5f;
		
		curBubble.position = curBubblePos;
    }
	
	/// <summary>
	/// Returns the local axis whose direction has the largest absolute dot product with worldUp. On
	/// a tie, the earlier axis wins, checked in the order forward, right, up.
	/// </summary>
	Vector3 GetUpAxis()
    {
		upAxis = Vector3.forward;
		float maxComponent = Mathf.Abs(Vector3.Dot(transform.forward, worldUp));
        float temp = Mathf.Abs(Vector3.Dot(transform.right, worldUp));
        if (temp > maxComponent)
        {
            maxComponent = temp;
            upAxis = Vector3.right;
        }
        temp = Mathf.Abs(Vector3.Dot(transform.up, worldUp));
        if (temp > maxComponent)
        {
            upAxis = Vector3.up;
        }
		return upAxis;
    }
	
	/// <summary>
	/// Spawns a detached one-second bubble under this object's own renderer bounds, at most once
	/// per bubbleRate seconds.
	/// </summary>
	public void CreateBubbles()
	{
		if (Time.time > nextBubble)
        {
			nextBubble = Time.time + bubbleRate;
			GameObject nbub = (GameObject)Instantiate(bubbleParticle,  Vector3.zero, transform.localRotation);
			nbub.transform.localScale = new Vector3(renderer.bounds.extents.x * 20, renderer.bounds.extents.y * 40, renderer.bounds.extents.z * 20);
            nbub.transform.parent = null;
			Vector3 position = renderer.bounds.center;
			position.y -= renderer.bounds.extents.y;
			nbub.transform.localPosition = position;
			nbub.particleSystem.Play();
			Destroy(nbub, 1);
		}
	}
    void OnDestroy()
    {
        // Removes the first particle system found on this object or its children, such as the
        // emitter GenerateBubbles parented here.
        ParticleSystem i = this.GetComponentInChildren<ParticleSystem>();
        if (i != null)
        {
            Destroy(i.gameObject);
        }
    }
}
