/*
 * Orbits the main camera around the player (tag "Player"). Each LateUpdate the "Mouse X" and
 * "Mouse Y" axes turn it, and it stands behind the player at cameraDistanceFromPlayer. While
 * cameraInMira is 1 it stands at cameraDistanceInMira; at 0 cameraDistanceFromPlayer goes back to
 * salvamira, the distance that WeaponGunFire saves while not aiming. LockOn turns it off while it
 * holds the camera, and writes the rotation back before turning it on.
 */
using UnityEngine;

public class OrbitingCamera : MonoBehaviour
{
    public float xAxisRotation;
    public float yAxisRotation;
    public Quaternion cameraRotationFull;
    public float cameraDistanceFromPlayer = 4;
    public float cameraDistanceInMira = 1;
    public float salvamira;
    public int cameraInMira;

    private Transform giocatore;

    void Start()
    {
        giocatore = GameObject.FindWithTag("Player").transform;
        salvamira = cameraDistanceFromPlayer;
    }

    void LateUpdate()
    {
        yAxisRotation += Input.GetAxis("Mouse X");
        xAxisRotation += Input.GetAxis("Mouse Y");
        cameraRotationFull = Quaternion.Euler(xAxisRotation, yAxisRotation, 0);

        float distanza = cameraDistanceInMira;
        if (cameraInMira == 0)
        {
            cameraDistanceFromPlayer = salvamira;
            distanza = cameraDistanceFromPlayer;
        }

        transform.rotation = cameraRotationFull;
        transform.position = giocatore.position - cameraRotationFull * Vector3.forward * distanza;
    }
}
