/*
 * Drives the player character: Update turns a released Fire1 press into a jump, allowing two jumps
 * between ground contacts, while OnCollisionEnter2D restores those jumps on Ground and, on an
 * Enemy hit while buttonpressed is false, stops spawners, movers and score managers and starts the
 * hurt state. bunnyhurttime is the shared switch: -1 means alive, and any other value is the hit
 * time. Two seconds after that time, Update shows the interstitial if it has loaded and loads the
 * Title scene. MareAttk and MareReset toggle buttonpressed, which lets enemy contacts pass without
 * harm.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using GoogleMobileAds.Api;

public class BunnyController : MonoBehaviour {



    private Rigidbody2D myrigidbody;
    private Animator Myanim;
    private Collider2D mycollider;
    private float startTime;
    public Text scoreText;
    private ScoreManager thescoremanager;
    public float bunnyjumpforce = 1000f;
    public AudioSource jumpsfx;
    /// <summary>
    /// The value -1 marks the bunny as alive, and Update reads input only while this holds.
    /// </summary>
    private float bunnyhurttime = -1;
    public AudioSource deathsfx;
    public AudioSource ceci;
    public AudioSource maresfx;
    private InterstitialAd interstitial;
    /// <summary>
    /// Jumps left before landing: two gives one ground jump and one air jump.
    /// </summary>
    int jumpleft = 2;
    private TouchControls touchControls;
    public bool buttonpressed;
    Button butoncin;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // An enemy contact counts as a hit only when no attack is active.
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Enemy") && !buttonpressed)
        {
            
            thescoremanager.scoreincreasing = false;
            foreach (SpawnerEdificio spawner in FindObjectsOfType<SpawnerEdificio>())
            {
                spawner.enabled = false;
            }
            foreach (MoveLeft mover in FindObjectsOfType<MoveLeft>())
            {
                mover.enabled = false;
            }
            foreach (ScoreManager scores in FindObjectsOfType<ScoreManager>())
            {
                scores.enabled = false;
            }
            // Storing the hit time leaves the -1 alive state, so Update stops taking jumps and
            // starts the two second countdown.
            bunnyhurttime = Time.time;
            Myanim.SetBool("bunnyhurt", true);
            ceci.Play();
            deathsfx.Play();
            // Zeroing velocity first gives the death hop the same height at any fall speed, and
            // disabling the collider lets the bunny drop through everything.
            myrigidbody.velocity = Vector2.zero;
            myrigidbody.AddForce(transform.up * bunnyjumpforce);
            mycollider.enabled = false;
            thescoremanager.scoreCount = 0.0f;
            
        } else if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            // Any ground contact restores both jumps.
            jumpleft = 2;
        }
    }

    /// <summary>
    /// This runs the same hurt sequence for a Player-tagged contact, or destroys this object when
    /// buttonpressed is set.
    /// </summary>
    private void OnCollisionEnter2DD(Collision2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if (buttonpressed)
            {
                Destroy(gameObject);
            } else if (!buttonpressed) 
            {
            
            bunnyhurttime = Time.time;
            Myanim.SetBool("bunnyhurt", true);
            ceci.Play();
            deathsfx.Play();
            myrigidbody.velocity = Vector2.zero;
            myrigidbody.AddForce(transform.up * bunnyjumpforce);
            mycollider.enabled = false;
            thescoremanager.scoreCount = 0.0f;
            } else if (col.collider.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                jumpleft = 2;
            }
        }


    }

    // Use this for initialization
    void Start() {
        myrigidbody = GetComponent<Rigidbody2D>();
        Myanim = GetComponent<Animator>();
        mycollider = GetComponent<Collider2D>();
        startTime = Time.time;
        thescoremanager = FindObjectOfType<ScoreManager>();
        RequestInterstitial();
        touchControls = FindObjectOfType<TouchControls>();
        

    }
    

    private void showInterstitialAd() {
        // If the ad has not loaded, nothing is shown and the scene change still happens.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    private void RequestInterstitial() {
        interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
      
       
    }

    /// <summary>
    /// Each closed ad triggers a new request, so another interstitial loads for the next death.
    /// </summary>
    private void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
        RequestInterstitial();
        
    }

    
    // Update is called once per frame
    void Update()
    {
       

        if (bunnyhurttime == -1)
        {


            // Jumps fire on release. Passing the first touch's fingerId, or -1 for the mouse,
            // skips presses over UI elements, so tapping the attack button does not also jump.
            if (Input.GetButtonUp("Fire1") && jumpleft > 0 && !EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
            {

                
                // Cancelling a fall keeps an air jump from being weakened by the downward speed.
                if (myrigidbody.velocity.y < 0)
                {
                    myrigidbody.velocity = Vector2.zero;
                }

                // The second jump gets 25% more force, so with the default of 1000 it pushes with
                // 1250.
                if (jumpleft == 1)
                {
                    myrigidbody.AddForce(transform.up * bunnyjumpforce * 1.25f);
                }
                else
                {
                    myrigidbody.AddForce(transform.up * bunnyjumpforce);
                }

                

               
               
              
                jumpleft--;
                jumpsfx.Play();

            }

            Myanim.SetFloat("vVelocity", myrigidbody.velocity.y);

           

           
        }
        else if (Time.time > bunnyhurttime + 2)
        {
            showInterstitialAd();
            SceneManager.LoadScene("Title");
        }
        
        
    }

    public void MareAttk()
    {
        // An attack can start only with both jumps left, that is on the ground before jumping.
        if (jumpleft == 2)
        {
            Myanim.SetBool("marepoto", true);
            maresfx.Play();
            buttonpressed = true;
        }
    }
    public void MareReset()
    {
        Myanim.SetBool("marepoto", false);
        buttonpressed = false;
    }

}
