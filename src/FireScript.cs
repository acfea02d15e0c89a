/*
 * Runs the campfire from the shared GameMaster counters. Each Update advances a sound timer, burns
 * down one branch per 15-second mark, and colours and updates the fire count. It then hides the
 * flame mesh and stops the sound when the count is zero, or shows the mesh and repeats the crackle
 * when it is above zero. Touching "Char" feeds carried branches into the fire, and then carried
 * fish into hunger.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireScript : MonoBehaviour
{
    public Canvas fireCanvas;
    public AudioClip fireSound;
    private AudioSource audioSource;
    private float waitForEndOfSoundclip;
    private Text fireText;
    private bool oneErased;

    void Start()
    {
        fireText = fireCanvas.transform.GetChild(0).GetComponent<Text>();
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        waitForEndOfSoundclip += 1 * Time.deltaTime;

        FireCounter();
        TerminateFire();
    }

    void FireCounter()
    {
        //Alle 15 Sekunden verliert das Lagerfeuer einen weiteren Zweig
        if (Mathf.Repeat((int)GameMaster.gamingTime, 15) == 0)
        {
            // (int)gamingTime stays at a multiple of 15 for a whole second of frames, so this flag
            // limits the loss to one branch per mark. The else branch clears it once the second
            // changes. At load, 0 also matches, so one branch burns immediately.
            if (!oneErased)
            {
                if (GameMaster.fireCounter > 0)
                {
                    GameMaster.fireCounter--;
                    oneErased = true;
                }
                else
                {
                    GameMaster.fireCounter = 0;
                }
            }
        }
        else
        {
            oneErased = false;
        }

        //Die Text-Anzeige ist rot, wenn zu wenig Zweige vorhanden sind
        if (GameMaster.fireCounter < 5)
        {
            fireText.color = Color.red;
        }
        else
        {
            fireText.color = Color.black;
        }

        fireText.text = GameMaster.fireCounter.ToString();
    }


    void TerminateFire()
    {
        //Erlischt das Feuer beim Lagerfeuer, so verschwindet das Feuer-Modell und Sounds hören auf
        if (GameMaster.fireCounter <= 0)
        {
            gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            audioSource.Stop();

            // Zeroing the timer means a relit fire waits one full clip length before its first
            // crackle.
            waitForEndOfSoundclip = 0;
        }
        else
        {
            gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;

            //Damit reibungslose LagerfeuerSounds
            if (waitForEndOfSoundclip >= audioSource.clip.length)
            {
                // The timer is compared with the AudioSource's assigned clip length, but it plays
                // fireSound, so back-to-back playback depends on the two clips matching.
                audioSource.PlayOneShot(fireSound, 1f);

                waitForEndOfSoundclip = 0;
            }
        }
    }

    //Zweige ins Feuer legen und Fische essen
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.transform.name == "Char")
        {
            GameMaster.fireCounter += GameMaster.branchCounter;
            GameMaster.branchCounter = 0;

            // Fish only count as eaten if the fire burns after the branches are added. With fire
            // and branches both at 0, the fish stay carried.
            if (GameMaster.fireCounter > 0)
            {
                GameMaster.hungerCounter += GameMaster.fishCounter;
                GameMaster.fishCounter = 0;
            }

        }
    }
}
