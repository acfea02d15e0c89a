using UnityEngine;

//Das GameMaster-Script ist bei jeder Scene vorhanden
public class GameMaster : MonoBehaviour
{
    //Variablen können von anderen Skripten aufgerufen werden
    public static bool swimming;
    /// <summary>
    /// Seconds since the current scene loaded, so timers restart with each scene.
    /// </summary>
    public static float gamingTime;
    /// <summary>
    /// Statics persist across scenes; the start button overwrites these values.
    /// </summary>
    public static int fireCounter = 15;
    public static int hungerCounter = 10;
    public static int branchCounter;
    public static int fishCounter;
    public static int boatCounter;

    void Start()
    {
        
    }

    void Update()
    {
        //Wird für Lagerfeuer, Hunger und schwimmende Gegenstände verwendet
        gamingTime = Time.timeSinceLevelLoad;
    }
}
