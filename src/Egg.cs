using UnityEngine;
using System.Collections;

public class Egg : IngredientBase
{
    public IEggStateModel eggStateModel;
    private EggState eggState;

    private UnDetachedEgg undetachOmelletePieces;
    private EggOmeletteJuiceRenderer omeletteJuiceModel;

    void Start()
    {
        StartCoroutine(UpdateStateModel());
    }

    void Update()
    {
    }

    public override bool IsProcessed()
    {
        return base.IsProcessed() || eggState != EggState.BoiledWithoutShell;
    }

    public EggState GetEggState()
    {
        return eggState;
    }

    public void SwitchEggStateBasedOnEnter(Utensil utensil)
    {
        EggState newEggState = EggStateMachine.GetNewEggStateEnteringUtensil(utensil, eggState);
#if UNITY_EDITOR
        Debug.Log("Egg State Transition Enter: " + eggState + " => " + newEggState);
#endif
        if (newEggState != eggState)
        {
            EggModelSwitcher.SwitchEggModel(this, newEggState);
            eggState = newEggState;
            StartCoroutine(UpdateStateModel());
        }
    }

    public void SwitchEggStateBasedOnLeave(Utensil utensil)
    {
        EggState newEggState = EggStateMachine.GetNewEggStateLeavingUtensil(utensil, eggState);
#if UNITY_EDITOR
        Debug.Log("Egg State Transition Leave: " + eggState + " => " + newEggState);
#endif
        if (newEggState != eggState)
        {
            EggModelSwitcher.SwitchEggModel(this, newEggState);
            eggState = newEggState;
            StartCoroutine(UpdateStateModel());
        }
    }

    public void SwitchEggStateBasedOnEnter(FinalUtensil finalScene)
    {
        EggState newEggState = EggStateMachine.GetNewEggStateEnteringFinalScene(finalScene, eggState);
        EggModelSwitcher.SwitchEggModel(this, newEggState);
        eggState = newEggState;
        StartCoroutine(UpdateStateModel());
#if UNITY_EDITOR
        Debug.Log("Egg State Transition Enter: " + eggState + " => " + newEggState);
#endif
    }

    public void SwitchEggStateBasedOnLeave(FinalUtensil finalScene)
    {
        EggState newEggState = EggStateMachine.GetNewEggStateLeavingFinalScene(finalScene, eggState);
        EggModelSwitcher.SwitchEggModel(this, newEggState);
        eggState = newEggState;
        StartCoroutine(UpdateStateModel());
#if UNITY_EDITOR
        Debug.Log("Egg State Transition Leave: " + eggState + " => " + newEggState);
#endif
    }

    IEnumerator UpdateStateModel()
    {
        yield return null; // wait PrepareState
        eggStateModel = GetComponentInChildren<IEggStateModel>();
        SetCookedLevel(GetCookedLevel());
    }

    public override void SetCookedLevel(float friedLevel)
    {
        EggBehaviorInUtensil.SetCookedLevel(this, friedLevel);
    }

    public override bool AllowToUseUtensil(Utensil utensil)
    {
        return base.AllowToUseUtensil(utensil) && GetComponentInChildren<IEggStateModel>().AllowToUseUtensil(utensil);
    }

    public override bool AllowToUseFinalScene(FinalUtensil finalScene)
    {
        return GetComponentInChildren<IEggStateModel>().AllowToUseFinalScene(finalScene);
    }

    public override void ResetIngredientComponents()
    {
        ResetOwnComponents();
        ResetDrag3d();
        GetComponentInChildren<IEggStateModel>().ResetIngredientComponents();
        ResetCollider();
    }

    private void ResetOwnComponents()
    {
        Component[] components = transform.GetComponents<Component>();
        foreach (Component component in components)
        {
            bool isTransform = component is Transform;
            bool isRenderer = component is MeshFilter || component is MeshRenderer;
            bool isCollider = component is Collider;
            bool isDrag3d = component is Drag3d;
            bool IsInputDetector = component is UnityInputDetectorBehaviour;
            bool isIngredientBase = component is IngredientBase;
            if (isCollider)
            {
                continue;
            }
            if (isRenderer)
            {
                continue;
            }
            if (isTransform)
            {
                continue;
            }
            if (isDrag3d)
            {
                continue;
            }
            if (IsInputDetector)
            {
                continue;
            }
            if (isIngredientBase)
            {
                continue;
            }
            Destroy(component);
        }
    }

    private void ResetDrag3d()
    {
        GetComponent<Drag3d>().enabled = false;
        GetComponent<Drag3d>().overrideCamera = null;
        GetComponent<Drag3d>().SetPutObjectOnPlane(false);
        GetComponent<UnityInputDetectorBehaviour>().enabled = true;
    }

    private void ResetCollider()
    {
        Collider[] colliders = transform.GetComponentsInChildren<Collider>();
        foreach (Collider collider in colliders)
        {
            collider.enabled = true;
            collider.isTrigger = true;
        }
    }

    public override void ConcentratePiecesInOnePoint()
    {
        EggBehaviorInUtensil.ConcentratePiecesInOnePoint(this);
    }

    private void ResetScrambleEggCookedLevel()
    {
        cookedLevel = 0f;
        GetComponentInChildren<EggOmelette>().SetCookedLevel(0f);
    }

