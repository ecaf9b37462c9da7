using UnityEngine;

/// <summary>
/// The blender jug. Once the lid is closed (ActivateMixer), the button switches the blades on and
/// off: while mixing the blades turn, the liquid rises and swirls, and splashes and pieces fly. After
/// timeToMix seconds of mixing in all, the ingredient counts as mixed and the Done button shows.
/// </summary>
public class Mixer : MonoBehaviour {

	public float timeToMix = 3f;
	public int piecesPerSecond = 10;
	private MixerUtensil mixerUtensil;
	private bool activated = false;
	private bool mixing = false;
	private float mixedTime;
	private bool ingredientMixed;
	private float piecesToEmit;

	void Start () {
		mixerUtensil = GetComponentInParent<MixerUtensil>();
		GetComponentInChildren<MixerButton>().collider.enabled = false;
	}

	void Update () {
		if(!mixing) {
			return;
		}
		mixedTime += Time.deltaTime;
		piecesToEmit += piecesPerSecond * Time.deltaTime;
		if(piecesToEmit >= 1f) {
			int count = (int)piecesToEmit;
			piecesToEmit -= count;
			mixerUtensil.mixedPieceGenerator.EmitPieces(count);
			mixerUtensil.mixerSplashManager.Splash(count);
		}
		if(!ingredientMixed && mixedTime >= timeToMix) {
			ingredientMixed = true;
			mixerUtensil.SetHasMixedIngredient(true);
			mixerUtensil.DisplayDoneButton();
		}
	}

	public void PrepareMixture(IngredientBase ingredient) {
		mixedTime = 0f;
		ingredientMixed = false;
		mixerUtensil.mixture.ResetMixture();
		mixerUtensil.mixture.SetTextureBaseOnIngredient(ingredient);
	}

	public void ActivateMixer() {
		activated = true;
		mixerUtensil.mixture.Activate();
		GetComponentInChildren<MixerButton>().collider.enabled = true;
	}

	public void DeactivateMixer() {
		StopMixing();
		activated = false;
		mixerUtensil.mixture.Deactivate();
		MixerButton button = GetComponentInChildren<MixerButton>();
		button.StopBlinkingAnimation();
		button.collider.enabled = false;
	}

	public void ToggleMixing() {
		if(mixing) {
			StopMixing();
		} else {
			StartMixing();
		}
	}

	private void StartMixing() {
		if(!activated) {
			return;
		}
		mixing = true;
		mixerUtensil.mixture.StartBeingMixed();
		mixerUtensil.GetComponentInChildren<MixerBlaze>().PlayRotation();
		mixerUtensil.PlaySound("mixing");
	}

	private void StopMixing() {
		if(!mixing) {
			return;
		}
		mixing = false;
		mixerUtensil.mixture.StopBeingMixed();
		mixerUtensil.GetComponentInChildren<MixerBlaze>().StopRotation();
	}

	public bool IsMixing() {
		return mixing;
	}
}
