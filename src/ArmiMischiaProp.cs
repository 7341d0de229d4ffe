/*
 * The properties that a melee weapon prefab carries; EquipSystem copies them into WeaponMelee.
 */
using UnityEngine;

public class ArmiMischiaProp : MonoBehaviour
{
    public float delay;
    public byte tipoArma;
    public string nomeArma;
    public int dannoArma;
    public float velocitàArma;
    public GameObject hitHole;

    public AudioClip colpo;
    public AudioClip swingLeggero;
    public AudioClip swingPesante;
    public AudioClip parata;
}
