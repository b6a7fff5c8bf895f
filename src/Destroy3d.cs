/*
 * Destroys any object whose 3D collider enters this trigger.
 */
using UnityEngine;

public class Destroy3d : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
