/*
 * The properties that a firearm prefab carries; EquipSystem copies them into WeaponGunFire.
 * tipoArmaFuoco 1 shoots one round at the screen's centre, 2 a spread of colpiSparatiAllaVolta.
 */
using UnityEngine;

public class ArmiFuocoProprietà : MonoBehaviour
{
    public byte tipoArmaFuoco;
    public byte colpiSparatiAllaVolta;
    public float offsetX;
    public RuntimeAnimatorController animatoreDaUsare;
    public int dannoArma;
    public byte tipoMunizioniUsate;
    public string nomeArma;
    public float rateoArma;
    public GameObject bulletHole;
    public float distanzaFuoco;
    public float rinculo;
    public AudioClip suonoArma;
}
