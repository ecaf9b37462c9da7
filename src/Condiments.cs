/*
 * Runs the condiment table scene. Start finds the child CondimentsTable, the Counter on this
 * object and the table's ICondiment children, subscribes to their touch, timer and drag events,
 * and turns off the child camera. StartCondimentScene turns that camera back on, slides the table
 * part way in and schedules the hint animation for 3 seconds later. A table touch or a drag start
 * stops the hint and, if the table is not fully shown, slides it on and eases the main camera
 * toward condimentCamera. A drag end restarts the Counter. When the Counter fires, the table
 * slides out and the main camera eases toward finalUtensilCamera.
 */
using UnityEngine;

public class Condiments : MonoBehaviour
{
	public Camera condimentCamera;//main camera for condiment table scene
	
	public Camera finalUtensilCamera;
	
	/// <summary>
	/// ICondiment.Start reads this field to find the mask point, front point and camera, so this
	/// Awake must run before any condiment starts.
	/// </summary>
	static public Condiments condiments;
		
	Camera condimentTableCamera;
	
	CondimentsTable condimentTable;
	
	Counter tableOnScreenTimer;
		
	Vector3 mainCameraInitialPosition;
	
	Vector3 mainCameraInitialRotation;

	
	/// <summary>
	/// Singleton slot: a later Awake destroys the object that already holds the static field and
	/// takes its place.
	/// </summary>
	void Awake()
	{
		if(condiments != null)
			Destroy (condiments.gameObject);
		condiments = this;
	}
	
	void OnDestroy()
	{
		if(condiments == this)
			condiments = null;
	}

	//返回所有的condiment 调味品
	public ICondiment[] GetCondiments()
	{
		return GetComponentsInChildren<ICondiment>();
	}
	
	void Start()
	{
		InitiateTable();
		
		ListenToCondiments();
		
		// This is the first Camera in this hierarchy, searched from this object down. It stays off
		// until StartCondimentScene.
		condimentTableCamera = GetComponentInChildren<Camera>();
		condimentTableCamera.enabled = false;
	}
	
	void InitiateTable()
	{
		condimentTable = GetComponentInChildren<CondimentsTable>();
		condimentTable.OnCondimentTableTouch += OnCondimentTableTouch;
			
		tableOnScreenTimer = GetComponent<Counter>();
		tableOnScreenTimer.OnCounterTrigger += OnCounterTrigger;
	}
	
	//侦测碗里的调味品
	void ListenToCondiments()
	{
		// This local array hides the static field of the same name. It holds only the condiments
		// under the table, and the same array goes to DishBase.
		ICondiment[] condiments = condimentTable.GetComponentsInChildren<ICondiment>();
		
		//这里将调味品给到了condiment控制器里面去了
		DishBase.GetInstance().ListenToCondiments(condiments);
		
		for(int i = 0; i < condiments.Length; i++)
		{
			condiments[i].OnCondimentDragStart += OnCondimentDragStart;
			condiments[i].OnCondimentDragEnd += OnCondimentDragEnd;
		}
	}
	
	public void StartCondimentScene()
	{
		condimentTableCamera.enabled = true;
		condimentTable.EnterABitOnScreen();
		
		// StopHintAnimation calls CancelInvoke, which drops every pending Invoke on this
		// component. A touch within the 3 seconds therefore keeps the hint from ever playing.
		Invoke("PlayHintAnimation", 3f);
	}
	
	void PlayHintAnimation()
	{
		condimentTable.PlayHintAnimation();
	}
	
	void StopHintAnimation()
	{
		CancelInvoke();
		condimentTable.StopHintAnimation();
	}
	
	public void StopCondimentScene()
	{
		tableOnScreenTimer.DesactiveCounter();
		
		condimentTable.LeaveScreen();
		
		StopHintAnimation();
		
		condimentTable.collider.enabled = false;
	}
	
	public void DisplayCondimentTable()
	{
		condimentCamera.enabled = true;
		condimentTable.EnterABitOnScreen();	
	}
	
	void OnCondimentTableTouch()
	{
		// Turning off the collider means the table reacts to one touch. After that, the scene
		// responds to condiment drags and the Counter.
		condimentTable.collider.enabled = false;
		
		tableOnScreenTimer.ActiveCounter();
		
		StopHintAnimation();
		
		//第二次点击调料瓶的时候，判断调料架是否滑行在了屏幕外面
		if(!condimentTable.TableIsOnScreen())
		{
			 BringTableOnScreen();
			 
			 MoveBackwardMainCamera();
		}
	}
	
	void OnCondimentDragStart(ICondiment condiment)
	{
		// The timer pauses while a bottle is held and restarts on drag end, so the table cannot
		// leave mid-drag.
		tableOnScreenTimer.DesactiveCounter();
		StopHintAnimation();
	
		if(!condimentTable.TableIsOnScreen())
		{
			 BringTableOnScreen();
			 MoveBackwardMainCamera();
		}
	}
	
	void OnCondimentDragEnd(ICondiment condiment)
	{
		tableOnScreenTimer.ActiveCounter();
	}
	
	//让调料架出来
	void BringTableOnScreen()
	{
		condimentTable.TableAppearOnScreen();	
	}
	
	void MoveBackwardMainCamera()
	{
		CameraHelper.MoveCameraGradually(Camera.main, condimentCamera, .6f);
	}
	
	void OnCounterTrigger (Counter counter)
	{
		condimentTable.TableLeaveScreen();
		tableOnScreenTimer.DesactiveCounter();
		
		MoveCameraToInitialPosition();
	}
	
	void MoveCameraToInitialPosition()
	{
		CameraHelper.MoveCameraGradually(Camera.main, finalUtensilCamera, .6f);
	}
}
