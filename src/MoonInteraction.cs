/*
 * Tracks an on/off state for a clickable body, shows it through materials on both the body and its
 * linked object, and reports the linked object's name to the scene's GameController when switched
 * on. Start caches the tagged controller and both renderers, so FlipMoonState and Reset rely on it
 * having run.
 */
using UnityEngine;

//To store default state of a moon or orbital body eg: sun, earth, etc
public class MoonInteraction : MonoBehaviour
{
    private GameController gameController;
    public GameObject connectedMoon;
    private MeshRenderer connectedMoonMeshRenderer;
    private MeshRenderer selfMeshRenderer;
    public Material positiveMoonMaterial;
    public Material negativeMoonMaterial;
    bool isMoonPositive;
    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        connectedMoonMeshRenderer = connectedMoon.GetComponent<MeshRenderer>();
        selfMeshRenderer = gameObject.GetComponent<MeshRenderer>();
        isMoonPositive = false;
    }

    void Update()
    {

    }

    public void FlipMoonState(){
        if (isMoonPositive)
        {
            isMoonPositive = false;
            selfMeshRenderer.material = negativeMoonMaterial;
            connectedMoonMeshRenderer.material = negativeMoonMaterial;
        }
        else   
        {
            isMoonPositive = true;
            selfMeshRenderer.material = positiveMoonMaterial;
            connectedMoonMeshRenderer.material = positiveMoonMaterial;
            // Only switching on reports, and it sends the linked object's name rather than this
            // one's.
            gameController.CheckState(connectedMoon.name);
        } 
    }

    /// <summary>
    /// Reports nothing back, so the controller can call it during CheckState without re-entering.
    /// </summary>
    public void Reset(){
        isMoonPositive = false;
        selfMeshRenderer.material = negativeMoonMaterial;
        connectedMoonMeshRenderer.material = negativeMoonMaterial;
    }
}
