/*
 * Spawns one player prefab three units left of the origin at scene start, picked from the saved
 * character index. Indexes 1, 2 and 3 need a saved Top score above 250, 450 or 850, and a lower
 * score falls back to the first prefab.
 */
using UnityEngine;

public class CharacterSpawner : MonoBehaviour {

    public GameObject[] players;
    public ScoreManager charpoints;
   

    // Use this for initialization
    void Start () {


        // A missing key reads as 0, so players[0] is spawned before any choice is saved.
        if (PlayerPrefs.GetInt("SellectedCharacter") == 0) {
            Instantiate(players[0], Vector2.left * 3, Quaternion.identity);
        }

        if (PlayerPrefs.GetInt("SellectedCharacter") == 1)
        {
            if (PlayerPrefs.GetFloat("Top") > 250f)
            {
                Instantiate(players[1], Vector2.left * 3, Quaternion.identity);
            }
            else if (PlayerPrefs.GetFloat("Top") < 250f)
            {
                Instantiate(players[0], Vector2.left * 3, Quaternion.identity);
            }
        }

        if (PlayerPrefs.GetInt("SellectedCharacter") == 2)
        {
            // For example, index 2 with a Top of 300 fails this check and spawns players[0].
            if (PlayerPrefs.GetFloat("Top") > 450f)
            {
                Instantiate(players[2], Vector2.left * 3, Quaternion.identity);
            }
            else if (PlayerPrefs.GetFloat("Top") < 450f)
            {
                Instantiate(players[0], Vector2.left * 3, Quaternion.identity);
            }
        }

        if (PlayerPrefs.GetInt("SellectedCharacter") == 3)
        {
            if (PlayerPrefs.GetFloat("Top") > 850f) {
                Instantiate(players[3], Vector2.left * 3, Quaternion.identity);
            }
            else if (PlayerPrefs.GetFloat("Top") < 850f) {
                Instantiate(players[0], Vector2.left * 3, Quaternion.identity);
            }
        }



        

    }
}
