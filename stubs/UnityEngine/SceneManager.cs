// Sustituto de la carga de escenas de Unity: la escena la construye el anfitrión.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Action<string> build;

    public static void LoadScene(string sceneName)
    {
        Engine.objects.Clear();
        Engine.coroutines.Clear();
        // This builds the scene at once, whereas Unity finishes loading in the next frame.
        build(sceneName);
    }
}
