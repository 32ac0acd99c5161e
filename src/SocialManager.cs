using UnityEngine;
using UnityEngine.Purchasing;

public class SocialManager : MonoBehaviour
{
    [Header("IOS leaderboards ids")]
    [SerializeField]
    private string iosBest;

    [Header("Android leaderboars ids")]
    [SerializeField]
    private string androidBest;

    SocialBase socialHandler;

    void Start()
    {
#if UNITY_ANDROID
        socialHandler = new SocialAndroid();
#elif UNITY_IOS
        socialHandler = new SocialIOS();
#endif
        Initialize();
    }

    /// <summary>
    /// Every completed purchase is treated as the premium unlock, whatever the product id.
    /// </summary>
    public void OnPurchaseCompleted(Product _prod)
    {
        OnRestoreItem(_prod.definition.id);
    }

    public void OnIapBtnFailed(Product _prod, PurchaseFailureReason _reason)
    {
        Debug.Log("Marek: purchase failed for: " + _prod.definition.id + "with reason: " + _reason);
    }

    private void OnRestoreItem(string _prodId)
    {
        // Premium is stored before hiding so later banner loads see it and hide themselves.
        GameManager.Instance.userData.IsPremium = true;
        GameManager.Instance.adsManager.HideBanner();
    }

    void Initialize()
    {
        socialHandler.InitializeSocial();
        // Login must follow initialization, since the platform is only active after
        // InitializeSocial.
        socialHandler.LoginSocial();
    }

    public void PostToLeaderboard(int _bestScore)
    {
        string leaderboardPostId = GetLdbIdsFrom();
        socialHandler.PostScoreToLeaderboard(_bestScore, leaderboardPostId, string.Empty);
    }

    /// <summary>
    /// Show the leaderboard via the service provider
    /// </summary>
    public void ShowLeaderboard()
    {
        socialHandler.ShowLeaderboard(GetLdbIdsFrom());
    }

    private string GetLdbIdsFrom()
    {
#if UNITY_ANDROID
        return androidBest;
#elif UNITY_IOS
        return iosBest;
#endif
    }
}
