/*
 * Fades a Light toward maxintensity at night and toward zero by day, using the time and thresholds
 * of the CicloDayNight on CicloGiornoNotte.
 */
using UnityEngine;

public class LuciNight : MonoBehaviour
{
    public float maxintensity;
    public float speed;
    public float t;

    private CicloDayNight CicloGN;

    // Use this for initialization
    void Start ()
    {
        CicloGN = GameObject.Find("CicloGiornoNotte").GetComponent<CicloDayNight>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Night runs from Tramonto onward or from 0 until Alba; each frame closes speed times
        // deltaTime of the remaining gap.
        if ( CicloGN._TempoGiornaliero >= CicloGN.Tramonto || (CicloGN._TempoGiornaliero >= 0 && CicloGN._TempoGiornaliero < CicloGN.Alba) )
        {
          
            GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, maxintensity, speed * Time.deltaTime);
        }
        else if (CicloGN._TempoGiornaliero >= CicloGN.Alba && CicloGN._TempoGiornaliero < CicloGN.Tramonto)
        {
            GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, 0, speed * Time.deltaTime);
        }
	}
}
