// Stands in for the scene file of the salad kitchen "saladlevel": SaladScene (the lettuce, its four leaves, their places in the bowl, the sparks) and the salad's final utensil (the bowl with its spoon, its dish and the vinegar) beside the kitchen's shared scenes.
using UnityEngine;

public static class SaladLevel
{
    public static void Build()
    {
        KitchenLevel.Build(CategoryType.Salad, Bowl, Lettuce);
    }

    /// <summary>
    /// The bowl: room for the pieces, the point they fall from, the cover the spoon closes while it mixes, the places the
    /// leaves land in, the spoon dragged anywhere off the condiments, the vinegar shaker; the dish is a plain one.
    /// </summary>
    static void Bowl(GameObject utensil, GameObject dish)
    {
        Vector3 at = utensil.transform.position;
        Transform u = utensil.transform;
        GameObject bowl = Kit.Obj("Bowl", u, at.x, at.y, at.z);
        bowl.AddComponent<Bowl>();
        Kit.Set(bowl.AddComponent<FitInSpace>(), "size", new Vector3(1f, 0.6f, 1f));
        BoxCollider cover = Kit.Box(Kit.Obj("BowlCover", bowl.transform, at.x, at.y + 0.8f, at.z), 2f, 0.1f, 1f);
        cover.isTrigger = true;
        Kit.Obj("PiecesFallDownPosition", u, at.x, at.y + 1f, at.z);
        Kit.Obj("LablePosition", u, at.x, at.y + 1.5f, at.z);
        GameObject leaves = Kit.Obj("Leaves", u, at.x, at.y, at.z);
        for (int id = 1; id <= 4; id++)
            Kit.Add<LeafPositionInBowl>(Kit.Obj("LeafPosition" + id, leaves.transform, at.x - 0.75f + 0.3f * id, at.y + 0.3f, at.z), "ID", id);

        GameObject spoon = Kit.Obj("Spoon", u, at.x, at.y + 0.5f, at.z);
        Kit.Box(spoon, 0.3f, 0.3f, 1f).enabled = false;
        spoon.AddComponent<Rigidbody>();
        Kit.Add<saladCustomDrag3d>(spoon, "normal", Vector3.up, "saladbowlCover", cover);

        utensil.AddComponent<CondimentsControlInSalad>();
        KitchenLevel.Condiment<PowderCondiment>(utensil, "condimentVinegar", EatingReactionType.none);
        Kit.Add<SaladFinalUtensil>(utensil, "duration", 3f);
        dish.AddComponent<DishBase>();
    }

    /// <summary>
    /// SaladScene: the lettuce beside the bowl, turned a quarter for each leaf torn; the first leaf faces the camera, the others
    /// wait their turn with their colliders off. The sparks, with their own camera, end the scene.
    /// </summary>
    static void Lettuce(FinalUtensil bowl)
    {
        GameObject root = Kit.Obj("SaladScene");
        Camera view = Kit.Cam(Kit.Obj("SaladCamera", root.transform, 56.5f, 1f, -5f), false);
        view.enabled = false;
        Kit.Add<SaladScene>(root, "sceneType", SceneType.SaladScene, "startCamera", view, "saladFinalUtensil", bowl);

        Vector3 at = new Vector3(58f, 0.5f, 0f);
        GameObject lettuce = Kit.Obj("Lettuce", root.transform, at.x, at.y, at.z);
        Animation slide = Kit.Clips(lettuce, 1f, "SlideOut");
        slide.clip = slide["SlideOut"].clip;
        slide.playAutomatically = false;
        LeavesControl control = Kit.Add<LeavesControl>(lettuce, "peelLeafSound", Kit.Sound(lettuce, "peelleaf"), "saladFinalUtensil", bowl);
        GameObject sparks = Kit.Obj("Sparks", lettuce.transform, at.x, at.y, at.z);
        Kit.Cam(sparks, false, 3f);
        Kit.Sound(sparks, "sparks");
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<AreaSparks>();

        // Leaf k stands where the lettuce, turned (k - 1) quarters, brings it in front.
        Vector3[] sides = { Vector3.back, Vector3.right, Vector3.forward, Vector3.left };
        GameObject places = bowl.transform.Find("Leaves").gameObject;
        for (int id = 1; id <= 4; id++)
        {
            Vector3 p = at + sides[id - 1] * 0.5f;
            GameObject leaf = Kit.Obj("Leaf" + id, lettuce.transform, p.x, p.y, p.z);
            leaf.transform.rotation = Quaternion.Euler(0f, -90f * (id - 1), 0f);
            Kit.Touchable(leaf, 0.8f, 1f).GetComponent<Collider>().enabled = id == 1;
            Kit.Clips(leaf, 1f, "LeafIdle", "LeafPeel");
            Kit.Add<LeafInSalad>(leaf, "ID", id, "leavesControl", control, "leavesPosition", places);
        }
    }
}
