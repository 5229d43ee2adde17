using UnityEngine;

public class cameraMovment : MonoBehaviour
{
    //Control de la cámara.
    public GameObject follow;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the target's x and y, 0.5 units above it. z is kept so the camera stays at its
        // own depth.
        transform.position = new Vector3(follow.transform.position.x, follow.transform.position.y + 0.5f, transform.position.z);
    }
}
