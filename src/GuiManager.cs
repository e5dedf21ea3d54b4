/*
 * Runs the menu screens and the in-game HUD of a Unity game from one MonoBehaviour singleton. It
 * switches UI panels, keeps progress, cash, medals and gun unlocks in PlayerPrefs, and shows or
 * hides ads through AdsManager, AppLovin, Unity Ads and InterstitialAdTest. Scene build index 1 is
 * treated as the menu and any higher index as a gameplay scene, and Start, Update and SetUiPanel
 * branch on that index. SetUiPanel also decides banner visibility, so panel numbers and ad state
 * change together. PlayerPrefs keys such as ChapterNO, CurrentLevel and GotolevelScreen carry the
 * level flow across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GuiManager : MonoBehaviour
{

    /// <summary>
    /// Shown only while gameplay panel 2 is the active panel in a gameplay scene, as SetUiPanel
    /// enforces; reviving also turns it back on.
    /// </summary>
    public GameObject CanvaceIndicator;
    /// <summary>
    /// Set when continuePlaying found no rewarded video and started a load; cleared when a LOADED
    /// or LOADFAILED event arrives or when a video is shown.
    /// </summary>
    bool IsPreloadingRewardedVideo = false;
    /// <summary>
    /// Its fill mirrors the async scene-load progress while isloading is true.
    /// </summary>
    public Image loadingImage;
    /// <summary>
    /// Latches after the first Unity Ads show in the menu scene, so Update shows that ad at most
    /// once for this component's lifetime.
    /// </summary>
    public bool unityAdsOnce = false;


    public bool die = false;
    public GameObject selectBtn;
    public GameObject buyBtn;
    public Text gunPriceText;
    /// <summary>
    /// Indexed by CurrentGun; GunDetailSwitch reads entries 1 to 3, so at least four prices are
    /// needed.
    /// </summary>
    public int[] gunPrice;

    /// <summary>
    /// Indexed by panel number. SetUiPanel reads entries 0 and 2 to 5 directly, and callers pass
    /// numbers up to 18, so each scene's array must reach the indices it uses.
    /// </summary>
    public GameObject[] uiPanels;
    /// <summary>
    /// Assigned in Awake, so the most recently awakened GuiManager is the one every static caller
    /// reaches.
    /// </summary>
    public static GuiManager instance { get; set; }
    public Text totalCointText;

    /// <summary>
    /// Extra coin labels that Update copies from totalCointText each frame in the menu scene.
    /// </summary>
    public Text[] totalCointText1;

    public Text totalCoinGunText;

    /// <summary>
    /// CurrentEnemy is clamped to 0..2, so only the first three entries are ever toggled.
    /// </summary>
    public GameObject[] EnemyDiscription;
    public Image[] Medals;
    int CurrentEnemy;

    /// <summary>
    /// Drives the countdown after a failure: Update accumulates time1 while timerStart is true and
    /// calls finallyfailed once time1 reaches 4 seconds.
    /// </summary>
    public bool timerStart = false;
    public float time1 = 0f;
    public Image timeRemainsImage;
    public GameObject[] LoactionDiscription;
    int CurrentLocation;

    /// <summary>
    /// CurrentGun is clamped to 0..3, so four entries are expected.
    /// </summary>
    public GameObject[] GunDiscription;
    public int CurrentGun;

    public Image Damage;
    public Image Accuracy;
    public Image Range;

    public Text Appversion;
    public Sprite star1;
    public Sprite star2;
    public Sprite star3;


    public GameObject controlManager;

    public GameObject pickButton;

    public GameObject rateuspanel;

    public int currentpanel;

    public Text healthText;
    public Text ammoText;
    /// <summary>
    /// Read by OnComplete to pick the medal; watchVideotoRevive sets it to 50.
    /// </summary>
    public float playerhealth;
    public FPSPlayer player;
    public GameObject visiblebody;

    /// <summary>
    /// Static, so it survives scene loads; once any gameplay scene has requested the main banner,
    /// startBanner2 stops requesting the second banner in the menu.
    /// </summary>
    public static bool chkBanner = false;

    void Awake()
    {
        // Runs before instance is assigned and before any Start, so totalCash already has its
        // starting floor when Start first displays it.
        firstTimeGame();

        instance = this;
    }

    /// <summary>
    /// Scheduled one second after Start in the menu scene via Invoke, which finds the method by
    /// name.
    /// </summary>
    void startBanner2()
    {
        if (!chkBanner)
        {
            if (AdsManager.instance)
            {
                AdsManager.instance.RequestBanner2();

            }
        }
    }
    void Start()
    {
        Appversion.text = "Version : " + Application.version;

        // The listener string names this class's onAppLovinEventReceived method, so renaming that
        // method would leave the two out of step.
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener("onAppLovinEventReceived");
        AppLovin.SetRewardedVideoUsername("demo_user");
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            Invoke("startBanner2", 1f);

        }
        if (SceneManager.GetActiveScene().buildIndex > 1)
        {
            SetUiPanel(2);
            controlManager.SetActive(true);
            // Counts gameplay starts toward the rate-us prompt. From 0 the value becomes 1 and
            // then stays at 1, because 1+1 is capped back to 1. ratelater's -2 climbs -1, 0, 1
            // over three gameplay scenes, and rateus's -220 needs 221. The menu shows the rate
            // panel only when the value is exactly 1.
            if (PlayerPrefs.GetInt("playerPlayedGameOnce") <= 1)
            {
                PlayerPrefs.SetInt("playerPlayedGameOnce", PlayerPrefs.GetInt("playerPlayedGameOnce") + 1);
                if (PlayerPrefs.GetInt("playerPlayedGameOnce") >= 1)
                {
                    PlayerPrefs.SetInt("playerPlayedGameOnce", 1);

                }
            }
        }
        else
        {
            // A value of 1 opens the main panel and 2 opens the chapter panel, after which the
            // value is reset to 1 so the next menu visit opens the main panel. Any other value
            // leaves the panels as they are in the scene.
            if (PlayerPrefs.GetInt("GotolevelScreen") == 1)
            {
                SetUiPanel(0);

            }

            else if (PlayerPrefs.GetInt("GotolevelScreen") == 2)
            {
                SetUiPanel(1);
                PlayerPrefs.SetInt("GotolevelScreen", 1);

            }
            controlManager.SetActive(false);
        }
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            ResetLevelButtons();
            ResetSubLevelButtons();
        }

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            totalCointText.text = PlayerPrefs.GetInt("totalCash").ToString();
            totalCoinGunText.text = PlayerPrefs.GetInt("totalCash").ToString();
            Debug.Log(PlayerPrefs.GetInt("playerPlayedGameOnce"));


            if (PlayerPrefs.GetInt("playerPlayedGameOnce") == 1)
            {
                rateuspanel.SetActive(true);

            }

        }



        // Gameplay scenes request and show the main banner and set chkBanner, which stops the
        // menu's second banner from being requested later.
        if (AdsManager.instance)
        {

            if (SceneManager.GetActiveScene().buildIndex > 1)
            {
                chkBanner = true;
                AdsManager.instance.RequestBanner();
         
                AdsManager.instance.ShowBanner();
            }
        }
        // Time.timeScale is global and outlives scene loads, so this undoes the 0 left behind by
        // OnPause or OnComplete.
        Time.timeScale = 1f;
    }

    void Update()
    {

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            foreach (Text text in totalCointText1)
            {
                text.text = totalCointText.text;
            }
        }


        // GetKey stays true while the key is held, so the quit panel is reapplied every frame
        // until the key is released.
        if (SceneManager.GetActiveScene().buildIndex == 1 && Input.GetKey(KeyCode.Escape))
        {

            SetUiPanel(8);

        }
        // time1 accumulates, and each frame subtracts time1/320 from the fill, so the bar drains
        // faster as time passes. At 60 fps, one second in, each frame removes about 0.003. After 4
        // seconds the fill is set to 100, which Image clamps to 1, and the failure path runs.
        if (timerStart)
        {
            time1 += Time.deltaTime;
            timeRemainsImage.fillAmount -= time1 / 320f;
            Debug.Log("time " + time1);
            if (time1 >= 4f)
            {
                timeRemainsImage.fillAmount = 100f;
                finallyfailed();
                timerStart = false;
                time1 = 0;
            }
        }
        // isloading is set by LevelLoad after its delay, and loadingProgress holds that scene's
        // async operation.
        if (isloading)
        {
            Debug.Log("Restarting " + restarting);

            loadingImage.fillAmount = loadingProgress.progress;
        }


        if (SceneManager.GetActiveScene().buildIndex == 1)
        {

            // In the menu, a Unity Ads video is shown the first frame it reports ready. Gameplay
            // scenes instead ask AppLovin for a rewarded interstitial on every frame that one is
            // not ready.
            if (!unityAdsOnce)
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    Debug.Log("Unity Ads is ready and showing");
                    unityAdsOnce = true;
                }
            }

        }

        else
        {

            if (!AppLovin.IsIncentInterstitialReady())
            {


                AppLovin.LoadRewardedInterstitial();

            }
        }

    }

    /// <summary>
    /// These three handlers each open a fixed store page with Application.OpenURL.
    /// </summary>
    public void guNStrikecrossPromo()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galtetor.gunstrike.moderncombat.fortnite.battle");
    }
    public void USArmyBusCoaching()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galtetor.army.bus.coach.driving.military.transport");
    }
    public void frntlinecrossPromo()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galtetor.frontline.ssg.armycommando.gun.shooting.game");
    }
    public void PlayGame()
    {
        SetUiPanel(1);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }

    }

    public void ModeSelectLevel()
    {
        SetUiPanel(1);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }
    }


    public void GunPanel()
    {
        SetUiPanel(9);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }
    }

    public void LocationPanel()
    {
        SetUiPanel(10);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }
    }

    public void EnemyDetail()
    {
        SetUiPanel(11);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }
    }
    public void MedalDetails()
    {
        SetUiPanel(12);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }
    }
    public void AboutUs()
    {
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }
        SetUiPanel(7);
    }

    /// <summary>
    /// GotolevelScreen 1 makes the menu scene's Start open main panel 0.
    /// </summary>
    public void mainMenu()
    {
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
            AdsManager.instance.destroy_banner();
        }
        PlayerPrefs.SetInt("GotolevelScreen", 1);
        SceneManager.LoadScene(1);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }
    }

    public void mainmenuFun()
    {
        PlayerPrefs.SetInt("GotolevelScreen", 1);
        Application.LoadLevel(1);

    }

    public void OnRestart()
    {

        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner();
            AdsManager.instance.destroy_banner2();
        }
        // Chapter scenes sit at build index ChapterNO + 1, so chapter 2 reloads scene 3.
        Application.LoadLevel(PlayerPrefs.GetInt("ChapterNO") + 1);


    }

    public void OnPause()
    {
        // A time scale of 0 freezes gameplay, and panel 3 is one of those for which SetUiPanel
        // shows the second banner.
        Time.timeScale = 0;
        SetUiPanel(3);
        if (Advertisement.IsReady())
        {
            Advertisement.Show();

        }

    }




    public void OnResume()
    {
        Time.timeScale = 1;
        SetUiPanel(2);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }

    }




    /// <summary>
    /// Enemyindex is a step added to the current index. Clamping keeps it in 0..2, so +1 at index 2
    /// hides and reshows the same entry.
    /// </summary>
    public void EnemyDetailSwitch(int Enemyindex)
    {
        EnemyDiscription[CurrentEnemy].SetActive(false);
        CurrentEnemy = Mathf.Clamp(CurrentEnemy + Enemyindex, 0, 2);
        EnemyDiscription[CurrentEnemy].SetActive(true);
    }

    public void LocationDetailSwitch(int Locationindex)
    {
        LoactionDiscription[CurrentLocation].SetActive(false);
        CurrentLocation = Mathf.Clamp(CurrentLocation + Locationindex, 0, 2);
        LoactionDiscription[CurrentLocation].SetActive(true);
    }


    /// <summary>
    /// Events containing REWARD are handled only when they exactly match one of the two approval
    /// strings, and each match revives the player. Among the other events, only LOADED and
    /// LOADFAILED are acted on, and only while a preload is pending.
    /// </summary>
    public void onAppLovinEventReceived(string ev)
    {
        showToastOnUiThread("onAppLovinEventReceived fun");

        // Is this a rewarded video event?
        if (ev.Contains("REWARD"))
        {
            if (ev.Equals("REWARDAPPROVED"))
            {
                watchVideotoRevive();
                if (Application.platform == RuntimePlatform.Android)
                {
                    showToastOnUiThread("RewardAproved");
                }
            }
            if (ev.Equals("REWARDAPPROVEDINFO"))
            {
                watchVideotoRevive();
                if (Application.platform == RuntimePlatform.Android)
                {
                    showToastOnUiThread("REWARDAPPROVEDINFO");
                }
            }
        }

        else
        {
            if (IsPreloadingRewardedVideo)
            {
                if (ev.Equals("LOADED") || ev.Equals("LOADFAILED"))
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        showToastOnUiThread("LOADFAILED + LOADED");
                    }
                    IsPreloadingRewardedVideo = false;
                }

            }
        }
    }

    AndroidJavaObject currentActivity;
    string toastString;
    /// <summary>
    /// AndroidJavaRunnable takes no arguments, so the text is passed through the toastString field.
    /// A second call before the runnable runs replaces the text the first toast will show.
    /// </summary>
    void showToastOnUiThread(string toastString)
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        this.toastString = toastString;
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
    }
    /// <summary>
    /// Runs on the Android UI thread and builds a short Toast through JNI from the stored activity
    /// and text.
    /// </summary>
    void showToast()
    {
        Debug.Log("Running on UI thread");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }


    /// <summary>
    /// Hides the player and starts the countdown in Update. Panel 18 is where continuePlaying can
    /// be chosen; if the timer expires first, finallyfailed runs.
    /// </summary>
    public void OnFailed()
    {
        Debug.LogError("Fail*******************************************************");

        die = true;
        player.gameObject.SetActive(false);
        visiblebody.SetActive(false);
        timerStart = true;

        SetUiPanel(18);


    }

    /// <summary>
    /// Stopping the timer first keeps Update from also failing the level. When a video is ready,
    /// the revive itself waits for the AppLovin reward event; otherwise the level fails at once and
    /// a new video load is started.
    /// </summary>
    public void continuePlaying()
    {
        timerStart = false;
        time1 = 0;
        Debug.Log("should show reward");
        if (AppLovin.IsIncentInterstitialReady())
        {
            IsPreloadingRewardedVideo = false;
            AppLovin.ShowRewardedInterstitial();


            Time.timeScale = 1f;
        }
        else
        {
            toastString = "sorry your video cannot be loaded at this moment";
            finallyfailed();
            timerStart = false;
            time1 = 0;

            IsPreloadingRewardedVideo = true;
            AppLovin.LoadRewardedInterstitial();


        }

    }


    public void GunSelect()
    {

        SetUiPanel(1);

        // Stores the chosen gun index for later scenes to read.
        PlayerPrefs.SetInt("gunSelectedIndex", CurrentGun);

        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }



    }

    /// <summary>
    /// Does nothing when cash is short. With 1000 cash and a price of 800, 200 remains.
    /// </summary>
    public void GunBuy()
    {

        int total = PlayerPrefs.GetInt("totalCash");

        if (gunPrice[CurrentGun] <= total)
        {



            int totalunlockgun = PlayerPrefs.GetInt("totalUnlockGun");
            // totalUnlockGun keeps the highest bought index, and GunDetailSwitch unlocks with >=.
            // Buying gun 3 from a value of 1 stores 3, so guns 2 and 3 both show Select.
            totalunlockgun = Mathf.Max(totalunlockgun, CurrentGun);
            PlayerPrefs.SetInt("totalUnlockGun", totalunlockgun);


            total -= gunPrice[CurrentGun];

            PlayerPrefs.SetInt("totalCash", total);

            totalCointText.text = PlayerPrefs.GetInt("totalCash").ToString();
            totalCoinGunText.text = PlayerPrefs.GetInt("totalCash").ToString();
            buyBtn.SetActive(false);
            selectBtn.SetActive(true);
        }





    }

    public void GunDetailSwitch(int Gunindex)
    {

        GunDiscription[CurrentGun].SetActive(false);
        // The step is clamped to 0..3, and the fill values below are fixed per gun.
        CurrentGun = Mathf.Clamp(CurrentGun + Gunindex, 0, 3);
        GunDiscription[CurrentGun].SetActive(true);

        switch (CurrentGun)
        {
            case 0:
                Damage.fillAmount = .25f;
                Accuracy.fillAmount = .28f;
                Range.fillAmount = .15f;

                break;
            case 1:
                Damage.fillAmount = .3f;
                Accuracy.fillAmount = .41f;
                Range.fillAmount = .25f;
                break;
            case 2:
                Damage.fillAmount = .75f;
                Accuracy.fillAmount = .47f;
                Range.fillAmount = .35f;
                break;
            case 3:
                Damage.fillAmount = .37f;
                Accuracy.fillAmount = .51f;
                Range.fillAmount = .57f;
                break;

        }

        // Gun 0 is always selectable, and its price label is not updated. Guns 1 to 3 show a price
        // and offer Buy until totalUnlockGun reaches their index.
        if (CurrentGun == 0)
        {

            buyBtn.SetActive(false);
            selectBtn.SetActive(true);

        }
        else if (CurrentGun == 1)
        {
            gunPriceText.text = gunPrice[CurrentGun].ToString();
            int totalunlockgun = PlayerPrefs.GetInt("totalUnlockGun");
            if (totalunlockgun >= CurrentGun)
            {
                buyBtn.SetActive(false);
                selectBtn.SetActive(true);
            }
            else
            {
                buyBtn.SetActive(true);
                selectBtn.SetActive(false);
            }
        }
        else if (CurrentGun == 2)
        {
            gunPriceText.text = gunPrice[CurrentGun].ToString();
            int totalunlockgun = PlayerPrefs.GetInt("totalUnlockGun");
            if (totalunlockgun >= CurrentGun)
            {
                buyBtn.SetActive(false);
                selectBtn.SetActive(true);
            }
            else
            {
                buyBtn.SetActive(true);
                selectBtn.SetActive(false);
            }
        }
        else if (CurrentGun == 3)
        {
            gunPriceText.text = gunPrice[CurrentGun].ToString();
            int totalunlockgun = PlayerPrefs.GetInt("totalUnlockGun");
            if (totalunlockgun >= CurrentGun)
            {
                buyBtn.SetActive(false);
                selectBtn.SetActive(true);
            }
            else
            {
                buyBtn.SetActive(true);
                selectBtn.SetActive(false);
            }
        }


    }





    public void watchVideotoRevive()
    {

        // Restores the player, the HUD and normal time. hitPoints becomes 70, but playerhealth
        // becomes 50, which by itself falls in OnComplete's one-medal band.
        timeRemainsImage.fillAmount = 1f;
        player.gameObject.SetActive(true);
        visiblebody.SetActive(true);
        SetUiPanel(2);

        Time.timeScale = 1;

        player.hitPoints = 70;
        playerhealth = 50;
        healthText.text = player.hitPoints.ToString();

        PlayerPrefs.SetInt("autoFire", 0);
        GuiManager.instance.CanvaceIndicator.SetActive(true);
        // Starts AutoShot on the current weapon of the PlayerWeapons found on visiblebody or its
        // parents.
        StartCoroutine(visiblebody.transform.GetComponentInParent<PlayerWeapons>().CurrentWeaponBehaviorComponent.AutoShot());

    }


    /// <summary>
    /// Also called by name through Invoke from finallyfailed and OnComplete.
    /// </summary>
    public void showIntAd()
    {
        if (AdsManager.instance)
        {
            AdsManager.instance.ShowInterstitial();
        }
    }

    /// <summary>
    /// Prefers a loaded InterstitialAdTest ad and otherwise asks AdsManager one second later. When
    /// InterstitialAdTest.instance is absent, no ad is requested. The fail panel 4 opens in every
    /// case.
    /// </summary>
    public void finallyfailed()
    {


        if (InterstitialAdTest.instance)
        {
            if (InterstitialAdTest.instance.isLoaded)
            {
                InterstitialAdTest.instance.ShowInterstitial();

            }
            else
            {
                Invoke("showIntAd", 1f);
            }
        }

        SetUiPanel(4);

    }

    public void OnComplete()
    {

        // The sublevel counter must advance first so UnlockNextLevel sees the new value.
        // Completing level 5 with unlocksublevel 4 raises it to 5, which then raises unlocklevel.
        UnlockNextSubLevel();
        UnlockNextLevel();

        // Health above 70 earns 3, 51 to 70 earns 2, 1 to 50 earns 1, and anything else earns 0.
        // The value is stored under Medal plus the level number, such as Medal7, replacing any
        // earlier result.
        if (playerhealth > 70)
        {
            PlayerPrefs.SetInt("Medal" + PlayerPrefs.GetInt("CurrentLevel"), 3);
        }
        else if (playerhealth > 50 && (playerhealth <= 70))
        {
            PlayerPrefs.SetInt("Medal" + PlayerPrefs.GetInt("CurrentLevel"), 2);
        }
        else if (playerhealth <= 50 && playerhealth > 0)
        {
            PlayerPrefs.SetInt("Medal" + PlayerPrefs.GetInt("CurrentLevel"), 1);
        }
        else
        {
            PlayerPrefs.SetInt("Medal" + PlayerPrefs.GetInt("CurrentLevel"), 0);
        }

        if (InterstitialAdTest.instance)
        {
            if (InterstitialAdTest.instance.isLoaded)
            {
                InterstitialAdTest.instance.ShowInterstitial();

            }
            else
            {
                Invoke("showIntAd", 1f);
            }
        }
        Debug.LogError("unlockSublevelONCOMPLETE" + PlayerPrefs.GetInt("unlocksublevel"));
        // Freezes gameplay behind the complete panel 5; Start in the next scene restores the time
        // scale.
        Time.timeScale = 0;
        SetUiPanel(5);

    }

    public void settings()
    {
        SetUiPanel(16);
        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
        }

    }
    public void OnQuit()
    {
        SetUiPanel(8);

    }

    public void OnmoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Bralato");

    }



    public void OnQuitYes()
    {
        Application.Quit();

    }


    public void OnQuitNo()
    {

        SetUiPanel(0);
    }



    /// <summary>
    /// Activates the matching entry and deactivates the rest, skipping null ones. The chosen entry
    /// itself must not be null, and a number outside the array hides every panel.
    /// </summary>
    public void SetUiPanel(int panelToActive)
    {


        currentpanel = panelToActive;




        for (int i = 0; i < uiPanels.Length; i++)
        {
            if (i == panelToActive)
            {

                uiPanels[i].SetActive(true);
            }

            else if (uiPanels[i] != null)
            {
                uiPanels[i].SetActive(false);
            }
        }

        // In gameplay scenes, the indicator follows panel 2.
        if (SceneManager.GetActiveScene().buildIndex > 1)
        {
            if (uiPanels[2].activeSelf)
            {

                CanvaceIndicator.SetActive(true);

            }
            else
            {

                CanvaceIndicator.SetActive(false);

            }
        }


        // In the menu, the second banner shows only on main panel 0. In gameplay scenes, it shows
        // only on the pause, fail and complete panels 3 to 5.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            if (uiPanels[0].activeSelf)
            {

                if (AdsManager.instance)
                {
                    AdsManager.instance.ShowBanner2();

                }
            }
            else
            {

                if (AdsManager.instance)
                {
                    AdsManager.instance.destroy_banner2();
                }
            }
        }


        if (SceneManager.GetActiveScene().buildIndex > 1)
        {
            if (uiPanels[3].activeSelf || uiPanels[4].activeSelf || uiPanels[5].activeSelf)
            {

                if (AdsManager.instance)
                {
                    AdsManager.instance.ShowBanner2();

                }
            }
            else
            {

                if (AdsManager.instance)
                {
                    AdsManager.instance.destroy_banner2();
                }


            }
        }




    }


    public bool isloading;
    public bool restarting;
    private AsyncOperation loadingProgress;

    /// <summary>
    /// Shows loading panel 6 and waits 3 scaled seconds, so a time scale of 0 would stall it. It
    /// then loads scene chapterNo + 1 asynchronously, and Update shows the progress once isloading
    /// is set.
    /// </summary>
    IEnumerator LevelLoad(int chapterNo)
    {

        SetUiPanel(6);
        print("Level Number Selected " + chapterNo);
        yield return new WaitForSeconds(3f);
        isloading = true;

        loadingProgress = SceneManager.LoadSceneAsync(chapterNo + 1);





    }

    public void OnNext()
    {
        AdsManager.instance.destroy_banner();
        // Levels 6, 11 and 16 start a new five-level block, matching UnlockNextSubLevel's ranges,
        // so play returns to the menu instead. The pref is written after LoadLevel, but that load
        // finishes at the end of the frame, so the menu's Start still reads GotolevelScreen 2 and
        // opens the chapter panel.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);

        if (PlayerPrefs.GetInt("CurrentLevel") == 6 || PlayerPrefs.GetInt("CurrentLevel") == 11 || PlayerPrefs.GetInt("CurrentLevel") == 16)
        {
            Application.LoadLevel(1);
            PlayerPrefs.SetInt("GotolevelScreen", 2);
            return;
        }

        if (AdsManager.instance)
        {
            AdsManager.instance.destroy_banner2();
            AdsManager.instance.destroy_banner();
        }
        Application.LoadLevel(PlayerPrefs.GetInt("ChapterNO") + 1);
    }

    public void Chapterpanel()
    {
        showIntAd();
        SetUiPanel(1);
    }

    public void SelectLevel(int value)
    {

        PlayerPrefs.SetInt("CurrentLevel", value);


        Debug.Log("Current level Selected " + PlayerPrefs.GetInt("CurrentLevel"));
        showIntAd();
        // Passed by name, so the coroutine is started with a single boxed argument.
        StartCoroutine("LevelLoad", PlayerPrefs.GetInt("ChapterNO")); //  LevelLoad loads the chapter's scene, chapterNo + 1



    }

    /// <summary>
    /// Chapters 1 to 3 open level panels 13 to 15. Other values are still stored as ChapterNO but
    /// change no panel.
    /// </summary>
    public void selectchapter(int Chapter)
    {
        PlayerPrefs.SetInt("ChapterNO", Chapter);


        if (Chapter == 1)
        {
            SetUiPanel(13);
        }
        else if (Chapter == 2)
        {
            SetUiPanel(14);
        }
        else if (Chapter == 3)
        {
            SetUiPanel(15);
        }
    }


    public void UnlockNextLevel()
    {
        // Called after every completion, and increments only when the global sublevel counter is
        // exactly 5 or 10.
        if (PlayerPrefs.GetInt("unlocksublevel") == 5)
        {
            PlayerPrefs.SetInt("unlocklevel", (PlayerPrefs.GetInt("unlocklevel") + 1));
        }
        else if (PlayerPrefs.GetInt("unlocksublevel") == 10)
        {
            PlayerPrefs.SetInt("unlocklevel", (PlayerPrefs.GetInt("unlocklevel") + 1));

        }

    }

    public void UnlockNextSubLevel()
    {
        // unlocksublevel counts levels cleared in order. Only clearing the next unbeaten level
        // advances it and pays 500 cash, so with a value of 3, clearing level 4 gives 4 and +500,
        // while replaying level 2 changes nothing.
        if (PlayerPrefs.GetInt("CurrentLevel") == (PlayerPrefs.GetInt("unlocksublevel") + 1))
        {
            PlayerPrefs.SetInt("unlocksublevel", (PlayerPrefs.GetInt("unlocksublevel") + 1));

            int gold = PlayerPrefs.GetInt("totalCash");
            gold += 500;
            PlayerPrefs.SetInt("totalCash", gold);

        }

        // Per-chapter counters are offset by the first level of each block. With unlocksublevel2
        // at 0, clearing level 6 raises it to 1, and level 11 works the same way against
        // unlocksublevel3.
        if (PlayerPrefs.GetInt("CurrentLevel") <= 10 && PlayerPrefs.GetInt("CurrentLevel") > 5)
        {
            if (PlayerPrefs.GetInt("CurrentLevel") == (PlayerPrefs.GetInt("unlocksublevel2") + 6))
            {
                PlayerPrefs.SetInt("unlocksublevel2", (PlayerPrefs.GetInt("unlocksublevel2") + 1));
            }

        }
        else if (PlayerPrefs.GetInt("CurrentLevel") <= 15 && PlayerPrefs.GetInt("CurrentLevel") > 10)
        {
            if (PlayerPrefs.GetInt("CurrentLevel") == (PlayerPrefs.GetInt("unlocksublevel3") + 11))
            {
                PlayerPrefs.SetInt("unlocksublevel3", (PlayerPrefs.GetInt("unlocksublevel3") + 1));
            }
        }
        print(PlayerPrefs.GetInt("unlocksublevel2"));
    }

    public GameObject[] levelButtons;
    public GameObject[] SublevelButtons;
    public GameObject[] SublevelButtons2;
    public GameObject[] SublevelButtons3;

    public void ResetLevelButtons()
    {


        // Reads through instance, which is this component once Awake has run.
        for (int i = 0; i < instance.levelButtons.Length; i++)
        {
            instance.levelButtons[i].GetComponent<Button>().interactable = true;

        }
    }

    public void ResetSubLevelButtons()
    {
        for (int i = 0; i < instance.SublevelButtons.Length; i++)
        {
            // Button i is enabled while i is at or below the counter, so a counter of 0 opens only
            // the first button and 3 opens buttons 0 to 3.
            if (i <= PlayerPrefs.GetInt("unlocksublevel"))
            {
                instance.SublevelButtons[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                instance.SublevelButtons[i].GetComponent<Button>().interactable = false;
            }
        }




        for (int i = 0; i < instance.SublevelButtons2.Length; i++)
        {
            if (i <= PlayerPrefs.GetInt("unlocksublevel2"))
            {
                instance.SublevelButtons2[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                instance.SublevelButtons2[i].GetComponent<Button>().interactable = false;
            }
        }


        for (int i = 0; i < instance.SublevelButtons3.Length; i++)
        {
            if (i <= PlayerPrefs.GetInt("unlocksublevel3"))
            {
                instance.SublevelButtons3[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                instance.SublevelButtons3[i].GetComponent<Button>().interactable = false;
            }
        }
    }

    public void Moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Bralato");

    }

    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.bralato.city.commando.shooter");
        rateuspanel.SetActive(false);
        // A negative value delays the rate panel; Start counts it back up, as traced there.
        PlayerPrefs.SetInt("playerPlayedGameOnce", -220);
    }
    public void ratelater()
    {
        rateuspanel.SetActive(false);
        PlayerPrefs.SetInt("playerPlayedGameOnce", -2);
    }


    public void setMedals()
    {
        Debug.Log("Medal1" + PlayerPrefs.GetInt("Medal1"));



        Debug.Log("Medal2" + PlayerPrefs.GetInt("Medal2"));


        Debug.Log("Medal3" + PlayerPrefs.GetInt("Medal3"));


        for (int i = 0; i < Medals.Length; i++)
        {
            // Medal1 maps to Medals[0] and so on. A 0 or missing medal leaves the image's current
            // sprite unchanged.
            if (PlayerPrefs.GetInt("Medal" + (i + 1)) == 3)
            {
                Medals[i].sprite = star3;
            }
            else if (PlayerPrefs.GetInt("Medal" + (i + 1)) == 2)
            {
                Medals[i].sprite = star2;

            }
            else if (PlayerPrefs.GetInt("Medal" + (i + 1)) == 1)
            {
                Medals[i].sprite = star1;

            }
            else
            {


            }
        }
    }



    #region firstTime Game

    void firstTimeGame()
    {

        // The key is set to 33 immediately afterwards on every run, so raising totalCash to 500
        // happens only on the first Awake that finds a different value.
        if (PlayerPrefs.GetInt("STARTINGOFFFFF") != 33)
        {
            if (PlayerPrefs.GetInt("totalCash") <= 500)
            {
                PlayerPrefs.SetInt("totalCash", 500);
            }
        }
        PlayerPrefs.SetInt("STARTINGOFFFFF", 33);

    }

    #endregion
}
