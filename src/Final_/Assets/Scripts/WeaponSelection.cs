/*
 * Runs the weapon shop: a carousel of five windows and gun models indexed by cout, and purchases
 * of four guns paid from the stored coins balance. Each purchase is stored as a PlayerPrefs flag
 * set to 1, which Start reads to hide buy buttons already used, and Update shows the balance every
 * frame. A short balance opens popUp, whose video button grants 100 coins through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class WeaponSelection : MonoBehaviour
{
    [SerializeField] GameObject LeftBtn, RightBtn;
    [SerializeField] GameObject[] Guns;
    [SerializeField] GameObject[] Windows;
    [SerializeField] Image GunImg;
    [SerializeField] GameObject[] BuyButtons;
    [SerializeField] Text coinText;
    [SerializeField] GameObject popUp;
    [SerializeField] GameObject Congrats;
    /// <summary>
    /// Index of the visible window and gun, kept between 0 and 4 by the arrow handlers.
    /// </summary>
    int cout = 0;
    // Use this for initialization
    void Start ()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        // RightBtn moves toward index 0, where the carousel starts, so it begins hidden.
        RightBtn.SetActive(false);
        if (PlayerPrefs.GetInt("Shotgun") == 1)
            BuyButtons[0].SetActive(false);
        if (PlayerPrefs.GetInt("MP5") == 1)
            BuyButtons[1].SetActive(false);
        if (PlayerPrefs.GetInt("AK47") == 1)
            BuyButtons[2].SetActive(false);
        if (PlayerPrefs.GetInt("M4") == 1)
            BuyButtons[3].SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
        coinText.text = PlayerPrefs.GetInt("coins").ToString();
    }

    public void LeftButtonFunc()
    {
        // Steps up one place: from 3 it hides entry 3, shows entry 4 and hides LeftBtn. Guns and
        // Windows need at least five entries.
        if(cout<4)
        {
            GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
            if (cout == 0)
                RightBtn.SetActive(true);
            Windows[cout].SetActive(false);
            Guns[cout].SetActive(false);
            cout++;
            Windows[cout].SetActive(true);
            Guns[cout].SetActive(true);
        }

        if (cout == 4)
            LeftBtn.SetActive(false);
    }
    public void RightButtonFunc()
    {
        if(cout>0)
        {
            GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
            // Leaving index 4 brings LeftBtn back, and reaching 0 hides RightBtn below.
            if(cout==4)
                LeftBtn.SetActive(true);

            Windows[cout].SetActive(false);
            Guns[cout].SetActive(false);
            cout--;
            Windows[cout].SetActive(true);
            Guns[cout].SetActive(true);
        }

        if (cout == 0)
            RightBtn.SetActive(false);
    }
    public void BuyGun_2(int coins)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        // The price comes from the button's argument, and an equal balance is enough: 800 coins
        // buy an 800 gun and leave 0, while 799 opens popUp and spends nothing.
        if (PlayerPrefs.GetInt("coins") >= coins)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - coins);
            // BuyGun_2 to BuyGun_5 map in order to BuyButtons 0 to 3 and to the Shotgun, MP5, AK47
            // and M4 flags.
            BuyButtons[0].SetActive(false);
            PlayerPrefs.SetInt("Shotgun",1);
        }
        else
        {
            popUp.SetActive(true);
        }
    }
    public void BuyGun_3(int coins)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt("coins") >= coins)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - coins);
            BuyButtons[1].SetActive(false);
            PlayerPrefs.SetInt("MP5", 1);
        }
        else
        {
            popUp.SetActive(true);
        }
    }
    public void BuyGun_4(int coins)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt("coins") >= coins)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - coins);
            BuyButtons[2].SetActive(false);
            PlayerPrefs.SetInt("AK47",1);
        }
        else
        {
            popUp.SetActive(true);
        }
    }
    public void BuyGun_5(int coins)
    {
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt("coins") >= coins)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - coins);
            BuyButtons[3].SetActive(false);
            PlayerPrefs.SetInt("M4",1);
        }
        else
        {
            popUp.SetActive(true);
        }
    }
    public void Back()
    {
        // Shows a Unity Ads ad only when one is ready, then returns to CharacterSelection either
        // way.
        if (Advertisement.IsReady())
            Advertisement.Show();
        Application.LoadLevel("CharacterSelection");
    }
    public void Next()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestInterstitial();
        Application.LoadLevel("LevelSelection");
    }
    public void CloseBtn()
    {
        popUp.SetActive(false);
    }
    public void WatchVideoBtn()
    {
        popUp.SetActive(false);
        Congrats.SetActive(true);
        // Coins arrive one per step, not all at once, so Update shows the count climbing.
        StartCoroutine(increaseCoins());
    }
    public void CloseBtn2()
    {
        Congrats.SetActive(false);
    }
    IEnumerator increaseCoins()
    {
        // Adds 100 coins, one after each 0.01 s wait. Each wait ends on a frame, so this takes at
        // least a second, longer at low frame rates, and coins not yet added are lost if the scene
        // changes first.
        for(int i=1;i<=100;i++)
        {
            yield return new WaitForSeconds(0.01f);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 1);
        }
    }
}
