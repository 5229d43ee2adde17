using UnityEngine;

public class Exit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Quits as soon as this object starts, so loading a scene that has it ends the
        // application. Quit is ignored inside the Unity Editor.
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
