/*
 * Runs one ingredient's touch-and-drag cycle between its fridge slot and the ingredient container,
 * as a small state machine on ingredientState. A touch in the fridge moves it into main-camera
 * world space and starts a Drag3d drag. Drag end and touch release test for overlap with the
 * container's Detector or a ray hit on the animal, then either place it through
 * IngredientContainer.PutIngredientInContainer or return it to its slot. InitializeVarables,
 * recordSlot and RecordPositionInFridge must supply their values before the first touch, because
 * the handlers use them directly. Other slots with the same ID are hidden while it sits in the
 * container and shown again when it returns.
 */
using UnityEngine;

public class IngredientInFridge : MonoBehaviour
{
    enum IngredientState
    {
        InFridge,
        WaitingDrag,
        Moving,
        InTheContainer,
    }

    /// <summary>
    /// Picks what OnTouch and OnDragEnd do. Start and both return paths set InFridge, MoveOutFridge
    /// sets Moving, and the two drag-end checks set InTheContainer.
    /// </summary>
    private IngredientState ingredientState;
    private Vector3 worldPositionInFridge;
    private NewSlotInFridge slotInFridge;
    /// <summary>
    /// When true, OnDragStart, the state handling in OnDragEnd and both return paths do nothing;
    /// Start clears it.
    /// </summary>
    private bool isResetDrag;
    /// <summary>
    /// Local position under slotInFridge, captured by RecordPositionInFridge and restored by both
    /// return paths.
    /// </summary>
    private Vector3 positionInFridge;
    private Camera mainCamera;
    private AnimationClip jumpUpAnimation;
    private UnityInputDetectorTouch touchSource;
    /// <summary>
    /// Together with dragStartTime, which is stamped on a touch in the fridge, this decides the
    /// return path: MoveBackToFridge animates only when their difference exceeds 0.2 s.
    /// </summary>
    private float dragStartTime;
    private float dragEndTime;
    private RestaurantAnimal animalInFridge;
    private NewIngredientVerticalControler newIngredientVerticalControler;
    private IngredientContainer ingredientContainer;
    private ingredientInFridgeListener inFridgeListener;
    private FridgeScene fridgeScene;
    private SlotInContainer slotInContainer;
    /// <summary>
    /// First IngredientInThePlate child. Its local position carries the lift from JumpUpAnimation
    /// and is zeroed on return, and ShowTheIngredient toggles its active flag.
    /// </summary>
    private IngredientInThePlate render;
    /// <summary>
    /// Every NewSlotInFridge found at Start, scanned on both transfers for slots that share
    /// slotInFridge.ID.
    /// </summary>
    private NewSlotInFridge[] slotsInFridge;

    private Drag3d drag3d;

    /// <summary>
    /// 变量初始化 and 获取组件
    /// </summary>
    void Start()
    {
        isResetDrag = false;
        ingredientState = IngredientState.InFridge;
        worldPositionInFridge = transform.position;
        render = gameObject.transform.GetComponentInChildren<IngredientInThePlate>();

        slotsInFridge = UnityObjectHelper.FindObjectsByType<NewSlotInFridge>();

        // The object needs UnityInputDetectorBehaviour and Drag3d components; Start subscribes to
        // both and OnDestroy unsubscribes.
        UnityInputDetectorBehaviour detector = GetComponent<UnityInputDetectorBehaviour>();
        detector.OnTouch += new UnityInputDetectorBehaviour.TouchHandler(OnTouch);
        detector.OnTouchRelease += new UnityInputDetectorBehaviour.TouchHandler(OnTouchRelease);

        drag3d = GetComponent<Drag3d>();
        drag3d.OnDragStart += new Drag3d.DragHandler(OnDragStart);
        drag3d.OnDragEnd += new Drag3d.DragHandler(OnDragEnd);
    }

    /// <summary>
    /// 取消单个食材监听
    /// </summary>
    void OnDestroy()
    {
        UnityInputDetectorBehaviour detector = GetComponent<UnityInputDetectorBehaviour>();
        // A new delegate for the same method and target equals the one added in Start, because
        // delegate equality compares method and target, so this removal matches it.
        detector.OnTouch -= new UnityInputDetectorBehaviour.TouchHandler(OnTouch);
        detector.OnTouchRelease -= new UnityInputDetectorBehaviour.TouchHandler(OnTouchRelease);

        drag3d.OnDragStart -= new Drag3d.DragHandler(OnDragStart);
        drag3d.OnDragEnd -= new Drag3d.DragHandler(OnDragEnd);
    }

