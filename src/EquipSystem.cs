/*
 * Equips weapons by a type code, where 0 to 3 are melee and higher codes are firearms.
 * RicezioneArmaEquipaggiata destroys the held weapon object and instantiates a prefab from a
 * Resources folder chosen by the code. It attaches the prefab to the hand, copies the prefab's
 * property component onto the WeaponMelee or WeaponGunFire on this GameObject, and enables that
 * one while disabling the other. Start makes the same component choice from the serialized
 * armaEquipaggiata. munizioniInventario holds ammo counts indexed by ammo type, which
 * WeaponGunFire reads and lowers through RiduzioneMunizioni.
 */
using UnityEngine;

public class EquipSystem : MonoBehaviour 
{
    [SerializeField] private int armaEquipaggiata;

    public string stringaID;

    [SerializeField]private GameObject armaOggettoEquipaggiata;
    [SerializeField]private GameObject manoAdam;

    private GameObject istanzaArma;
    //gestioneArmi
    [SerializeField]private WeaponGunFire armaFuoco;
    [SerializeField]private WeaponMelee armaMischia;
    //proprietàArmaFuoco
    [SerializeField]private ArmiFuocoProprietà armiProp;
    //proprietàArmiMischia
    [SerializeField]private ArmiMischiaProp armiMischiaProp;

    //provvisorio
    public int[] munizioniInventario;
    private int i;

    public GameObject ArmaOggettoEquipaggiata
    {
        get
        {
            return armaOggettoEquipaggiata;
        }
        set 
        {
            armaOggettoEquipaggiata = value;
        }
    }

    public int ArmaEquipaggiata 
    {
        get
        {
            return armaEquipaggiata;
        }
        set
        {
            armaEquipaggiata = value;
        }
    }

	// Use this for initialization
	void Start () 
    {
  
        //inizializzazioni
        armaFuoco = gameObject.GetComponent<WeaponGunFire>();
        armaMischia = gameObject.GetComponent<WeaponMelee>();

        //controllo
        if(armaFuoco == null || armaMischia == null )
        {
            Debug.Log("Attenzione! I componenti 'WeaponGunFire', 'WeaponMelee'e 'EquipSystem' devono trovarsi nello stesso Gameobject! ");
        }


        // Codes 0 to 3 enable melee and 4 to 6 enable firearms; any other value leaves both
        // components as they were.
        if(armaEquipaggiata >= 0 && armaEquipaggiata < 4)
        {
            if(armaFuoco) armaFuoco.enabled = false;
            if(armaMischia) armaMischia.enabled = true; 
        }

        if(armaEquipaggiata >= 4 && armaEquipaggiata < 7)
        {
            if(armaMischia) armaMischia.enabled = false;
            if(armaFuoco) armaFuoco.enabled = true;
        }
	}
	
