using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Das PC_Controller-Script steuert die Spielfigur
public class PC_Controller : MonoBehaviour
{
    public PC_Movement pcAnimator; //Zugriff auf PC-Script
    public Canvas hungerCanvas;
    private Text hungerText;
    private bool oneErased;
    private Transform child; //Child, bzw. PC modell als Variable speichern
    private float rotateWithKey;
    private float rotateWithMouse;
    private float rotationSpeed = 90f;
    private float walk;
    private float pcSpeed = 4.0f;
    private bool collision;
    private bool hitBottom;
    private bool swimming;
    private Vector3 pcPos;
    private Vector3 pcPos2;
    private Vector3 rayForward; //Raycast Orientierung von vorne, hinten und unten
    private Vector3 rayBack;
    private Vector3 rayDown;
    private Quaternion spawnRotation;

    void Start()
    {
        hungerText = hungerCanvas.transform.GetChild(0).GetComponent<Text>();

        //Zugriff auf die Animaionsscripte des PC's
        child = transform.Find("PC"); //Transform-Variable "child" auf PC-Objekt, das ein Child von der Empty "Char" ist, "einstellen"
        pcAnimator = child.GetComponent<PC_Movement>();

        pcAnimator.Movement("idle");
    }

    void Update()
    {
        rotateWithKey = Input.GetAxis("Horizontal");
        walk = Input.GetAxis("Vertical");

        // Walk input is negated because the model moves along its local back axis.
        Move(rotateWithKey, -walk);

        //Die Funktionen "PCCollision" und "HungerCounter" finden in jedem Frame statt
        PCCollision();
        HungerCounter();

        //Testfunktion: Position wieder auf Anfang
        if (Input.GetKeyDown(KeyCode.X))
        {
            // Debug key that puts the character back at the origin.
            transform.position = Vector3.zero;
        }

    }

    void Move(float _rotateWithKey, float _walk)
    {
        //Bewegungsanimationen in Abhaengigkeit vom Element (Wasser oder Land)
        if (swimming)
        {
            // Translation is blocked while collision is set, but the animation still plays.
            if (_walk != 0)
            {
                if (!collision)
                {
                    transform.Translate(Vector3.back * Time.deltaTime * pcSpeed * _walk);
                }
                pcAnimator.Movement("swim");
            }

            if (_rotateWithKey != 0)
            {
                transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed * _rotateWithKey);
                pcAnimator.Movement("swim");
            }

            // Idle only when both inputs are zero, otherwise the last call above wins.
            if (_rotateWithKey == 0 && _walk == 0)
            {
                pcAnimator.Movement("idle");
            }
        }
        else
        {
            if (_walk != 0)
            {
                if (!collision)
                {
                    transform.Translate(Vector3.back * Time.deltaTime * pcSpeed * _walk);
                }
                pcAnimator.Movement("walk");
            }

            if (_rotateWithKey != 0)
            {
                transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed * _rotateWithKey);
                pcAnimator.Movement("walk");
            }

            if (_rotateWithKey == 0 && _walk == 0)
            {
                pcAnimator.Movement("idle");
            }
        }
    }

    void PCCollision()
    {
        //Variablen für die Raycasts 
        rayForward = transform.TransformDirection(Vector3.back);
        rayBack = transform.TransformDirection(Vector3.forward);
        rayDown = transform.TransformDirection(Vector3.down); //Raycast nach unten

        // The ray starts 0.1 above the feet and reaches 0.2, so it finds ground up to 0.1 below.
        pcPos = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z); //"cast position above position/position.y leicht anheben (0.5f funktioniert auch stabil)
        pcPos2 = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);


        //Raycast nach unten
        RaycastHit hitgroundInfo; //erstellt in diesem Fall eine RaycastHit Information

        if (Physics.Raycast(pcPos, rayDown, out hitgroundInfo, 0.2f))
        {
            //Debuggen
            Debug.DrawRay(pcPos, Vector3.down, Color.red);

            // Objects tagged NoCollision neither hold the character up nor change the swimming
            // state.
            if (hitgroundInfo.transform.tag != "NoCollision")
            {
                //Spawnt den PC an der Position des Raycast's  - somit minimale Hoehenaenderung manchmal moeglich
                transform.position = hitgroundInfo.point;

                //Schwimmen aktivieren und deaktivieren bei Bodenberührung
                if (hitgroundInfo.transform.name == "Sea")
                {
                    swimming = true;
                }
                else
                {
                    swimming = false;
                }
            }

        }
        else
        {
            //Falls sich die Collider nicht (mehr) beruehren...(eig. durch keinen Raycast ueberdeckt, wegen Unendlichkeit)
            transform.Translate(Vector3.down * Time.deltaTime * 9.81f); //Die Pos des PC wird veraendert, Gravitation von 9.81

            //Sicherheitsfunktion, damit Charakter nicht auf Unendlich faellt
            if (transform.position.y < -8)
            {
                SceneManager.LoadScene("Lost_Drown");
            }
        }
    }


    void HungerCounter()
    {
        //Alle 20 Sekunden verliert der Spieler einen Fisch
        if (Mathf.Repeat((int)GameMaster.gamingTime, 20) == 0)
        {
            if (!oneErased)
            {
                GameMaster.hungerCounter--;

                oneErased = true;
            }
        }
        else
        {
            oneErased = false;
        }

        hungerText.text = GameMaster.hungerCounter.ToString();

        //Die Text-Anzeige wird rot, wenn zu wenig Fische gefangen wurden
        if (GameMaster.hungerCounter < 5)
        {
            hungerText.color = Color.red;
        }
        else
        {
            hungerText.color = Color.black;
        }

        //Spieler hat nichts mehr zu essen
        if (GameMaster.hungerCounter < 1)
        {
            SceneManager.LoadScene("Lost_Hunger");
        }
    }

}
