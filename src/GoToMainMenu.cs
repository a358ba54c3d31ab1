/*
 * Shows the loading and record panels, asks for an ad, and restores normal time before loading
 * scene index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoToMainMenu : MonoBehaviour {

    public GameObject loadingPanel, recordPanel;

    public void GoToMain()
    {
        loadingPanel.SetActive(true);
        recordPanel.SetActive(true);
        InterstitialShow.obj.ShowAd();
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
}