    /// <summary>
    /// Stores the shared scene references. Call it before the first touch, as the touch and drag
    /// handlers dereference them.
    /// </summary>
    public void InitializeVarables(Camera mCamera, RestaurantAnimal resAnimal, NewIngredientVerticalControler newControler,
                                                                                             IngredientContainer ingContainer, ingredientInFridgeListener inListener,
                                                                                             FridgeScene frScene)
    {
        mainCamera = mCamera;
        animalInFridge = resAnimal;
        newIngredientVerticalControler = newControler;
        ingredientContainer = ingContainer;
        inFridgeListener = inListener;
        fridgeScene = frScene;
    }


    /// <summary>
    /// 监听手指点击屏幕
    /// </summary>
    /// <param name="touch"></param>
    private void OnTouch(UnityInputDetectorTouch touch)
    {
        switch (ingredientState)
        {
            case IngredientState.InFridge:
                // Picking the ingredient up from the fridge: the animal follows the finger,
                // MoveOutFridge detaches the ingredient and starts the drag, and the start time
                // for the 0.2 s check is stamped.
                newIngredientVerticalControler.PlaySound("SelectItemSoundContainer");
                animalInFridge.StartEyeFollowFinger();
                MoveOutFridge();
                JumpUpAnimation();
                dragStartTime = Time.time;

                // The container animation plays only when GetEmptySlotNumber returns exactly 3.
                if(ingredientContainer.GetEmptySlotNumber() == 3)
                {
                    ingredientContainer.animation.Play();
                }
                break;

            case IngredientState.InTheContainer:
                // Touching an ingredient already in the container frees its slot there and
                // switches it to Moving. The next drag end then either places it again or sends it
                // back to the fridge.
                slotInContainer.SetSlotInContainerState(SlotInContainer.SlotInContainerState.Empty);
                ingredientState = IngredientState.Moving;
                break;
        }

        // Registers with the listener on every touch, whatever the state; OnTouchRelease removes
        // it.
        inFridgeListener.AddListenerForIngredient(GetComponent<IngredientBase>());
        
    }

    /// <summary>
    /// 监听手指不再接触屏幕
    /// </summary>
    /// <param name="touch"></param>
    void OnTouchRelease(UnityInputDetectorTouch touch)
    {
        animalInFridge.StopEyeFollowFinger();
        // Invoke calls LookAtTheFridge by name 0.3 s later, so the animal turns back to the fridge
        // after a short pause.
        Invoke("LookAtTheFridge", 0.3f);
        inFridgeListener.RemoveListenerForIngredient(GetComponent<IngredientBase>());
        // Can set InTheContainer on release. The check never clears that state, so a later
        // OnDragEnd still routes the ingredient to MoveInContainer.
        DragEndCheckIsInContainer();
        dragEndTime = Time.time;
    }

    private void LookAtTheFridge()
    {
        animalInFridge.StartLookAtTarget(FridgeSceneObjectHelper.GetInstance().lookAtPosition);
    }

    void OnDragStart(Drag3d drag3d)
    {
        // The animal reacts only while the ingredient is still in the fridge state.
        if(!isResetDrag && (ingredientState == IngredientState.InFridge))
        {
            animalInFridge.StopAnimation();
            animalInFridge.AnimalSeeIngredientReaction(GetComponent<IngredientBase>());
        }
    }

    void OnDragEnd(Drag3d drag3d)
    {
        // Both checks only ever set InTheContainer. A release over the container's Detector or on
        // the animal therefore counts as a container drop; otherwise the state set earlier stays.
        DragEndCheckIsInContainer();
        DragEndCheckIsOnAnimal();

        if (!isResetDrag)
        {
            switch (ingredientState)
            {
                // An ingredient still InFridge stays where it is.
                case IngredientState.InFridge:
                    break;

                case IngredientState.WaitingDrag:
                    MoveBackToFridge();
                    break;

                case IngredientState.Moving:
                    // Stamping the end time here makes the 0.2 s check in MoveBackToFridge measure
                    // this drag.
                    dragEndTime = Time.time;
                    MoveBackToFridge();
                    break;

                case IngredientState.InTheContainer:
                    MoveInContainer();
                    break;
            }
        }

    }

    /// <summary>
    /// 将食材拖出冰箱
    /// </summary>
    private void MoveOutFridge()
    {

        IngredientBase ingredientBase = GetComponent<IngredientBase>();

        Camera the3DCamera = fridgeScene.GetIngredientCamera();

        Camera the2DCamera = Camera.main;
        // Keeps the on-screen spot. The position is projected through the ingredient camera, given
        // the screen depth of the container's IngredientPosition under the main camera, and
        // unprojected through the main camera. The ingredient stays under the finger but at the
        // container's depth.
        Vector3 screenPosition = the3DCamera.WorldToScreenPoint(transform.position);

        screenPosition.z = the2DCamera.WorldToScreenPoint(ingredientContainer.transform.
                          FindChild("IngredientPosition").position).z;

        Vector3 worldPosition = the2DCamera.ScreenToWorldPoint(screenPosition);
        screenPosition = the2DCamera.WorldToScreenPoint(worldPosition);

        // Unparenting makes the world position set next independent of the slot's transform.
        transform.parent = null;
        transform.position = worldPosition;
        // The drag is restarted against Camera.main, the camera used for the position above.
        GetComponent<Drag3d>().overrideCamera = Camera.main;
        GetComponent<Drag3d>().enabled = true;

        GetComponent<Drag3d>().StartDragging();

        ingredientState = IngredientState.Moving;

    }

