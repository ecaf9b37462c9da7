/*
 * Animates the liquid inside the mixer. While activated, Update either raises it, scrolls its side
 * texture and turns its top with a swirl fading in, or, after StopBeingMixed, slows the rotation,
 * sinks it part way and fades the swirl out. Start takes the height range from the resting
 * position and a marker named mixtureYMaxPosition on the parent. SetTextureBaseOnIngredient picks
 * the shared side and top texture, and ResetMixture restores height, rotation and the done-button
 * flag.
 */
using UnityEngine;

public class Mixture : MonoBehaviour 
{
	private enum MixtureState {BeingMixed,NotBeingMixed};
	private MixtureState mixtureState = MixtureState.NotBeingMixed;
	private bool activated = false;
	private float maxY;
	private float minY;
	private float goDownExtent;
	private float lastYPosition = 0.0f;
	private float rotationAngle = 0.0f;
	private float rotateSpeed = 10.0f;
	private float actualSpeed;
	public Material topMaterial;
	public Material sideMaterial;
	public Texture[] mixedTextures;
	public Texture2D EggOmeletteJuice;
    public Texture2D EggBoiledWithoutShell;
    public Texture2D EggBoiledWithoutShellCooked;
    public Texture2D EggOmelette;
    public Texture2D EggSunny;
	/// <summary>
	/// Ensures MixtureGoUp shows the done button only once until ResetMixture.
	/// </summary>
	private bool doneButtonIsObvious = false;

	// Use this for initialization
	void Start () 
	{
		maxY = transform.parent.Find("mixtureYMaxPosition").position.y;
		minY = transform.position.y;
		// Half the travel range; with minY 0 and maxY 1 it is 0.5, and MixtureGoDown sinks no
		// lower than minY plus this.
		goDownExtent = (maxY - minY) * 0.5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (activated)
		{
			if (mixtureState == MixtureState.BeingMixed)
			{
				MixtureGoUp ();
				MixtureUVRotate();
				MixtureSwirlAppear();
			}
			
			if (mixtureState == MixtureState.NotBeingMixed)
			{
				StopRotation();
				MixtureGoDown();
				MixtureSwirlDissappear();
			}
		}
	}
	
	public void SetTextureBaseOnIngredient(IngredientBase ingredient)
	{
		SetTextureBaseOnMixtureType(ingredient);
	}
	
	private void SetTextureBaseOnMixtureType(IngredientBase ingredient)
	{
		
		MixtureType mixturetype = ingredient.mixtureType;
		foreach(Texture texture in mixedTextures)
		{
			// Exactly zero counts as raw; any other cooked level selects the cooked texture. The
			// egg and MixtureIngredient branches below override whatever this loop set.
			if (ingredient.GetCookedLevel().Equals(0.0f))
			{
				if (texture.name == mixturetype.ToString().ToLower() + "ingredientmixtureraw")
				{
					sideMaterial.SetTexture("_MainTex", texture);
					topMaterial.SetTexture("_MainTex", texture);
				}
			}
			else
			{
				if (texture.name == mixturetype.ToString().ToLower() + "ingredientmixturecooked")
				{
					sideMaterial.SetTexture("_MainTex", texture);
					topMaterial.SetTexture("_MainTex", texture);
				}
			}
		}
		// An egg in a state not listed keeps the texture chosen by the loop.
		if (ingredient is Egg)
		{
			Egg egg = ingredient.GetComponent<Egg>();
			switch(egg.GetEggState())
			{
			case EggState.BlenderAnimated:
				sideMaterial.SetTexture("_MainTex", EggOmeletteJuice);
				topMaterial.SetTexture("_MainTex", EggOmeletteJuice);
				break;
			case EggState.DetachedOmelette:
				sideMaterial.SetTexture("_MainTex", EggOmelette);
				topMaterial.SetTexture("_MainTex", EggOmelette);
				break;
            case EggState.BoiledWithoutShell:
                sideMaterial.SetTexture("_MainTex", EggBoiledWithoutShell);
                topMaterial.SetTexture("_MainTex", EggBoiledWithoutShell);
                break;
            case EggState.Sunny:
                sideMaterial.SetTexture("_MainTex", EggSunny);
                topMaterial.SetTexture("_MainTex", EggSunny);
				break;
			}
		}
		if (ingredient is MixtureIngredient)
		{
			MixtureIngredient mixtureIngredient = (MixtureIngredient)ingredient;
			if (ingredient.GetCookedLevel().Equals(0.0f))
			{
				sideMaterial.SetTexture("_MainTex", mixtureIngredient.RawTexture);
				topMaterial.SetTexture("_MainTex", mixtureIngredient.RawTexture);
			}
			else
			{
				sideMaterial.SetTexture("_MainTex", mixtureIngredient.CookedTexture);
				topMaterial.SetTexture("_MainTex", mixtureIngredient.CookedTexture);
			}
		}
	}
	
	public Material GetMaterial(string materialName)
	{
		Material[] materials = GetComponentInChildren<Renderer>().materials; 
		foreach(Material material in materials)
		{
			if (material.name == materialName)
			return material;
		}
		return null;
	}

