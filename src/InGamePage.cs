/*
 * Shows the live score while in game and hides the banner ad there.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGamePage : MenuPage
{
    [SerializeField]
    private Text score;

    [SerializeField]
    private DOTweenAnimation scoreAnim;

    public override void Show()
    {
        base.Show();
        GameManager.Instance.adsManager.HideBanner();
        score.text = GameManager.Instance.playerManager.score.ToString();
        // Subscribing here and unsubscribing in Hide keeps handlers from piling up across repeated
        // shows.
        GameManager.Instance.eventManager.onPlayerScore += OnPlayerScore;
    }

    public override void Hide()
    {
        base.Hide();

        GameManager.Instance.eventManager.onPlayerScore -= OnPlayerScore;
    }

    private void OnPlayerScore()
    {
        scoreAnim.DORestart();
        scoreAnim.DOPlay();
        score.text = GameManager.Instance.playerManager.score.ToString();
    }
}
