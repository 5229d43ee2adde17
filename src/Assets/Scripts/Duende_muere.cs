using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Duende_muere : MonoBehaviour
{
    public GameObject Player; // Jugador de la escena
    public GameObject deadscreen; // Pantalla que acompaña para la animación de fundido en negro entre muertes 

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Si toca la Zona que activa la muerte entonces llama a la función Duendemuerto
    private void OnTriggerEnter(Collider deathzone)
    {
        if (deathzone.name == "deadCube")
        {
            // The coroutine is found by its name, so renaming Duendemuerto breaks this without a
            // compile error. Entering the zone again before it ends starts a second copy that runs
            // alongside.
            StartCoroutine("Duendemuerto");
        }
    }

    // Función de activado de fundido negro sobre el Duende y reestablecimiento de posición y continuidad de la partida sin reiniciar
    IEnumerator Duendemuerto()
    {
        //Esperamos un segundo para hacer el fundido
        deadscreen.GetComponent<Animator>().SetBool("dead", true);
        yield return new WaitForSeconds(1f);

        // Movemos la cámara al inicio de la escena y el duende donde marcamos en el mapa que es el punto de aparición
        transform.localPosition = new Vector3(0f, 0f, 0f);
        // Both moves happen one second after the fade starts, while the screen is dark. The player
        // goes to this fixed world spawn point and this object's local position goes to zero.
        Player.transform.position = new Vector3(-1.333516f, -0.947f, -6.790094f);

        // Holds the dark screen one more second before the fade is cleared.
        yield return new WaitForSeconds(1f);

        // Esperamos a que se desactive la animación del fundido para poder continuar jugando
        deadscreen.GetComponent<Animator>().SetBool("dead", false);
    }
}
