/*
 * Each handler compares the saved best distance under "Top" against its threshold (450, 250 or
 * 850) and, when below it, plays the refusal sound and shows the required distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Puntos : MonoBehaviour
{
    public AudioSource notenough;
    public Text k;

    public void PointsValidator(int charValidator)
    {
        // A missing "Top" key reads as 0, so the message appears.
        if (PlayerPrefs.GetFloat("Top") < 450)
        {
            notenough.Play();
            k.text = "llega a 450 metros";
        }
    }
    public void PointsValipresi(int charValidator)
    {
        if (PlayerPrefs.GetFloat("Top") < 250)
        {
            notenough.Play();
            k.text = "Llega a 250 metros";
        }
    }
    public void PointsValibache(int charValidator)
    {
        if (PlayerPrefs.GetFloat("Top") < 850)
        {
            notenough.Play();
            k.text = "Llega a 850 metros";
        }
    }
}
