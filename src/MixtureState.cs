/// <summary>
/// Form of a MixtureIngredient (one child model each, see MixtureModelSwitcher) and, for the
/// Mixture in the mixer, whether it is being mixed.
/// </summary>
public enum MixtureState
{
	MixtureBall,
	MixtureBlender,
	MixtureFlat,
	MixtureFlatAnimated,
	MixtureFlatCut,
	MixturePot,
	MixtureWok,
	BeingMixed,
	NotBeingMixed
}