	private void MixtureGoUp()
	{
		// Rises at 0.04 units per second and never past maxY.
		float movementStep = Mathf.MoveTowards (transform.position.y, maxY, Time.deltaTime / 25.0f);
		transform.position = Vector3Helper.ModifyY (transform.position, movementStep);
		// Fraction of the range climbed. With minY 0 and maxY 1 the button shows once the height
		// passes 0.3, after about 7.5 seconds of mixing, and only if a cooking scene is found.
		if (!doneButtonIsObvious && ((movementStep - minY) / (maxY - minY)> 0.3f))
		{
			CookingScene cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
			if (cookingScene != null)
			{
				UtensilScene mixerScene = SceneStepManager.GetSceneByType(SceneType.MixerScene) as UtensilScene;
				mixerScene.ShowUIDoneButton();
				doneButtonIsObvious = true;
			}
		}
	}
	
	private void MixtureUVRotate()
	{
		// Speed is set to full on every mixing frame, so StopRotation always slows down from 10.
		actualSpeed = rotateSpeed;
		RotateTop();
		RotateSide();
	}

	private void RotateSide()
	{
		Vector2 uv_offset = sideMaterial.GetTextureOffset("_MainTex") + new Vector2(actualSpeed * Time.deltaTime, 0.0f);
		// Keeps each offset component in [0,1); for example 1.2 becomes 0.2, so the scroll repeats
		// without the value growing.
		uv_offset -= new Vector2(Mathf.Floor(uv_offset.x), Mathf.Floor(uv_offset.y));
		sideMaterial.SetTextureOffset("_MainTex", uv_offset);
	}

	private void RotateTop()
	{
		rotationAngle += actualSpeed * Time.deltaTime;
		// rotationAngle is not wrapped and keeps growing until ResetMixture sets it to zero.
		topMaterial.SetFloat("_Rotation", -rotationAngle);
	}

	private void MixtureSwirlAppear()
	{
		float swirlAlpha = topMaterial.GetFloat("_SwirlAlpha") + Time.deltaTime * 0.5f;
		// The new value is written only while it is under 0.5, so alpha settles just below 0.5
		// rather than at it.
		if (swirlAlpha < 0.5f)
		{
			topMaterial.SetFloat("_SwirlAlpha", swirlAlpha);
		}
	}

	private void MixtureSwirlDissappear()
	{
		float swirlAlpha = topMaterial.GetFloat("_SwirlAlpha") - Time.deltaTime * 0.5f;
		// Keeps the last value not below zero, which may leave alpha slightly above zero.
		if (swirlAlpha >= 0)
		{
			topMaterial.SetFloat("_SwirlAlpha", swirlAlpha);
		}
	}

	private void StopRotation()
	{
		// Slows by 10 per second, so from full speed the texture coasts to a stop in one second.
		actualSpeed = Mathf.MoveTowards(actualSpeed, 0.0f , Time.deltaTime * 10);
		StopTop();
		StopSide();
	}

	private void StopSide()
	{
		Vector2 uv_offset = sideMaterial.GetTextureOffset("_MainTex") + new Vector2(actualSpeed * Time.deltaTime, 0.0f);
		uv_offset -= new Vector2(Mathf.Floor(uv_offset.x), Mathf.Floor(uv_offset.y));
		sideMaterial.SetTextureOffset("_MainTex", uv_offset);
	}

	private void StopTop()
	{
		rotationAngle += actualSpeed * Time.deltaTime;
		topMaterial.SetFloat("_Rotation", -rotationAngle);
	}
	
	private void MixtureGoDown()
	{
		// Sinks only while above the halfway height, toward the height at which mixing stopped
		// minus goDownExtent. With minY 0, maxY 1 and a stop at 0.8 it aims at 0.3 but halts at or
		// just below 0.5.
		if (transform.position.y > (minY + goDownExtent))
		{
			float movementStep = Mathf.MoveTowards (transform.position.y, lastYPosition - goDownExtent, Time.deltaTime / 20.0f);
			transform.position = Vector3Helper.ModifyY (transform.position, movementStep);
		}
	}
	
	public void ResetMixture()
	{
		transform.position = Vector3Helper.ModifyY (transform.position, minY);
		lastYPosition = 0.0f;
		rotationAngle = 0.0f;
		actualSpeed = 0.0f;
		doneButtonIsObvious = false;
	}
	
	public void Activate()
	{
		activated = true;
	}
	
	public void Deactivate()
	{
		activated = false;
	}

	public void StartBeingMixed()
	{
		mixtureState = MixtureState.BeingMixed;
		// Loops the mixing clip at half speed; PlayStopAnimation later switches the same Animation
		// to a one-shot clip.
		GetComponentInChildren<Animation>().wrapMode = WrapMode.Loop;
        AnimationHelper.SetPlaySpeed(GetComponentInChildren<Animation>(), 0.5f);
		GetComponentInChildren<Animation>().CrossFade("playanimation", 0.3f);
	}
	
	public void StopBeingMixed()
	{
		// Recorded before the state changes, so MixtureGoDown measures the sink from where mixing
		// ended.
		lastYPosition = transform.position.y;
		PlayStopAnimation();
		mixtureState = MixtureState.NotBeingMixed;
	}
	
	private void PlayStopAnimation()
	{
		GetComponentInChildren<Animation>().wrapMode = WrapMode.Once;
		GetComponentInChildren<Animation>().CrossFade("stopinganimation", 0.3f);
	}
}
