/*
 * Shows the boat's progress as "count/15" from the shared GameMaster counters every frame and
 * loads the "Won" scene once it reaches 15. When "Char" touches the boat while the fire holds at
 * least 20, all carried branches move into the boat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BoatScript : MonoBehaviour
{
    public Canvas boatCanvas;
    private Text boatText;
    private bool oneErased;

    void Start()
    {
        boatText = boatCanvas.transform.GetChild(0).GetComponent<Text>();
    }

    void Update()
    {
        BoatCounter();
    }

    void BoatCounter()
    {
        boatText.text = GameMaster.boatCounter + "/15";

        if (GameMaster.boatCounter >= 15)
        {
            SceneManager.LoadScene("Won");
        }
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.transform.name == "Char" && GameMaster.fireCounter >= 20)
        {
            // With 4 branches carried and boatCounter at 12, it becomes 16, so the next Update
            // loads "Won".
            GameMaster.boatCounter += GameMaster.branchCounter;
            GameMaster.branchCounter = 0;
        }
    }

}
