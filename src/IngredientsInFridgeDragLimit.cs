using UnityEngine;

/// <summary>
/// 添加在食材上 限制食材在冰箱中的拖动方式
/// 要分情况讨论
/// 1. 悬浮在左边的食材
/// 2. 悬浮在右边的食材
/// 3. 底部的食材
/// </summary>
public class IngredientsInFridgeDragLimit : MonoBehaviour {

    public enum AxisLimit
    {
        OnXPositive,
        OnXNegative,
        OnYNegative,
        OnZ
    }

    public AxisLimit axisLimit;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns the current world position as is.
    /// </summary>
    public Vector3 GetLimitPosition()
    {
        return gameObject.transform.position;
    }
}
