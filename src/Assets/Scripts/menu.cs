using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Loads "Moka" on the first frame and replaces the current scene. The scene must be listed
        // in the build settings.
        SceneManager.LoadScene("Moka");    
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
