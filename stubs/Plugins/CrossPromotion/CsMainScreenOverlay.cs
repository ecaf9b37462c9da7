// Working replacement of the cross-promotion kit's main-screen overlay (an ad service's screen): parents and promotion buttons that slide in and out over the start screen and open the kit's pages through the connector.
using UnityEngine;

public class CsMainScreenOverlay : CsScreen
{
    private enum State { Hidden, AnimatingIn, Shown, AnimatingOut }

    private const float animationTime = 0.5f;
    private const float OffScreen = -10f;

    private static ICsConnector connector;
    private static CsMainScreenOverlay instance;
    private State state;
    private float time;
    private GameObject promoButton;

    public static ICsConnector Connector { get { return connector; } }

    /// <summary>Keeps the connector, makes the overlay (hidden) and registers the kit's page levels.</summary>
    public static void Initialize(ICsConnector csConnector)
    {
        connector = csConnector;
        Engine.RegisterLevel(CsParentsPage.LevelName, CsParentsPage.Build);
        Engine.RegisterLevel(CsPromoPage.LevelName, CsPromoPage.Build);
        if (instance != null) return;
        instance = Create<CsMainScreenOverlay>("CsMainScreenOverlay", new Vector3(0f, 10000f, 0f), 50f, false);
        DontDestroyOnLoad(instance.gameObject);
        instance.AddButton("CsParentsButton", -3f, -3f);
        instance.promoButton = instance.AddButton("CsPromoButton", 3f, -3f);
        instance.Show(State.Hidden);
    }

    public static void AnimateInOverlay() { if (instance != null && instance.state != State.Shown) instance.Show(State.AnimatingIn); }

    public static void AnimateOutOverlay() { if (instance != null && instance.state != State.Hidden) instance.Show(State.AnimatingOut); }

    public static void ImmediatelyShowOverlay() { if (instance != null) instance.Show(State.Shown); }

    /// <summary>True while the overlay slides in or out over the screen.</summary>
    public static bool IsScreenCovering()
    {
        return instance != null && (instance.state == State.AnimatingIn || instance.state == State.AnimatingOut);
    }

    private void Show(State next)
    {
        state = next;
        time = 0f;
        gameObject.SetActive(next != State.Hidden);
        promoButton.SetActive(connector != null && connector.GetShowPromotion());
        panel.localPosition = new Vector3(0f, next == State.Shown || next == State.AnimatingOut ? 0f : OffScreen, 0f);
    }

    protected override void Update()
    {
        if (state == State.AnimatingIn || state == State.AnimatingOut)
        {
            time += Time.deltaTime;
            float f = Mathf.Clamp01(time / animationTime);
            panel.localPosition = new Vector3(0f, state == State.AnimatingIn ? OffScreen * (1f - f) : OffScreen * f, 0f);
            if (f >= 1f) Show(state == State.AnimatingIn ? State.Shown : State.Hidden);
            return;
        }
        base.Update();
    }

    protected override void OnButton(string button)
    {
        if (connector == null || connector.IsApplicationBusy()) return;
        // The page's level replaces the start screen, so the overlay goes away.
        Show(State.Hidden);
        if (button == "CsParentsButton") connector.OpenParentsPage();
        else connector.OpenPromoPage();
    }
}