    public void RicezioneArmaEquipaggiata(int tipoarmaEquipaggiata, int ID_Arma)
    {    
        // The ID becomes the prefab's name inside the type's folder, so type 1 with ID 0 loads
        // "Weapons/OneHandMelee/0".
        stringaID = ID_Arma.ToString();
        Debug.Log(stringaID);
        Debug.Log(tipoarmaEquipaggiata.ToString());
        if(armaOggettoEquipaggiata != null)
        {
            Destroy(armaOggettoEquipaggiata);
        }
  
        switch(tipoarmaEquipaggiata)
        {
            case 0:
               istanzaArma = Instantiate(Resources.Load("Weapons/BareHands/" + stringaID))as GameObject;
            break;
            case 1:
               istanzaArma = Instantiate(Resources.Load("Weapons/OneHandMelee/" + stringaID))as GameObject;
            break;
            case 2:
              istanzaArma = Instantiate(Resources.Load("Weapons/TwoHandsMelee/" + stringaID))as GameObject;
            break;
            case 3:
              istanzaArma = Instantiate(Resources.Load("Weapons/UltraHandMelee/" + stringaID))as GameObject;
            break;
            case 4:
              istanzaArma = Instantiate(Resources.Load("Weapons/OneHandFire/" + stringaID)) as GameObject;
            break;
            case 5:
              istanzaArma = Instantiate(Resources.Load("Weapons/TwoHandFire/" + stringaID)) as GameObject;
            break;

        }

        // The weapon is parented to the hand, centred on it, and given the hand's local rotation.
        istanzaArma.transform.parent = manoAdam.transform;
        istanzaArma.transform.localPosition = Vector3.zero;
        istanzaArma.transform.localRotation = manoAdam.transform.localRotation;
        armaOggettoEquipaggiata = istanzaArma.gameObject;
        
        // Types 0 to 3 take the melee branch. Every other value, including 4 and 5, takes the
        // firearm branch and reads an ArmiFuocoProprietà from the prefab.
        if (tipoarmaEquipaggiata >= 0 && tipoarmaEquipaggiata < 4)
        {
            if(armaFuoco) armaFuoco.enabled = false;
            armaMischia.enabled = true;
            armiMischiaProp = istanzaArma.GetComponent<ArmiMischiaProp>(); 

            armaMischia.delayMelee = armiMischiaProp.delay;
            armaMischia.attualeDelay = 0;
            armaMischia.tipoArma = armiMischiaProp.tipoArma;
            armaMischia.nomeArma = armiMischiaProp.nomeArma;
            armaMischia.dannoArma = armiMischiaProp.dannoArma;
            armaMischia.velocitàArma = armiMischiaProp.velocitàArma;
            armaMischia.hitHole = armiMischiaProp.hitHole;
            armaMischia.suonoColpo = armiMischiaProp.colpo;
            armaMischia.suonoSwing1 = armiMischiaProp.swingLeggero;
            armaMischia.suonoSwing2 = armiMischiaProp.swingPesante;
            armaMischia.suonoParata = armiMischiaProp.parata;
        }

        else
        {
            armaFuoco.enabled = true; 
            if(armaMischia) armaMischia.enabled = false;
            armiProp = istanzaArma.GetComponent<ArmiFuocoProprietà>();

            // tipoArmaFuoco 0 is reported because WeaponGunFire.Spara fires only when TipoFuoco is
            // above 0.
            if(armiProp.tipoArmaFuoco == 0) 
            {
                Debug.LogWarning("Il tipo dell'arma non è valido! (modificare membro tipoArmaFuoco nella proprietà arma");
            }

            armaFuoco.TipoFuoco = armiProp.tipoArmaFuoco;
            // Type 2 casts a spread, so it needs at least two rays per shot. Otherwise
            // MunizioniAllaVolta and OffsetX keep whatever values they held before.
            if(armiProp.tipoArmaFuoco == 2)
            {
                if(armiProp.colpiSparatiAllaVolta > 1)
                {
                    armaFuoco.MunizioniAllaVolta = armiProp.colpiSparatiAllaVolta;
                    if(armiProp.offsetX == 0)
                    {
                        Debug.LogWarning("L'offset dei colpi è zero!");
                    }
                    armaFuoco.OffsetX = armiProp.offsetX;

                }
                else
                {
                    Debug.LogError("Arma di Tipo 2 con meno di 2 colpi sparati alla volta! Impostare Tipo 1 o aumentare i colpi sparati alla volta");
                }

            }

            armaFuoco.AnimatoreDaUsare = armiProp.animatoreDaUsare;                                         
            armaFuoco.DannoArma = armiProp.dannoArma;                                                         
            armaFuoco.TipoMunizioniUsate = armiProp.tipoMunizioniUsate;                                     
            armaFuoco.NomeArma = armiProp.nomeArma;                                                            
            armaFuoco.RateoArma = armiProp.rateoArma;                                                          
            // Setting RateoAttuale equal to RateoArma lets the new weapon fire at once, since
            // Spara fires only when the two are equal.
            armaFuoco.RateoAttuale = armaFuoco.RateoArma;                                                   
            armaFuoco.BulletHolePrefab = armiProp.bulletHole;                                            
            armaFuoco.DistanzaArmaFuoco = armiProp.distanzaFuoco;                                          
            armaFuoco.ForzaRinculo = armiProp.rinculo;                                                   
            armaFuoco.SuonoSparo = armiProp.suonoArma;
              
        }
       
        armiProp = null;
        armiMischiaProp = null;
    }

    /// <summary>
    /// Removes one round from the slot for this ammo type. There is no lower bound here;
    /// WeaponGunFire.Spara checks that the count is above 0 before calling.
    /// </summary>
    public void RiduzioneMunizioni(byte munizioniScalare)
    {
        munizioniInventario[munizioniScalare] -= 1;
    }
}
