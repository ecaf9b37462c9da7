/*
 * Checks the cooking rules on their own, without scenes or commands. The egg and mixture state
 * machines are asked what state an ingredient takes when it enters or leaves a utensil or a final
 * utensil. A soup dish is checked for its condiment total and the animal reaction as test
 * condiments pour into it. Utensils are bare GameObjects with the utensil type added as a
 * component, and each test starts from a fresh run.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class KitchenRulesTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this resets the engine, the prefs file and the
	/// static fields before each one.
	/// </summary>
	public KitchenRulesTests()
	{
		NewRun.Start();
	}

	static Utensil NewUtensil(Type type)
	{
		// AddComponent(Type) returns a Component, and the cast throws InvalidCastException for a
		// type that does not derive from Utensil.
		return (Utensil)new GameObject(type.Name).AddComponent(type);
	}

	static FinalUtensil NewFinalUtensil(Type type)
	{
		GameObject go = new GameObject(type.Name);
		// The input detector is already on the object when the final utensil component is added.
		go.AddComponent<UnityInputDetectorBehaviour>();
		return (FinalUtensil)go.AddComponent(type);
	}

	[Fact]
	public void EggBlendedInTheMixerComesOutWhisked()
	{
		GameObject go = new GameObject("egg");
		// The three child models need exactly these names, because the asserts below look them up
		// with FindChild. They exist before Egg is added.
		foreach (string model in new[] { "3dmodelraw", "3dmodelblenderanimated", "3dmodelomelettejuice" })
		{
			new GameObject(model).transform.parent = go.transform;
		}
		Egg egg = go.AddComponent<Egg>();
		Utensil mixer = NewUtensil(typeof(MixerUtensil));

		// From the egg's starting state, entering the mixer gives BlenderAnimated. Only the
		// matching child model is left active.
		egg.SwitchEggStateBasedOnEnter(mixer);
		Assert.Equal(EggState.BlenderAnimated, egg.GetEggState());
		Assert.True(go.transform.FindChild("3dmodelblenderanimated").gameObject.activeSelf);
		Assert.False(go.transform.FindChild("3dmodelraw").gameObject.activeSelf);

		// Leaving the mixer moves the egg on to OmeletteJuice and switches the shown model to
		// match.
		egg.SwitchEggStateBasedOnLeave(mixer);
		Assert.Equal(EggState.OmeletteJuice, egg.GetEggState());
		Assert.True(go.transform.FindChild("3dmodelomelettejuice").gameObject.activeSelf);
	}

	/// <summary>
	/// Each row gives the utensil, the state before and the expected state after. Rows where both
	/// states are equal are states the utensil leaves alone, such as Sunny in the mixer or
	/// BoiledWithoutShell on the cutting board.
	/// </summary>
	[Theory]
	[InlineData(typeof(MixerUtensil), EggState.OmeletteJuice, EggState.BlenderJuiceAnimated)]
	[InlineData(typeof(MixerUtensil), EggState.Omelette, EggState.DetachedOmelette)]
	[InlineData(typeof(MixerUtensil), EggState.Sunny, EggState.Sunny)]
	[InlineData(typeof(BoilingPotUtensil), EggState.Raw, EggState.BoiledWithShell)]
	[InlineData(typeof(FryingPanUtensil), EggState.Raw, EggState.SunnyAnimated)]
	[InlineData(typeof(FryingPanUtensil), EggState.OmeletteJuice, EggState.OmeletteJuice)]
	[InlineData(typeof(CuttingBoardUtensil), EggState.BoiledWithoutShell, EggState.BoiledWithoutShell)]
	public void EggStateEnteringUtensil(Type utensil, EggState from, EggState to)
	{
		Assert.Equal(to, EggStateMachine.GetNewEggStateEnteringUtensil(NewUtensil(utensil), from));
	}

	/// <summary>
	/// Leaving settles a timed state, e.g. BoiledWithShell out of the boiling pot becomes
	/// BoiledWithoutShell. SunnyAnimated leaving the cutting board stays as it is.
	/// </summary>
	[Theory]
	[InlineData(typeof(MixerUtensil), EggState.BlenderJuiceAnimated, EggState.OmeletteJuice)]
	[InlineData(typeof(BoilingPotUtensil), EggState.BoiledWithShell, EggState.BoiledWithoutShell)]
	[InlineData(typeof(OvenUtensil), EggState.SunnyAnimated, EggState.Sunny)]
	[InlineData(typeof(FryingPanUtensil), EggState.Omelette, EggState.Omelette)]
	[InlineData(typeof(CuttingBoardUtensil), EggState.SunnyAnimated, EggState.SunnyAnimated)]
	public void EggStateLeavingUtensil(Type utensil, EggState from, EggState to)
	{
		Assert.Equal(to, EggStateMachine.GetNewEggStateLeavingUtensil(NewUtensil(utensil), from));
	}

	/// <summary>
	/// The wok fries a raw egg like the frying pan, to SunnyAnimated. The soup takes a raw egg
	/// straight to BoiledWithoutShell.
	/// </summary>
	[Theory]
	[InlineData(typeof(WokFinalUtensil), EggState.Raw, EggState.SunnyAnimated)]
	[InlineData(typeof(WokFinalUtensil), EggState.OmeletteJuice, EggState.OmeletteJuice)]
	[InlineData(typeof(SoupFinalUtensil), EggState.Raw, EggState.BoiledWithoutShell)]
	[InlineData(typeof(SaladFinalUtensil), EggState.Sunny, EggState.Sunny)]
	public void EggStateEnteringFinalScene(Type finalUtensil, EggState from, EggState to)
	{
		Assert.Equal(to, EggStateMachine.GetNewEggStateEnteringFinalScene(NewFinalUtensil(finalUtensil), from));
	}

	[Fact]
	public void EggFryingInTheWokSettlesSunnyWhenLeaving()
	{
		Assert.Equal(EggState.Sunny, EggStateMachine.GetNewEggStateLeavingFinalScene(NewFinalUtensil(typeof(WokFinalUtensil)), EggState.SunnyAnimated));
	}

	/// <summary>
	/// A MixtureBall becomes MixtureBlender in the mixer and MixturePot in the boiling pot.
	/// MixtureFlatCut is unchanged by the frying pan.
	/// </summary>
	[Theory]
	[InlineData(typeof(MixerUtensil), MixtureState.MixtureBall, MixtureState.MixtureBlender)]
	[InlineData(typeof(BoilingPotUtensil), MixtureState.MixtureBall, MixtureState.MixturePot)]
	[InlineData(typeof(CuttingBoardUtensil), MixtureState.MixtureBlender, MixtureState.MixtureFlatAnimated)]
	[InlineData(typeof(FryingPanUtensil), MixtureState.MixtureFlatCut, MixtureState.MixtureFlatCut)]
	public void MixtureStateEnteringUtensil(Type utensil, MixtureState from, MixtureState to)
	{
		Assert.Equal(to, MixtureStateMachine.GetNewMixtureStateEnteringUtensil(NewUtensil(utensil), from));
	}

	/// <summary>
	/// MixtureFlatCut is left as it is by the wok, while MixtureFlat turns into MixtureWok.
	/// </summary>
	[Theory]
	[InlineData(typeof(SoupFinalUtensil), MixtureState.MixtureBall, MixtureState.MixturePot)]
	[InlineData(typeof(WokFinalUtensil), MixtureState.MixtureFlat, MixtureState.MixtureWok)]
	[InlineData(typeof(SaladFinalUtensil), MixtureState.MixtureFlatAnimated, MixtureState.MixtureBall)]
	[InlineData(typeof(WokFinalUtensil), MixtureState.MixtureFlatCut, MixtureState.MixtureFlatCut)]
	public void MixtureStateEnteringFinalScene(Type finalUtensil, MixtureState from, MixtureState to)
	{
		Assert.Equal(to, MixtureStateMachine.GetNewMixtureStateEnteringFinalScene(NewFinalUtensil(finalUtensil), from));
	}

	/// <summary>
	/// A minimal ICondiment that raises the in-dish dispatch as soon as Pour is called, so a test
	/// can pour without any drag.
	/// </summary>
	class PouredCondiment : ICondiment
	{
		public void Pour() { DispatchOnCondimentInDish(); }
	}

	static PouredCondiment NewCondiment(EatingReactionType reaction, float amount)
	{
		GameObject go = new GameObject("condiment");
		// Drag3d is on the object before the condiment component is added.
		go.AddComponent<Drag3d>();
		PouredCondiment condiment = go.AddComponent<PouredCondiment>();
		// Every Pour reports this reaction type and adds this amount.
		condiment.eatingReactionType = reaction;
		condiment.reactionAmount = amount;
		return condiment;
	}

	[Fact]
	public void TooMuchOfACondimentSpoilsTheDishAndMakesTheAnimalReact()
	{
		SoupDish dish = new GameObject("soupDish").AddComponent<SoupDish>();
		PouredCondiment chilli = NewCondiment(EatingReactionType.hot, 0.6f);
		PouredCondiment pepper = NewCondiment(EatingReactionType.sneeze, 0.6f);
		// The dish hears only the condiments handed to it here. The counters below tally how often
		// each event fires.
		dish.ListenToCondiments(new ICondiment[] { chilli, pepper });
		int tooMuch = 0, tooMuchPepper = 0;
		dish.OnTooMuchCondimentInDish += () => tooMuch++;
		dish.OnTooMuchPepperInDish += () => tooMuchPepper++;

		// Worked numbers: the first chilli pour gives 0.6 with no reaction yet. The second would
		// make 1.2, but the total reads 0.8. At that point the reaction becomes hot and the
		// too-much event fires once.
		chilli.Pour();
		Assert.Equal(0.6f, dish.GetDishCondimentsValue(), 3);
		Assert.Equal(EatingReactionType.none, dish.GetAnimalEatingReaction());
		Assert.Equal(0, tooMuch);

		chilli.Pour();
		Assert.Equal(0.8f, dish.GetDishCondimentsValue(), 3);
		Assert.Equal(EatingReactionType.hot, dish.GetAnimalEatingReaction());
		Assert.Equal(1, tooMuch);

		// Two pepper pours switch the reaction to sneeze and fire the pepper event once. The
		// general too-much count stays at 1.
		pepper.Pour();
		pepper.Pour();
		Assert.Equal(EatingReactionType.sneeze, dish.GetAnimalEatingReaction());
		Assert.Equal(1, tooMuchPepper);
		Assert.Equal(1, tooMuch);
	}
}
