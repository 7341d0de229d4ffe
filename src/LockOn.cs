/*
 * Keeps a list of enemies inside this object's trigger. Pressing Tab takes the main camera away
 * from OrbitingCamera and aims it at one of those enemies. Each frame, GuardaNemico moves through
 * the targets, places the camera at cameraPoint and the marker on the current target, while
 * InizioLerping and Lerping in FixedUpdate turn the camera smoothly to a new target. UscitaLockOn
 * hands the camera back when the list is empty or Backslash is pressed. The index i, guarda,
 * boolLerp and cooldownLockDown carry the state between these steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockOn : MonoBehaviour
{
    public float tempoLerping;

    Quaternion posizioneIniziale;

    //Bool Lerping
    bool boolLerp = false;
    Quaternion rotationCamera;
    Quaternion rotationCameraLerped;
    float tempoPassatoInizioLerp;

    [SerializeField] Transform giocatore;
    [SerializeField] LogicControl2 giocatoreControllo;
    [SerializeField] int i;
    bool guarda;
    Vector3 spriteLookAt;
    public Transform graphicTarget;
    public Transform cameraPoint;
    Vector3 cameraLookAt;
    [SerializeField] OrbitingCamera scriptOrbitaCamera;
    /// <summary>
    /// False while a turn is running, so Tab cannot pick another target until Lerping finishes.
    /// </summary>
    [SerializeField] bool cooldownLockDown;
    public int test;

    [SerializeField] List<Transform> listaNemiciArea = new List<Transform>();

    void Start()
    {
        cooldownLockDown = true;
        // -1 means no target is chosen yet; the first Tab press raises it to 0.
        i = -1;
        scriptOrbitaCamera = Camera.main.GetComponent<OrbitingCamera>();
        giocatoreControllo = giocatore.GetComponent<LogicControl2>();
    }

    void Update()
    {
        test = listaNemiciArea.Count;
        // This Tab press is still down when GuardaNemico runs below in the same frame, so it also
        // moves i from -1 to 0 and starts turning toward the first enemy.
        if (!guarda && Input.GetKeyDown(KeyCode.Tab) && listaNemiciArea.Count != 0)
        {
            graphicTarget.gameObject.SetActive(true);
            guarda = true;
            i = -1;

        }

        if (guarda)
        {
            GuardaNemico();



        }
    }

    /// <summary>
    /// Lerping reads Time.time, so running it in FixedUpdate changes only how often the rotation
    /// updates, not how long the turn lasts.
    /// </summary>
    void FixedUpdate()
    {
        if (boolLerp)
        {
            Lerping();
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Nemico")
        {
            listaNemiciArea.Add(other.GetComponent<Transform>());

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Nemico")
        {
            listaNemiciArea.Remove(other.GetComponent<Transform>());
        }
    }


    void OnTriggerStay(Collider other)
    {
        // Enemies retagged NemicoMorto while still inside the trigger are removed here, because
        // they stay inside and never trigger an exit.
        if (other.gameObject.tag == "NemicoMorto")
        {
            listaNemiciArea.Remove(other.GetComponent<Transform>());
        }
    }

    void GuardaNemico()
    {
        giocatoreControllo.LockOnMode = true;

        if (cooldownLockDown && Input.GetKeyDown(KeyCode.Tab))
        {
            // Moves forward and wraps around: with three enemies i goes 0, 1, 2, then 3 is reset
            // to 0.
            if (i < listaNemiciArea.Count)
            {
                i++;
            }
            if (i >= listaNemiciArea.Count)
            {
                i = 0;
            }

            posizioneIniziale = Camera.main.transform.rotation;

            cooldownLockDown = false;

            InizioLerping();
        }



        // If the list shrank past the targeted enemy, i is now Count or more; moving it to the last
        // index keeps it valid and turns toward the new last enemy.
        if (i >= listaNemiciArea.Count && listaNemiciArea.Count > 0)
        {
            i = listaNemiciArea.Count - 1;
            posizioneIniziale = Camera.main.transform.rotation;
            InizioLerping();
        }

        if(listaNemiciArea.Count == 0 || Input.GetKeyDown(KeyCode.Backslash))
        {
            UscitaLockOn();
        }

        // UscitaLockOn above clears guarda, so nothing below runs in the frame lock-on ends.
        if (guarda)
        {
            scriptOrbitaCamera.enabled = false;
            Camera.main.transform.position = cameraPoint.transform.position;

            RotazioneSprite();

            // While a turn is running, Lerping controls the rotation; otherwise the camera points
            // straight at the target every frame.
            if (!boolLerp)
            {
                SeguiRotazionePerNemico();
            }

            Debug.Log("Guardo" + listaNemiciArea[i].name);


        }
    }

    void SeguiRotazionePerNemico()
    {
        cameraLookAt = listaNemiciArea[i].transform.position - Camera.main.transform.position;
        rotationCamera = Quaternion.LookRotation(cameraLookAt);
        Camera.main.transform.rotation = rotationCamera;
    }

    void InizioLerping()
    {

        cameraLookAt = listaNemiciArea[i].transform.position - Camera.main.transform.position;
        rotationCamera = Quaternion.LookRotation(cameraLookAt);

        boolLerp = true;
        tempoPassatoInizioLerp = Time.time;

    }

    void Lerping()
    {
        float tempoTrascorso = Time.time - tempoPassatoInizioLerp;
        // The fraction of the turn done: with tempoLerping 0.5 and 0.25 s elapsed it is 0.5; Slerp
        // clamps values above 1, so the last step lands exactly on the target rotation.
        float percentualeRotazione = tempoTrascorso / tempoLerping;

        rotationCameraLerped = Quaternion.Slerp(posizioneIniziale, rotationCamera, percentualeRotazione);
        Camera.main.transform.rotation = rotationCameraLerped;

        if (percentualeRotazione >= 1.0f)
        {
            boolLerp = false;
            cooldownLockDown = true;
            percentualeRotazione = 0.0f;
        }

    }

    void UscitaLockOn()
    {
        i = -1;
        cooldownLockDown = true;
        boolLerp = false;
        Quaternion camRotMem = Camera.main.transform.rotation;
        scriptOrbitaCamera.enabled = true;
        // Copies the current camera rotation into the orbit script's rotation fields as it is
        // turned back on.
        scriptOrbitaCamera.xAxisRotation = camRotMem.eulerAngles.x;
        scriptOrbitaCamera.yAxisRotation = camRotMem.eulerAngles.y;
        scriptOrbitaCamera.cameraRotationFull = camRotMem;
        graphicTarget.transform.position = new Vector3(0, 0, 0);
        graphicTarget.gameObject.SetActive(false);
        giocatoreControllo.LockOnMode = false;

        guarda = false;
    }

    void RotazioneSprite()
    {
        graphicTarget.transform.position = listaNemiciArea[i].transform.position;
        spriteLookAt = giocatore.position - graphicTarget.position;

        Quaternion spriteRot = Quaternion.LookRotation(spriteLookAt);

        // Setting the x and z parts to zero leaves only a turn about the vertical axis, so the
        // marker faces the player without tilting.
        spriteRot.z = 0.0f;
        spriteRot.x = 0.0f;
        graphicTarget.rotation = spriteRot;

    }
}
