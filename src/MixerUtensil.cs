/*
 * Runs one use of the mixer for the ingredient it is given. UtensilStart marks the utensil busy,
 * readies the mixture, splash and particle visuals, and opens the lid. The lid's open event drops
 * the ingredient in and uses timed Invoke calls to close the lid, move the camera and blink the
 * button. While the ingredient falls, LateUpdate steers it until its physics stops 0.8 seconds
 * later. UtensilDone shuts the mixer down. If SetHasMixedIngredient(true) was called first, it
 * also swaps the ingredient for a new MixtureIngredient that keeps its properties and is linked
 * into the scene, listener and helper lists.
 */
using UnityEngine;

public class MixerUtensil : Utensil 
{
	
	public MixtureIngredient mixtureIngredientPrefab;
	public Texture2D[] ingredientMixedTexture;
	public MixerSplashManager mixerSplashManager;
	public MixedPieceGenerator mixedPieceGenerator;
	public CookingScene cookingScene;
	public IngredientListenerInCookingScene ingredientListener;
	public IngredientLabelManager ingredientLabelManager;
	public Mixer mixer;
	public Mixture mixture;
	/// <summary>
	/// Cleared in UtensilStart and reported by IsFree; only SetIsFreeTo sets it back to true.
	/// </summary>
	private bool isFree = true;
	/// <summary>
	/// Set from outside through SetHasMixedIngredient; UtensilDone builds a replacement ingredient
	/// only while it is true.
	/// </summary>
	private bool hasMixedIngredient = false;
	private AudioSource[] audioSources;
	/// <summary>
	/// Lets DisplayDoneButton act once per run; UtensilStart clears it again.
	/// </summary>
	private bool doneButtonDisplay = false;