    public void SwitchToScramble()
    {
        EggOmeletteJuice juiceModel = eggStateModel as EggOmeletteJuice;
        Vector3 originalEggPositionInFrying = juiceModel.GetComponentInChildren<Renderer>().transform.position;
        transform.FindChild("3dmodelomelette").position = Vector3Helper.ModifyY(
            originalEggPositionInFrying,
            originalEggPositionInFrying.y + 0.1f);
        transform.FindChild("3dmodelomelette").rotation = juiceModel.transform.rotation;
        transform.FindChild("3dmodelomelette").gameObject.SetActive(true);
        eggState = EggState.Omelette;
        StartCoroutine(StartOmeletteTransition());
        transform.FindChild("transitionJuiceOmelette").gameObject.SetActive(true);
        transform.FindChild("transitionJuiceOmelette").position =
            juiceModel.GetComponentInChildren<Renderer>().transform.position;
        GetComponentInChildren<EggTransitionSmoke>().PlaySmokeEffect();
    }

    private IEnumerator StartOmeletteTransition()
    {
        yield return null;
        if (EggInFryingPan())
        {
            GetComponentInChildren<EggOmelette>().PrepareFriedIngredient();
        }
        if (EggInWok())
        {
            GetComponentInChildren<EggOmelette>().PutIngredientInTheWok();
        }
        if (EggInOven())
        {
            GetComponentInChildren<EggOmelette>().AppearFromJuiceInOven();
        }
        RemoveOmeletteJuice();
    }

    private bool EggInFryingPan()
    {
        Utensil utensilInUse = UnityObjectHelper.FindObjectByType<CookingScene>().GetUtensilInUse();
        return utensilInUse is FryingPanUtensil;
    }

    private bool EggInWok()
    {
        bool eggInWorkUtensil = AsianKitchenManager.GetCategoryType() == CategoryType.Wok;
        bool eggInWorkScene = UnityObjectHelper.FindObjectByType<CookingScene>().FinalSceneBeingUsed();

        return eggInWorkUtensil && eggInWorkScene;
    }

    private bool EggInOven()
    {
        Utensil utensilInUse = UnityObjectHelper.FindObjectByType<CookingScene>().GetUtensilInUse();
        return utensilInUse is OvenUtensil;
    }

    private void RemoveOmeletteJuice()
    {
        transform.FindChild("3dmodelomelettejuice").gameObject.SetActive(false);
        StartCoroutine(UpdateStateModel());
    }

    #region Prepare After Scene

    public override void PrepareIngredientForTheBoard()
    {
        EggBehaviorInUtensil.PrepareIngredientForTheBoard(this);
    }

    public override void PrepareSliceableIngredient()
    {
        EggBehaviorInUtensil.PrepareSliceableIngredient(this);
    }

    public override void PrepareFriedIngredient()
    {
        EggBehaviorInUtensil.PrepareFriedIngredient(this);
    }

    public override void PrepareBakeIngredient()
    {
        EggBehaviorInUtensil.PrepareBakeIngredient(this);
    }

    public override void PrepareMixIngredient()
    {
        EggBehaviorInUtensil.PrepareMixIngredient(this);
    }

    public override void StopPhysicForMixIngredient()
    {
        EggBehaviorInUtensil.StopPhysicForMixIngredient(this);
    }

    public override void PrepareBoiledIngredient()
    {
        EggBehaviorInUtensil.PrepareBoiledIngredient(this);
    }

    public override void ActivateBoilingPhysic()
    {
        EggBehaviorInUtensil.ActivateBoilingPhysic(this);
    }

    public override void DectivateBoilingPhysic()
    {
        EggBehaviorInUtensil.DectivateBoilingPhysic(this);
    }

    public override void UpdateBoilingMove(float boilingMagnitude)
    {
        EggBehaviorInUtensil.UpdateBoilingMove(this, boilingMagnitude);
    }

    public override void LimitBoilingMoves(float limitY)
    {
        EggBehaviorInUtensil.LimitBoilingMoves(this, limitY);
    }

    public override void PrepareSoupBoiledIngredient()
    {
        EggBehaviorInFinalUtensil.PrepareSoupBoiledIngredient(this);
    }

    public override void ResetIngredientPhysicInPot()
    {
        EggBehaviorInFinalUtensil.ResetIngredientPhysicInPot(this);
    }

    public override void PutIngredientInTheWok()
    {
        EggBehaviorInFinalUtensil.PutIngredientInTheWok(this);
    }

	public override void PutIngredientInWokDish(DishBase wokDish)
    {
        EggBehaviorInFinalUtensil.PutIngredientInWokDish(this, wokDish);
    }

    public override void WokSimulateCook()
    {
        EggBehaviorInFinalUtensil.WokSimulateCook(this);
    }

    public override void PutIngredientInSaladBowl()
    {
        EggBehaviorInFinalUtensil.PutIngredientInSaladBowl(this);
    }

    public override void PrepareSaladPhysic()
    {
        EggBehaviorInFinalUtensil.PrepareSaladPhysic(this);
    }

    public override void SwitchToMixedModel()
    {
        EggBehaviorInFinalUtensil.SwitchToMixedModel(this);
    }

    public override void PrepareIngredientInPlate(FitInSpace fitInSpace)
    {
        EggBehaviorInFinalUtensil.PrepareIngredientInPlate(this, fitInSpace);
    }

    public override void SetParentPositionOnly(Vector3 newPosition)
    {
        EggBehaviorInFinalUtensil.SetParentPositionOnly(this, newPosition);
    }

    public override void ControlFallingDirection()
    {
        EggBehaviorInFinalUtensil.ControlFallingDirection(this);
    }

    #endregion
}
