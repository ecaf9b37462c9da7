/*
 * Runs a dish tray that slides from hidePoint to showPoint and takes in a served dish. ComeOut
 * shows the tray and moves it out, then tells DishBase once the move is over. PutDishInDishTray
 * shrinks the dish and moves it to dishHidePosition. The dish is then parented to the tray, the
 * animal pays, and the tray slides back. After the tray is hidden, the dish is destroyed. Tapping
 * the tray shakes the current dish.
 */
using UnityEngine;

public class EatingSceneDishTray : MonoBehaviour {
	public Transform hidePoint;
	public Transform showPoint;
	public Transform dishHidePosition;
	public AudioVolumeControl moveSound;
	public AudioVolumeControl getDishSound;
	
	private Renderer[] renderers;
	
	[SerializeField]
	private AudioSource[] audioSources; //0 fish 1 move
	
	[SerializeField]
	private float speed = 1.0f;
	
	/// <summary>
	/// This field holds the dish from PutDishInDishTray until ClearMemory destroys it.
	/// </summary>
	private GameObject dish;
	void Start () {
		Initialization();
	}
	
	
	void Initialization()
	{
		renderers = GetComponentsInChildren<Renderer>();		
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch += OnTouch;
		// The tray starts parked out of sight, invisible and untappable.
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
		moveSound.audio.Play();
		ShowTray();
		EnableTray();
		object[] param = new object[8];
		param[0] = "position"; param[1] = showPoint.position;
		param[2] = "time"; param[3] = speed;
		param[4] = "delay"; param[5] = 0.5f;
		param[6] = "easetype"; param[7] = iTween.EaseType.easeOutBack;
		iTween.MoveTo(gameObject, iTween.Hash(param));
		audioSources[1].Play();
		// The wait covers the 0.5 s iTween delay plus the move, so with speed 1 DishBase is told
		// after 1.5 s.
		Invoke("OnMoveFinished", speed + 0.5f);
	}
	
	private void OnMoveFinished()
	{
		DishBase.GetInstance().OnTrayBinAppeared();
	}
	
	
	void EnableDishColider()
	{
		DishBase.GetInstance().EnableCollider();
	}
	
	void DisableDishCollider()
	{
		DishBase.GetInstance().DisableCollider();
	}
	
	
	void EnableTray()
	{
		EnableCollider();
	}
	
	public void GoBack()
	{
		moveSound.audio.Play();
		DisableCollider();
		// Both colliders go off first so neither the tray nor the dish reacts while the tray
		// leaves.
		DisableDishCollider();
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
		HideTray();
		Invoke("ClearMemory", 0.2f);
	}
	
	
	public void PutDishInDishTray(DishBase dishToTray)
	{
		dish = dishToTray.gameObject;
		dish.collider.enabled = false;
		getDishSound.audio.Play();
		PutDishInTray();
		Panda.GetInstance().PlayPandaAnimation("proud", 1f);
	}
	
	
	private void PutDishInTray()
	{
		// Halves the dish size, for example 1 to 0.5, over 0.2 s while the 0.4 s move runs.
		Vector3 newScale = dish.transform.localScale / 2;
		iTween.ScaleTo(dish, newScale, 0.2f);
		DisableDishCollider();
		DishBase.GetInstance().DisableDrag();
		object[] param = new object[10];
		param[0] = "position"; param[1] = dishHidePosition.position;
		param[2] = "time"; param[3] = 0.4f;
		param[4] = "oncomplete"; param[5] = "OnPutDishInTrayFinish";
		// The callback runs on the tray, not on the moving dish, and receives the dish as its
		// GameObject argument.
		param[6] = "oncompletetarget"; param[7] = gameObject;
		param[8] = "oncompleteparams"; param[9] = dish;
		iTween.MoveTo(dish, iTween.Hash(param));
		audioSources[0].Play();
	}
	
	
	private void OnPutDishInTrayFinish(GameObject dish)
	{
		// Parenting makes the dish ride back with the tray during GoBack.
		dish.transform.parent = transform;
		AnimalManager.GetAnimal().Pay();
		GoBack();
	}
	
	
	void ClearMemory()
	{
		Destroy(dish);
		dish = null;
		// A full collection and asset unload follow each destroyed dish.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		DishBase.GetInstance().ShakeDish();
	}
}
