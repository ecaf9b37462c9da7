// Stands in for the ingredient prefabs ("ingredient/<class>"): one per ingredient class of the fridge, with the parts the ingredient code looks up (model, container and plate points, grater point, pieces with colliders), the egg with its state models.
using System;
using UnityEngine;

public static class Ingredients
{
    /// <summary>The fridge's ingredients, in shelf order (four a page).</summary>
    public static readonly string[] Names = { "Carrot", "Tomato", "Egg", "EggPlant", "Fish", "Kiwi", "Lemon", "Mushroom",
        "Onion", "Orange", "Pineapple", "Pumpkin", "RedPepper", "Sausage", "Strawberry", "Zuchinni" };

    /// <summary>The egg's state models: child name (EggModelSwitcher), its model and what its renderer piece carries (a skinned
    /// renderer, with its own detector, where the model reads one).</summary>
    static readonly object[][] eggModels =
    {
        new object[] { "3dmodelraw", typeof(EggRaw) },
        new object[] { "3dmodelboiledwithoutshell", typeof(EggBoiledWithoutShell) },
        new object[] { "3dmodelomelettejuice", typeof(EggOmeletteJuice), typeof(EggOmeletteJuiceRenderer), typeof(SkinnedMeshRenderer), typeof(UnityInputDetectorBehaviour) },
        new object[] { "3dmodelomelette", typeof(EggOmelette), typeof(UnDetachedEgg), typeof(EggOmelettePiece), typeof(Rigidbody) },
        // No state model of the first commit is the settled sunny egg; it keeps the animated one's behaviour and renderer.
        new object[] { "3dmodelsunny", typeof(EggSunnyAnimated), typeof(EggSunnyAnimatedRenderer), typeof(EggSunnyWhite), typeof(EggSunnyYellow) },
        new object[] { "3dmodelsunnyanimated", typeof(EggSunnyAnimated), typeof(EggSunnyAnimatedRenderer), typeof(EggSunnyAnimatedShell), typeof(SkinnedMeshRenderer), typeof(UnityInputDetectorBehaviour) },
        new object[] { "3dmodelcookedmixture", typeof(EggCookedMixture) },
        new object[] { "3dmodelblenderanimated", typeof(EggBlendAnimated), typeof(EggBlendAnimatedRenderer), typeof(SkinnedMeshRenderer) },
        new object[] { "3dmodelblenderomelettejuice", typeof(EggBlenderJuice), typeof(MixtureBlenderRenderer) },
    };

    public static void Add()
    {
        foreach (string name in Names) Engine.AddResource("ingredient/" + name, Make(name));
    }

    public static GameObject Get(string name)
    {
        return Resources.Load<GameObject>("ingredient/" + name);
    }

    static GameObject Make(string name)
    {
        GameObject go = new GameObject(name);
        Engine.MakePrefab(go);
        Kit.Box(go, 0.6f, 0.6f, 0.6f).isTrigger = true;
        go.AddComponent<UnityInputDetectorBehaviour>();
        go.AddComponent<Drag3d>();
        IngredientBase ingredient = (IngredientBase)go.AddComponent(typeof(IngredientBase).Assembly.GetType(name));
        ingredient.ingredientType = (IngredientType)Enum.Parse(typeof(IngredientType), name, true);
        ingredient.color = new Color(0.5f, 0.5f, 0.5f);
        ingredient.colorStrenght = 1f;
        // The most cuts the cutting board makes of it.
        ingredient.maximumSliceNumber = 4;
        Kit.Obj("OnContainerPoint", go.transform, 0f, 0.1f, 0f);
        Kit.Obj("inPlatePoint", go.transform);
        Kit.Obj("GratterPoint", go.transform, 0f, 0.3f, 0f).AddComponent<GratterPoint>();
        if (name != "Egg")
        {
            Piece(Kit.Obj("3dmodel", go.transform), true).transform.parent.gameObject.AddComponent<IngredientInThePlate>();
            return go;
        }
        // Each model is a child the switcher shows alone; the egg starts raw.
        for (int k = 0; k < eggModels.Length; k++)
        {
            object[] m = eggModels[k];
            GameObject model = Kit.Obj((string)m[0], go.transform);
            model.AddComponent((Type)m[1]);
            GameObject piece = Piece(model, Array.IndexOf(m, typeof(SkinnedMeshRenderer)) < 0);
            for (int i = 2; i < m.Length; i++) piece.AddComponent((Type)m[i]);
            if (piece.GetComponent<EggOmelettePiece>() != null) piece.GetComponent<EggOmelettePiece>().eggOmelette = model.GetComponent<EggOmelette>();
            // The model and its piece play their placeholder clip in the utensils.
            foreach (GameObject animated in new[] { model, piece }) Kit.Clips(animated, 1f, "play").clip = animated.animation["play"].clip;
            model.SetActive(k == 0);
        }
        go.transform.FindChild("3dmodelraw").gameObject.AddComponent<IngredientInThePlate>();
        Kit.Obj("3dmodelOriginalMixedModel", go.transform.FindChild("3dmodelcookedmixture"));
        GameObject smoke = Kit.Obj("transitionJuiceOmelette", go.transform);
        smoke.AddComponent<EggTransitionSmoke>();
        Kit.Obj("Smoke", smoke.transform).AddComponent<ParticleSystem>();
        smoke.SetActive(false);
        return go;
    }

    /// <summary>A renderer piece half a unit wide, with its collider (the utensils make pieces solid bodies).</summary>
    static GameObject Piece(GameObject model, bool meshRenderer)
    {
        GameObject piece = Kit.Obj("piece", model.transform);
        piece.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        if (meshRenderer) piece.AddComponent<MeshRenderer>();
        piece.AddComponent<BoxCollider>().isTrigger = true;
        return piece;
    }
}
