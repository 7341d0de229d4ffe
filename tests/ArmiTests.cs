/*
 * Weapon tests on the scene that the base class builds: each one sets up the player and the weapon
 * assets, feeds clicks, buttons and keys through Input, advances frames, then checks the weapon in
 * hand, the enabled scripts, damage, ammo or time scale. A destroyed Object converts to false, so
 * Assert.False checks that it is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArmiTests : Scena
{
    // Un clic sui pulsanti di TestArmaEquip, in coordinate della GUI.
    static void Clicca(float x, float y)
    {
        // GUI y grows downward and Input's mouse y grows upward, so y is flipped against
        // Screen.height. The press and the release each get a frame, so the GUI sees a full click.
        Input.SetMouse(true, new Vector3(x, Screen.height - y, 0));
        Frames();
        Input.SetMouse(false, new Vector3(x, Screen.height - y, 0));
        Frames();
    }

    [Fact]
    public void IPulsantiMettonoInManoLArmaECopianoLeSueProprietà()
    {
        Giocatore();
        Arma("Weapons/OneHandMelee/0");
        Arma("Weapons/OneHandFire/0", 1);
        // The button at (125, 25) equips the melee weapon and the one at (25, 125) the fire
        // weapon. Only the script of the equipped kind stays enabled.
        Clicca(125, 25);
        GameObject katana = equip.ArmaOggettoEquipaggiata;
        Assert.Same(mano.transform, katana.transform.parent);
        Assert.Equal("Weapons/OneHandMelee/0", mischia.nomeArma);
        Assert.Equal(5, mischia.dannoArma);
        Assert.True(mischia.enabled && !fuoco.enabled);

        Clicca(25, 125);
        // Switching weapons destroys the previous weapon object, so the katana reference now
        // converts to false.
        Assert.False(katana);
        Assert.Equal("Weapons/OneHandFire/0", fuoco.NomeArma);
        Assert.Equal(0.03f, fuoco.RateoAttuale);
        Assert.True(fuoco.enabled && !mischia.enabled);
    }

    [Fact]
    public void ManiNudeDistruggonoLArmaPrecedenteEPassanoAlCorpoACorpo()
    {
        Giocatore();
        Arma("Weapons/OneHandFire/0", 1);
        Arma("Weapons/BareHands/0");
        Clicca(25, 125);
        GameObject pistola = equip.ArmaOggettoEquipaggiata;
        Clicca(25, 25);
        Assert.False(pistola);
        Assert.True(equip.ArmaOggettoEquipaggiata);
        Assert.Equal("Weapons/BareHands/0", mischia.nomeArma);
        Assert.True(mischia.enabled && !fuoco.enabled);
        // Bare hands still get a weapon object, and the trigger message turns on that object's
        // BoxCollider.
        giocatore.SendMessage("AttivaTriggerArma");
        Assert.True(equip.ArmaOggettoEquipaggiata.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void UnGiocatoreCheIniziaColTipo4TieneAccesaSoloLArmaDaFuoco()
    {
        Giocatore();
        Host.SetField(equip, "armaEquipaggiata", 4);
        GameObject altraMano = Oggetto("AltraMano", padre: giocatore.transform);
        EquipSystem soloMischia = Con<EquipSystem>(altraMano, "armaEquipaggiata", 4, "manoAdam", altraMano);
        WeaponMelee senzaFuoco = altraMano.AddComponent<WeaponMelee>();
        // With type 4 the first frame logs a warning containing "Attenzione!" and leaves only the
        // player's fire script on.
        Assert.Contains("Attenzione!", Log(() => Frames()));
        Assert.True(fuoco.enabled);
        Assert.False(mischia.enabled || senzaFuoco.enabled);

        Arma("Weapons/OneHandMelee/0");
        soloMischia.RicezioneArmaEquipaggiata(1, 0);
        Assert.True(senzaFuoco.enabled);
    }

    [Fact]
    public void LaLamaCheIncontraUnNemicoSiSpegneEToglieIlDanno()
    {
        GameObject katana = Oggetto("Katana");
        Con<BoxCollider>(katana, "isTrigger", true);
        Con<DannoMelee>(katana, "dannoArma", 3);
        GameObject passante = Oggetto("Passante", new Vector3(-5, 0, 0));
        passante.AddComponent<BoxCollider>();
        MoveForward nemico = Nemico(new Vector3(5, 0, 0), 10, Vector3.one);
        katana.transform.position = passante.transform.position;
        Frames();
        Assert.True(katana.GetComponent<BoxCollider>().enabled);

        katana.transform.position = nemico.transform.position;
        Frames();
        // The enemy made with 10 loses the blade's 3, and the blade then turns its own trigger
        // off.
        Assert.Equal(7, nemico.energia);
        Assert.False(katana.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void MirandoSiSparaAlCentroDelloSchermoFinoAlCaricatoreVuoto()
    {
        Giocatore();
        Arma("Weapons/OneHandFire/0", 1);
        MoveForward nemico = Nemico(new Vector3(0, 0, 10), 10, new Vector3(2, 2, 2));
        Clicca(25, 125);
        Input.SetButton("fire2", true);
        Frames(2);
        Assert.Equal(1, orbita.cameraInMira);
        Assert.True(GameObject.Find("Mirino"));
        Assert.Equal("2", fuoco.munizioni.text);

        Input.SetButton("fire", true);
        Frames();
        // One shot takes 4 of the enemy's 10, uses one inventory round and adds one child under
        // the enemy.
        Assert.Equal(6, nemico.energia);
        Assert.Equal(1, equip.munizioniInventario[0]);
        Assert.Equal("1", fuoco.munizioni.text);
        Assert.Equal(1, nemico.transform.childCount);
        Frames(2);
        // For two frames the rate of fire blocks a new shot. The third frame fires the last round
        // (6 - 4 = 2); after that, further frames deal nothing and the empty sound plays.
        Assert.Equal(6, nemico.energia);
        Frames();
        Assert.Equal(2, nemico.energia);
        Frames(3);
        Assert.Equal(2, nemico.energia);
        Assert.Contains(vuoto, AudioSource.played);

        Input.SetButton("fire2", false);
        Frames();
        Assert.Equal(0, orbita.cameraInMira);
        Assert.False(GameObject.Find("Mirino"));
    }

    [Theory]
    [InlineData(3)]
    [InlineData(2)]
    public void UnaRosaSparaTantiColpiQuantiNeHa(byte colpi)
    {
        Giocatore();
        Arma("Weapons/TwoHandFire/0", 2, colpi);
        MoveForward muro = Nemico(new Vector3(0, 0, 10), 100, new Vector3(20, 2, 1));
        Clicca(25, 175);
        Input.SetButton("fire2", true);
        Frames(2);
        Input.SetButton("fire", true);
        Frames();
        // Each pellet adds one child to the wall and takes 4, so 3 pellets leave 100 - 12 = 88.
        Assert.Equal(colpi, muro.transform.childCount);
        Assert.Equal(100 - 4 * colpi, muro.energia);
    }

    [Fact]
    public void BAttivaIlBulletTimeFinchéDura()
    {
        Giocatore();
        Host.SetField(equip, "armaEquipaggiata", 4);
        fuoco.durataBullet = 1;
        fuoco.decrementoBullet = 0.5f;
        Frames();
        Premi(KeyCode.B);
        // With a duration of 1 and a decrement of 0.5, the slow-down to 0.3 is over within three
        // frames.
        Assert.Equal(0.3f, Time.timeScale);
        Frames(3);
        Assert.Equal(1, Time.timeScale);
    }
}
