using UnityEngine;

public class MoveLeft : MonoBehaviour
{
    public float speed = 10.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime so speed is units per second at any frame rate.
        transform.position += Vector3.left * speed * Time.deltaTime;
    }
}
