/*
 * Runs a recycle bin that slides from hidePoint to showPoint to take a rejected dish. ComeOut is
 * guarded by comeOut, so it runs only once until the bin is back. GetDisgustingDish stops
 * dragging, shrinks the dish and moves it into the bin. Once it arrives, the dish is parented to
 * the bin, the animal decides again and the bin slides back. After that the bin is hidden, the
 * dish is destroyed and comeOut resets. Tapping the bin shakes the current dish.
 */
using UnityEngine;

public class RecycleBin : MonoBehaviour {
	public Transform hidePoint;
	public Transform showPoint;
	public Transform dishHidePosition;
	public AudioVolumeControl moveSound;
	public AudioVolumeControl getDishSound;
	
	private Renderer[] renderers;
	/// <summary>
	/// True from ComeOut until OnGoBackFinish; blocks overlapping slide-outs.
	/// </summary>
	private bool comeOut;
	
	[SerializeField]
	private AudioSource[] audioSources; //0 fish 1 move
	
	[SerializeField]
	private float speed = 1.0f;
	
	private GameObject dish;
	
	void Start () {
		Initialization();
	}
	
	
	void Initialization()
	{
		renderers = GetComponentsInChildren<Renderer>();		
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch += OnTouch;
		transform.position = hidePoint.position;
		HideTray();
		DisableCollider();
	}
	
	void ShowTray()
	{
		foreach(Renderer renderer in renderers)
			renderer.enabled = true;
	}
	
	void HideTray()
	{
		foreach(Renderer renderer in renderers)
			renderer.enabled = false;		
	}
	
	void EnableCollider()
	{
		collider.enabled = true;
	}
	
	void DisableCollider()
	{
		collider.enabled = false;
	}
	
	public void ComeOut()
	{
		if(!comeOut)
		{
			comeOut = true;
			moveSound.audio.Play();
			ShowTray();
			EnableTray();
			object[] param = new object[6];
			param[0] = "position"; param[1] = showPoint.position;
			param[2] = "time"; param[3] = speed;
			param[4] = "easetype"; param[5] = iTween.EaseType.easeOutBack;
			iTween.MoveTo(gameObject, iTween.Hash(param));
			audioSources[1].Play();
			// There is no delay here, so DishBase is told after exactly speed seconds.
			Invoke("OnMoveFinished", speed);
		}
	}
	
	private void OnMoveFinished()
	{
		DishBase.GetInstance().OnTrayBinAppeared();
	}
	
	void EnableDishColider()
	{
		DishBase.GetInstance().EnableCollider();
	}
	
	void DisableDishColider()
	{
		DishBase.GetInstance().DisableCollider();
	}
	
	
	void EnableTray()
	{
		EnableCollider();
	}
	
	/// <summary>
	/// This method is reached only from OnPutDishInTrayFinish once the dish is inside.
	/// </summary>
	void GoBack()
	{
		DisableDishColider();
		moveSound.audio.Play();
		DisableCollider();
		object[] param = new object[8];
		param[0] = "position"; param[1] = hidePoint.position;
		param[2] = "time"; param[3] = speed;
		param[4] = "oncomplete"; param[5] = "OnGoBackFinish";
		param[6] = "easetype"; param[7] = iTween.EaseType.easeInBack;
		iTween.MoveTo(gameObject, iTween.Hash(param));
		audioSources[1].Play();
	}
	
	private void OnGoBackFinish()
	{
		// Resetting here lets the next ComeOut run.
		comeOut = false;
		HideTray();
		Invoke("ClearMemory", 0.2f);
	}
	
	public void GetDisgustingDish(DishBase dishToBin)
	{
		dish = dishToBin.gameObject;
		DishBase.GetInstance().DisableDrag();
		DisableDishColider();
		getDishSound.audio.Play();
		PutDishInTray();
		Panda.GetInstance().PlayPandaAnimation("surprise_and_disappointed", 1f);
	}
	
	private void PutDishInTray()
	{
		Vector3 newScale = dish.transform.localScale / 2;
		// The dish halves in size over 0.5 s while the 1 s move runs.
		iTween.ScaleTo(dish, newScale, 0.5f);
		object[] param = new object[10];
		param[0] = "position"; param[1] = dishHidePosition.position;
		param[2] = "time"; param[3] = 1f;
		param[4] = "oncomplete"; param[5] = "OnPutDishInTrayFinish";
		// The callback runs on the bin, not the dish; it reads the dish from the field.
		param[6] = "oncompletetarget"; param[7] = gameObject;
		param[8]= "oncompleteparams"; param[9] = dish;
		iTween.MoveTo(dish, iTween.Hash(param));
		audioSources[0].Play();
	}
	
	private void OnPutDishInTrayFinish()
	{
		dish.transform.parent = transform;
		// The animal picks another dish before the bin leaves.
		EatingSceneObjectHelper.GetInstance().animalController.DecideWhatToEat();
		GoBack();
	}
	
	void ClearMemory()
	{
		Destroy(dish);
		dish = null;
		System.GC.Collect();
		// A full collection and asset unload follow each discarded dish.
		Resources.UnloadUnusedAssets();
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		DishBase.GetInstance().ShakeDish();
	}
}
