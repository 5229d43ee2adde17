using System.Collections.Generic;
using UnityEngine;

public class presiona_boton : MonoBehaviour
{
    // Estos son los objetos de Unity con los que más se relacionará el botón
    public Animator cameraAnimator;
    public GameObject destroy_text;
    public GameObject luz; // Luz verde del botón que se activará cuando se pulse
    public List<GameObject> Engranes = new List<GameObject> (); // Engranajes que se moverán al pulsar el botón.
    public GameObject puerta; // Puerta de salida en la última escena que se habrá a modo de final de juego.
    private bool destroytextbool = false;
    private bool pulsado = false; // La E se lee en Update
    public bool endingbool; // Este boleano sirve para que sea la última escena, de la contrario no se habrá la puerta.
    public movimiento Jugador;

    // Sonidos asociados al pulsado del botón.
    public AudioSource boton;
    public GameObject sonido_boton_engranajes;

    // Start is called before the first frame update
    void Start()
    {
        // The light starts off so it turns green only after a press.
        luz.SetActive(false); // Desactivar al principio para que cuando no se haya pulsado el botón qyeso esté en verde
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
            pulsado = true;

        if (destroytextbool)
        {
            // The text stays in the scene and is only made fully transparent. This is applied
            // again every frame once it is flagged.
            destroy_text.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 0f); // El texto guía de encima del botón se elimina para ir aumentando la dificultad de la partida
        }
    }

    private void OnTriggerEnter(Collider player)
    {
        // Any collider that enters clears a pending press, not only the player.
        pulsado = false; // Lo pulsado fuera no cuenta
    }

    private void OnTriggerStay(Collider player)
    {
        if (player.gameObject.CompareTag("Player"))
        {
            if (pulsado)
            { 
                // OnTriggerStay runs every physics step, so the press is consumed first and acts
                // only once.
                pulsado = false;
                if (sonido_boton_engranajes != null) 
                    sonido_boton_engranajes.SetActive(true); // Se activa el sonido de maquinaria que se hará gracias a los engranajes en movimiento
                
                // boton must be assigned, or this throws and none of the following steps run.
                boton.Play(); // Esto reproduce el sonido del botón.

                if (destroy_text != null)
                    destroytextbool = true; // Activa el cambio para borrar el texto.

                // Capacity is the allocated size, not the count, but an empty list just loops zero
                // times. Each gear needs a giro_engranaje, or GetComponent returns null and this
                // throws.
                if (Engranes.Capacity > 0){
                    foreach (GameObject engrane in Engranes){
                        engrane.GetComponent<giro_engranaje>().enabled = true; // Si se pulsa el botón los engranajes asociados a él se activan y comienzan a girar
                    }
                }

                // Activa el shake de cámara si no es la última escena
                if (!endingbool)
                    cameraAnimator.SetTrigger("startShake");

                // Si es la última escena no se activa el shake y la cámara se queda encuadrada, además el jugador deja de poder moverse y se activa la animación de luces que invitan a entrar a la puerta.
                if (endingbool){
                    // With canmove off, movimiento stops the player and starts fading the music.
                    Jugador.canmove = false;
                    cameraAnimator.SetTrigger("endingAnim");
                }

                GetComponent<Animator>().SetBool("press", true); // La animación de pulsado del botón se activa mediante animator
                luz.SetActive(true); // Se activa la luz verde del botón

                if (puerta != null)
                    puerta.GetComponent<Animator>().SetBool("open", true); // Abrir puerta si es la última escena

                // The collider's object must have an Animator. This comes last, so a failure here
                // does not undo the earlier steps.
                player.GetComponent<Animator>().SetBool("pussh", false);
            }
        }
    }
}
