using UnityEngine;

public class Recycler : MonoBehaviour
{

    public Transform startpoint;
    public Transform endpoint;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Past endpoint, jump back to startpoint's x while y and z stay unchanged.
        if (transform.position.x < endpoint.position.x)
        {
            transform.position = new Vector3(startpoint.position.x, transform.position.y, transform.position.z);
        }
    }
}
