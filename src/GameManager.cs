using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public EventManager eventManager = new EventManager();
    public UserData userData = new UserData();
    public Design design = new Design();
    public AudioManager audioManager;
    public AdsManager adsManager;
    public SocialManager socialManager;
    public PlayerManager playerManager { get; private set; }

    [SerializeField]
    private ContinuePopup continuePopup;

    private void Awake()
    {
        Instance = this;
        eventManager.onPlayerManagerCreated += OnPlayerManagerCreated;
    }

    private void OnPlayerManagerCreated(PlayerManager _playerManager)
    {
        playerManager = _playerManager;
        // Subscribed after PlayerManager's own handler, so the player is already dead here.
        eventManager.onPlayerDie += OnPlayerDie;
    }

    private void OnPlayerDie()
    {
        if (adsManager.IsRewardVideoAvailable)
            continuePopup.Open();
        else
            OpenMainPage();
    }

    /// <summary>
    /// Ends the session and goes back to the main page
    /// </summary>
    public void OpenMainPage()
    {
        playerManager.OnSessionStop();
        eventManager.onGameEnded();
        UIManager.Instance.OpenPage(MenuPages.MainPage);

        if (adsManager.IsInterstitialAvailable)
        {
            // AdsManager turns the music back on when the interstitial closes.
            audioManager.DisableMusic();
            adsManager.ShowInterstitial();
        }
    }
}
