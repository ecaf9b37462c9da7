/// <summary>
/// Family of a mixed ingredient; the mixer and Mixture pick the textures named
/// "&lt;type&gt;ingredientmixtureraw" and "&lt;type&gt;ingredientmixturecooked" (lower case) from it.
/// </summary>
public enum MixtureType
{
}
