/*
 * Gives the player a timed chance to continue after dying. A fill bar drains over continueTime,
 * and letting it run out or pressing skip returns to the main page. Continuing instead plays a
 * rewarded video, and its result decides whether the session resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinuePopup : MonoBehaviour
{
    [SerializeField]
    private float continueTime;

    [SerializeField]
    private GameObject background;

    [SerializeField]
    private Image fillProgress;

    bool startContinue;
    float startTime;

    public void Open()
    {
        startTime = Time.time;
        startContinue = true;
        background.SetActive(true);
    }

    public void Close()
    {
        startContinue = false;
        background.SetActive(false);
    }

    private void Update()
    {
        if (startContinue)
        {
            // Fraction of time left: 1 at Open, falling to 0 after continueTime seconds. For
            // example, with continueTime 4, two seconds in gives 0.5. Time.time is scaled time, so
            // this freezes while timeScale is 0 during the video.
            float cTime = 1 - (Time.time - startTime) / continueTime;
            fillProgress.fillAmount = cTime;

            if (cTime < 0)
                OnSkipButton();
        }
    }

    public void OnSkipButton()
    {
        Close();
        GameManager.Instance.OpenMainPage();
    }

    public void OnContinueButton()
    {
        GameManager.Instance.audioManager.DisableMusic();
        GameManager.Instance.adsManager.ShowRewardBasedVideo(OnVideoClosed);
        // The game stays paused until AdsManager.Update invokes OnVideoClosed.
        Time.timeScale = 0;
    }

    /// <summary>
    /// success is true only if the reward event arrived before the video closed.
    /// </summary>
    private void OnVideoClosed(bool success)
    {
        Time.timeScale = 1;
        GameManager.Instance.audioManager.EnableMusic();
        if (success)
        {
            Close();
            GameManager.Instance.playerManager.OnContinueSession();
        }
        else
        {
            Close();
            GameManager.Instance.OpenMainPage();
        }
    }
}
