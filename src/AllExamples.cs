using UnityEngine;

public class AllExamples : MonoBehaviour
{
 void Start ()
 {
 }

 void Update ()
 {
 }
}

public class ExampleButton : MonoBehaviour
{
	public string scene;
	
 void Start ()
 {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
 }
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		// Taps are ignored while Loader reports a load in progress, so one touch cannot start a
		// second load.
		if(Loader.IsLoading()) return;
		
		ExampleLoader.LoadScene(scene);
	}
}

public class ExampleLoader : MonoBehaviour
{
	public static void LoadScene(string name)
	{
		Loader.LoadScene(name);
	}

 public void Start ()
	{
		Loader.OnLoadAdditionalScenes += OnLoadAdditionalScenes;
	}
	
	void OnLoadAdditionalScenes(Loader loader)
	{
		// Returning before unsubscribing keeps the handler attached, so "allexamples" gets no back
		// button but a later scene still does.
		if(Loader.GetLoadingScene() == "allexamples") return;
		
		// Once unsubscribed, this instance adds "backbutton" to no later load.
		Loader.OnLoadAdditionalScenes -= OnLoadAdditionalScenes;
		Application.LoadLevelAdditive("backbutton");
	}
}
