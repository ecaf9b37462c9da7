/*
 * Tints the wok oil by fading the _AddColor of its shared material. StartChangeOilColor aims at a
 * strength-weighted blend of ingredient colours, while any condiment event aims at the soy sauce
 * colour and wins from then on. Update moves the colour each frame until changeColorDuration has
 * passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class WokOil : MonoBehaviour
{

    public WokOilAnimation oil;
    public WokOilAnimation oilHighLight;
    public Color oilColor;
    public float changeColorDuration;
    public Color soySauceColor;

    bool enableChangeColor;
    float startTime;
    public Color targetColor;
    public Color startColor;
    Color currentColor;
    bool isSoySauceIn;

    public void PlayOilAnimation()
    {
		oil.StartAnimation();
		oilHighLight.StartAnimation();
    }

    public void StopOilAnimation()
    {
		oil.StopAnimation();
		oilHighLight.StopAnimation();
    }

    public void StartChangeOilColor()
    {
        List<IngredientBase> ingredients = IngredientsHelper.GetIngredients();
        // Only r, g and b act as weights; each ends as the sum of all colorStrenght values.
        Color colorWeight = new Color(0, 0, 0, 1);
        targetColor = new Color(0, 0, 0, 0);
        foreach (IngredientBase ingredient in ingredients)
        {
            colorWeight.r += ingredient.colorStrenght;
            colorWeight.g += ingredient.colorStrenght;
            colorWeight.b += ingredient.colorStrenght;
        }
        foreach (IngredientBase ingredient in ingredients)
        {
            // Each channel is a weighted mean: strengths 1 and 3 with red 1.0 and 0.2 give 1·1/4 +
            // 0.2·3/4 = 0.4. An empty list leaves black.
            targetColor.r += ingredient.color.r * ingredient.colorStrenght / colorWeight.r;
            targetColor.g += ingredient.color.g * ingredient.colorStrenght / colorWeight.g;
            targetColor.b += ingredient.color.b * ingredient.colorStrenght / colorWeight.b;
        }
        targetColor.a = oilColor.a;
        startTime = Time.time;
        // The fade begins from the colour now shown, so a new call blends on from where the last
        // one stopped.
        startColor = oil.GetComponentInChildren<Renderer>().sharedMaterial.GetColor("_AddColor");
        enableChangeColor = true;
    }

    public void StopChangeOilColor()
    {
        enableChangeColor = false;
    }

    void Start()
    {
        enableChangeColor = false;
        isSoySauceIn = false;
        // Writing the shared material changes every renderer that uses it.
        oil.GetComponentInChildren<Renderer>().sharedMaterial.SetColor("_AddColor", oilColor);
    } 
    void Update()
    {
        // Soy sauce is checked first, so once set it overrides the ingredient blend. Past the
        // duration nothing is written, so the last frame's colour stays.
        if (isSoySauceIn && Time.time - startTime < changeColorDuration)
        {
            // Linear blend: start 0.2, target 0.6, duration 2 and 0.5 s gone give 0.2 + 0.4·0.25 =
            // 0.3.
            currentColor.r = startColor.r + (soySauceColor.r - startColor.r) * (Time.time - startTime) / changeColorDuration;
            currentColor.g = startColor.g + (soySauceColor.g - startColor.g) * (Time.time - startTime) / changeColorDuration;
            currentColor.b = startColor.b + (soySauceColor.b - startColor.b) * (Time.time - startTime) / changeColorDuration;
            currentColor.a = startColor.a + (soySauceColor.a - startColor.a) * (Time.time - startTime) / changeColorDuration;
            oil.GetComponentInChildren<Renderer>().sharedMaterial.SetColor("_AddColor", currentColor);
        }
        else if (enableChangeColor && Time.time - startTime < changeColorDuration)
        {
            currentColor.r = startColor.r + (targetColor.r - startColor.r) * (Time.time - startTime) / changeColorDuration;
            currentColor.g = startColor.g + (targetColor.g - startColor.g) * (Time.time - startTime) / changeColorDuration;
            currentColor.b = startColor.b + (targetColor.b - startColor.b) * (Time.time - startTime) / changeColorDuration;
            currentColor.a = oilColor.a;
            oil.GetComponentInChildren<Renderer>().sharedMaterial.SetColor("_AddColor", currentColor);
        }

    }

    void OnCondimentInDish(ICondiment condiment)
    {
        // The condiment passed in is not read, so any condiment event turns the oil toward soy
        // sauce.
        setIsSoySauceIn();
    }

    void setIsSoySauceIn()
    {
        isSoySauceIn = true;
        startTime = Time.time;
        startColor = oil.GetComponentInChildren<Renderer>().sharedMaterial.GetColor("_AddColor");
    }

    public void ListenToCondiment(ICondiment condiment)
    {
        condiment.OnCondimentInDish += OnCondimentInDish;
    }
}
