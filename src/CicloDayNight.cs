/*
 * Runs a day-night cycle. Each frame it advances a clock that wraps every DurataGiornoMinuti
 * minutes and turns every sun transform one full turn per cycle. In set bands of the cycle it
 * fades the first sun's light and flare, the skybox tint, the ambient light and the fog between
 * the inspector colours. Start must run first, because it turns Alba and Tramonto from fractions
 * of the cycle into seconds and derives the other times and fade rates from them. Only Suns[0] and
 * FlareSuns[0] are coloured, so both arrays need an entry and Suns[0] needs a Light.
 */
using UnityEngine;

public class CicloDayNight : MonoBehaviour {
	
	public enum TimeStart	{
            Night,
            Day
	}
	
	public enum TimeOfDay {
        Idle,
        Alba,
        Tramonto,
        Sera
	}
	
	private const float SECOND = 1f; 
	private const float MINUTE = 60f; 
	private const float HOUR = 3600f; 
	private const float DAY = 86400f; 
	
	public float DurataGiornoMinuti = 1f;
	
	private Sun[] _sunScript;
	
	public Transform[] Suns;
	public LensFlare[] FlareSuns;
	
	private float _cicloGiornoinSecondi;
	private float _gradoRotazione;

	
	public float _TempoGiornaliero;
	
	private const float ROTAZIONE_PER_SECONDO = 0.004166667f;
	
	public TimeStart TimeBegin;
	
	public TimeOfDay _tod;
	
	public float Alba;
    public float Tramonto;
	
	private float _mezzogiorno;
	private float _mezzanotte;
	private float _pomeriggio;
    private float _lunghezzaMattina;

    private float _lunghezzaSera;
    public float SkyBoxModifier;
	
	private float aum;
	private float aum2;
	private float rateaum;
	
	private float tempolerp;
	private float tempolerp2;
	
	public Color Dawn;
	public Color Bright;
	
	public Color SunRed;
	public Color SunWhite;
	
	public Color AmbientDawn;
	public Color AmbientBright;
	public Color AmbientDark;
	
	public Color FogDawn;
	public Color FogBright;
	public Color FogDark;
	
	public Color SkyDawn;
	public Color SkyNormal;
	public Color SkyNight;
	
	void Start()
	{
		// Assigning all sun scripts here
		_sunScript = new Sun[Suns.Length];
		for (int i = 0; i < Suns.Length; i++)
		{
			Sun singleSun = Suns[i].GetComponent<Sun>();
			if (singleSun == null)
			{
				Debug.LogWarning("Sun Script non trovato! Inserimento...");
				Suns[i].gameObject.AddComponent<Sun>();
				singleSun = Suns[i].GetComponent<Sun>();
			}
			_sunScript[i] = singleSun;
		}
		// Reset diverse variables
		rateaum = 1f;
        Suns[0].GetComponent<Light>().intensity = 0f;
		_tod = TimeOfDay.Idle;
		
		_cicloGiornoinSecondi = DurataGiornoMinuti*MINUTE;
		_TempoGiornaliero = 0f;
		// DAY*ROTAZIONE_PER_SECONDO comes to about 360, so this gives degrees per real second for
		// one turn per cycle. With DurataGiornoMinuti = 1 the cycle is 60 s and the suns turn 6
		// degrees each second.
		_gradoRotazione = (DAY*ROTAZIONE_PER_SECONDO)/_cicloGiornoinSecondi;
		
		RenderSettings.skybox.SetFloat("_Blend", 0f);
		
		// Alba and Tramonto are entered as fractions and scaled to seconds here. Example with a 60
		// s cycle, Alba 0.25 and Tramonto 0.75: Alba 15, Tramonto 45, noon 30, midnight 60,
		// afternoon 37.5, and morning and evening lengths 15 each.
		Alba = Alba*_cicloGiornoinSecondi;
		Tramonto = Tramonto*_cicloGiornoinSecondi;
		_mezzogiorno = (_cicloGiornoinSecondi/2f);
		_mezzanotte = _cicloGiornoinSecondi;
		_pomeriggio = (Tramonto + _mezzogiorno)/2f;
		_lunghezzaMattina = _mezzogiorno-Alba;
		_lunghezzaSera = Tramonto-_mezzogiorno;
		
		// These rates take a lerp factor from 0 to 1 over the morning or evening length; in the
		// example both are 1/15 per second.
		aum  = rateaum/_lunghezzaMattina;
		aum2 = rateaum/_lunghezzaSera;
		
		// Imposto le ambient Light, colori giusti e il fog
		RenderSettings.ambientLight = AmbientDark;
		RenderSettings.fogColor = FogDark;
		
		Suns[0].GetComponent<Light>().intensity = 0f;
		FlareSuns[0].color = SunRed;
		FlareSuns[0].brightness = 0.5f;
		
		 //Giorno o notte?
		
		if (TimeBegin == TimeStart.Day)
		{
			// A day start zeroes the sun's rotation and puts the clock at sunrise; a night start
			// leaves it at 0.
			Suns[0].transform.localEulerAngles = new Vector3(0, 0, 0);
			_TempoGiornaliero = Alba;
		}
	}

