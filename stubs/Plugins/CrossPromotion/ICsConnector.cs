// Working replacement of the cross-promotion kit's connector interface: what the kit's screens ask of the game (settings and page navigation).
public interface ICsConnector
{
    bool GetShowPromotion();
    void SetShowPromotion(bool on);
    bool HasSoundSettings();
    bool GetSoundEnabled();
    void SetSoundEnabled(bool on);
    bool GetMusicEnabled();
    void SetMusicEnabled(bool on);
    void OpenParentsPage();
    void CloseParentsPage();
    void OpenPromoPage();
    void ClosePromoPage();
    void EnableTestMode();
    bool IsApplicationBusy();
}
