// Anfitrión de consola en el papel de Unity: carga el menú, construye Moka y corre fotogramas según las órdenes.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Programa
{
    /// <summary>
    /// Depth of every box Caja builds and of the player's start. Overlaps also needs the z ranges
    /// to meet, so all colliders share this depth.
    /// </summary>
    const float z = -6.790094f;
    public static movimiento jugador;
    public static GameObject duende, deadscreen, camara, salida;
    public static presiona_boton boton, botonFinal;
    /// <summary>
    /// Set by the quitting handler in Main. It ends the read loop and replaces Orden's state reply.
    /// </summary>
    static bool salir;

    public static void Main()
    {
        Application.quitting += () => salir = true;
        Menu();
        Console.WriteLine(Estado());
        string linea;
        // Reads commands until salir is set or input ends, when ReadLine gives null.
        while (!salir && (linea = Console.ReadLine()) != null)
            Console.WriteLine(Orden(linea));
    }

    // La primera escena tiene el menu, que carga Moka
    public static void Menu()
    {
        // "Moka" builds the level; any other name builds only an object holding the menu
        // component.
        SceneManager.build = escena =>
        {
            if (escena == "Moka")
                Moka();
            else
                new GameObject("Menu").AddComponent<menu>();
        };
        SceneManager.LoadScene("Menu");
        // Two frames let the menu component run. The tests expect Moka, whose statics Estado
        // reads, to be loaded after them.
        Fotogramas(2);
    }

    public static string Orden(string linea)
    {
        var partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The frame count comes from the second word, else 1: "wait 50" gives 50 and "wait x"
        // gives 1. An empty line gives null below and returns the help text without running a
        // frame.
        int n = partes.Length > 1 && int.TryParse(partes[1], out int k) ? k : 1;
        switch (partes.FirstOrDefault())
        {
            // The axis holds for all n frames and is reset only after them.
            case "right": Input.axes["Horizontal"] = 1f; break;
            case "left": Input.axes["Horizontal"] = -1f; break;
            // Each frame clears the keys at its end, so a key counts in the first frame only.
            // Press always runs two frames.
            case "jump": Input.keysDown.Add(KeyCode.Space); n = 1; break;
            case "press": Input.keysDown.Add(KeyCode.E); n = 2; break;
            case "wait": break;
            case "quit": salida.SetActive(true); n = 1; break;
            default: return "órdenes: right N, left N, jump, press, wait N, quit";
        }
        Fotogramas(n);
        Input.axes["Horizontal"] = 0f;
        return salir ? "Application.Quit(): fin" : Estado();
    }

    public static void Fotogramas(int n)
    {
        for (int i = 0; i < n; i++)
            Engine.Frame(0.02f);
    }

    public static string Estado()
    {
        var a = duende.GetComponent<Animator>();
        var c = camara.GetComponent<Animator>();
        var e = boton.Engranes;
        return $"t={Time.time:F2} player={jugador.transform.position} duende={duende.transform.position} facing={duende.transform.eulerAngles.y}"
            + $" grounded={jugador.isGrounded} isrunning={a.GetBool("isrunning")} isjumping={a.GetBool("isjumping")} idle={a.GetBool("idle")} caida={a.GetBool("caida")}"
            + $" footsteps={jugador.audioCaminata.isPlaying} jump={jugador.audioSalto.isPlaying} music={jugador.musica.isPlaying} volume={jugador.musica.volume:F2}"
            + $" dead={Animado(deadscreen, "dead")} camera={camara.transform.position} startShake={c.GetBool("startShake")} endingAnim={c.GetBool("endingAnim")}"
            + Boton(boton) + $" alpha={boton.destroy_text.GetComponent<TextMesh>().color.a}" + Boton(botonFinal)
            + $" gears={e[0].transform.eulerAngles.z:F1}/{e[1].transform.eulerAngles.z:F1} gearSound={boton.sonido_boton_engranajes.activeSelf}"
            + $" door={Animado(botonFinal.puerta, "open")} canmove={jugador.canmove}";
    }

    static string Boton(presiona_boton b) => $" {b.name}: light={b.luz.activeSelf} press={Animado(b.gameObject, "press")}";

    public static bool Animado(GameObject objeto, string parametro) => objeto.GetComponent<Animator>().GetBool(parametro);

    // Moka: el piso, el jugador con su duende, la cámara, la zona de muerte y los dos botones
    static void Moka()
    {
        // Layer 8 is the only bit in jugador.piso (1 << 8 = 256), so rays with that mask hit only
        // this floor. The floor spans x -9 to 1 with its top at y -1.447, which is the duende's
        // bottom at the start height -0.947. Overlaps counts touching faces as apart.
        Caja("Piso", -4f, -1.947f, new Vector3(10f, 1f, 2f), false).layer = 8;
        // Trigger spanning x 1 to 5 and y -5 to -3, below and past the floor's right edge.
        Caja("deadCube", 3f, -4f, new Vector3(4f, 2f, 4f), true);
        var player = new GameObject("Player");
        player.transform.position = new Vector3(-1.333516f, -0.947f, z);
        duende = Caja("Duende", 0f, 0f, new Vector3(0.5f, 1f, 0.5f), false);
        duende.tag = "Player";
        duende.transform.parent = player.transform;
        // Caja left the box at (0, 0, z). Once parented, that offset would add z to the player's z
        // again, so it is cleared.
        duende.transform.localPosition = new Vector3();
        // Physics on the child moves the duende's localPosition, not the player.
        duende.AddComponent<Rigidbody>();
        duende.AddComponent<Animator>();
        deadscreen = new GameObject("Deadscreen").AddComponent<Animator>().gameObject;
        var muere = duende.AddComponent<Duende_muere>();
        muere.Player = player;
        muere.deadscreen = deadscreen;
        jugador = player.AddComponent<movimiento>();
        jugador.duende = duende;
        jugador.piso = new LayerMask { value = 1 << 8 };
        jugador.groundedDistance = 0.65f;
        jugador.audioCaminata = player.AddComponent<AudioSource>();
        jugador.audioSalto = player.AddComponent<AudioSource>();
        jugador.musica = player.AddComponent<AudioSource>();
        jugador.musica.Play();
        camara = new GameObject("Camara");
        camara.transform.position = new Vector3(0f, 0f, -12f);
        camara.AddComponent<cameraMovment>().follow = player;
        camara.AddComponent<Animator>();
        // Boton reads camara's Animator and jugador, so both must exist first.
        boton = Boton("Boton", -3f);
        boton.destroy_text = new GameObject("Texto").AddComponent<TextMesh>().gameObject;
        boton.Engranes.Add(Engranaje(90f));
        boton.Engranes.Add(Engranaje(-90f));
        boton.sonido_boton_engranajes = new GameObject("SonidoEngranajes");
        boton.sonido_boton_engranajes.SetActive(false);
        botonFinal = Boton("BotonFinal", -6f);
        botonFinal.endingbool = true;
        botonFinal.puerta = new GameObject("Puerta").AddComponent<Animator>().gameObject;
        salida = new GameObject("Exit").AddComponent<Exit>().gameObject;
        // Inactive objects get no Start or Update, so Exit waits for the quit command.
        salida.SetActive(false);
    }

    /// <summary>
    /// Builds a box collider at (x, y, z) on layer 0. Non-trigger boxes stop rigidbodies; triggers
    /// only send trigger messages.
    /// </summary>
    static GameObject Caja(string nombre, float x, float y, Vector3 tamano, bool trigger)
    {
        var caja = new GameObject(nombre);
        caja.transform.position = new Vector3(x, y, z);
        var collider = caja.AddComponent<Collider>();
        collider.size = tamano;
        collider.isTrigger = trigger;
        return caja;
    }

    static presiona_boton Boton(string nombre, float x)
    {
        var caja = Caja(nombre, x, -0.9f, new Vector3(1f, 1f, 2f), true);
        caja.AddComponent<Animator>();
        var b = caja.AddComponent<presiona_boton>();
        b.cameraAnimator = camara.GetComponent<Animator>();
        b.luz = new GameObject("Luz");
        b.Jugador = jugador;
        b.boton = caja.AddComponent<AudioSource>();
        return b;
    }

    static GameObject Engranaje(float vel)
    {
        var giro = new GameObject("Engranaje").AddComponent<giro_engranaje>();
        giro.vel = vel;
        // Disabled scripts get no Start or Update, so the gear stays still until it is enabled.
        giro.enabled = false;
        return giro.gameObject;
    }
}
