/*
 * Handles an ingredient that starts in a swipeable fridge row. While it is InFridge, Update checks
 * each frame whether the drag has moved it vertically past its bounding-box half-height. If so, it
 * moves the ingredient from the ingredient camera to the main camera and restarts the drag in
 * Moving. On drag end, an overlapping empty container takes the ingredient through
 * MoveIngredientToContainer; otherwise it tweens back to the parent, position and scale that Start
 * captured while it was still in its slot.
 */
using UnityEngine;

/// <summary>
/// 该类主要是处理冰箱中食材的状态 比如可被拖出冰箱 也可被拖到盘子中
/// 
/// 获取了IngredientBase类 冰箱中出现与拖出冰箱后的显示状态交由IngredientBase来处理
/// </summary>
public class IngredientInFridgeOld : MonoBehaviour
{
    enum IngredientState
    {
        InFridge,
        Moving,
        InTheContainer
    }

    private Vector3 positionInFridge;
    private Vector3 scaleInFridge;
    /// <summary>
    /// World position at Start; DragOutOfFridge measures the vertical drag distance from it.
    /// </summary>
    private Vector3 wpositionInFridge;
    /// <summary>
    /// Original parent, restored on return. Its own parent must carry the SwipeContainer that
    /// DragOutOfFridge stops.
    /// </summary>
    private Transform parent;
    private Vector3 positionInFoodContainer;

    private IngredientState ingredientState;
    private IngredientBase ingredientBase;
    private IngredientContainer currentFoodContainer;
    /// <summary>
    /// Raised only around the StopDragging call in DragOutOfFridge. AdjustPositionInFridge, if
    /// reached while it is set, leaves the position alone.
    /// </summary>
    private bool isResetDrag;

    /// <summary>
    /// Main camera from FridgeScene, used only to project the fridge corner markers in
    /// IsInputInTheFridge.
    /// </summary>
    private Camera mainCamera;

    /// <summary>
    /// 初始化变量 and 获取组件
    /// </summary>
    void Start()
    {
        positionInFridge = transform.localPosition;
        wpositionInFridge = transform.position;
        scaleInFridge = transform.localScale;

        ingredientState = IngredientState.InFridge;

        ingredientBase = GetComponent<IngredientBase>();

        parent = this.gameObject.transform.parent;

        currentFoodContainer = null;

        mainCamera = UnityObjectHelper.FindObjectByType<FridgeScene>().GetMainCamera();
    }

    /// <summary>
    /// 如果食材不在冰箱中 则将其拖出冰箱
    /// 如果食材离开出冰箱 则将其拖出冰箱
    /// </summary>
    void Update()
    {
        switch (ingredientState)
        {
            case IngredientState.InFridge: DragOutOfFridge(); break;

            case IngredientState.Moving: break;

            case IngredientState.InTheContainer: break;
        }

    }

    /// <summary>
    /// 当手指点击频幕时调用
    /// </summary>
    private void OnTouch()
    {
        //判断是否上一次完成拖拽
        SetCurrentContainerToNull();
        
        //当食材处在拖拽状态冰箱中 并且输入点不在冰箱区域内 则禁用Drag3d 可以在冰箱中拖拽食材
        if ((ingredientState == IngredientState.InFridge) && (!IsInputInTheFridge()))
        {
            // Outside the fridge rectangle the drag is disabled until OnTouchRelease enables it
            // again.
            transform.GetComponent<Drag3d>().enabled = false;
        }
    }

    private void OnTouchRelease()
    {
        transform.GetComponent<Drag3d>().enabled = true;
    }

    /// <summary>
    /// 当拖拽终止之后 重置食材状态
    /// </summary>
    private void OnDragEnd()
    {
        //如果食材在一个盘子附近 则记录下那个盘子
        CheckIngredientState();

        //重置食材状态
        switch (ingredientState)
        {
            case IngredientState.InFridge: AdjustPositionInFridge(); break;

            case IngredientState.Moving: MoveBackToFridge(); break;

            case IngredientState.InTheContainer:
                // Every path that sets InTheContainer also sets currentFoodContainer, and every
                // path that clears the container leaves that state, so it is set here.
                if (currentFoodContainer.GetContainerState() == IngredientContainer.ContainerState.empty)
                {
                    currentFoodContainer.MoveIngredientToContainer(ingredientBase);
                }
                else
                {
                    MoveBackToFridge();
                }
                
                break;
        }
    }

