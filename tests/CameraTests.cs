/*
 * Camera tests: orbiting with the mouse, pulling in while aiming, and locking on to enemies inside
 * a trigger area. Tab cycles through the targets, and Backslash or an emptied target list gives
 * control back to the orbit camera.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Scena
{
    Transform mirino, primo, secondo;

    [Fact]
    public void IlMouseGiraLaCameraAttornoAlGiocatoreELaMiraLaAvvicina()
    {
        Giocatore();
        Arma("Weapons/OneHandFire/0", 1);
        Input.SetAxis("Mouse X", 90);
        Frames();
        // The axis is reset so later frames stop turning. One frame of 90 swings the camera to x =
        // -4 with a yaw of 90.
        Input.SetAxis("Mouse X", 0);
        Assert.Equal(-4, camera.transform.position.x, 3);
        Assert.Equal(90, camera.transform.eulerAngles.y, 3);

        equip.RicezioneArmaEquipaggiata(4, 0);
        Input.SetButton("fire2", true);
        Frames(2);
        // Aiming with type 4 brings the camera in to x = -0.3, and releasing the button returns it
        // to -4.
        Assert.Equal(-0.3, camera.transform.position.x, 3);
        Input.SetButton("fire2", false);
        Frames();
        Assert.Equal(-4, camera.transform.position.x, 3);
    }

    /// <summary>
    /// Builds a 20 x 2 x 20 trigger area under the player with enemies at x = 3 and x = -3. One
    /// frame lets the area register them, then Tab locks on.
    /// </summary>
    void AreaLockOn()
    {
        Giocatore();
        GameObject area = Oggetto("AreaLockOn", padre: giocatore.transform);
        area.transform.localScale = new Vector3(20, 2, 20);
        Con<BoxCollider>(area, "isTrigger", true);
        mirino = Oggetto("MirinoLockOn").transform;
        Con<LockOn>(area, "giocatore", giocatore.transform, "cameraPoint", Oggetto("Punto", new Vector3(0, 1, -3)).transform,
                 "graphicTarget", mirino, "tempoLerping", 0.1f);
        primo = Nemico(new Vector3(3, 0, 5), 1, Vector3.one).transform;
        secondo = Nemico(new Vector3(-3, 0, 5), 1, Vector3.one).transform;
        Frames();
        Premi(KeyCode.Tab);
    }

    [Fact]
    public void TabAgganciaIlNemicoSuccessivoConUnaRotazioneMorbidaEBackslashRilascia()
    {
        AreaLockOn();
        Assert.False(orbita.enabled);
        Assert.True(controllo.LockOnMode);
        Assert.Equal(new Vector3(0, 1, -3).ToString(), camera.transform.position.ToString());
        Assert.Equal(primo.position.ToString(), mirino.position.ToString());
        Frames(2);
        // The turn toward the target is spread over frames: it is still more than a degree off
        // after two frames and within one degree after six.
        Assert.True(Vector3.Angle(camera.transform.forward, primo.position - camera.transform.position) > 1);
        Frames(4);
        Assert.Equal(0, Vector3.Angle(camera.transform.forward, primo.position - camera.transform.position), 1);

        Premi(KeyCode.Tab);
        Frames(6);
        Assert.Equal(secondo.position.ToString(), mirino.position.ToString());
        Premi(KeyCode.Tab);
        Frames(6);
        Assert.Equal(primo.position.ToString(), mirino.position.ToString());

        Quaternion rotazione = camera.transform.rotation;
        Premi(KeyCode.Backslash);
        Assert.True(orbita.enabled);
        Assert.False(mirino.gameObject.activeSelf);
        Assert.False(controllo.LockOnMode);
        // The orbit resumes from the camera's yaw at the moment of release.
        Assert.Equal(rotazione.eulerAngles.y, orbita.yAxisRotation, 3);
    }

    [Fact]
    public void SeLaListaSiAccorciaSiTornaAlloUltimoESeSiSvuotaSiRilascia()
    {
        AreaLockOn();
        Transform terzo = Nemico(new Vector3(0, 0, 5), 1, Vector3.one).transform;
        Frames(6);
        Premi(KeyCode.Tab);
        Frames(6);
        Premi(KeyCode.Tab);
        Frames(6);
        Assert.Equal(terzo.position.ToString(), mirino.position.ToString());
        secondo.position = terzo.position = new Vector3(0, 0, 50);
        Frames();
        // Once the second and third enemies leave the area, the target falls back to the first.
        // When that one leaves too, lock-on ends.
        Assert.Equal(primo.position.ToString(), mirino.position.ToString());

        primo.position = new Vector3(0, 0, 50);
        Frames();
        Assert.True(orbita.enabled);
        Assert.False(mirino.gameObject.activeSelf);
    }
}
