using UnityEngine;

public class SpawnScript : MonoBehaviour
{
    public bool fish;
    public bool branch;
    public int amountOfSpawn; //in Ersteller einstellbar
    public int timeForSpawn; //in Ersteller einstellbar
    public GameObject myPrefab;
    public Transform myParent;
    private GameObject instantiatedObject;
    private int spawnCounter;

    private Vector3 myPosition;

    void Start()
    {
        
    }

    void Update()
    {
        //Objektanzahl in der Szene soll den Wert 6 nicht ueberschreiten
        if (Mathf.Repeat((int)GameMaster.gamingTime, Random.Range(2, 8)) == 3 && myParent.childCount <= 5)
        {
            SpawnObjects();
        }
    }

    void SpawnObjects()
    {
        //Pro Spawnfunktion ein paar Objekte spawnen -- via amountOfSpawn einstellbar
        if (spawnCounter < amountOfSpawn)
        {
            spawnCounter++;

            //In uebergeordneter Empty "Spawner" wird der Parameter (die Werte) eingestellt
            myPosition = new Vector3(transform.position.x + Random.Range(-15f, 15f), 0, transform.position.z + Random.Range(-5f, 5f));

            instantiatedObject = (GameObject)Instantiate(myPrefab, myPosition, transform.rotation); //Das Prefab wird an die angegebene Stelle kloniert (spaeter geloescht)
            instantiatedObject.transform.parent = myParent;
        }
        else
        {
            //Falls amountOfSpawn erreicht => Reset
            spawnCounter = 0;
        }
    }
}
