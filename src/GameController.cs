using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Primary script to control the state of the game, it's pass/fail condition, and to read the moons to see the user's moon solution
public class GameController : MonoBehaviour
{
    public Text wintext;
    public AudioClip goodSound;
    public AudioClip badSound;

    private string currentState;
    //Setting up a next moon dictionary to store the state we are at in the moon game
	//Will increment as the user gets a correct moon password
    Dictionary<string, string> nextMoon = new Dictionary<string, string>();


    public List<GameObject> moons = new List<GameObject>();
    private AudioSource fxAudio;

    void Start()
    {
        fxAudio = gameObject.GetComponent<AudioSource>();
        fxAudio.loop = false;
        currentState = "None";
        // Each key maps the last correct moon to the one required next; "None" is the start, and
        // the chain ends at Iapetus.
        nextMoon.Add("None", "Caduceus");
        nextMoon.Add("Caduceus", "Neith");
        nextMoon.Add("Neith", "Luna");
        nextMoon.Add("Luna", "Phobos");
        nextMoon.Add("Phobos", "Deimos");
        nextMoon.Add("Deimos", "Io");
        nextMoon.Add("Io", "Europa");
        nextMoon.Add("Europa", "Ganymede");
        nextMoon.Add("Ganymede", "Callisto");
        nextMoon.Add("Callisto", "Dione");
        nextMoon.Add("Dione", "Rhea");
        nextMoon.Add("Rhea", "Titan");
        nextMoon.Add("Titan", "Iapetus");
    }

    void Update()
    {

        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }
    private void Reset()
    {
        foreach (GameObject moon in moons)
        {
            // Every entry in moons needs a MoonInteraction, or this throws.
            moon.gameObject.GetComponent<MoonInteraction>().Reset();
        }
    }
    public void CheckState(string lastUpdatedMoon)
    {
        // currentState is always a key of nextMoon here, because reaching Iapetus switches
        // straight to "Done".
        if (currentState != "Done"){
            // Any other name, including a moon lit again after being turned off, resets every moon
            // and restarts the sequence.
            if(lastUpdatedMoon == nextMoon[currentState]){
                currentState = lastUpdatedMoon;
                fxAudio.clip = goodSound;
                fxAudio.Play();

            } else {
                Reset();
                currentState = "None";
                fxAudio.clip = badSound;
                fxAudio.Play();
            }
            // After the last moon, "Done" stops all further checks, so later clicks neither reset
            // moons nor play sounds.
            if (currentState == "Iapetus")
            {
                currentState = "Done";
                wintext.gameObject.SetActive(true);
            }
            
        }
    }

}
