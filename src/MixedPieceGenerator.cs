using UnityEngine;

/// <summary>
/// Particles of chopped ingredient flying in the blender, textured like the ingredient.
/// </summary>
public class MixedPieceGenerator : MonoBehaviour {

	public void SetParticleMaterial(IngredientBase ingredient) {
		Renderer ingredientRenderer = ingredient.GetComponentInChildren<Renderer>();
		if(ingredientRenderer != null) {
			particleSystem.renderer.material.SetTexture("_MainTex", ingredientRenderer.material.mainTexture);
		}
	}

	public void EmitPieces(int count) {
		particleSystem.Emit(count);
	}
}
