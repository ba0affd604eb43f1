/*
 * Holds game-wide flags and counters in one lazily created shared object. The object lives in a
 * static field, not a scene component, so its values last for the whole run until code resets
 * them.
 */
using UnityEngine;

public class GameManager
{

    public bool firsttimetag = true;
    public bool onceTime = true;
    public bool arrowPos;
    public bool nextLevel = false;
    public int parkCounter = 0;
    public int rockCounter = 0;

    public bool showtag = false;
    public bool stopRePos = false;

    public bool liftslabs = false;
    public int countSlabs = 0;
    public bool changeCamH = false;

    public bool hideTwoBtn = false;
    public bool b_ExitDialogEnable = false;


    private static GameManager instance;

    /// <summary>
    /// The private constructor means the only way to get an object is through Instance.
    /// </summary>
    private GameManager()
    {
    }

    public static GameManager Instance
    {
        get
        {
            // The first read of Instance creates the object, and later reads return that same one.
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
