using UnityEngine;

public class Enemybehavior : MonoBehaviour {

    BunnyController bunny;
    Collider2D colibox;

    // Use this for initialization
    void Start () {

        colibox = GetComponent<Collider2D>();
        // Finds the first BunnyController in the scene, once, when this object starts.
        bunny = FindObjectOfType<BunnyController>();

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnCollisionEnter2D(Collision2D col)
    {
        // An attacking bunny destroys the enemy it touches.
        if (col.gameObject.CompareTag("Player") && bunny.buttonpressed)
        {
            Destroy(gameObject);
        }
    }
}
