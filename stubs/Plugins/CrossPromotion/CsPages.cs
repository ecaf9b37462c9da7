// Working replacement of the cross-promotion kit's page levels: the parents page (sound, music and promotion switches, close) and the promotion page (close), each a level of its own.
using UnityEngine;

public class CsParentsPage : CsScreen
{
    public const string LevelName = "CsParentsPage";

    public static void Build()
    {
        CsParentsPage page = Create<CsParentsPage>(LevelName, Vector3.zero, 0f, true);
        if (CsMainScreenOverlay.Connector != null && CsMainScreenOverlay.Connector.HasSoundSettings())
        {
            page.AddButton("CsSoundButton", -3f, 2f);
            page.AddButton("CsMusicButton", 0f, 2f);
        }
        page.AddButton("CsPromotionButton", 3f, 2f);
        page.AddButton("CsTestModeButton", -3f, -3f);
        page.AddButton("CsCloseButton", 3f, -3f);
    }

    protected override void Update()
    {
        base.Update();
        if (Input.GetKeyUp(KeyCode.Escape)) OnButton("CsCloseButton");
    }

    protected override void OnButton(string button)
    {
        ICsConnector c = CsMainScreenOverlay.Connector;
        if (c == null) return;
        switch (button)
        {
            case "CsSoundButton": c.SetSoundEnabled(!c.GetSoundEnabled()); Debug.Log("Parents page: sound " + (c.GetSoundEnabled() ? "on" : "off")); break;
            case "CsMusicButton": c.SetMusicEnabled(!c.GetMusicEnabled()); Debug.Log("Parents page: music " + (c.GetMusicEnabled() ? "on" : "off")); break;
            case "CsPromotionButton": c.SetShowPromotion(!c.GetShowPromotion()); Debug.Log("Parents page: promotion " + (c.GetShowPromotion() ? "on" : "off")); break;
            case "CsTestModeButton": c.EnableTestMode(); break;
            case "CsCloseButton": c.CloseParentsPage(); break;
        }
    }
}

public class CsPromoPage : CsScreen
{
    public const string LevelName = "CsPromoPage";

    public static void Build()
    {
        Create<CsPromoPage>(LevelName, Vector3.zero, 0f, true).AddButton("CsCloseButton", 3f, -3f);
    }

    protected override void Update()
    {
        base.Update();
        if (Input.GetKeyUp(KeyCode.Escape)) OnButton("CsCloseButton");
    }

    protected override void OnButton(string button)
    {
        if (button == "CsCloseButton" && CsMainScreenOverlay.Connector != null) CsMainScreenOverlay.Connector.ClosePromoPage();
    }
}
