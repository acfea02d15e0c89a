using UnityEngine;

//Das PCMovement-Script steuert die Animation
public class PC_Movement : MonoBehaviour
{
    public Animator charAni; //Variable für Animator wird "public" gemacht - in Unity einstellbar
    public AudioClip walkingSound;
    private AudioSource audioSource;
    private float waitForEndOfSoundclip;

    void Start()
    {
        // Plays every animation at 1.5 times speed.
        charAni.speed = 1.5f;

        audioSource = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        // Time since the walking sound was last started, set to a whole clip when the sound stops.
        waitForEndOfSoundclip += 1 * Time.deltaTime;
    }

    //Funktion wird aus dem PC_Controller-Script aufgerufen, Parameter _movement stoesst die einzelnen Case-Animationen an
    //Ueber ".CrossFade(""idle", 0)" ist sanftes Animationswechseln ermöglicht -- Zeiten sind einstellbar

    public void Movement(string _movement)
    {
        switch (_movement)
        {
            case "idle":
                {
                    // The near-zero fade time makes the switch almost instant.
                    charAni.CrossFade("idle", 0.0001f);

                    audioSource.Stop();
                    waitForEndOfSoundclip = audioSource.clip.length;
                    break;
                }
            case "walk":
                {
                    charAni.CrossFade("walk", 0.0001f);

                    //Damit reibungslose WalkingSounds
                    if (waitForEndOfSoundclip >= audioSource.clip.length)
                    {
                        audioSource.PlayOneShot(walkingSound, 1f);

                        waitForEndOfSoundclip = 0;
                    }
                    break;
                }
            case "swim":
                {
                    charAni.CrossFade("swim", 0.0001f);
                    audioSource.Stop();
                    waitForEndOfSoundclip = audioSource.clip.length;
                    break;
                }
            //Falls Befehlseingabe nicht stimmt, soll "idle" angesteuert werden
            default:
                {
                    // Unknown commands fall back to idle, but the sound timer is not reset here.
                    charAni.CrossFade("idle", 0.0001f);
                    audioSource.Stop();
                    break;
                }

        }

    }
}
