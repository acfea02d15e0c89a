/*
 * Menu button handlers. StartButton resets the GameMaster static counters before loading "Game",
 * because static fields keep their values across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonScript : MonoBehaviour
{
    public void StartButton()
    {
        GameMaster.fireCounter = 10;
        GameMaster.hungerCounter = 10;
        GameMaster.branchCounter = 0;
        GameMaster.fishCounter = 0;
        GameMaster.boatCounter = 0;
        SceneManager.LoadScene("Game");
    }
    public void Back()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void Credits()
    {
        SceneManager.LoadScene("Credits");
    }
    public void EndButton()
    {
        Application.Quit();
    }
}
