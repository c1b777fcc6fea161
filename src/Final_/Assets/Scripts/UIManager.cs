/*
 * Runs one level scene: a countdown clock, the win check, switching between the bike set and the
 * on-foot set, and the pause, fail and complete panels. State is shared through the GameManager
 * singleton: Start clears its flags, Update compares deadEnemies with noOfEnemies every frame, and
 * chased and secondPart decide which enemy group appears when the player leaves the bike. Levels
 * 3, 6 and 9 pass to UIManager2 for a second part that ends on a single kill, and the other levels
 * end after one wave. A finished level raises the stored unlock count and pays coins once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
    [SerializeField]float time = 3f;
    [SerializeField] GameObject BikeSet;
    [SerializeField] GameObject[] Bike;
    [SerializeField] GameObject[] FPSSet;
    [SerializeField] GameObject[] Enemies;
    [SerializeField] GameObject LevelFail;
    [SerializeField] GameObject LevelComplete;
    [SerializeField] int currentLevel;
    /// <summary>
    /// Kills needed to finish the level, or to finish the first part of levels 3, 6 and 9.
    /// </summary>
    [SerializeField] int noOfEnemies;
    [SerializeField] GameObject PausePanel;

    /// <summary>
    /// mint holds the whole minutes left and sec the seconds within the current minute; Update
    /// counts them down.
    /// </summary>
    int mint;
    float sec;
    bool onBike = true;
    /// <summary>
    /// Keeps the coin reward to one payment per scene load, even though the win check stays true on
    /// later frames.
    /// </summary>
    bool payReward = true;

	// Use this for initialization
	void Start ()
    {
        Time.timeScale = 1;
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        // The singleton lasts across scene loads, so flags left by a previous level or a failed
        // attempt must be cleared here.
        GameManager.Instance.LevelFail = false;
        GameManager.Instance.deadEnemies = 0;
        GameManager.Instance.chased = false;
        GameManager.Instance.secondPart = false;
        for (int i=0;i<FPSSet.Length;i++)
        {
            FPSSet[i].SetActive(false);
        }
        // Only the Button and Animator components are turned off, so the object stays active and
        // later GameObject.Find calls can still reach it.
        GameObject.Find("BikeOutButton").GetComponent<Button>().interactable = false;
        GameObject.Find("BikeOutButton").GetComponent<Animator>().enabled = false;
        // The first minute is partial: with time 3 the clock starts at 3:25, and the level fails
        // after 25 + 3 × 60 = 205 seconds.
        mint =(int) time;
        sec = 25;
    }

    // Update is called once per frame
    void Update ()
    {
		if(!GameManager.Instance.LevelFail)
        {
            // sec counts down; when it drops below zero it wraps to 60 and takes a minute from
            // mint, and the level fails only when mint is already 0.
            sec -= Time.deltaTime;
            if (sec < 0)
            {
                sec = 60;
                if (mint > 0) // Our Time in minites
                {
                    mint--;
                }
                else
                {
                    ShowLevelFailMenu();
                    GameManager.Instance.LevelFail = true;
                    // Setting timeScale to 0 freezes the scene behind the fail panel, and
                    // LevelFail stops this block from running again.
                    Time.timeScale = 0;
                }
            }
        }
        // Runs even after failure, so the frozen time stays on screen; TimeTxt must be an active
        // object.
        GameObject.Find("TimeTxt").GetComponent<Text>().text = mint + ":" + (int)sec;

        // Single-wave levels. After the last kill this stays true every frame, so
        // ShowLevelCompleteMenu is scheduled again each frame, and each call only re-activates the
        // same panel.
        if(GameManager.Instance.LevelNumber == 1 || GameManager.Instance.LevelNumber == 2
            || GameManager.Instance.LevelNumber == 4 || GameManager.Instance.LevelNumber == 5
            || GameManager.Instance.LevelNumber == 7 || GameManager.Instance.LevelNumber == 8 || GameManager.Instance.LevelNumber == 10)
        {
            if(GameManager.Instance.deadEnemies>=noOfEnemies)
            {
                // Raises the unlock count only when this is the newest unlocked level: a stored 2
                // while playing level 2 becomes 3, then 3 <= 2 is false on the next frame.
                // Replaying an older level changes nothing.
                if (PlayerPrefs.GetInt("LevelNumber") <= GameManager.Instance.LevelNumber)
                {
                    PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);
                }

                // Rewards follow 450 + 50 × level, so level 1 pays 500 and level 10 pays 950.
                if (GameManager.Instance.LevelNumber == 1 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 500);
                }
                if (GameManager.Instance.LevelNumber == 2 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 550);
                }
                if (GameManager.Instance.LevelNumber == 4 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 650);
                }
                if (GameManager.Instance.LevelNumber == 5 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 700);
                }
                if (GameManager.Instance.LevelNumber == 7 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 800);
                }
                if (GameManager.Instance.LevelNumber == 8 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 850);
                }
                if (GameManager.Instance.LevelNumber == 10 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 950);
                }
                Invoke("ShowLevelCompleteMenu", 2);
            }
        }
        // Two-part level. The first branch fires once because it sets secondPart, and it resets
        // the kill count to 0 so the second part is judged on its own.
        if(GameManager.Instance.LevelNumber == 3)
        {
            if (GameManager.Instance.deadEnemies >= noOfEnemies && !GameManager.Instance.secondPart)
            {
                GameManager.Instance.secondPart = true;
                GameObject.Find("UIManager2").GetComponent<UIManager2>().EnableSecondPart();
                GameManager.Instance.deadEnemies = 0;
                GameManager.Instance.chased = false;
                // Turns BikeInButton and its animation back on and shows the hand image and
                // animation, which BikeInOutButtonFunc hides again on the next press.
                GameObject.Find("BikeInButton").GetComponent<Button>().interactable = true;
                GameObject.Find("BikeInButton").GetComponent<Animator>().enabled = true;
                GameObject.Find("hand").GetComponent<Animator>().enabled = true;
                GameObject.Find("hand").GetComponent<Image>().enabled = true;
            }
            else if (GameManager.Instance.deadEnemies == 1 && GameManager.Instance.secondPart)
            {
                // Reached once secondPart is set and the count is exactly 1; a count that skips
                // past 1 does not finish the level.
                if (PlayerPrefs.GetInt("LevelNumber") <= GameManager.Instance.LevelNumber)
                {
                    PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);
                }
                if (GameManager.Instance.LevelNumber == 3 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 600);
                }
                Invoke("ShowLevelCompleteMenu", 2);
            }
        }
        // Same two-part flow as level 3; level 6 pays 750 and level 9 below pays 900, following
        // the same 450 + 50 × level rule.
        if (GameManager.Instance.LevelNumber == 6)
        {
            if (GameManager.Instance.deadEnemies >= noOfEnemies && !GameManager.Instance.secondPart)
            {
                GameManager.Instance.secondPart = true;
                GameObject.Find("UIManager2").GetComponent<UIManager2>().EnableSecondPart();
                GameManager.Instance.deadEnemies = 0;
                GameManager.Instance.chased = false;
                GameObject.Find("BikeInButton").GetComponent<Button>().interactable = true;
                GameObject.Find("BikeInButton").GetComponent<Animator>().enabled = true;
                GameObject.Find("hand").GetComponent<Animator>().enabled = true;
                GameObject.Find("hand").GetComponent<Image>().enabled = true;
            }
            else if (GameManager.Instance.deadEnemies == 1 && GameManager.Instance.secondPart)
            {
                if (PlayerPrefs.GetInt("LevelNumber") <= GameManager.Instance.LevelNumber)
                {
                    PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);
                }
                if (GameManager.Instance.LevelNumber == 6 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 750);
                }
                Invoke("ShowLevelCompleteMenu", 2);
            }
        }
        if (GameManager.Instance.LevelNumber == 9)
        {
            if (GameManager.Instance.deadEnemies >= noOfEnemies && !GameManager.Instance.secondPart)
            {
                GameManager.Instance.secondPart = true;
                GameObject.Find("UIManager2").GetComponent<UIManager2>().EnableSecondPart();
                GameManager.Instance.deadEnemies = 0;
                GameManager.Instance.chased = false;
                GameObject.Find("BikeInButton").GetComponent<Button>().interactable = true;
                GameObject.Find("BikeInButton").GetComponent<Animator>().enabled = true;
                GameObject.Find("hand").GetComponent<Animator>().enabled = true;
                GameObject.Find("hand").GetComponent<Image>().enabled = true;
            }
            else if (GameManager.Instance.deadEnemies == 1 && GameManager.Instance.secondPart)
            {
                if (PlayerPrefs.GetInt("LevelNumber") <= GameManager.Instance.LevelNumber)
                {
                    PlayerPrefs.SetInt("LevelNumber",PlayerPrefs.GetInt("LevelNumber") + 1);
                }
                if (GameManager.Instance.LevelNumber == 9 && payReward)
                {
                    payReward = false;
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 900);
                }
                Invoke("ShowLevelCompleteMenu", 2);
            }
        }
    }

    /// <summary>
    /// Switches between riding and on foot, and onBike holds the current mode. The hand is hidden
    /// by turning off its components only, so Update can still find it later.
    /// </summary>
    public void BikeInOutButtonFunc()
    {
        GameObject.Find("hand").GetComponent<Animator>().enabled = false;
        GameObject.Find("hand").GetComponent<Image>().enabled = false;
        if (onBike)
        {
            Time.timeScale = 1;
            BikeSet.SetActive(false);
            // The selected bike index is the stored bike key, which is 0 when unset, and it must
            // fall within Bike.
            Bike[PlayerPrefs.GetInt("bike")].SetActive(false);
            for (int i = 0; i < FPSSet.Length; i++)
            {
                FPSSet[i].SetActive(true);
            }
            // The on-foot set appears where the bike stood. FPSSet needs at least two entries,
            // since index 1 is moved here and index 0 is read when getting back on the bike.
            FPSSet[1].transform.position =Bike[PlayerPrefs.GetInt("bike")].transform.position;
            onBike = false;
            // When chased, every object tagged mapItem is destroyed and one enemy group is
            // activated: Enemies[0] in the first part and Enemies[1] in the second.
            if(!GameManager.Instance.secondPart && GameManager.Instance.chased)
            {
                GameObject[] LoadedItems = GameObject.FindGameObjectsWithTag("mapItem");
                foreach(GameObject i in LoadedItems)
                {
                    Destroy(i);
                }
                Enemies[0].SetActive(true);
            }
            if (GameManager.Instance.secondPart && GameManager.Instance.chased)
            {
                GameObject[] LoadedItems = GameObject.FindGameObjectsWithTag("mapItem");
                foreach (GameObject i in LoadedItems)
                {
                    Destroy(i);
                }
                Enemies[1].SetActive(true);
            }
            // The minimap turns 180 degrees about Z on foot and returns to 0 when riding.
            GameObject.Find("MiniMap").GetComponent<bl_MiniMap>().MiniMapRotation=new Vector3(0,0,180);
            GameObject.Find("BikeInButton").GetComponent<Button>().interactable = false;
            GameObject.Find("BikeInButton").GetComponent<Animator>().enabled = false;
        }
        else if(!onBike)
        {
            Time.timeScale = 1;
            // The bike is placed at FPSSet[0] before that set is hidden, so it reappears at the
            // on-foot position.
            Bike[PlayerPrefs.GetInt("bike")].transform.position = FPSSet[0].transform.position;
            for (int i = 0; i < FPSSet.Length; i++)
            {
                FPSSet[i].SetActive(false);
            }
            // Find returns null when no active object has this name, and in that case the hide is
            // skipped.
            if(GameObject.Find("Player Character Model(Clone)"))
            {
                GameObject.Find("Player Character Model(Clone)").SetActive(false);
            }
            BikeSet.SetActive(true);
            Bike[PlayerPrefs.GetInt("bike")].SetActive(true);
            onBike = true;
            GameObject.Find("MiniMap").GetComponent<bl_MiniMap>().MiniMapRotation = new Vector3(0, 0, 0);
        }
    }
    public void ShowLevelFailMenu()
    {
        LevelFail.SetActive(true);
    }
    public void ShowLevelCompleteMenu()
    {
        LevelComplete.SetActive(true);
    }
    public void Replay()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        // Reloads the current scene by index, and its Start then resets the timer and the
        // GameManager flags.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Menu()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        Application.LoadLevel("Menu");
    }
    public void NextBtnFunc()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        // Only the in-memory LevelNumber moves forward; the Menu scene is loaded, not the next
        // level.
        GameManager.Instance.LevelNumber++;
        Application.LoadLevel("Menu");
    }
    public void Pause()
    {
        if (Advertisement.IsReady())
            Advertisement.Show();
        PausePanel.SetActive(true);
        // Stops deltaTime-driven updates, including the countdown, until Resume sets timeScale
        // back to 1.
        Time.timeScale = 0;
    }
    public void Resume()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
    }
}
