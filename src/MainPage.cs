using UnityEngine;

public class MainPage : MenuPage
{
    public override void Show()
    {
        base.Show();
        if (!GameManager.Instance.userData.IsPremium)
            GameManager.Instance.adsManager.ShowBanner();
    }

    public void OnPlayButton()
    {
        UIManager.Instance.OpenPage(MenuPages.InGamePage);
        GameManager.Instance.playerManager.EnterInGameState();
    }

    public void OnLeaderboardButton()
    {
        GameManager.Instance.socialManager.ShowLeaderboard();
    }
}
