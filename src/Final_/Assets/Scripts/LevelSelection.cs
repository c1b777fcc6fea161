/*
 * Runs the level-select screen from the stored PlayerPrefs key LevelNumber, which Update reads
 * every frame to unlock buttons and WatchVideoBtn can raise. Each of the three button handlers
 * writes the chosen level into the GameManager singleton and loads one of three shared scenes,
 * where UIManager reads that number to pick win rules and rewards.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    [SerializeField] GameObject LoadingPanel;
    [SerializeField] Button[] LevelSelectionBtns;
    [SerializeField] GameObject[] Locks;
    [SerializeField] GameObject Set_1, Set_2;
    [SerializeField] GameObject LeftBtn, RightBtn;
    [SerializeField] GameObject Congrats;
    int count=1;
	// Use this for initialization
	void Start () {
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        // Restores normal speed, because timeScale is global and stays at 0 if a level was left
        // while paused or failed.
        Time.timeScale = 1;
        // GetInt returns 0 for a missing key, so on a first run 1 is stored and level one starts
        // unlocked.
        if (PlayerPrefs.GetInt("LevelNumber") < 1)
            PlayerPrefs.SetInt("LevelNumber", 1);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Only unlocks, never relocks. With a stored value of 3, entries 0 to 2 of Locks and
        // LevelSelectionBtns are switched on, so both arrays need at least as many entries as the
        // stored value.
        for (int i = 1; i <=PlayerPrefs.GetInt("LevelNumber"); i++)
        {
            Locks[i-1].SetActive(false);
            LevelSelectionBtns[i-1].interactable=true;
        }
    }

    public void LevelSelectionFunc(int num)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        LoadingPanel.SetActive(true);
        // Scene Level-1 hosts levels 1, 4, 7 and 10, and any other num leaves the previous
        // LevelNumber in place.
        if (num == 1)
            GameManager.Instance.LevelNumber = 1;
        if (num == 4)
            GameManager.Instance.LevelNumber = 4;
        if (num == 7)
            GameManager.Instance.LevelNumber = 7;
        if (num == 10)
            GameManager.Instance.LevelNumber = 10;
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        Application.LoadLevel("Level-"+ 1);
    }
    public void LevelSelectionFunc2(int num)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        LoadingPanel.SetActive(true);
        // Scene Level-2 hosts levels 2, 5 and 8; LevelSelectionFunc3 below sends 3, 6 and 9 to
        // Level-3.
        if (num == 2)
            GameManager.Instance.LevelNumber = 2;
        if (num == 5)
            GameManager.Instance.LevelNumber = 5;
        if (num == 8)
            GameManager.Instance.LevelNumber = 8;

        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        Application.LoadLevel("Level-" + 2);
    }
    public void LevelSelectionFunc3(int num)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        LoadingPanel.SetActive(true);
        if (num == 3)
            GameManager.Instance.LevelNumber = 3;
        if (num == 6)
            GameManager.Instance.LevelNumber = 6;
        if (num == 9)
            GameManager.Instance.LevelNumber = 9;

        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        Application.LoadLevel("Level-" + 3);
    }

    public void Back()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        if (Advertisement.IsReady())
            Advertisement.Show();
        Application.LoadLevel("WeaponSelection");
    }
    public void LeftArrow()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        // Set_1 and Set_2 are shown one at a time, and only the arrow that leads to the hidden set
        // stays visible.
        Set_2.SetActive(true);
        Set_1.SetActive(false);
        LeftBtn.SetActive(false);
        RightBtn.SetActive(true);
    }
    public void RightArrow()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        Set_2.SetActive(false);
        Set_1.SetActive(true);
        RightBtn.SetActive(false);
        LeftBtn.SetActive(true);
    }
    public void BackButton()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        Application.LoadLevel("WeaponSelection");
    }
    public void WatchVideoBtn()
    {
        // Caps the unlock count at 10: a stored 4 becomes 5 and shows "Level 5", while a stored 10
        // does nothing.
        if (PlayerPrefs.GetInt("LevelNumber") < 10)
        {
            PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);
            Congrats.SetActive(true);
            // CongText is looked up only after Congrats is activated, because GameObject.Find
            // returns only active objects.
            GameObject.Find("CongText").GetComponent<Text>().text = "Level " + PlayerPrefs.GetInt("LevelNumber");
        }
    }
    public void CloseBtn()
    {
        Congrats.SetActive(false);
    }
}
