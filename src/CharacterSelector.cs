/*
 * Saves the chosen character index in PlayerPrefs for CharacterSpawner to read.
 */
using UnityEngine;

public class CharacterSelector : MonoBehaviour {

	public void ChooseCharacter(int characterIndex)
    {
        PlayerPrefs.SetInt("SellectedCharacter", characterIndex);
        print ("su seleccion es" + characterIndex);
    }
}
