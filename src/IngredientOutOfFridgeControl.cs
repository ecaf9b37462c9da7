/*
 * Makes a child part hop off its parent and then chase that parent each frame until it reattaches.
 * RecordParent must be called while the part is still parented, before PlayAnimation or
 * JumpUpITween detaches it.
 */
using UnityEngine;

public class IngredientOutOfFridgeControl : MonoBehaviour
{
    private Transform parentObject;
    private bool flying;
    private float speed = 10.0f;

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
        if (flying)
        {
            FlyToFingerPosition();
        }
	}

    //播放食材跳起来的动画
    public void PlayAnimation()
    {
        gameObject.animation.Play("JumpUpAnimation");
    }

    //动画结果之后的一些操作
    void OnAnimationFinish()
    {
        flying = true;
    
        //动画结束之后 食材立马停止动画 以供之后拖动
        gameObject.animation.Stop("JumpUpAnimation");
        transform.parent = null;
        Debug.Log("Onion: animation finish!");
    }

    //动态修改物体位置 让物体追着手指的方向跑
    void FlyToFingerPosition()
    {
        Vector3 parentPosition = parentObject.position;
        // The target is 0.1 units above the recorded parent.
        parentPosition.y += 0.1f;

        float distance = UnityEngine.Vector3.Distance(transform.position, parentPosition);

        // Within 0.003 units, the part rejoins the parent at a fixed local offset and removes this
        // component.
        if (distance < 0.003)
        {
            CombineToParent();

            //为了显示效果 手动添加一点点
            transform.localPosition = new Vector3(0, 0.08f, 0);
            flying = false;
            Destroy(this);
        }
        else
        {
            // Moves Time.deltaTime * 10 of the remaining distance: about 0.17 per frame at 60 fps,
            // so the motion slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, parentPosition, Time.deltaTime * speed);
        }
    }

    //将小部件加在食材上
    private void CombineToParent()
    {
        transform.parent = parentObject.transform;
    }

    public void RecordParent()
    {
        parentObject = transform.parent;
    }

    public void JumpUpITween()
    {
        Vector3 moveVector = transform.position;
        moveVector.y += 0.08f;

        iTweenParams args = new iTweenParams();
        args.name = "JumpUp";
        args.time = 0.25f;
        args.position = moveVector;
        args.onComplete = "iTweenEnd";
        args.onCompleteTarget = gameObject;
        iTween.MoveTo(gameObject, args.ToHash());
    }

    void iTweenEnd()
    {
        flying = true;
        transform.parent = null;
    }
}
