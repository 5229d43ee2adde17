/*
 * Tests drive Moka through Orden, the same commands the console host reads, then check positions,
 * animator flags, audio sources and buttons. Before each test the constructor calls Menu, which
 * clears the engine's objects and coroutines and rebuilds the scene. Time.time and any quitting
 * handlers carry over between tests. Expected distances follow from the fixed 0.02-second frame.
 */
using UnityEngine;
using Xunit;
using static Programa;

// El motor es estático: una clase, cada prueba desde el menú
public class Juego
{
    static bool Duende(string parametro) => Animado(duende, parametro);
    static Vector3 Player => jugador.transform.position;

    public Juego()
    {
        Menu();
    }

    [Fact]
    public void ElMenuCargaMoka()
    {
        Assert.Contains(jugador.gameObject, Engine.objects);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Menu");
    }

    [Fact]
    public void CaminaYSeDetiene()
    {
        float x = Player.x;
        Orden("right 10");
        // Ten frames at 0.02 seconds and speed 2 move the player 0.4, and "right" lowers x, so x
        // goes from -1.33 to -1.73.
        Assert.Equal(x - 10 * 0.02f * 2f, Player.x, 4);
        Assert.Equal(270f, duende.transform.eulerAngles.y);
        Assert.True(Duende("isrunning") && jugador.audioCaminata.isPlaying);
        Orden("wait");
        Assert.False(Duende("isrunning") || jugador.audioCaminata.isPlaying);
        Orden("left");
        Assert.Equal(-270f, duende.transform.eulerAngles.y);
    }

    [Fact]
    public void LaCamaraSigueAlJugador()
    {
        Orden("left 5");
        // The camera should sit 0.5 above the player at its fixed depth of -12.
        Assert.Equal(new Vector3(Player.x, Player.y + 0.5f, -12f), camara.transform.position);
    }

    [Fact]
    public void SaltaSoloDesdeElSuelo()
    {
        Orden("jump");
        Assert.True(jugador.audioSalto.isPlaying && Duende("isjumping") && !Duende("idle"));
        Orden("wait 10");
        // After 11 frames the duende is still above its resting height, so the second jump is
        // pressed in mid-air, where the test expects no jump sound.
        Assert.True(duende.transform.position.y > Player.y + 0.5f);
        jugador.audioSalto.Stop();
        Orden("jump");
        Assert.False(jugador.audioSalto.isPlaying);
        Orden("wait 60");
        Assert.True(jugador.isGrounded && !Duende("isjumping") && Duende("idle"));
    }

    [Fact]
    public void CaeRapidoYMuere()
    {
        // Seventy frames move x from -1.33 to about 1.47, past the floor's end at x 1 plus the
        // duende's half-width of 0.25, so it starts falling toward the trigger below.
        Orden("left 70");
        Assert.False(Duende("caida"));
        Orden("wait 15");
        Assert.True(Duende("caida"));
        Orden("wait 15");
        Assert.True(Animado(deadscreen, "dead"));
        Orden("wait 50");
        Assert.Equal(new Vector3(-1.333516f, -0.947f, -6.790094f), Player);
        Assert.Equal(new Vector3(), duende.transform.localPosition);
        Orden("wait 50");
        Assert.False(Animado(deadscreen, "dead"));
    }

    [Fact]
    public void ElBotonSePulsaConEDentroDeSuZona()
    {
        Orden("press");
        // Thirty frames bring x to about -2.53, which is 0.47 from the button at -3 and inside its
        // 0.75 reach. The first press happened out of reach.
        Orden("right 30");
        Orden("wait 60");
        Assert.False(boton.luz.activeSelf || Animado(boton.gameObject, "press") || boton.boton.isPlaying);
        Orden("press");
        Assert.True(boton.luz.activeSelf && Animado(boton.gameObject, "press") && boton.boton.isPlaying);
        Assert.True(boton.sonido_boton_engranajes.activeSelf && Animado(camara, "startShake"));
        Assert.Equal(0f, boton.destroy_text.GetComponent<TextMesh>().color.a);
        foreach (var engrane in boton.Engranes)
            Assert.Equal(engrane.GetComponent<giro_engranaje>().vel * Time.fixedDeltaTime, engrane.transform.eulerAngles.z, 4);
    }

    [Fact]
    public void ElBotonFinalDetieneAlJugadorYAbreLaPuerta()
    {
        // 110 frames reach about x -5.73, which is 0.27 from the final button at -6.
        Orden("right 110");
        Orden("press");
        float x = Player.x;
        Orden("right 10");
        Assert.Equal(x, Player.x);
        Assert.False(jugador.canmove);
        Assert.True(jugador.musica.volume < 1f);
        Assert.True(Animado(camara, "endingAnim") && !Animado(camara, "startShake"));
        Assert.True(Animado(botonFinal.puerta, "open"));
    }

    [Fact]
    public void ExitSale()
    {
        bool salio = false;
        Application.quitting += () => salio = true;
        Orden("quit");
        Assert.True(salio);
    }
}
