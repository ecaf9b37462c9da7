// Working replacement of the cross-promotion kit's screen base: a screen with its own camera and named buttons (box colliders) that react to a click through that camera.
using UnityEngine;

public abstract class CsScreen : MonoBehaviour
{
    protected Camera view;
    /// <summary>Parent of the buttons.</summary>
    protected Transform panel;

    /// <summary>A screen object far from the game's objects, with a camera looking at its buttons.</summary>
    protected static T Create<T>(string name, Vector3 at, float depth, bool mainCamera) where T : CsScreen
    {
        GameObject root = new GameObject(name);
        root.transform.position = at;
        GameObject cam = new GameObject(name + "Camera");
        cam.transform.parent = root.transform;
        cam.transform.localPosition = new Vector3(0f, 0f, -10f);
        if (mainCamera) cam.tag = "MainCamera";
        T screen = root.AddComponent<T>();
        screen.view = cam.AddComponent<Camera>();
        screen.view.orthographic = true;
        screen.view.depth = depth;
        screen.view.clearFlags = mainCamera ? CameraClearFlags.Skybox : CameraClearFlags.Depth;
        screen.panel = new GameObject(name + "Panel").transform;
        screen.panel.parent = root.transform;
        screen.panel.localPosition = Vector3.zero;
        return screen;
    }

    protected GameObject AddButton(string name, float x, float y)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = panel;
        button.transform.localPosition = new Vector3(x, y, 0f);
        button.transform.localScale = new Vector3(2f, 1f, 1f);
        button.AddComponent<BoxCollider>();
        return button;
    }

    protected virtual void Update()
    {
        if (view == null || !Input.GetMouseButtonUp(0)) return;
        // The kit's screen lies over the game's objects (the panda is kept across levels): its own buttons take the click.
        foreach (RaycastHit hit in Physics.RaycastAll(view.ScreenPointToRay(Input.mousePosition)))
            if (hit.transform.parent == panel) { OnButton(hit.transform.name); return; }
    }

    protected abstract void OnButton(string button);
}
