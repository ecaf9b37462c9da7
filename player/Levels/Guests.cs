// Stands in for the guests' prefabs in the game's Resources folder ("prefab/Cat", "prefab/Dog"): clips, sounds, head and eye bones, emotion effects and crunches, a trigger collider on a kinematic body.
using System.Reflection;
using UnityEngine;

public static class GuestAssets
{
    public static void Add()
    {
        Engine.AddResource("prefab/Cat", Guest<AsianKitchenCat>("Cat"));
        Engine.AddResource("prefab/Dog", Guest<AsianKitchenDog>("Dog"));
    }

    static GameObject Guest<T>(string name) where T : RestaurantAnimal
    {
        GameObject guest = new GameObject(name);
        Engine.MakePrefab(guest);
        // A dish dragged onto the guest sends it trigger messages, as a kinematic body in Unity does.
        BoxCollider box = Kit.Box(guest, 1.2f, 2f, 1.2f);
        box.center = new Vector3(0f, 1f, 0f);
        box.isTrigger = true;
        Kit.Add<Rigidbody>(guest, "isKinematic", true, "useGravity", false);
        guest.AddComponent<UnityInputDetectorBehaviour>();
        // The clips are on the model, "3dmodel" (AnimalTester reads them there).
        GameObject model = Kit.Obj("3dmodel", guest.transform);
        foreach (FieldInfo f in typeof(AnimalAnimations).GetFields())
            if (f.IsLiteral) Kit.Clips(model, 1f, (string)f.GetValue(null));

        Transform head = Kit.Obj("Head", guest.transform, 0f, 1.7f, 0f).transform;
        Kit.Add<HeadLookAtMouse>(guest, "headBone", head, "leftEyeBone", Kit.Obj("LeftEye", head, -0.15f, 1.8f, 0.3f).transform,
            "rightEyeBone", Kit.Obj("RightEye", head, 0.15f, 1.8f, 0.3f).transform);

        // RestaurantAnimal.PlaySound picks a source by its clip's name; the one named clicksound is never stopped.
        GameObject sounds = Kit.Obj("Sounds", guest.transform);
        Kit.Sound(Kit.Obj("clicksound", sounds.transform), "click");
        Kit.Sound(Kit.Obj("bye", sounds.transform), AnimalAnimations.interaction);

        GameObject emotions = Kit.Obj("Emotions", guest.transform, 0f, 2f, 0f);
        GameObject saliva = Kit.Obj("Saliva", emotions.transform, 0f, 1.5f, 0.4f);
        saliva.AddComponent<MeshRenderer>();
        Kit.Add<tk2dAnimatedSprite>(saliva, "clips", new[] { new tk2dAnimatedSprite.Clip { name = "saliva", frames = 8, fps = 15f, loop = true } });
        GameObject confetti = Kit.Obj("Confetti", emotions.transform, 0f, 2f, 0f);
        Effect("Flowers", confetti.transform);
        Kit.Add<Animal2DEmotionManager>(emotions, "burp", Effect("Burp", emotions.transform), "fire", Effect("Fire", emotions.transform),
            "confetti", confetti, "saliva", saliva, "spicySound", Kit.Sound(Kit.Obj("SpicySound", emotions.transform), "spicy"),
            "flowerSound", Kit.Sound(Kit.Obj("FlowerSound", emotions.transform), "flowers"));
        Kit.Add<AnimalCrunches>(Kit.Obj("Crunches", guest.transform, 0f, 1.5f, 0.4f), "particles", Effect("CrunchParticles", guest.transform));

        Kit.Add<T>(guest, "soundcontainer", sounds, "head", head);
        return guest;
    }

    /// <summary>An effect the guest's reactions start themselves (not on awake).</summary>
    static ParticleSystem Effect(string name, Transform parent)
    {
        ParticleSystem p = Kit.Obj(name, parent, parent.position.x, parent.position.y, parent.position.z).AddComponent<ParticleSystem>();
        p.playOnAwake = false;
        return p;
    }
}
