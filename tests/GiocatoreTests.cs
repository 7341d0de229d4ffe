/*
 * Drives the full player rig from Scena.Giocatore, or a bare LogicControl, UnitPlayer or
 * ControlloMovimentiAdam object, with scripted axes, buttons, keys and animation-event messages.
 * It then checks positions, animator parameters and console output. Input is set before Frames so
 * the simulated frames that follow read it, and results are read only after those frames. Expected
 * distances follow from the frame step: 50 default frames make one simulated second.
 */
using UnityEngine;
using Xunit;

public class GiocatoreTests : Scena
{
    [Fact]
    public void GliAssiMuovonoIlGiocatoreNellaDirezioneDellaCameraELoSprintLoAccelera()
    {
        Giocatore();
        // A 90 degree orbit turns camera-forward onto +x, so forward input must move the player
        // along x and leave z at 0.
        orbita.yAxisRotation = 90;
        Input.SetAxis("Vertical", 1);
        // 50 frames of 0.02 s make one second; the range 3 to 4.5 leaves room around that second
        // of walking.
        Frames(50);
        float camminando = giocatore.transform.position.x;
        Assert.InRange(camminando, 3, 4.5);
        Assert.Equal(0, giocatore.transform.position.z, 3);
        Assert.False(camera.GetComponent<EffettiCamera>().dofSprintAttivo);

        Input.SetButton("sprint", true);
        Frames(50);
        // The sprint second must add more than one and a half times the walked distance, not just
        // any gain.
        Assert.True(giocatore.transform.position.x - camminando > 1.5f * camminando);
        Assert.True(camera.GetComponent<EffettiCamera>().dofSprintAttivo);

        // With zero health the next frame must log the death and leave x where it was, even though
        // Vertical is still held.
        controllo.Health = 0;
        float morto = giocatore.transform.position.x;
        Assert.Contains("morto", Log(() => Frames()));
        Assert.Equal(morto, giocatore.transform.position.x);
    }

    [Fact]
    public void IlSaltoStaccaDaTerraLaGravitaRiportaGiùEFurtivoSiAlterna()
    {
        Giocatore();
        Frames();
        Premi("jump");
        Frames(5);
        // Five frames (0.1 s) after the press the body must be above 0.3; 50 more frames must
        // bring it back exactly to 0 with jumping cleared.
        Assert.True(giocatore.transform.position.y > 0.3f);
        Assert.True(animator.GetBool("jumping"));
        Frames(50);
        Assert.Equal(0, giocatore.transform.position.y);
        Assert.False(animator.GetBool("jumping"));

        // Each sneak press toggles the flag, and no extra frames are needed between presses
        // because Premi plays one frame itself.
        Premi("sneak");
        Assert.True(animator.GetBool("sneaking"));
        Premi("sneak");
        Assert.False(animator.GetBool("sneaking"));
        giocatore.transform.position = Vector3.up;
        Frames(2);
        // Two 0.02 s frames from height 1 must end at 0.976, so the fall is checked by value, not
        // only by direction.
        Assert.Equal(0.976, giocatore.transform.position.y, 3);
    }

    [Fact]
    public void GliEventiDiAnimazioneFannoCiòCheNominano()
    {
        Giocatore();
        Arma("Weapons/OneHandMelee/0");
        Frames(10);
        // Equipping picks up the weapon that Arma stored in Resources, whose blade collider starts
        // disabled.
        equip.RicezioneArmaEquipaggiata(1, 0);
        BoxCollider lama = equip.ArmaOggettoEquipaggiata.GetComponent<BoxCollider>();
        giocatore.SendMessage("AttivaTriggerArma");
        Assert.True(lama.enabled);
        giocatore.SendMessage("DisattivaTriggerArma");
        Assert.False(lama.enabled);
        giocatore.SendMessage("ProssimoAtk");
        Assert.True(mischia.prossimoAttacco);
        giocatore.SendMessage("FinisciAttacco");
        Assert.False(mischia.prossimoAttacco);
        Assert.True(animator.GetBool("Allowed"));

        giocatore.SendMessage("VelocitaInMiraOn");
        Input.SetAxis("Vertical", 1);
        Frames();
        // 0.02 in one 0.02 s frame is 1 unit per second, the speedMira set by Giocatore.
        Assert.Equal(0.02, giocatore.transform.position.z, 3);
        giocatore.SendMessage("VelocitaInMiraOff");
        Frames();
        // After Off the same kind of frame adds 0.08 (0.1 minus 0.02), 4 units per second,
        // matching speedminima.
        Assert.Equal(0.1, giocatore.transform.position.z, 3);
    }

