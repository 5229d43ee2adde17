using UnityEngine;

public class giro_engranaje : MonoBehaviour
{
    public float vel; //Velocidad del giro de los engranajes.
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The step uses fixedDeltaTime, so each frame turns a fixed amount whatever the frame
        // rate. For example, with vel 90 and the default 0.02 that is 1.8 degrees per frame.
        transform.eulerAngles += new Vector3(0f, 0f, vel) * Time.fixedDeltaTime;
    }
}
