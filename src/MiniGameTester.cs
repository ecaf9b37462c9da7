/*
 * Bootstraps a GameStepManager so a scene can be tested on its own: Awake destroys this tester
 * when another tester is already active or when allowTesters is false, otherwise it creates the
 * manager on a new GameObject. The first active Update raises onPrepareSceneForTest and then
 * initializes the manager once.
 */
using UnityEngine;

public class MiniGameTester : MonoBehaviour {
	public delegate void OnPrepareSceneForTest();
	public static bool allowTesters = true;
    public event OnPrepareSceneForTest onPrepareSceneForTest;

    private GameStepManager manager;
    public GameStepInfo startAtStep;
    private bool active;

	void Awake () {
        MiniGameTester[] testers = GameObject.FindObjectsOfType(typeof(MiniGameTester)) as MiniGameTester[];
        if (testers.Length > 1 && System.Array.Exists(testers, t => t.active)) {
            Destroy(this.gameObject);
            return;
        }

		if (MiniGameTester.allowTesters) {
            Debug.Log("MiniGameTester creating stepManager");
            active = true;

            GameObject g = new GameObject();
            manager = g.AddComponent<GameStepManager>();
		} else {
			Destroy(this.gameObject);
		}
	}

    private bool initialized;
    void Start () {

    }
	
	void Update () {
        if (initialized) {
            return;
        }

        if (!active) {
            return;
        }

        if (onPrepareSceneForTest != null) {
            onPrepareSceneForTest();
        }

        if (startAtStep != null) {
            // The step's id is passed as a count of steps to skip, so it selects that step only
            // when ids run 0, 1, 2 without gaps.
            manager.Initialize((uint)startAtStep.id);
        } else {
            manager.Initialize(0);
        }

        tk2dTextureLoader l = GameObject.FindObjectOfType(typeof(tk2dTextureLoader)) as tk2dTextureLoader;
        initialized = true;
	}
}
