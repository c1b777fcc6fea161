/*
 * Runs the rider selection screen with the same flow as the bike screen. It saves the choice under
 * "playerSelect" and "playerUnlocked", and it also derives a combined "player" index from the
 * rider and the saved "bike". Start, the buy button and both equip buttons each recompute that
 * index, so it stays consistent with the bike chosen on the previous screen. The arrow, popup,
 * reward and ad-then-load handlers work as on the bike screen, with Back returning to bike
 * selection and Next going on to weapon selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
    [SerializeField] private GameObject LeftBtn;
    [SerializeField] private GameObject RightBtn;
    [SerializeField] private GameObject[] Bikes;
    [SerializeField] private GameObject[] Windows;
    [SerializeField] private GameObject BuyButtons;
    [SerializeField] private Text coinText;
    [SerializeField] private GameObject Equiped_1;
    [SerializeField] private GameObject Equiped_2;
    [SerializeField] private GameObject Equit_1;
    [SerializeField] private GameObject Equit_2;
    [SerializeField] private GameObject popUp;
    [SerializeField] private GameObject Congrats;
    int cout;



    void Start()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        RightBtn.SetActive(false);

        if (PlayerPrefs.GetInt("playerUnlocked") == 1)
        {
            BuyButtons.SetActive(false);
        }

        // Start rewrites "player" without any click because "bike" may have changed on the bike
        // screen since the rider was picked. The index is the rider number, plus two for any
        // nonzero bike: rider 0 with bike 0 gives 0, and rider 0 with bike 1 gives 2.
        if (PlayerPrefs.GetInt("playerSelect") == 0)
        {
            Equit_1.SetActive(false);
            Equiped_1.SetActive(true);

            Equit_2.SetActive(true);
            Equiped_2.SetActive(false);

            if (PlayerPrefs.GetInt("bike") == 0)
            {
                PlayerPrefs.SetInt("player", 0);
            }
            else
            {
                PlayerPrefs.SetInt("player", 2);
            }
        }

        // Example: rider 1 with bike 0 stores 1, and rider 1 with bike 1 stores 3.
        if (PlayerPrefs.GetInt("playerSelect") == 1)
        {
            Equit_2.SetActive(false);
            Equiped_2.SetActive(true);

            Equit_1.SetActive(true);
            Equiped_1.SetActive(false);

            if (PlayerPrefs.GetInt("bike") == 0)
            {
                PlayerPrefs.SetInt("player", 1);
            }
            else
            {
                PlayerPrefs.SetInt("player", 3);
            }
        }
    }

    private void Update()
    {
        coinText.text = PlayerPrefs.GetInt("coins").ToString();

    }

    public void LeftButtonFunc()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        cout = 0;
        LeftBtn.SetActive(false);
        RightBtn.SetActive(true);
        Bikes[0].SetActive(false);
        Bikes[1].SetActive(true);


    }

    public void RightButtonFunc()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        cout = 1;
        RightBtn.SetActive(false);
        LeftBtn.SetActive(true);
        Bikes[1].SetActive(false);
        Bikes[0].SetActive(true);




    }

    public void BuyBike_2(int coins)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        // The price is spent only when the balance covers it. The method then unlocks and selects
        // rider 1 and stores "player" 1 or 3 by the saved bike. Otherwise only the popup opens and
        // nothing is saved.
        if (PlayerPrefs.GetInt("coins") >= coins)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - coins);


            BuyButtons.SetActive(false);
            PlayerPrefs.SetInt("playerSelect", 1);
            PlayerPrefs.SetInt("playerUnlocked", 1);

            if (PlayerPrefs.GetInt("bike") == 0)
            {
                PlayerPrefs.SetInt("player", 1);
            }
            else
            {
                PlayerPrefs.SetInt("player", 3);
            }
            Equit_2.SetActive(false);
            Equiped_2.SetActive(true);

            Equit_1.SetActive(true);
            Equiped_1.SetActive(false);
        }
        else
        {
            popUp.SetActive(true);
        }

    }


    public void EquiptBike_1(int coins)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        // Both equip handlers follow the indicator flip with the same "player" rule as Start, so
        // the index written here matches what Start would derive on the next visit.
        PlayerPrefs.SetInt("playerSelect", 0);

        Equit_1.SetActive(false);
        Equiped_1.SetActive(true);

        Equit_2.SetActive(true);
        Equiped_2.SetActive(false);

        if (PlayerPrefs.GetInt("bike") == 0)
        {
            PlayerPrefs.SetInt("player", 0);
        }
        else
        {
            PlayerPrefs.SetInt("player", 2);
        }
    }


    public void EquiptBike_2(int coins)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        PlayerPrefs.SetInt("playerSelect", 1);

        Equit_2.SetActive(false);
        Equiped_2.SetActive(true);

        Equit_1.SetActive(true);
        Equiped_1.SetActive(false);

        if (PlayerPrefs.GetInt("bike") == 0)
        {
            PlayerPrefs.SetInt("player", 1);
        }
        else
        {
            PlayerPrefs.SetInt("player", 3);
        }
    }


    public void Back()
    {
        // Plays the click sound before the ad and the scene change, which the bike screen's Back
        // does not do.
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        SceneManager.LoadScene("BikeSelection");
    }


    public void Next()
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        SceneManager.LoadScene("WeaponSelection");
    }

    public void CloseBtn()
    {
        popUp.SetActive(false);
    }

    public void WatchVideoBtn()
    {
        popUp.SetActive(false);
        Congrats.SetActive(true);
        StartCoroutine(increaseCoins());
    }

    public void CloseBtn2()
    {
        Congrats.SetActive(false);
    }

    /// <summary>
    /// Gives the same reward as the bike screen: 100 single-coin steps at least 0.01 s apart, shown
    /// live through Update.
    /// </summary>
    IEnumerator increaseCoins()
    {
        for (int i = 1; i <= 100; i++)
        {
            yield return new WaitForSeconds(0.01f);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 1);
        }
    }
}