    [Fact]
    public void LogicControlPassaGliAssiAllAnimatorCambiaOggettoEUsaIlRootMotion()
    {
        Oggetto("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        GameObject adam = Oggetto("Adam");
        Animator animatore = adam.AddComponent<Animator>();
        Rigidbody corpo = adam.AddComponent<Rigidbody>();
        Transform[] oggetti = { Oggetto("Bastone").transform, Oggetto("Pistola").transform };
        Con<LogicControl>(adam, "inventario", oggetti, "velocityadjuster", 2);
        Input.SetAxis("Vertical", 1);
        animatore.deltaPosition = new Vector3(0, 0, 0.1f);
        Frames();
        Assert.Equal(1, animatore.GetFloat("Speed"));
        // 10 equals the 0.1 root-motion step over the 0.02 s frame (5) times velocityadjuster 2.
        Assert.Equal(10, corpo.velocity.z, 3);

        // Alpha2 picks the second inventory entry: its object is shown, the first is hidden and
        // the Pistola flag is set.
        Premi(KeyCode.Alpha2);
        Frames();
        Assert.True(animatore.GetBool("Pistola"));
        Assert.True(oggetti[1].gameObject.activeSelf);
        Assert.False(oggetti[0].gameObject.activeSelf);
    }

    [Fact]
    public void LogicControlSiAccucciaSecondoLoStatoAttaccaMiraEContaLeMunizioni()
    {
        Oggetto("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        GameObject adam = Oggetto("Adam");
        Animator animatore = adam.AddComponent<Animator>();
        adam.AddComponent<Rigidbody>();
        Con<LogicControl>(adam, "inventario", new[] { Oggetto("Bastone").transform, Oggetto("Pistola").transform });
        animatore.Play("Run");
        // Crouch depends on the current animator state: it is ignored in Run, set from Idle and
        // cleared from CrouchLoop.
        Premi("crouch");
        Assert.False(animatore.GetBool("crouch"));
        animatore.Play("Idle");
        Premi("crouch");
        Assert.True(animatore.GetBool("crouch"));
        animatore.Play("CrouchLoop");
        Premi("crouch");
        Assert.False(animatore.GetBool("crouch"));

        Premi(KeyCode.Alpha3);
        animatore.Play("Idle");
        Premi("Attack1");
        Assert.True(animatore.GetBool("Attack1"));
        Premi("Attack2");
        Assert.True(animatore.GetBool("Attack2"));

        Premi(KeyCode.Alpha2);
        Frames();
        // Holding Attack2 with the pistol selected raises Mira; releasing it at the end clears it.
        Input.SetButton("Attack2", true);
        Frames();
        Assert.True(animatore.GetBool("Mira"));
        animatore.Play("Aim");
        Premi("Attack1");
        // In Aim the first Attack1 gives Ammo -1 and the second gives 12; only these two values
        // are checked.
        Assert.Equal(-1, animatore.GetInteger("Ammo"));
        Premi("Attack1");
        Assert.Equal(12, animatore.GetInteger("Ammo"));
        Input.SetButton("Attack2", false);
        Frames();
        Assert.False(animatore.GetBool("Mira"));
    }

    [Fact]
    public void IlControlloDelPlayerSegnalaCiòCheMancaEPesaIlSecondoLayer()
    {
        GameObject adam = Oggetto("Adam");
        Animator animatore = adam.AddComponent<Animator>();
        animatore.layerCount = 2;
        adam.AddComponent<ControlloMovimentiAdam>();
        Oggetto("Eva").AddComponent<ControlloMovimentiAdam>();
        // Adam has no CharacterController and Eva has neither component, so between them one frame
        // must log both messages; the layer weight is read on Adam's two-layer animator.
        string log = Log(() => Frames());
        Assert.Contains("manca il Character controller", log);
        Assert.Contains("manca l'Animator", log);
        Assert.Equal(1, animatore.GetLayerWeight(1));
    }

    [Fact]
    public void FuocoEFire2ConcatenanoLaComboNellaFinestraFinoAMaxComboPoiIlCooldown()
    {
        Giocatore();
        Frames(2);
        Premi("fire");
        // A first fire opens the combo, and fire2 before ProssimoAtk must not extend it.
        Assert.Equal(1, mischia.comboCount);
        Assert.True(animator.GetBool("atkLeggero") && animator.GetBool("comboIniziata"));
        Premi("fire2");
        Assert.Equal(1, mischia.comboCount);

        giocatore.SendMessage("ProssimoAtk");
        Premi("fire2");
        Assert.Equal(2, mischia.comboCount);
        Assert.True(animator.GetBool("atkPesante"));
        giocatore.SendMessage("ProssimoAtk");
        Premi("fire");
        // With maxCombo 2 a third chained attack leaves the count at 2.
        Assert.Equal(2, mischia.comboCount);

        giocatore.SendMessage("FinisciAttacco");
        Premi("fire");
        // Right after FinisciAttacco a press resets the count to 0; six frames later (0.12 s, past
        // delayMelee 0.05) a press starts a new combo.
        Assert.Equal(0, mischia.comboCount);
        Frames(6);
        Premi("fire");
        Assert.Equal(1, mischia.comboCount);

        giocatore.SendMessage("FinisciAttacco");
        Input.SetButton("parata", true);
        Assert.Contains("Parando", Log(() => Frames()));
    }

    [Fact]
    public void LUnitaGiraColMouseLimitaIlBeccheggioCorreSaltaSoloDaTerraERicade()
    {
        Oggetto("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        GameObject unita = Oggetto("Unita");
        unita.AddComponent<CharacterController>();
        unita.AddComponent<UnitPlayer>();
        Input.SetAxis("Mouse X", 10);
        Input.SetAxis("Mouse Y", 100);
        // One 0.1 s frame with Mouse X 10 gives a yaw of 90, while Mouse Y 100 stops the camera
        // pitch at 315, that is -45.
        Frames(1, 0.1f);
        Assert.Equal(90, unita.transform.eulerAngles.y, 3);
        Assert.Equal(new Vector3(315, 90, 0).ToString(), Camera.main.transform.eulerAngles.ToString());
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", -10);
        Input.SetAxis("Vertical", 1);
        Frames(1, 0.1f);
        // Mouse Y -10 moves the pitch from 315 to 325, and Vertical 1 advances 0.3 along x, the
        // facing after the 90 degree yaw.
        Assert.Equal(325, Camera.main.transform.eulerAngles.x, 3);
        Assert.Equal(new Vector3(0.3f, 0, 0).ToString(), unita.transform.position.ToString());
        Input.SetAxis("Mouse Y", 0);
        Input.SetKey(KeyCode.LeftShift, true);
        Frames(1, 0.1f);
        // LeftShift makes the same 0.1 s frame add 0.6, twice the walking step.
        Assert.Equal(new Vector3(0.9f, 0, 0).ToString(), unita.transform.position.ToString());

        Input.SetAxis("Vertical", 0);
        Input.SetKey(KeyCode.Space, true);
        Frames(2, 0.1f);
        // Two 0.1 s frames with Space held reach y 0.4; three more after release bring it back to
        // 0.
        Assert.Equal(0.4f, unita.transform.position.y, 3);
        Input.SetKey(KeyCode.Space, false);
        Frames(3, 0.1f);
        Assert.Equal(0, unita.transform.position.y);
    }
}
