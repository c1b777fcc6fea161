/*
 * Holds level progress in one lazily created instance, so every script shares it; the static field
 * lasts across scene loads, which is why UIManager clears its flags at each level start.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance=null;

    public int LevelNumber=1;
    public int deadEnemies = 0;
    public bool chased = false;
    public bool secondPart = false;
    public bool LevelFail = false;

    private GameManager(){ }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
