/*
 * Drives an egg model whose cooked look is a shader blend and whose mixing is an animation. Start
 * caches the child renderer, which the later mixing calls move, animate and strip of physics.
 */
using UnityEngine;

public class EggBlendAnimated : IEggStateModel
{
    private EggBlendAnimatedRenderer eggRenderer;

    void Start()
    {
        eggRenderer = GetComponentInChildren<EggBlendAnimatedRenderer>();
    }

    public override void SetCookedLevel(float friedLevel)
    {
        // Values outside 0 to 1 are pinned, so 1.4 blends as 1.
        friedLevel = Mathf.Clamp01(friedLevel);
        SkinnedMeshRenderer[] skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
        {
            skinnedMeshRenderer.material.SetFloat("_Blend", friedLevel);

        }
    }

    public override void ConcentratePiecesInOnePoint()
    {
        eggRenderer.transform.localPosition = Vector3.zero;
    }

    public override void ResetIngredientComponents()
    {
    }

    public override void PrepareMixIngredient()
    {
        // The parent must carry the IngredientBase; the whole ingredient, not this model, is
        // detached and resized.
        IngredientBase root = transform.parent.GetComponent<IngredientBase>();
        root.transform.parent = null;
        root.transform.localScale = sizeInMixer;
        root.transform.rotation = Quaternion.identity;
        root.GetComponent<Drag3d>().enabled = false;
        PrepareRenderer();
        PlayAnimations();
    }

    private void PrepareRenderer()
    {
        eggRenderer.gameObject.AddComponent<IngredientInMixer>();
    }

    private void PlayAnimations()
    {
        // The renderer's clip plays at half speed; this object's own clip plays at its set speed.
        AnimationHelper.SetPlaySpeed(eggRenderer.animation, 0.5f);
        eggRenderer.animation.Play();
        animation.Play();
    }

    public override void StopPhysicForMixIngredient()
    {
        Destroy(eggRenderer.rigidbody);
        eggRenderer.gameObject.collider.isTrigger = true;
    }
}
