// The scenes of the build, made in code in place of the .unity files (not in the sources): each object named as the
// scripts look it up, and each script's [SerializeField] fields set as Unity's loader sets them.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// This order is the build order that Application.loadedLevel and LoadLevel(int) index, so Menu
    /// is 0, Level-1 is 5 and Level-3 is 7; Clear keeps a second call from adding duplicates.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("Menu", MainMenu));
        Engine.Scenes.Add(("BikeSelection", Shop<BikeSelection>));
        Engine.Scenes.Add(("CharacterSelection", Shop<CharacterSelection>));
        Engine.Scenes.Add(("WeaponSelection", WeaponShop));
        Engine.Scenes.Add(("LevelSelection", Levels));
        Engine.Scenes.Add(("Level-1", () => Level(1)));
        Engine.Scenes.Add(("Level-2", () => Level(2)));
        Engine.Scenes.Add(("Level-3", () => Level(3)));
    }

    static void MainMenu()
    {
        Menu menu = Script<Menu>("loadingPanel", "MoreGamesPanel");
        Set(menu, "moreGames", "https://example.com/more-games");
        Set(menu, "rateUs", "https://example.com/rate-us");
        Set(menu, "privacyPolicy", "https://example.com/privacy-policy");
        GameObject splash = new GameObject("Splash");
        splash.AddComponent<Image>();
        Set(splash.AddComponent<Fadding>(), "time", 1f);
    }

    static void Shop<T>() where T : MonoBehaviour, new()
    {
        // BikeSelection and CharacterSelection share this layout: two Bikes objects with only
        // Bikes[0] active, and an empty Windows array.
        T shop = Script<T>("popUp", "Congrats");
        Set(shop, "Bikes", Row("Bikes", 2, 1));
        Set(shop, "Windows", new GameObject[0]);
    }

    static void WeaponShop()
    {
        WeaponSelection shop = Script<WeaponSelection>("popUp", "Congrats");
        // Only Guns[0] and Windows[0] start active, while all four BuyButtons are active.
        Set(shop, "Guns", Row("Guns", 5, 1));
        Set(shop, "Windows", Row("Windows", 5, 1));
        Set(shop, "BuyButtons", Row("BuyButtons", 4, 4));
    }

    static void Levels()
    {
        LevelSelection selection = Script<LevelSelection>("LoadingPanel", "Set_2", "Congrats");
        // All ten level button objects are active, but their Button components start
        // non-interactable; all ten Locks are active too.
        Set(selection, "LevelSelectionBtns", Row("LevelSelectionBtns", 10, 10).Select(item =>
        {
            Button button = item.AddComponent<Button>();
            button.interactable = false;
            return button;
        }).ToArray());
        Set(selection, "Locks", Row("Locks", 10, 10));
        new GameObject("CongText").AddComponent<Text>();
    }

    /// <summary>
    /// Level 2 builds a bus scene and returns early. Levels 1 and 3 get ChaseDetection and a
    /// ChaseCar at z 100, and level 3 also gets an inactive SecondCar at z 200 and a UIManager2.
    /// </summary>
    static void Level(int number)
    {
        UIManager ui = Script<UIManager>("LevelFail", "LevelComplete", "PausePanel");
        GameObject[] bikes = Row("Bike", 2, 2);
        Set(ui, "Bike", bikes);
        Set(ui, "FPSSet", Row("FPSSet", 2, 2));
        Set(ui, "Enemies", Row("Enemies", 2, 0));
        Set(ui, "currentLevel", number);
        Set(ui, "noOfEnemies", 2);
        foreach (string name in new[] { "BikeOutButton", "BikeInButton" })
        {
            GameObject button = new GameObject(name);
            button.AddComponent<Button>();
            button.AddComponent<Animator>();
        }
        GameObject hand = new GameObject("hand");
        hand.AddComponent<Animator>().enabled = false;
        hand.AddComponent<Image>().enabled = false;
        new GameObject("TimeTxt").AddComponent<Text>();
        new GameObject("MiniMap").AddComponent<bl_MiniMap>();
        foreach (GameObject item in Row("MapItem", 3, 3))
        {
            // The tag lets FindGameObjectsWithTag("mapItem") return all three, since they are
            // active.
            item.tag = "mapItem";
        }
        Set(new GameObject("Camera").AddComponent<FollowCar>(), "targetPos", bikes[0]);
        GameObject mission = new GameObject("MissionText");
        mission.AddComponent<Text>();
        mission.AddComponent<FadText>();
        if (number == 2)
        {
            // Fill gives the trigger's GameObject and Graphic fields new objects, and only the one
            // named Enemies starts inactive.
            Fill(new GameObject("BusTarget").AddComponent<BusTargetTrigger>(), "Enemies");
            Car("Bus", "bus", 0).AddComponent<Collider>();
            return;
        }
        Set(new GameObject("ChaseDetection").AddComponent<ChaseDetection>(), "_player", bikes);
        GameObject car = Car("ChaseCar", "ChaseCar", 100);
        if (number == 3)
        {
            GameObject second = Car("SecondCar", "ChaseCar", 200);
            second.SetActive(false);
            UIManager2 part2 = new GameObject("UIManager2").AddComponent<UIManager2>();
            Set(part2, "FirstCar", car);
            Set(part2, "First_Set", car);
            Set(part2, "Second_Set", second);
        }
    }

    // The objects that every scene has, then the scene's own script on an object of its name, filled by Fill.
    static T Script<T>(params string[] inactive) where T : MonoBehaviour, new()
    {
        // Objects made here come first in Engine.Objects, and the objects Fill makes come after
        // the script's own object, which sets the order in which Behaviours lists them each frame.
        new GameObject("ButtonSound").AddComponent<AudioSource>();
        new GameObject("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        T script = new GameObject(typeof(T).Name).AddComponent<T>();
        Fill(script, inactive);
        return script;
    }

    // Gives each GameObject, Text or Image field of the script an object of the field's name, inactive when named.
    static void Fill(MonoBehaviour script, params string[] inactive)
    {
        // Only non-public instance fields, such as private [SerializeField] ones, are filled;
        // public fields and fields of other types keep their values.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (field.FieldType == typeof(GameObject) || field.FieldType.IsSubclassOf(typeof(Graphic)))
            {
                GameObject item = new GameObject(field.Name);
                // Names match exactly: Script<Menu>("loadingPanel", "MoreGamesPanel") leaves those
                // two field objects inactive and every other one active.
                item.SetActive(!inactive.Contains(field.Name));
                // A Text field gets the Text added to the new object, an Image field gets its
                // Image, and a GameObject field gets the object itself.
                field.SetValue(script, field.FieldType == typeof(Text) ? item.AddComponent<Text>() : field.FieldType == typeof(Image) ? item.AddComponent<Image>() : item);
            }
        }
    }

    static GameObject[] Row(string name, int count, int active)
    {
        // Objects are named name[i], and the first active of them are active: Row("Enemies", 2, 0)
        // gives two inactive objects and Row("BuyButtons", 4, 4) gives four active ones.
        return Enumerable.Range(0, count).Select(i =>
        {
            GameObject item = new GameObject(name + "[" + i + "]");
            item.SetActive(i < active);
            return item;
        }).ToArray();
    }

    static GameObject Car(string name, string tag, float z)
    {
        // Scripts can find the car by its tag, and z places it along the z axis.
        GameObject car = new GameObject(name) { tag = tag };
        car.transform.position = new Vector3(0, 0, z);
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<Rigidbody>();
        return car;
    }

    static void Set(object script, string field, object value)
    {
        // Only a non-public instance field matches. A public or unknown name makes GetField return
        // null, so SetValue throws NullReferenceException, and a value of the wrong type throws
        // ArgumentException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