	// Initialization
	void Start()
	{
		// Cached once, so PlaySound only finds AudioSources that are among the children when Start
		// runs.
		audioSources = GetComponentsInChildren<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// True from PutIngredientInMixer until DesactivateIngredientRigidbody runs 0.8 seconds later;
	/// LateUpdate steers the falling ingredient only in that window.
	/// </summary>
	private bool fallingInMixer;
	void LateUpdate()
	{
		if (fallingInMixer)
		{
			ingredientInUse.ControlFallingDirection();
		}
	}

	// Overriding Utensil Methods
	public override Transform GetCameraPoint ()
	{
		return transform.Find("mixerStartCamera");
	}
	
	public override void UtensilStart()
	{
		isFree = false;
		StopUtensilAnimation();
		DesactivateCollider();
		PrepareMixer();
		OpenMixerTop();
		doneButtonDisplay = false;
	}

	public void SetHasMixedIngredient(bool b)
	{
		hasMixedIngredient = b;
	}
	
	private void PrepareMixer()
	{
		mixerSplashManager.ClearParticle();
		mixer.PrepareMixture(ingredientInUse);
		mixedPieceGenerator.SetParticleMaterial(ingredientInUse);
		mixerSplashManager.SetSplashColor(ingredientInUse.color);
		SetParticleCamera();
	}
	
	private void OpenMixerTop()
	{
		MixerTop mixerTop = mixer.GetComponentInChildren<MixerTop>();
		// The handler is attached before OpenMixer so the open event reaches OnMixerTopOpen, which
		// drives the rest of the sequence.
		mixerTop.OnMixerTopOpen += OnMixerTopOpen;
		mixerTop.OpenMixer();
	}
	
	private void OnMixerTopOpen()
	{
		PutIngredientInMixer();
		// Delays count from the lid opening: at 0.6 s the lid closes, the mixer activates and the
		// one-second camera move starts, and at 1.0 s the button blinks. Invoke finds these
		// methods by name, so renaming one silently drops its step.
		Invoke("CloseMixerTop", 0.6f);
		Invoke("MoveCameraDown", 0.6f);
		Invoke("PlayButtonBlinkingAnimation", 1.0f);
	}

	private void PlayButtonBlinkingAnimation()
	{
		GetComponentInChildren<MixerButton>().PlayBlinkingAnimation();
	}
	
	private void PutIngredientInMixer()
	{
		PositionIngredient();
		PrepareIngredientComponents();
		fallingInMixer = true;
		// Physics runs for 0.8 seconds so the ingredient can drop into the bowl before
		// StopPhysicForMixIngredient freezes it.
		Invoke("DesactivateIngredientRigidbody", 0.8f);
	}
	
	private void PositionIngredient ()
	{
		// The pieces are gathered at the start point before being oriented and fitted, so they
		// fall as one cluster.
		ingredientInUse.transform.position = transform.FindChild ("IngredientInitialPosition").position;
		ingredientInUse.ConcentratePiecesInOnePoint();
	}
	
	private void PrepareIngredientComponents()
	{
		ingredientInUse.OrientateIngredientForTheMixer();
		ingredientInUse.PrepareMixIngredient();
		ingredientInUse.AdaptIngredientBasedOnFilter(GetComponentInChildren<FitInSpace>());
	}
	
	private void DesactivateIngredientRigidbody()
	{
		fallingInMixer = false;
		ingredientInUse.StopPhysicForMixIngredient();
	}

	private void CloseMixerTop()
	{
		mixer.GetComponentInChildren<MixerTop>().CloseMixer();
		ActivateMixer();
	}
	
	private void ActivateMixer()
	{
		mixer.ActivateMixer();
	}
	
	private void MoveCameraDown()
	{
		Camera cameraDown = transform.Find("mixerDownCamera").camera;
		CameraHelper.MoveCameraGradually(Camera.main, cameraDown, 1.0f);
	}
	
	private void SetParticleCamera()
	{
		GetComponentInChildren<SplashParticleScene>().ActivateCamera();
	}
	
	public void DisplayDoneButton()
	{
		// Shows the button at most once per run; the flag is set even when no cooking scene is
		// assigned, so later calls do nothing either way.
		if (!doneButtonDisplay)
		{
			if (cookingScene != null)
			{
				UtensilScene mixerScene = SceneStepManager.GetSceneByType(SceneType.MixerScene) as UtensilScene;
				mixerScene.ShowUIDoneButton();
			}
			doneButtonDisplay = true;
		}

	}

	public override void UtensilDone()
	{
		// The particle camera is enabled around ClearParticle and disabled right after, so it ends
		// the run switched off.
		GetComponentInChildren<SplashParticleScene>().ActivateCamera();
		GetComponentInChildren<MixerSplashManager>().ClearParticle();
		DeactivateSplashCamera();
		mixer.DeactivateMixer();
		// Without a prior SetHasMixedIngredient(true) the original ingredient is kept and only
		// moved away below.
		if (hasMixedIngredient)
		{
			PrepareFreshlyMixedIngredient();
		}
		// Applies to the replacement when one was generated, because ingredientInUse was
		// reassigned inside GenerateMixedIngredient.
		ingredientInUse.transform.position = new Vector3(-5,-5,-5);
		ActivateCollider();
	}

	private void DeactivateSplashCamera()
	{
		GetComponentInChildren<SplashParticleScene>().DeactivateCamera();
	}

	private void PrepareFreshlyMixedIngredient()
	{
		// Eggs in these three states keep their current object: the method returns before
		// generation and hasMixedIngredient stays true.
		if (ingredientInUse is Egg)
		{
			Egg egg = (Egg)ingredientInUse;
			switch(egg.GetEggState())
			{
			case EggState.BlenderAnimated:
			case EggState.BlenderJuiceAnimated:
			case EggState.OmeletteJuice:
				return;
			}
		}
		GenerateMixedIngredient();
		hasMixedIngredient = false;
	}

	public override bool IsFree ()
	{
		return isFree;
	}
	
	public override void SetIsFreeTo (bool b)
	{
		isFree = b;
	}

	public override void ActivateCollider ()
	{
		collider.enabled = true;
	}
	
	public override void DesactivateCollider ()
	{
		collider.enabled = false;
	}
	
	public override Vector3 GetIngredientLabelPosition()
	{
		return transform.Find("IngredientLabelPosition").transform.position;
	}

	public IngredientBase GetIngredient()
	{
		return this.ingredientInUse;
	}
	
	public override void PlayUtensilAnimation ()
	{
		// Plays every child source named mixershake; the blade spins only until StopBlazeAnimation
		// runs half a second later.
		PlaySound("mixershake");
		base.PlayUtensilAnimation();
		GetComponentInChildren<Mixer>().animation.Play();
		GetComponentInChildren<MixerBlaze>().PlayRotation();
		Invoke("StopBlazeAnimation", 0.5f);
	}
	
	public override void StopUtensilAnimation ()
	{
		base.StopUtensilAnimation();
		Animation mixerAnimation = GetComponentInChildren<Mixer>().animation;
		// Rewind followed by Sample applies the clip's first frame, so the mixer snaps back to its
		// starting pose before the animation stops.
		mixerAnimation.Rewind();
		mixerAnimation.Sample();
		mixerAnimation.Stop();
		StopBlazeAnimation();
	}

	private void StopBlazeAnimation()
	{
		GetComponentInChildren<MixerBlaze>().StopRotation();
	}
	
	public void PlaySound(string name)
	{
		foreach (AudioSource audioSource in audioSources)
		{
			// Matches the GameObject name exactly; several sources with the same name all play,
			// and an unknown name plays nothing.
			if (audioSource.name == name)
			{
				audioSource.Play();
			}
		}
	}

	/// <summary>
	/// Each helper below still reads the old ingredient through ingredientInUse. The old ingredient
	/// is destroyed and replaced only after the new one has its texture, properties, scene slot and
	/// listener.
	/// </summary>
	private void GenerateMixedIngredient()
	{		
		GameObject newMixedIngredient = Instantiate(mixtureIngredientPrefab.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
		MixtureIngredient newMixIngredient = newMixedIngredient.GetComponent<MixtureIngredient>();
		newMixIngredient.InitializeStateModel ();
		SetNewMixModelTexture (newMixIngredient);
		IngredientBase newMixIngredientBase = (IngredientBase)newMixIngredient;
		TransferIngredientProperties(newMixIngredientBase);
		ReplaceIngredientInCookingScene(newMixIngredientBase);
		ListenToNewIngredient(newMixIngredientBase);
		UpdateIngredientLabelManager(newMixIngredientBase);
		DestroyImmediate(ingredientInUse.gameObject);
		ingredientInUse = newMixIngredient;

	}

	private void SetNewMixModelTexture(MixtureIngredient newMixModel)
	{
		Texture2D rawMixedtexture = GetRawMixedTexture(ingredientInUse.mixtureType);
		Texture2D cookedMixedTexture = GetCookedMixedTexture(ingredientInUse.mixtureType);
		// There are three cases. An existing mixture keeps its own raw and cooked textures. An egg
		// takes a Mixture texture by its state, paired with the looked-up cooked texture, except
		// that a boiled egg uses Mixture's cooked texture; an egg in any other state gets no
		// texture. Any other ingredient gets the looked-up pair, which can be null when no name
		// matches.
		if (!(ingredientInUse is MixtureIngredient))
		{
			if (ingredientInUse is Egg)
			{
				Egg egg = (Egg)ingredientInUse;
				switch(egg.GetEggState())
				{
				case EggState.BlenderAnimated:
                    newMixModel.SetTexture(mixture.EggOmeletteJuice, cookedMixedTexture);
                    break;
				case EggState.DetachedOmelette:
                    newMixModel.SetTexture(mixture.EggOmelette, cookedMixedTexture);
					break;
                case EggState.BoiledWithoutShell:
                    newMixModel.SetTexture(mixture.EggBoiledWithoutShell, mixture.EggBoiledWithoutShellCooked);
                    break;
                case EggState.Sunny:
                    newMixModel.SetTexture(mixture.EggSunny, cookedMixedTexture);
					break;
				}
			}
			else
			{
				newMixModel.SetTexture(rawMixedtexture, cookedMixedTexture);
			}
		}
		else
		{
			MixtureIngredient mixerIngredient = (MixtureIngredient)ingredientInUse;
			newMixModel.SetTexture(mixerIngredient.RawTexture, mixerIngredient.CookedTexture);
		}
	}
	
	private Texture2D GetRawMixedTexture(MixtureType mixturetype)
	{
		foreach(Texture2D texture in ingredientMixedTexture)
		{
			// Expects the lowercased enum name plus this suffix; the first match wins and null is
			// returned when none matches.
			if (texture.name == mixturetype.ToString().ToLower() + "ingredientmixtureraw")
			{
				return texture;
			}
		}
		return null;
	}
	
	private Texture2D GetCookedMixedTexture(MixtureType mixturetype)
	{
		foreach(Texture2D texture in ingredientMixedTexture)
		{
			// Same lookup as GetRawMixedTexture, with the cooked suffix.
			if (texture.name == mixturetype.ToString().ToLower() + "ingredientmixturecooked")
			{
				return texture;
			}
		}
		return null;
	}
	
	private void TransferIngredientProperties(IngredientBase newMixIngredient)
	{
		newMixIngredient.ingredientType = ingredientInUse.ingredientType;
		newMixIngredient.color = ingredientInUse.color;
		newMixIngredient.colorStrenght = ingredientInUse.colorStrenght;
		newMixIngredient.mixtureType = ingredientInUse.mixtureType;
		newMixIngredient.SetPlateOnTable(ingredientInUse.GetPlateOnTable());
		// Cooked level is copied for every ingredient except a plain Egg; an egg that is already a
		// MixtureIngredient still passes it on.
		if(ingredientInUse.ingredientType != IngredientType.Egg || ingredientInUse is MixtureIngredient)
		{
			newMixIngredient.SetCookedLevel(ingredientInUse.GetCookedLevel());
		}
	}
	
	private void ReplaceIngredientInCookingScene(IngredientBase newMixIngredient)
	{
		// Without a cooking scene the helper lists are left untouched as well; the old ingredient
		// is removed here before the caller destroys it.
		if (cookingScene != null)
		{
			cookingScene.SetIngredientInUse(newMixIngredient);
			IngredientsHelper.RemoveIngredient(ingredientInUse);
			IngredientsHelper.AddIngredient(newMixIngredient);
			cookingScene.SwitchIngredientInUse(newMixIngredient);
		}
	}
	
	private void ListenToNewIngredient(IngredientBase newMixIngredient)
	{
		// Runs whether or not a cooking scene is set, so ingredientListener has to be assigned.
		ingredientListener.AddIngredientToListenTo(newMixIngredient);
	}
	
	private void UpdateIngredientLabelManager(IngredientBase newMixIngredient)
	{
		if (ingredientLabelManager != null)
		{
		}
	}
	
}