    //如果食材被拖动 在y轴上的偏移量大于1/3 则可以被拖出冰箱
    private void DragOutOfFridge()
    {
        // Example: with extents.y of 0.1, a vertical move of more than 0.1 world units from
        // wpositionInFridge pulls the ingredient out; smaller moves leave it in the row.
        if (ingredientBase.IngredientWorldBoundingBox().extents.y < Mathf.Abs(this.gameObject.transform.position.y - wpositionInFridge.y))
        {
            parent.parent.GetComponent<SwipeContainer>().StopSwiping(false);
            // Projects through the ingredient camera and unprojects through the main camera at the
            // same screen depth, then replaces z with the ContainerInFridgeManager depth.
            Vector3 screenPosition = UnityObjectHelper.FindObjectByType<FridgeScene>().GetIngredientCamera().WorldToScreenPoint(gameObject.transform.position);
            Vector3 worldPosition = UnityObjectHelper.FindObjectByType<FridgeScene>().GetMainCamera().ScreenToWorldPoint(screenPosition);
            worldPosition.z = UnityObjectHelper.FindObjectByType<ContainerInFridgeManager>().transform.position.z;

            //use methods to finish drag
            GetComponent<Drag3d>().useOffset = false;
            GetComponent<Drag3d>().overrideCamera = UnityObjectHelper.FindObjectByType<FridgeScene>().GetMainCamera();
            //执行OnDragEnd方法
            isResetDrag = true;
            GetComponent<Drag3d>().StopDragging();

            // Cleared right after the call, so later drag ends run their normal handling.
            isResetDrag = false;
            // Leaves the swipe row by moving under the FridgeScene root.
            gameObject.transform.parent = UnityObjectHelper.FindObjectByType<FridgeScene>().transform;
            gameObject.transform.position = worldPosition;

            ingredientBase.SwitchToOutFridgeModel();

            //解决穿透问题
            ingredientBase.GetComponentInChildren<Renderer>().transform.collider.enabled = false;

            // The visible child takes container size while out of the fridge; MoveBackToFridge
            // shrinks it to zero and tweens it to sizeInFridge.
            ingredientBase.GetComponentInChildren<Renderer>().transform.localScale = ingredientBase.sizeInContainer;

            GetComponent<Drag3d>().StartDragging();

            ingredientState = IngredientState.Moving;

            AnimalManager.GetAnimal().AnimalSeeIngredientReaction(ingredientBase);
        }
    }

    private void SetCurrentContainerToNull()
    {
        if (currentFoodContainer != null)
        {
            currentFoodContainer.SetContainerState(IngredientContainer.ContainerState.empty);
            currentFoodContainer = null;
            ingredientState = IngredientState.Moving;
        }
    }

    /// <summary>
    /// 食材内外状态检测
    /// """修改成双重判断 返回食材合适位置信息"""
    /// 是否与空盘子相碰
    /// </summary>
    private void CheckIngredientState()
    {
        // Every container is tested and the last overlapping one wins. With no overlap, state and
        // container stay unchanged.
        var containers = UnityObjectHelper.FindObjectsByTypeAsList<IngredientContainer>();

        foreach (IngredientContainer container in containers)
        {
            //根据两个物体在场景中的位置判断
            //检测两个物体的位置关系
            if (transform.collider.bounds.Intersects(container.transform.FindChild("Detector").collider.bounds))
            {
                ingredientState = IngredientState.InTheContainer;
                currentFoodContainer = container;
            }
        }
    }


    /// <summary>
    /// 调整食材在冰箱中的位置
    /// </summary>
    private void AdjustPositionInFridge()
    {
        if (!isResetDrag)
        {
            gameObject.transform.localPosition = positionInFridge;
        }
    }

    private void MoveBackToFridge()
    {
        // Parent and local position are restored at once, and only the renderer child's scale is
        // animated, from zero over 0.5 s. SetBackState then switches Drag3d back to the ingredient
        // camera.
        ingredientBase.SwitchToInFridgeModel();

        //修改食材大小
        ingredientBase.GetComponentInChildren<Renderer>().transform.localScale = Vector3.zero;

        transform.parent = parent;

        transform.localPosition = positionInFridge;

        //解决穿透问题
        if (transform.GetComponentInChildren<Renderer>().collider != null)
        {
            transform.GetComponentInChildren<Renderer>().collider.enabled = false;
        }

        iTweenParams args = new iTweenParams();
        args.scale = ingredientBase.sizeInFridge;
        args.time = 0.5f;
        args.onComplete = "SetBackState";
        args.onCompleteTarget = this.gameObject;
        iTween.ScaleTo(ingredientBase.GetComponentInChildren<Renderer>().gameObject, args.ToHash());

        // Turns useOffset back on, since DragOutOfFridge turned it off.
        GetComponent<Drag3d>().useOffset = true;

        ingredientState = IngredientState.InFridge;
        currentFoodContainer = null;
    }

    private void SetBackState()
    {
        transform.GetComponent<Drag3d>().overrideCamera = UnityObjectHelper.FindObjectByType<FridgeScene>().GetIngredientCamera();

        ingredientState = IngredientState.InFridge;
    }
    /// <summary>
    /// 暂时不使用
    /// </summary>
    private void MoveInToContainer()
    {
        // Parents the ingredient to the container, tweens it to the local position of the
        // container's Slot child in 0.1 s, and marks the container full.
        gameObject.transform.parent = currentFoodContainer.gameObject.transform;
        iTweenParams args = new iTweenParams();
        args.isLocal = true;
        args.time = 0.1f;
        args.position = currentFoodContainer.transform.FindChild("Slot").localPosition;
        iTween.MoveTo(gameObject, args.ToHash());

        currentFoodContainer.SetContainerState(IngredientContainer.ContainerState.full);
    }

    /// <summary>
    /// 输入点是否在冰箱中
    /// </summary>
    /// <returns></returns>
    private bool IsInputInTheFridge()
    {
        Transform the2DFridge = UnityObjectHelper.FindObjectByType<FridgeScene>().transform;

        Vector3 screenLeftBottom = mainCamera.WorldToScreenPoint(the2DFridge.FindChild("fridge/FridgeBody/LeftBottom").position);
        Vector3 screenRightTop = mainCamera.WorldToScreenPoint(the2DFridge.FindChild("fridge/FridgeBody/RightTop").position);

        // The comparisons are strict, so a point exactly on an edge counts as outside. The test
        // assumes LeftBottom projects below and to the left of RightTop.
        if (Input.mousePosition.x > screenLeftBottom.x && Input.mousePosition.x < screenRightTop.x && Input.mousePosition.y > screenLeftBottom.y && Input.mousePosition.y < screenRightTop.y)
        {
            return true;
        }

        return false;
    }
}
