using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class movimiento : MonoBehaviour {

    // Aqui se respetao el nombre de las varibles
    public GameObject duende; 
    public bool canmove; //Boleano de referencia del movimiento
    public float velocity; //Velocidad de caída y forces ejercidas
    public bool isGrounded = false; //Boleano de referencia del estado de suelo
    public float groundedDistance = 0.02f; //Distancia limite para comprobar si estamos en suelo
    
    private bool canjump; //Boleano de referencia del estado de salto
    public LayerMask piso; //Capa del suelo para comprobar si se está en él

    public GameObject deadscreen; // Objeto de la pantalla que aparece como fundido negro tras la muerte del personaje

    // Audios
    public AudioSource audioCaminata;
    public AudioSource audioSalto;
    public AudioSource musica;
    private bool isWalking;

    // Usado para cuándo iniciemos los juegos
    void Start ()
    {
        canjump = true;
        canmove = true;
    }
    // Update is called once per frame
    void Update ()
    {
        // This is overwritten every frame with the vertical speed, so a value set in the inspector
        // has no effect.
        velocity = duende.GetComponent<Rigidbody>().velocity.y;

        // Movimiento de avanze del personaje en eje X
        if (canmove)
            transform.position += new Vector3 (-1 * Input.GetAxis ("Horizontal") * Time.deltaTime * 2f, 0, 0); //Moverse en el eje horizontal (izquierda-derecha)

        // Si pulsamos en el eje X en negativo el duende girará mirando al lado izquierdo
        if (Input.GetAxis("Horizontal") < 0f && canmove)
        {
            duende.transform.eulerAngles = new Vector3(0f,-270f,0f);
        }

        // Si pulsamos en el eje X en positivo el duende girará mirando al lado derecho
        if (Input.GetAxis("Horizontal") > 0f && canmove)
        {
            duende.transform.eulerAngles = new Vector3(0f, 270f, 0f);
        }

        if (Input.GetAxis("Horizontal") != 0 && canmove){
            // Plays the steps only when walking begins, so holding the key doesn't restart the
            // clip every frame.
            if (!isWalking)
                audioCaminata.Play();
            isWalking = true;
        }
        else
            isWalking = false;

        // This runs before the jump block, so on the frame of a jump "isrunning" is still sent as
        // true.
        duende.GetComponent<Animator>().SetBool("isrunning", isWalking);

        // Detección de piso en el personaje
        Vector3 fwd = duende.transform.TransformDirection(Vector3.down); //Variable para saber dónde está en el eje Y hacia abajo.
        fwd = fwd.normalized; //Se normaliza el vector para que tenga longitud 1
        // With the defaults the ray starts 0.1 above the pivot and ends 0.08 above it. Ground is
        // found only in that span unless groundedDistance is raised.
        Debug.DrawRay(duende.transform.position + Vector3.up * 0.1f, fwd * groundedDistance, Color.yellow); //Se dibujan líneas de debug
        isGrounded = false;
        //Se detecta que la posición el Duende en Y sea igual que la del piso más lo añadido anteriormente para la detección que está cerca del piso
        isGrounded = Physics.Raycast(duende.transform.position + Vector3.up * 0.1f, fwd, groundedDistance, piso);

        if (!canmove){
            // The fade is per frame, not per second. At the default 0.02 the volume drops 0.01 per
            // frame, so full volume reaches silence after 100 frames.
            musica.volume -= 0.5f * Time.fixedDeltaTime;
        }

        // Control del combate de salto en la capa del suelo
        if (Input.GetKeyDown (KeyCode.Space) && isGrounded && canmove) //se es la tecla space la que se ha pulsado, está en el suelo y puede saltar...
        {
            audioSalto.Play();
            // Cleared so the footstep stop at the end of Update runs on this same frame.
            isWalking = false;

            // Pushes 250 along the duende's local up axis for a single frame, so the jump height
            // depends on the Rigidbody mass.
            duende.GetComponent<Rigidbody> ().AddRelativeForce (new Vector3 (0, 250, 0)); // Añade la fuerza del salto en el eje Y
            // Cleared so the later steps treat this frame as airborne: steps stop and the grounded
            // animator reset is skipped.
            isGrounded = false;
            duende.GetComponent<Animator>().SetBool("isjumping", true);
            duende.GetComponent<Animator>().SetBool("idle", false);
        }

        // Detector de posición no hacer ruído de pasos si está saltando
        if (!isGrounded){
            audioCaminata.Stop ();
        }

        // Control de capa del suelo
        if (isGrounded && canmove)
        {
            // This reset only runs while canmove is true. After the ending locks movement, a
            // landing leaves "isjumping" as it was.
            duende.GetComponent<Animator>().SetBool("isjumping", false);
            duende.GetComponent<Animator>().SetBool("idle", true);
            duende.GetComponent<Animator>().SetBool("caida", false);
        }
        // Cambio de animación a caída si baja demasiado rápido y de cómo cae
        if (duende.GetComponent<Rigidbody>().velocity.y < -2f)
        {
            // Falling faster than 2 units per second turns this on, even on a frame where the
            // grounded block has just set it to false.
            duende.GetComponent<Animator>().SetBool("caida", true);
        }
        else duende.GetComponent<Animator>().SetBool("caida", false);
        

        // Detener el sonido de pasos si no está caminando
        if (!isWalking && audioCaminata.isPlaying)
            audioCaminata.Stop();

    }
}