    private void MoveBackToFridge()
    {
        // Runs on every return, including the fallback in MoveInContainer, which called
        // AddIngredient just before.
        IngredientsHelper.RemoveIngredient(GetComponent<IngredientBase>());

        //如果食材可以被重置回冰箱 则执行后面的代码
        if (!isResetDrag && dragEndTime - dragStartTime > 0.2f && GetComponent<iTween>() == null)
        {
            // Reached only when isResetDrag is false, no iTween component is attached and the drag
            // lasted over 0.2 s. Example: touch at 10.00 s and drag end at 10.15 s gives 0.15 s,
            // so MoveBackToFridgeOnClick snaps it back instead. This line zeroes the
            // JumpUpAnimation lift.
            render.transform.localPosition = new Vector3(0, 0, 0);
            transform.parent = slotInFridge.transform;

            // A non-zero rotationInSlot overrides the slot's originalRotation for the visible
            // child.
            if (slotInFridge.rotationInSlot != Vector3.zero)
            {
                GetComponentInChildren<IngredientInThePlate>().transform.localRotation = Quaternion.Euler(slotInFridge.rotationInSlot);
            }
            else
            {
                GetComponentInChildren<IngredientInThePlate>().transform.localRotation = slotInFridge.originalRotation;
            }

            transform.localPosition = positionInFridge;
            // Scale starts at zero and the tween grows it to sizeInFridge in 0.25 s. The collider
            // stays off until EnableDrag runs on completion, and Drag3d stays off until
            // MoveOutFridge enables it on the next touch.
            transform.localScale = Vector3.zero;
            GetComponent<IngredientBase>().SwitchToInFridgeModel();
            GetComponent<Drag3d>().enabled = false;
            collider.enabled = false;

            iTweenParams args = new iTweenParams();
            args.name = "MoveBackToFridge";
            args.isLocal = true;
            args.time = 0.25f;
            args.scale = GetComponent<IngredientBase>().sizeInFridge;
            // iTween calls EnableDrag by name on this game object when the tween completes.
            args.onComplete = "EnableDrag";
            args.onCompleteTarget = gameObject;
            iTween.ScaleTo(gameObject, args.ToHash());

            ingredientState = IngredientState.InFridge;
        }
        else
        {
            //如果食材不能重置回冰箱 则执行此语句
            MoveBackToFridgeOnClick();
        }

        //点击后会恢复食材显示 但是slot状态还是empty状态 故要加这个判断防止被拖到食材的盘子里
        if (ingredientContainer.GetEmptySlotNumber() > 0)
        {
            //当食材放下后 弹出按钮会消失 这里需要重新添加回去
            AsianKitchenUI.GetUIButtonByType(UIButtonType.LeftDone).StopSwing();
        }

        //如果一直对放回去的食材拖拉会导致弹出按钮被敲掉insert 2次
        if (ingredientContainer.GetEmptySlotNumber() == 3)
        {
            //当食材放下后 弹出按钮会消失 这里需要重新添加回去
            if (fridgeScene.GetIfNextButtonEnabled())
            {
                fridgeScene.DisableNextButton();
            }
        }

        //如果食材不是第一个显示的食材 则重新显示重复的食材
        if (0 < slotInFridge.ID)
        {
            foreach(NewSlotInFridge tempSlot in slotsInFridge)
            {
                // Matches other slots with the same ID that still hold an ingredient, undoing the
                // hiding done in MoveInContainer.
                if(tempSlot != slotInFridge && tempSlot.ID == slotInFridge.ID)
                {
                    if(tempSlot.GetComponentInChildren<IngredientBase>() != null)
                    {
                        tempSlot.GetComponentInChildren<IngredientInFridge>().ShowTheIngredient(true);
                        tempSlot.SetIfSlotInFridgeIsEmpty(false);
                    }
                }
            }
        }
    }

    private void MoveBackToFridgeOnClick()
    {
        // Snaps back with no tween, leaving scale, rotation, model, Drag3d and collider as they
        // are.
        if(!isResetDrag)
        {
            render.transform.localPosition = new Vector3(0, 0, 0);
            transform.parent = slotInFridge.transform;

            transform.localPosition = positionInFridge;

            ingredientState = IngredientState.InFridge;
        }
    }

    private void EnableDrag()
    {
        // Only the collider is re-enabled here; Drag3d stays as MoveBackToFridge left it.
        collider.enabled = true;
    }

