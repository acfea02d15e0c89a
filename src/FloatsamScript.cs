using UnityEngine;

public class FloatsamScript : MonoBehaviour
{
    private AudioSource audioSource;
    private float objectSpeed = 1;
    private bool collision;
    private string myName;

    void Start()
    {
        // The sound is taken from the parent spawner, so it still plays after this object is
        // destroyed.
        audioSource = gameObject.transform.parent.GetComponent<AudioSource>();

        // Any object whose name contains "Fish" is a fish; every other one is a branch.
        if (gameObject.name.Contains("Fish"))
        {
            myName = "Fish";
        }
        else
        {
            myName = "Branch";
        }
    }

    void Update()
    {
        //Stehenbleiben beim Inselkontakt
        if (collision)
        {
            // Stopped until something other than the player or the island touches it.
            objectSpeed = 0;
        }
        //In diese Richtung schwimmen die Prefabs! Einzige Stelle in der man das aendern kann bzw. evt muss
        else
        {
            // Floats toward the world origin; the island is expected there.
            transform.LookAt(Vector3.zero);

            transform.Translate(Vector3.forward * Time.deltaTime * objectSpeed);
        }
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        //Schwimmende Gegenstände einsammeln
        if (collisionInfo.transform.name == "Char")
        {
            audioSource.Play();

            switch (myName)
            {
                case "Fish":
                    GameMaster.fishCounter++;

                    Destroy(gameObject); //Prefabs löschen
                    break;

                case "Branch":
                    GameMaster.branchCounter++;

                    Destroy(gameObject);
                    break;
                default:
                    Debug.Log("Es ist beim Einsammeln ein Problem aufgetreten.");
                    break;
            }
        }
        //Stehenbleiben beim Kontakt mit Inseln, sonst zu diesen hinfahren       
        else if (collisionInfo.transform.name == "Island")
        {
            collision = true;
        }
        else
        {
            // Touching anything other than the player or the island lets it drift again.
            collision = false;
            objectSpeed = 1;
        }
    }
}
