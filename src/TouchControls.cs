using UnityEngine;

public class TouchControls : MonoBehaviour
{
    private BunnyController theplayer;
    void Start()
    {
        // The player is looked up once, so it must be in the scene at Start.
        theplayer = FindObjectOfType<BunnyController>();
    }
    public void AButton() //Este es para la animacion de ataque de Marella
    {
        theplayer.MareAttk();
    }
    public void Aunpressed() //Reinicia la animacion con pulso
    {
        theplayer.MareReset();
    }
}
