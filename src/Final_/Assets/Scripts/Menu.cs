/*
 * Runs the main menu. On start it has the scene's GoogleMobileAdsDemoScript request an
 * interstitial and a banner, resets the time scale, and makes sure the stored level number is at
 * least 1. The button handlers show or hide panels, open the configured URLs or quit. PlayButton
 * shows the loading panel and starts a coroutine that waits 1 s, shows the interstitial, requests
 * another one, waits 2 s more and then loads BikeSelection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class Menu : MonoBehaviour
{
    [SerializeField] string moreGames, rateUs, privacyPolicy;
    [SerializeField]GameObject loadingPanel,MoreGamesPanel;

    // Use this for initialization
    void Start ()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestBanner();
        // WaitForSeconds uses scaled time, so a time scale of 0 would stall LoadingPanelOff before
        // it loads the scene.
        Time.timeScale = 1;
        // GetInt returns 0 for a missing key, so the first run stores level 1.
        if (PlayerPrefs.GetInt("LevelNumber") < 1)
            PlayerPrefs.SetInt("LevelNumber", 1);
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void PlayButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        loadingPanel.SetActive(true);
        StartCoroutine(LoadingPanelOff());
    }
    IEnumerator LoadingPanelOff()
    {
        yield return new WaitForSeconds(1f);
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        yield return new WaitForSeconds(2f);
        Application.LoadLevel("BikeSelection");
    }
    public void MoreGames()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        MoreGamesPanel.SetActive(true);
    }
    /// <summary>
    /// Handles the more-games panel: yes and no both close it, but only yes opens the moreGames
    /// URL.
    /// </summary>
    public void yes()
    {
        Application.OpenURL(moreGames);
        MoreGamesPanel.SetActive(false);
    }
    public void no()
    {
        MoreGamesPanel.SetActive(false);
    }
    public void RateUs()
    {
        Application.OpenURL(rateUs);
    }
    public void Exit()
    {
        Application.Quit();
    }
    public void PrivacyPolicy()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        Application.OpenURL(privacyPolicy);
    }
}
