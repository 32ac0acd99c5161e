// The host's part: builds the scene the Unity editor would hold, runs the player loop, sends CameraBorder
// triggers to orbs that leave the screen, and turns a typed line into a touch or event.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Scene
{
    public const float FrameTime = 1 / 60f;
    public const float ScreenHalfHeight = 6;

    public GameManager game;
    public PlayerManager player;
    public AdsManager ads;
    public MainPage mainPage;
    public ContinuePopup popup;
    public GameObject popupBackground, borders, dieEffect;
    public Text scoreText;
    public DOTweenAnimation scoreAnim;
    public AudioSource music, dieSound;
    public IAPButton iapButton;
    public List<BigOrb> bigOrbs = new List<BigOrb>();
    public List<SmallOrb> smallOrbs = new List<SmallOrb>();
    public List<MediumOrb> targets = new List<MediumOrb>();
    private GameObject managers;
    private Collider2D topBorder, bottomBorder;

    public Scene()
    {
        PlayerLoop.Clear();

        managers = new GameObject("Managers");
        game = managers.AddComponent<GameManager>();
        AudioManager audio = managers.AddComponent<AudioManager>();
        ads = managers.AddComponent<AdsManager>();
        SocialManager social = managers.AddComponent<SocialManager>();
        UIManager ui = managers.AddComponent<UIManager>();
        player = managers.AddComponent<PlayerManager>();
        game.audioManager = audio;
        game.adsManager = ads;
        game.socialManager = social;

        music = NewObject("Music", managers).AddComponent<AudioSource>();
        dieSound = NewObject("DieSound", managers).AddComponent<AudioSource>();
        Set(audio, "music", music);
        Set(audio, "dieSound", dieSound);

        Set(ads, "androidAppId", "app-id");
        Set(ads, "androidBannerId", "banner-unit");
        Set(ads, "androidInterstitialId", "interstitial-unit");
        Set(ads, "androidRewardedId", "rewarded-unit");
        Set(ads, "showInterstitialTime", 60f);
        Set(ads, "showInterstitialDeath", 3);
        Set(social, "androidBest", "best-score");

        mainPage = NewObject("MainPage", null, false).AddComponent<MainPage>();
        mainPage.id = MenuPages.MainPage;
        InGamePage inGamePage = NewObject("InGamePage", null, false).AddComponent<InGamePage>();
        inGamePage.id = MenuPages.InGamePage;
        scoreText = NewObject("Score", inGamePage.gameObject).AddComponent<Text>();
        scoreAnim = scoreText.gameObject.AddComponent<DOTweenAnimation>();
        Set(inGamePage, "score", scoreText);
        Set(inGamePage, "scoreAnim", scoreAnim);
        Set(ui, "pages", new List<MenuPage> { mainPage, inGamePage });

        iapButton = NewObject("RemoveAds", mainPage.gameObject).AddComponent<IAPButton>();
        iapButton.productId = "remove_ads";
        iapButton.onPurchaseComplete = social.OnPurchaseCompleted;
        iapButton.onPurchaseFailed = social.OnIapBtnFailed;

        popup = NewObject("ContinuePopup").AddComponent<ContinuePopup>();
        popupBackground = NewObject("ContinuePopupBackground", popup.gameObject, false);
        Set(popup, "continueTime", 5f);
        Set(popup, "background", popupBackground);
        Set(popup, "fillProgress", NewObject("Fill", popupBackground).AddComponent<Image>());
        Set(game, "continuePopup", popup);

        borders = NewObject("Borders", null, false);
        topBorder = NewBorder("Top", ScreenHalfHeight);
        bottomBorder = NewBorder("Bottom", -ScreenHalfHeight);
        dieEffect = NewObject("DieEffect", null, false);

        GameObject bigOrbsContainer = NewObject("BigOrbs");
        for (int i = 0; i < 3; i++)
        {
            bigOrbs.Add(NewOrb<BigOrb>("BigOrb" + i, bigOrbsContainer, true));
            bigOrbs[i].transform.position = new Vector3(1.5f * (i - 1), 0, 0);
        }

        Pool pool = NewObject("SmallOrbsPool").AddComponent<Pool>();
        for (int i = 0; i < 10; i++)
            smallOrbs.Add(NewOrb<SmallOrb>("SmallOrb" + i, pool.gameObject, false));
        Set(pool, "orbs", smallOrbs);

        MediumPool mediumPool = NewObject("TargetsPool").AddComponent<MediumPool>();
        for (int i = 0; i < 10; i++)
        {
            targets.Add(NewOrb<MediumOrb>("Target" + i, mediumPool.gameObject, false));
            targets[i].gameObject.tag = "Target";
        }
        Set(mediumPool, "orbs", targets);

        ObjectSpawner spawner = NewObject("Spawner").AddComponent<ObjectSpawner>();
        spawner.transform.position = new Vector3(0, 5, 0);

        Set(player, "borders", borders);
        Set(player, "dieEffect", dieEffect);
        Set(player, "bigOrbsContainer", bigOrbsContainer);
        Set(player, "inGameOrbsPos", new Vector2(0, -4));
        Set(player, "colorList", new List<OrbType> { OrbType.Blue, OrbType.Purple, OrbType.Yellow });
        Set(player, "orbs", bigOrbs);
        Set(player, "orbsPool", pool);
        Set(player, "smallOrbsContainer", NewObject("SmallOrbs").transform);
        Set(player, "mediumOrbsPool", mediumPool);
        Set(player, "mediumOrbsContainer", NewObject("Targets").transform);
        Set(player, "spawner", spawner);
        Set(player, "spawnTime", 2f);
        Set(player, "normalVelocity", new Vector2(0, -2));
        player.hitVelocity = new Vector3(0, 12, 0);
    }

    /// <summary>Sets a serialized field, private or not, as the editor's serializer does.</summary>
    public static void Set(object target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
    }

    public static object Get(object target, string field)
    {
        return Field(target, field).GetValue(target);
    }

    private static FieldInfo Field(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    private static GameObject NewObject(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform);
        gameObject.SetActive(active);
        return gameObject;
    }

    private Collider2D NewBorder(string name, float y)
    {
        GameObject border = NewObject(name, borders);
        border.tag = "CameraBorder";
        border.transform.position = new Vector3(0, y, 0);
        return border.AddComponent<Collider2D>();
    }

    /// <summary>An orb with its six effects of two particle systems each; small orbs and targets move.</summary>
    private static T NewOrb<T>(string name, GameObject parent, bool active) where T : Orb, new()
    {
        GameObject gameObject = NewObject(name, parent, active);
        T orb = gameObject.AddComponent<T>();
        foreach (string fx in new[] { "blueFX", "purpleFX", "yellowFX", "dieBlueFX", "diePurpleFX", "dieYellowFX" })
        {
            GameObject fxObject = NewObject(fx, gameObject, false);
            List<ParticleSystem> particles = new List<ParticleSystem>();
            for (int i = 0; i < 2; i++)
                particles.Add(NewObject("Particles" + i, fxObject).AddComponent<ParticleSystem>());
            OrbFX orbFX = fxObject.AddComponent<OrbFX>();
            Set(orbFX, "fxParticles", particles);
            Set(orb, fx, orbFX);
        }
        gameObject.AddComponent<Collider2D>();
        if (!(orb is BigOrb))
            Set(orb, "rigidBody", gameObject.AddComponent<Rigidbody2D>());
        return orb;
    }

    /// <summary>One frame of the player loop, then the triggers of orbs that left the screen.</summary>
    public void Frame()
    {
        PlayerLoop.Tick(FrameTime);
        if (!borders.activeInHierarchy)
            return;
        foreach (Orb orb in smallOrbs.Concat<Orb>(targets))
        {
            float y = orb.transform.position.y;
            if (orb.gameObject.activeSelf && Math.Abs(y) > ScreenHalfHeight)
                orb.gameObject.SendMessage("OnTriggerEnter2D", y > 0 ? topBorder : bottomBorder);
        }
    }

    public void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime)
            Frame();
    }

    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "play": Press(mainPage, mainPage.OnPlayButton); break;
            case "tap": bigOrbs[int.Parse(words[1])].gameObject.SendMessage("OnMouseDown"); break;
            case "hit": Hit(); break;
            case "continue": Press(popupBackground.transform, popup.OnContinueButton); break;
            case "skip": Press(popupBackground.transform, popup.OnSkipButton); break;
            case "leaderboard": Press(mainPage, mainPage.OnLeaderboardButton); break;
            case "buy": Press(iapButton, iapButton.PurchaseProduct); break;
            case "pause": managers.SendMessage("OnApplicationPause", true); break;
            case "resume": managers.SendMessage("OnApplicationPause", false); break;
            case "": break;
            default: Console.WriteLine("unknown line: " + line); break;
        }
    }

    /// <summary>A button can only be touched while it is on screen.</summary>
    private static void Press(Component button, Action onClick)
    {
        if (button.gameObject.activeInHierarchy)
            onClick();
        else
            Console.WriteLine(button.gameObject.name + " is not on screen");
    }

    /// <summary>The newest small orb in flight meets the lowest target in flight; both get the trigger.</summary>
    private void Hit()
    {
        SmallOrb shot = smallOrbs.Where(InFlight).OrderBy(o => o.transform.position.y).FirstOrDefault();
        MediumOrb target = targets.Where(InFlight).OrderBy(o => o.transform.position.y).FirstOrDefault();
        if (shot == null || target == null)
        {
            Console.WriteLine("nothing to hit");
            return;
        }
        shot.gameObject.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
        target.gameObject.SendMessage("OnTriggerEnter2D", shot.GetComponent<Collider2D>());
    }

    private static bool InFlight(Orb orb)
    {
        return orb.gameObject.activeSelf && !orb.GetComponent<Rigidbody2D>().velocity.Equals(Vector2.zero);
    }

    /// <summary>The colours of the targets in flight, lowest first.</summary>
    public List<OrbType> TargetsInFlight()
    {
        return targets.Where(InFlight).OrderBy(o => o.transform.position.y).Select(o => o.currentOrbType).ToList();
    }

    public bool BannerOnScreen()
    {
        return ((BannerView)Get(ads, "bannerView")).Visible;
    }

    public string State()
    {
        return "page=" + UIManager.Instance.currentPageId + " score=" + player.score + " best=" + game.userData.BestScore
            + " dead=" + player.isPlayerDead + " targets=[" + string.Join(",", TargetsInFlight()) + "]" + " popup=" + popupBackground.activeSelf
            + " music=" + music.isPlaying + " timeScale=" + Time.timeScale + " banner=" + BannerOnScreen()
            + " orbs=" + string.Join(",", bigOrbs.Select(o => o.currentOrbType))
            + " signedIn=" + Social.localUser.authenticated + " video=" + ads.IsRewardVideoAvailable
            + " interstitial=" + ((InterstitialAd)Get(ads, "interstitial")).IsLoaded();
    }
}
