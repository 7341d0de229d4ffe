/*
 * Debug GUI whose buttons call EquipSystem.RicezioneArmaEquipaggiata on this GameObject. It draws
 * a melee row and a firearm column, all with weapon ID 0, plus one button that loads firearm type
 * 4 with ID 1.
 */
using UnityEngine;

public class TestArmaEquip : MonoBehaviour {

    public float valorelarghezza = 50;
    public byte tipoArma;
    public float x;
    public float y;
    public EquipSystem sistemaEquipaggiamento;
	// Use this for initialization
	void Start () {

        
        sistemaEquipaggiamento = gameObject.GetComponent<EquipSystem>(); 
	}
	
    
    void OnGUI()
    {
        
        //armeMischia

        if(GUI.Button(new Rect(x, y, 50, 50), "maninude"))
        {
            sistemaEquipaggiamento.RicezioneArmaEquipaggiata(0, 0);
        }

            // Buttons are placed at multiples of valorelarghezza from (x, y). With the default 50
            // and 50-pixel buttons the katana sits at x+100, leaving an empty slot after the first
            // button; the firearm buttons stack downward from y + 2*valorelarghezza.
            if (GUI.Button(new Rect(x + valorelarghezza * 2, y, 50, 50), "katana"))
        {
            sistemaEquipaggiamento.RicezioneArmaEquipaggiata(1, 0);
        }


            if (GUI.Button(new Rect(x + valorelarghezza * 3, y, 50, 50), "spadoneenorme"))
        {
            sistemaEquipaggiamento.RicezioneArmaEquipaggiata(2, 0);
        }


            if (GUI.Button(new Rect(x + valorelarghezza * 4, y, 50, 50), "megaspadone"))
        {
            sistemaEquipaggiamento.RicezioneArmaEquipaggiata(3, 0);
        }

        //armeFuoco

            if (GUI.Button(new Rect(x, y + valorelarghezza * 2, 50, 50), "pistola"))
        {
            sistemaEquipaggiamento.RicezioneArmaEquipaggiata(4, 0);
        }

            if (GUI.Button(new Rect(x, y + valorelarghezza * 3, 50, 50), "shotgun"))
        {
            sistemaEquipaggiamento.RicezioneArmaEquipaggiata(5, 0);
        }
                
     
        
        //oggetti da raccogliere

            if (GUI.Button(new Rect(x, y + valorelarghezza * 4, 50, 50), "oggetto"))
        {
            sistemaEquipaggiamento.RicezioneArmaEquipaggiata(4, 1);
        }
        
    }

}
