using UnityEngine;

public class SpawnerY : MonoBehaviour
{
    public Transform trans;
    public int hight = 2; // Doble del largo en el eje Y
    public float yCenter = -7f; // Centro de del eje y 

    // Use this for initialization
    void Start()
    {
        trans = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Y swings between yCenter - hight/2 and yCenter + hight/2, so -8 to -6 with the defaults.
        transform.position = new Vector3(transform.position.x, yCenter + Mathf.PingPong(Time.time * 2, hight) - hight / 2f, transform.position.z);
    }
}