    public void Update()
    {
        // Incremento il tempo e lo resetto quando arriva oltre al totale del ciclo
        _TempoGiornaliero += Time.deltaTime;
        if (_TempoGiornaliero > _cicloGiornoinSecondi)
        {
            _TempoGiornaliero -= _cicloGiornoinSecondi;
        }

        // Ruoto tutti i soli con i gradi
        for (int i = 0; i < Suns.Length; i++)
        {
            Suns[i].Rotate(new Vector3(_gradoRotazione, 0, 0) * Time.deltaTime);
        }
        // ---OK! Alba a mezzogiorno---
        if (_TempoGiornaliero > Alba && _TempoGiornaliero < _mezzogiorno)
        {
            // From sunrise to noon, tempolerp reaches 1 at noon, and brightening happens only
            // while intensity is at most 0.5. tempolerp2 is held at 0 so the evening fade starts
            // from its first colour.
            tempolerp += Time.deltaTime * aum;
            tempolerp2 = 0f;
            if (Suns[0].GetComponent<Light>().intensity <= 0.5f)
            {
                Suns[0].GetComponent<Light>().intensity += aum * Time.deltaTime;
                Suns[0].GetComponent<Light>().color = Color.Lerp(Color.black, Bright, tempolerp);
                FlareSuns[0].color = Color.Lerp(SunRed, SunWhite, tempolerp);
                FlareSuns[0].brightness = Mathf.Lerp(0, 1, tempolerp);
                RenderSettings.skybox.SetColor("_Tint", Color.Lerp(SkyNight, SkyNormal, tempolerp));
                RenderSettings.ambientLight = Color.Lerp(AmbientDark, AmbientBright, tempolerp);
                RenderSettings.fogColor = Color.Lerp(FogDark, FogBright, tempolerp);
            }
        }
		// Pomeriggio al Tramonto
		if (_TempoGiornaliero > _pomeriggio &&_TempoGiornaliero < Tramonto)
		{
			// This band is half the evening length, so in the example tempolerp2 reaches about 0.5
			// by sunset. Resetting tempolerp makes the next morning start dark.
			tempolerp2 += Time.deltaTime*aum2;
			tempolerp = 0f;
            if (Suns[0].GetComponent<Light>().intensity > 0f)
			{
                Suns[0].GetComponent<Light>().intensity -= aum2 * Time.deltaTime;
                Suns[0].GetComponent<Light>().color = Color.Lerp(Bright, Dawn, tempolerp2);
				FlareSuns[0].color = Color.Lerp(SunWhite, SunRed, tempolerp2);
				FlareSuns[0].brightness = Mathf.Lerp(1, 0.5f, tempolerp2);
				RenderSettings.ambientLight = Color.Lerp(AmbientBright, AmbientDawn, tempolerp2);
				RenderSettings.fogColor = Color.Lerp(FogBright, FogDawn, tempolerp2);
				RenderSettings.skybox.SetColor("_Tint", Color.Lerp(SkyNormal, SkyDawn, tempolerp2));
			}
		}	
		
		// Night runs from sunset to the cycle's end and from 0 up to sunrise. tempolerp2 keeps
		// growing from its afternoon value, and Color.Lerp clamps it at 1; changes stop once
		// intensity reaches 0.
		if ((_TempoGiornaliero > Tramonto && _TempoGiornaliero < _mezzanotte) || (_TempoGiornaliero > 0f && _TempoGiornaliero < Alba)) 
		{
			tempolerp2 += Time.deltaTime*aum2;
            if (Suns[0].GetComponent<Light>().intensity > 0f)
			{
                Suns[0].GetComponent<Light>().intensity -= aum2 * Time.deltaTime;
				RenderSettings.skybox.SetColor("_Tint", Color.Lerp(SkyDawn, SkyNight, tempolerp2));
                Suns[0].GetComponent<Light>().color = Color.Lerp(SunRed, SkyNight, tempolerp2);
				FlareSuns[0].color = Color.Lerp(FlareSuns[0].color, SunRed, tempolerp2);
				RenderSettings.ambientLight = Color.Lerp(AmbientDawn, AmbientDark, tempolerp2);
				RenderSettings.fogColor = Color.Lerp(FogDawn, FogDark, tempolerp2);
				Debug.Log("NERO");
			}
		}
		// _tod must be set before BlendSkyBox, which picks its formula from it. Once _Blend
		// reaches 1 by day, or 0 after sunset, the state falls to Idle.
		if (_TempoGiornaliero > Alba && _TempoGiornaliero < Tramonto && RenderSettings.skybox.GetFloat("_Blend") < 1)
		{
			_tod = TimeOfDay.Alba;
			BlendSkyBox();
		}
		else if (_TempoGiornaliero > Tramonto && RenderSettings.skybox.GetFloat("_Blend") > 0f)
		{
			_tod = TimeOfDay.Tramonto;
			BlendSkyBox();
		}
		else
		{
			_tod = TimeOfDay.Idle;
		}
	}
	
	private void BlendSkyBox()
	{
		float Blend = 0;
		switch (_tod)
		{
			case TimeOfDay.Alba:
				// Example with SkyBoxModifier 4: at t = 30 the blend is (15/60)*4 = 1.
				Blend = ((_TempoGiornaliero - Alba)/_cicloGiornoinSecondi)*SkyBoxModifier;
				break;
			case TimeOfDay.Tramonto:
				// After sunset the same ramp runs in reverse, from 1 down toward 0.
				Blend = ((_TempoGiornaliero - Tramonto)/_cicloGiornoinSecondi)*SkyBoxModifier;
				Blend = 1f - Blend;
				break;
		}
		RenderSettings.skybox.SetFloat("_Blend", Blend);
	}
}
