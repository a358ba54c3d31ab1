/*
 * Starts a race scene once no interstitial ad is on screen. The ad callbacks and Update share the
 * startGame and needStartGame flags. Update then picks the replay button layout, links the
 * selected car into currentProps, and applies the saved graphics level. Load finally shows the
 * race objects and HUD.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class GameStart : MonoBehaviour, IInterstitialAdListener, ISkippableVideoAdListener
{

    public selectedgamecar selectedGameCar;
    public CurrentProps currentProps;
    public getdevicevideoname getDevideVideoName;

    public string blacklistedGpu;
    public GameObject objects;
    public GameObject recordReplayModal, ifRestart;
    public GameObject gameHud, gameIcons, bl, br, panelRotate, loading;
    public GameObject showReplayPause, showReplayGameOver, restartPause, mainMenuPause, mainMenuGameOver;
    GameObject car;
    string graphicsName;
    int graphics;
    bool startGame;
    bool needStartGame;

    void Awake()
    {
        // Read once here and compared against blacklistedGpu in HighGraphics.
        graphicsName = getDevideVideoName.graphicsname;
        needStartGame = true;

        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setSkippableVideoCallbacks(this);
    }

    public void onInterstitialLoaded()
    {

    }

    public void onInterstitialFailedToLoad()
    {

    }

    public void onInterstitialShown()
    {

    }

    public void onInterstitialClosed()
    {
        // Clears the shared showing flag and sets startGame, so the next Update runs the race
        // setup once.
        InterstitialShow.obj.showing = false;
        startGame = true;
    }

    public void onInterstitialClicked() { }

    public void onSkippableVideoLoaded()
    {

    }

    public void onSkippableVideoFailedToLoad()
    {

    }

    public void onSkippableVideoShown()
    {

    }

    public void onSkippableVideoFinished()
    {

    }

    public void onSkippableVideoClosed()
    {
        InterstitialShow.obj.showing = false;
        startGame = true;
    }

    void LowGraphics()
    {
        QualitySettings.SetQualityLevel(0, true);       
        // 0.02 s becomes Time.fixedDeltaTime in Load, which gives 50 physics steps per second.
        GameController.timeStep = 0.02f;
        Load();
    }

    void MiddleGraphics()
    {
        QualitySettings.SetQualityLevel(1, true);
        GameController.timeStep = 0.02f;
        Load();
    }

    void HighGraphics()
    {
        // A GPU name equal to blacklistedGpu is dropped to the middle level, with the 0.02 step.
        if (graphicsName == blacklistedGpu)
        {
            MiddleGraphics();
        }
        else
        {
            QualitySettings.SetQualityLevel(2, true);
            // 0.01 s gives 100 physics steps per second, twice the lower levels.
            GameController.timeStep = 0.01f;
            Load();
        }
    }

    void Load()
    {
        // Time.timeScale survives scene loads, so it is reset to 1 here.
        Time.timeScale = 1;
        Time.fixedDeltaTime = GameController.timeStep;
        // PlayerPrefs returns 0 when the key was never saved, which mutes audio.
        AudioListener.volume = PlayerPrefs.GetFloat("volumelevel");

        objects.SetActive(true);

        gameHud.SetActive(true);
        gameIcons.SetActive(true);

        recordReplayModal.SetActive(false);
        ifRestart.SetActive(false);

        bl.SetActive(true);
        br.SetActive(true);

        panelRotate.SetActive(true);

        loading.SetActive(false);
    }

    void Update()
    {
        // needStartGame waits until no ad is showing and then starts the game once. After that,
        // only the ad-closed callbacks can set startGame again.
        if(needStartGame && !InterstitialShow.obj.showing)
        {
            startGame = true;
            needStartGame = false;
        }

        if (startGame)
        {
            // A positive recordingDisable hides both replay buttons and moves the remaining
            // buttons to fixed local y values. Otherwise Everyplay recording starts.
            if (GameController.recordingDisable > 0)
            {
                showReplayPause.SetActive(false);
                showReplayGameOver.SetActive(false);

                restartPause.transform.localPosition = new Vector3(restartPause.transform.localPosition.x, -13, restartPause.transform.localPosition.z);
                mainMenuPause.transform.localPosition = new Vector3(mainMenuPause.transform.localPosition.x, -83, mainMenuPause.transform.localPosition.z);
                mainMenuGameOver.transform.localPosition = new Vector3(mainMenuGameOver.transform.localPosition.x, -45, mainMenuGameOver.transform.localPosition.z);
            }
            else
            {
                Everyplay.StartRecording();
            }

            car = selectedGameCar.selectedCar;

            currentProps.car = car;

            // With no selected car, nothing loads. Graphics values other than 0, 1 or 2 also skip
            // loading.
            if (car != null)
            {
                graphics = PlayerPrefs.GetInt("graphics");
                if (graphics == 0)
                {
                    LowGraphics();
                }
                else if (graphics == 1)
                {
                    MiddleGraphics();
                }
                else if (graphics == 2)
                {
                    HighGraphics();
                }
            }
            // Cleared in every case, including a null car, so the setup is not retried on later
            // frames.
            startGame = false;
        }
    }
}
