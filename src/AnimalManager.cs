/*
 * Keeps one restaurant animal alive at a time in static state, loading its prefab from Resources
 * by the name of the chosen animal type. GetAnimal builds the animal lazily, and the type is
 * picked at random the first time. SwitchAnimal picks a different type for the next build, and
 * DestroyAnimal clears the instance, which is the order OnAnimalLeave in the eating-scene
 * controller uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalManager
{

    static RestaurantAnimal currentAnimal;
    /// <summary>
    /// None means no type chosen yet, so GenerateNewAnimal picks one at random.
    /// </summary>
    static AnimalType lastAnimalType = AnimalType.None;

    static RestaurantAnimal GenerateNewAnimal()
    {
        string resourcePath = "prefab/";

        if (currentAnimal != null)
        {
            GameObject.Destroy(currentAnimal.gameObject);
        }

        if (lastAnimalType == AnimalType.None)
        {
            List<AnimalType> animalList = new List<AnimalType>((AnimalType[])System.Enum.GetValues(typeof(AnimalType)));
            animalList.Remove(AnimalType.None);
            lastAnimalType = animalList[Random.Range(0, animalList.Count)];
        }

        // The enum name becomes the prefab name, e.g. Cat gives "prefab/Cat".
        resourcePath += lastAnimalType;

        GameObject gameObject = Resources.Load(resourcePath) as GameObject;
        GameObject go = GameObject.Instantiate(gameObject) as GameObject;
        currentAnimal = go.GetComponent<RestaurantAnimal>();
        currentAnimal.Initialize();

        return currentAnimal;
    }

    public static void SwitchAnimal()
    {
        List<AnimalType> animalList = new List<AnimalType>((AnimalType[])System.Enum.GetValues(typeof(AnimalType)));
        animalList.Remove(AnimalType.None);
        animalList.Remove(lastAnimalType);

        // With only one real type the list is empty and the type stays the same.
        if (animalList.Count > 0)
        {
            lastAnimalType = animalList[Random.Range(0, animalList.Count)];
        }
    }

    public static RestaurantAnimal GetAnimal()
    {
        if (currentAnimal == null)
        {
            currentAnimal = GenerateNewAnimal();
        }

        return currentAnimal;
    }

    public static void DestroyAnimal()
    {
        // Requires a live animal; clearing the field makes the next GetAnimal build a new one.
        GameObject.Destroy(currentAnimal.gameObject);
        currentAnimal = null;
    }

    public static AnimalType GetAnimalType()
    {
        // Returns None while no animal exists, even when a type is already chosen.
        if (currentAnimal != null)
        {
            return lastAnimalType;
        }
        else
        {
            return AnimalType.None;
        }
    }
}
