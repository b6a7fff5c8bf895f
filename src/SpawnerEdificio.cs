using UnityEngine;

public class SpawnerEdificio : MonoBehaviour
{
    public float spawnRate = 1f; //Tiempo en el que cada edificio o plataforma reaparecera
    private float nextspawn;
    public float randomDelay = 1f;
    public Transform prefabtospawn;

    public GameObject[] theplatforms;
    private int platformSelector;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // nextspawn starts at 0, so a platform spawns on the first frame.
        if (Time.time>nextspawn)
        {
            platformSelector = Random.Range(0, theplatforms.Length);
            Instantiate(theplatforms[platformSelector], transform.position, Quaternion.identity);
            // The next gap lies between spawnRate and spawnRate + randomDelay, so 1 to 2 seconds
            // with the defaults.
            nextspawn = Time.time + spawnRate + Random.Range(0f, randomDelay);//Este spawnrate establecera cada el tiempo en el que aparecera.
        }
    }
}
