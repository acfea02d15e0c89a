/*
 * Copies the shared fish and branch counts into the two assigned Text fields each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasScript : MonoBehaviour
{
    public Text fishText;
    public Text branchText;

    void Start()
    {
    }

    void Update()
    {
        fishText.text = GameMaster.fishCounter.ToString();
        branchText.text = GameMaster.branchCounter.ToString();
    }

}
