using UnityEngine;

/// <summary>
/// Holds only an empty Update, so attaching it adds no behaviour.
/// </summary>
public class TeleportPlayer : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
       
    }
}
