/*
 * Spawns the prefab at this object's position whenever time passes the next spawn time, waiting
 * the spawn curve's value at elapsed time over curve length; past the end the curve restarts.
 */
using UnityEngine;

public class PrefabSpawner : MonoBehaviour
{
    float nextspawn;
    public Transform prefabtospawn;
    public AnimationCurve spawncurve;
    public float curveLengthinseconds = 30.0f;
    float startTime;
    public GameObject[] theplatforms;
    int platformSelector;

    // Start is called before the first frame update
    void Start()
    {

        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > nextspawn)
        {
            Instantiate(prefabtospawn, transform.position, Quaternion.identity);

            platformSelector = Random.Range(0, theplatforms.Length);

            float t = (Time.time - startTime) / curveLengthinseconds;

            if (t > 1.0f)
            {
                // With a 30-second curve, 45 seconds elapsed gives t 1.5, so the final curve value
                // is used and timing restarts from now.
                t = 1.0f;
                startTime = Time.time;
            }

            nextspawn = Time.time + spawncurve.Evaluate(t);
        }
    }
}
