using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job played as the example plays it: its scenes, its typed commands and the stand-in's frames.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for every fact, so this reset runs before each one; scenes,
    /// saved prefs and the quit flag are static, so without it one test's coins or unlocks would
    /// carry into the next, which is also why parallel runs are turned off above.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Engine.Quit = false;
    }

    static void Play(string scene, params string[] commands)
    {
        Engine.Load(scene);
        // This single 0.02-second frame runs before any command, so checks made right after Play
        // see the scene one frame in.
        Engine.Frame(0.02f);
        foreach (string command in commands)
        {
            Program.Do(command);
        }
    }

    /// <summary>
    /// First throws when no object has the name and returns the earliest match when several share
    /// it, so a name must be unique in the loaded scene to pick the intended object.
    /// </summary>
    static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
    static bool Active(string name) => Obj(name).activeSelf;
    static T Get<T>(string name) => Obj(name).GetComponent<T>();
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    [Fact]
    public void MainMenu()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Play("Menu", "MoreGames");
        // After DeleteAll, running the menu leaves LevelNumber at 1.
        Assert.Equal(1, Pref("LevelNumber"));
        Assert.True(Active("MoreGamesPanel"));
        Program.Do("yes");
        Assert.False(Active("MoreGamesPanel"));
        Program.Do("MoreGames");
        Program.Do("no");
        Assert.False(Active("MoreGamesPanel"));
        Program.Do("RateUs");
        Program.Do("PrivacyPolicy");
        // Carriage returns are stripped so the check also holds where WriteLine ends lines with
        // them; the three links must appear in the order they were pressed.
        Assert.Contains("open https://example.com/more-games\nopen https://example.com/rate-us\nopen https://example.com/privacy-policy", output.ToString().Replace("\r", ""));
        Program.Do("PlayButton");
        Assert.True(Active("loadingPanel"));
        // Loading takes between 2.9 and 3.1 seconds: the scene is still Menu after 2.9 and is
        // BikeSelection after 0.2 more.
        Program.Do("wait 2.9");
        Assert.Equal("Menu", Engine.SceneName);
        Program.Do("wait 0.2");
        Assert.Equal("BikeSelection", Engine.SceneName);
        Play("Menu");
        // Do returns false for Exit; the constructor clears Engine.Quit so this does not reach
        // later tests.
        Assert.False(Program.Do("Exit"));
    }

    [Fact]
    public void BikeShop()
    {
        PlayerPrefs.SetInt("coins", 1500);
        // With 1500 coins the 2000-coin buy fails and opens popUp, leaving coinText at 1500;
        // LeftButtonFunc moves from Bikes[0] to Bikes[1] and shows RightBtn.
        Play("BikeSelection", "LeftButtonFunc", "BuyBike_2 2000");
        Assert.Equal("1500", Get<Text>("coinText").text);
        Assert.True(Active("Bikes[1]") && !Active("Bikes[0]") && Active("RightBtn"));
        Assert.True(Active("popUp"));
        Program.Do("WatchVideoBtn");
        Assert.True(Active("Congrats") && !Active("popUp"));
        // The video reward arrives after the Congrats wait: 1500 plus 100 gives 1600, and the
        // 1000-coin buy then leaves 600.
        Program.Do("wait 2.1");
        Assert.Equal(1600, Pref("coins"));
        Program.Do("BuyBike_2 1000");
        Assert.Equal(600, Pref("coins"));
        Assert.Equal((1, 1), (Pref("bike"), Pref("bikeUnlocked")));
        Assert.True(!Active("BuyButtons") && Active("Equiped_2") && !Active("Equiped_1"));
        Program.Do("EquiptBike_1");
        Assert.Equal(0, Pref("bike"));
        Program.Do("EquiptBike_2");
        Program.Do("Next");
        Assert.Equal("CharacterSelection", Engine.SceneName);
        Play("BikeSelection");
        // The unlock is read back from prefs on reload, so the bought bike shows Equiped_2 and the
        // first shows Equit_1.
        Assert.True(!Active("BuyButtons") && Active("Equiped_2") && Active("Equit_1"));
        Program.Do("Back");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void CharacterShop()
    {
        PlayerPrefs.SetInt("coins", 1000);
        PlayerPrefs.SetInt("bike", 1);
        Play("CharacterSelection");
        // With bike 1 saved, loading sets player to 2; buying the second character gives
        // playerSelect 1 and player 3, and equipping the first returns them to 0 and 2.
        Assert.Equal(2, Pref("player"));
        Program.Do("BuyBike_2 1000");
        Assert.Equal((0, 1, 1, 3), (Pref("coins"), Pref("playerSelect"), Pref("playerUnlocked"), Pref("player")));
        Assert.True(!Active("BuyButtons") && Active("Equiped_2"));
        Program.Do("EquiptBike_1");
        Assert.Equal((0, 2), (Pref("playerSelect"), Pref("player")));
        Program.Do("Back");
        Assert.Equal("BikeSelection", Engine.SceneName);
        Play("CharacterSelection", "Next");
        Assert.Equal("WeaponSelection", Engine.SceneName);
    }

    [Fact]
    public void WeaponShop()
    {
        PlayerPrefs.SetInt("coins", 2000);
        // Four presses step from Guns[0] to Guns[4], where LeftBtn is hidden; RightButtonFunc
        // steps back to Guns[3].
        Play("WeaponSelection", "LeftButtonFunc", "LeftButtonFunc", "LeftButtonFunc", "LeftButtonFunc");
        Assert.True(Active("Guns[4]") && Active("Windows[4]") && !Active("Guns[3]") && !Active("LeftBtn") && Active("RightBtn"));
        Program.Do("RightButtonFunc");
        Assert.True(Active("Guns[3]") && Active("LeftBtn"));
        Program.Do("BuyGun_2 500");
        Program.Do("BuyGun_4 1500");
        // 2000 minus 500 minus 1500 leaves 0, so the 2000-coin M4 buy then fails with popUp and M4
        // stays 0.
        Assert.Equal((0, 1, 1), (Pref("coins"), Pref("Shotgun"), Pref("AK47")));
        Program.Do("BuyGun_5 2000");
        Assert.True(Active("popUp") && Pref("M4") == 0);
        Program.Do("Next");
        Assert.Equal("LevelSelection", Engine.SceneName);
        Play("WeaponSelection");
        // After the two buys, BuyButtons 0 and 2 stay hidden on reload while 1 shows, and RightBtn
        // is hidden at the first gun.
        Assert.True(!Active("BuyButtons[0]") && Active("BuyButtons[1]") && !Active("BuyButtons[2]") && !Active("RightBtn"));
        Program.Do("Back");
        Assert.Equal("CharacterSelection", Engine.SceneName);
    }

    [Fact]
    public void LevelSelection()
    {
        PlayerPrefs.SetInt("LevelNumber", 3);
        Play("LevelSelection", "WatchVideoBtn");
        // With LevelNumber 3 the video unlocks index 3, the fourth level, so CongText reads Level
        // 4 while index 4 stays locked.
        Assert.True(!Active("Locks[3]") && Get<Button>("LevelSelectionBtns[3]").interactable && Active("Locks[4]"));
        Assert.False(Get<Button>("LevelSelectionBtns[4]").interactable);
        Assert.Equal("Level 4", Get<Text>("CongText").text);
        Program.Do("LeftArrow");
        Assert.True(Active("Set_2") && !Active("Set_1"));
        Program.Do("LevelSelectionFunc2 5");
        // LevelSelectionFunc2 with 5 loads Level-2 while setting LevelNumber to 5.
        Assert.Equal(("Level-2", 5), (Engine.SceneName, GameManager.Instance.LevelNumber));
        PlayerPrefs.SetInt("LevelNumber", 10);
        // At LevelNumber 10 the video leaves the saved value at 10.
        Play("LevelSelection", "WatchVideoBtn", "BackButton");
        Assert.Equal(("WeaponSelection", 10), (Engine.SceneName, Pref("LevelNumber")));
    }

    [Fact]
    public void TimerRunsOutAndFails()
    {
        Play("LevelSelection", "LevelSelectionFunc 1", "wait 0.02");
        // After 0.02 seconds in the level the clock reads 3:24, that is 204 seconds; 204.5 more
        // seconds do not fail the level, one more does, and failing sets timeScale to 0.
        Assert.Equal("3:24", Get<Text>("TimeTxt").text);
        Program.Do("wait 204.5");
        Assert.False(Active("LevelFail"));
        Program.Do("wait 1");
        Assert.True(Active("LevelFail"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ChaseThenBikeOutAndIn()
    {
        // At z 80 the chase is not over; at z 90 the car stops, freezes and the out button and
        // hand are enabled.
        Play("LevelSelection", "LevelSelectionFunc 1", "wait 0.1", "move Bike[0] 0 0 80");
        Assert.False(Get<Button>("BikeOutButton").interactable || Get<Image>("hand").enabled);
        Program.Do("move Bike[0] 0 0 90");
        RCC_CarControllerV3 car = Get<RCC_CarControllerV3>("ChaseCar");
        Assert.True(car.speed == 0 && !car.enabled && Get<Rigidbody>("ChaseCar").constraints == RigidbodyConstraints.FreezeAll);
        Assert.True(Get<Button>("BikeOutButton").interactable && Get<Animator>("BikeOutButton").enabled && Get<Image>("hand").enabled);
        Program.Do("BikeInOutButtonFunc");
        Assert.True(!Active("BikeSet") && !Active("Bike[0]") && Active("FPSSet[0]") && Active("Enemies[0]"));
        // Leaving the bike places FPSSet[1] where the bike stood, z 90, removes mapItem objects
        // and turns the minimap to 180; getting back in moves the camera to the foot set's z 95
        // and the minimap back to 0.
        Assert.Equal(90, Obj("FPSSet[1]").transform.position.z);
        Assert.DoesNotContain(Engine.Objects, o => o.tag == "mapItem");
        Assert.Equal(180, Get<bl_MiniMap>("MiniMap").MiniMapRotation.z);
        Program.Do("move FPSSet[0] 0 0 95");
        Program.Do("BikeInOutButtonFunc");
        Assert.True(Active("BikeSet") && Active("Bike[0]") && !Active("FPSSet[0]"));
        Assert.Equal(95, Obj("Camera").transform.position.z);
        Assert.Equal(0, Get<bl_MiniMap>("MiniMap").MiniMapRotation.z);
    }

    [Fact]
    public void BusReachesTarget()
    {
        // On Level-2 the trigger of Bus entering BusTarget ends the chase the way the z 90 point
        // does on Level-1.
        Play("LevelSelection", "LevelSelectionFunc2 2", "wait 0.1", "trigger BusTarget Bus");
        RCC_CarControllerV3 bus = Get<RCC_CarControllerV3>("Bus");
        Assert.True(bus.speed == 0 && !bus.enabled && Get<Rigidbody>("Bus").constraints == RigidbodyConstraints.FreezeAll);
        Assert.True(GameManager.Instance.chased && Get<Button>("BikeOutButton").interactable && Active("Enemies"));
        Program.Do("BikeInOutButtonFunc");
        Assert.True(Active("Enemies[0]"));
    }

    [Fact]
    public void LevelCompletePaysOnceAndOpensTheNext()
    {
        // Level 1 needs two kills: after one, nothing is paid; after the second, 500 coins and
        // LevelNumber 2, with the panel showing between 1 and 2.1 seconds later and no second
        // payment.
        Play("LevelSelection", "LevelSelectionFunc 1", "wait 0.1", "kill", "wait 1");
        Assert.Equal((0, 1), (Pref("coins"), Pref("LevelNumber")));
        Program.Do("kill");
        Program.Do("wait 1");
        Assert.Equal((500, 2), (Pref("coins"), Pref("LevelNumber")));
        Assert.False(Active("LevelComplete"));
        Program.Do("wait 1.1");
        Assert.True(Active("LevelComplete"));
        Assert.Equal(500, Pref("coins"));
    }

    [Fact]
    public void LowerLevelPaysButOpensNoOther()
    {
        PlayerPrefs.SetInt("LevelNumber", 6);
        // Replaying level 4 below the saved 6 pays 650 but leaves LevelNumber at 6.
        Play("LevelSelection", "LevelSelectionFunc 4", "wait 0.1", "kill", "kill", "wait 2.1");
        Assert.Equal((650, 6), (Pref("coins"), Pref("LevelNumber")));
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void TwoPartLevel()
    {
        PlayerPrefs.SetInt("LevelNumber", 6);
        // The first two kills end only the first part: ChaseCar is hidden and retagged, SecondCar
        // appears, the kill count and chase flag reset, and one kill after the second stop at z
        // 190 pays 750 and opens level 7.
        Play("LevelSelection", "LevelSelectionFunc3 6", "wait 0.1", "move Bike[0] 0 0 90", "BikeInOutButtonFunc", "kill", "kill");
        Assert.Equal("FirstCar", Obj("ChaseCar").tag);
        Assert.True(!Active("ChaseCar") && Active("SecondCar") && !Active("LevelComplete"));
        Assert.True(Get<Button>("BikeInButton").interactable && Get<Image>("hand").enabled);
        Assert.Equal((0, false), (GameManager.Instance.deadEnemies, GameManager.Instance.chased));
        Program.Do("BikeInOutButtonFunc");
        Program.Do("move Bike[0] 0 0 190");
        Program.Do("BikeInOutButtonFunc");
        Assert.True(Active("Enemies[1]"));
        Program.Do("kill");
        Program.Do("wait 2.1");
        Assert.Equal((750, 7), (Pref("coins"), Pref("LevelNumber")));
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void LevelButtons()
    {
        // Pause sets timeScale to 0, so two seconds of frames leave the clock text unchanged;
        // Resume restores 1.
        Play("LevelSelection", "LevelSelectionFunc 1", "wait 0.1", "Pause");
        string clock = Get<Text>("TimeTxt").text;
        Program.Do("wait 2");
        Assert.True(Active("PausePanel") && Time.timeScale == 0 && Get<Text>("TimeTxt").text == clock);
        Program.Do("Resume");
        Assert.True(!Active("PausePanel") && Time.timeScale == 1);
        GameObject before = Obj("UIManager");
        Program.Do("Replay");
        Assert.Equal("Level-1", Engine.SceneName);
        // NotSame shows Replay built new scene objects rather than keeping the old ones.
        Assert.NotSame(before, Obj("UIManager"));
        Program.Do("NextBtnFunc");
        // NextBtnFunc from level 1 goes to Menu with LevelNumber 2.
        Assert.Equal(("Menu", 2), (Engine.SceneName, GameManager.Instance.LevelNumber));
        Play("Level-1", "Menu");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void Fades()
    {
        // The splash is still opaque at 1.9 seconds and transparent and inactive by 3.1; the
        // mission text is opaque at 1.9 and transparent by 5.1.
        Play("Menu", "wait 1.9");
        Assert.Equal(1, Get<Image>("Splash").color.a);
        Program.Do("wait 1.2");
        Assert.Equal(0, Get<Image>("Splash").color.a);
        Assert.False(Active("Splash"));
        Play("Level-1", "wait 1.9");
        Assert.Equal(1, Get<Text>("MissionText").color.a);
        Program.Do("wait 3.2");
        Assert.Equal(0, Get<Text>("MissionText").color.a);
    }
}
