/*
 * Lowercase scene names used as switch labels when choosing background music.
 */
using UnityEngine;

public class AsianKitchenSceneName : MonoBehaviour
{
	public const string Intro = "introlevel";
	public const string Loader = "asiankitchenloader";
	public const string Empty = "empty";
	
	public const string EatingLevel = "eatinglevel";
	public const string SoupLevel = "souplevel";
	public const string WokLevel = "woklevel";
	
	public const string AsianKitchenUI = "asiankitchenui";
}