    /// <summary>
    /// 位于盘子里 盘子上是否有食材
    /// </summary>
    void DragEndCheckIsInContainer()
    {
        // Once the scene reports finished, drops no longer register on the container.
        if (!fridgeScene.GetIsSceneFinished())
        {
            // Overlap of the two colliders' axis-aligned bounds is enough; the ingredient need not
            // lie fully inside the Detector.
            if (transform.collider.bounds.Intersects(ingredientContainer.transform.FindChild("Detector").collider.bounds))
            {
                ingredientState = IngredientState.InTheContainer;
            }
        }
    }

    void DragEndCheckIsOnAnimal()
    {
        // The ray goes from the main camera through the current mouse position, and hits count up
        // to 100 units.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();

        //检测射线是否碰到了动物
        if (animalInFridge.collider.Raycast(ray, out hit, 100.0f))
        {
            Debug.Log("DragEndHitAnimal");
            // A hit on the animal reuses the container state, so OnDragEnd sends the ingredient
            // through MoveInContainer.
            ingredientState = IngredientState.InTheContainer;
        }
    }

    /// <summary>
    /// 将食材放到盘子里
    /// </summary>
    void MoveInContainer()
    {
        // Added before the container is asked for a slot. If it has none, the fallback
        // MoveBackToFridge calls RemoveIngredient for the same ingredient.
        IngredientsHelper.AddIngredient(GetComponent<IngredientBase>());

        // A null result means the container gave no slot.
        slotInContainer = ingredientContainer.PutIngredientInContainer(GetComponent<IngredientBase>());
        
        if (slotInContainer != null)
        {
            iTweenParams args = new iTweenParams();
            args.scale = GetComponent<IngredientBase>().sizeInContainer;
            args.time = 0.3f;

            iTween.ScaleTo(gameObject, args.ToHash());

            // The fridge slot is marked empty while the ingredient sits in the container. The
            // state stays InTheContainer, so the next touch frees slotInContainer.
            slotInFridge.SetIfSlotInFridgeIsEmpty(true);

            //如果食材不是第一个显示的食材 则隐藏第一个重复的食材
            if (0 < slotInFridge.ID)
            {
                foreach (NewSlotInFridge tempSlot in slotsInFridge)
                {
                    if (tempSlot != slotInFridge && tempSlot.ID == slotInFridge.ID)
                    {
                        if (tempSlot.GetComponentInChildren<IngredientBase>() != null)
                        {
                            tempSlot.GetComponentInChildren<IngredientInFridge>().ShowTheIngredient(false);
                            tempSlot.SetIfSlotInFridgeIsEmpty(true);
                        }
                    }
                }
            }

            
        }
        else
        {
            //放入盘子后返回到冰箱中
            MoveBackToFridge();
        }

    }

    /// <summary>
    /// Toggles only the render child; the root object and its collider stay active.
    /// </summary>
    public void ShowTheIngredient(bool flag)
    {
        render.gameObject.SetActive(flag);
    }

    public void recordSlot(NewSlotInFridge slot)
    {
        slotInFridge = slot;
    }

    bool IsInputInTheFridge()
    {
        return true;
    }

    /// <summary>
    /// Call after the ingredient sits under its slot, since both return paths restore this as a
    /// local position under slotInFridge.
    /// </summary>
    public void RecordPositionInFridge()
    {
        positionInFridge = transform.localPosition;
    }

    /// <summary>
    /// Raises the ingredient 0.2 world units in 0.15 s, then iTween calls EnableDrag3d by name.
    /// </summary>
    private void JumpOutAnimation()
    {
        Vector3 moveVector = transform.position;
        moveVector.y += 0.2f;

        iTweenParams args = new iTweenParams();
        args.name = "JumpUp";
        args.time = 0.15f;
        args.position = moveVector;
        args.onComplete = "EnableDrag3d";
        args.onCompleteTarget = gameObject;
        iTween.MoveTo(gameObject, args.ToHash());
    }

    private void JumpUpAnimation()
    {
        // Lifts only the visible child, by 0.04 local units; both return paths set it back to
        // zero.
        IngredientInThePlate tempIng = gameObject.transform.GetComponentInChildren<IngredientInThePlate>(); 
        tempIng.transform.localPosition = new Vector3(0, 0.04f, 0);
    }

    /// <summary>
    /// Runs MoveOutFridge, then restarts the drag with the scene's main camera and useOffset on.
    /// </summary>
    private void EnableDrag3d()
    {
        MoveOutFridge();
        GetComponent<Drag3d>().enabled = true;
        GetComponent<Drag3d>().overrideCamera = fridgeScene.GetMainCamera();
        GetComponent<Drag3d>().useOffset = true;
        GetComponent<Drag3d>().StartDragging();

    }
}
