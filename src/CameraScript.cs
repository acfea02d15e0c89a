using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public Transform target;
    private Transform dolly;
    private float mouseInput;

    void Start()
    {
        dolly = transform.parent;
    }

    void Update()
    {
        // Horizontal mouse movement, doubled, is the orbit angle in degrees for this frame.
        mouseInput = Input.GetAxis("Mouse X") * 2;


        //Der Kamerawagen folgt immer der Position des Ziels
        dolly.position = target.position;

        //Die Kamera soll den Charakter immer anvisieren
        transform.LookAt(target);

        //Die Kamera wird um den PC gedreht
        transform.RotateAround(target.position, Vector3.up, mouseInput);
    }

}
