using UnityEngine;

//Probe Camera Controls control's the automated camera movement spinning the player around the 
//camera's y axis, easing the player's mind at the disorientted motion
public class ProbeCameraController : MonoBehaviour
{
    private Vector3 currentEulerAngles;
    public Camera mainCamera;
    public int offset;
    public Transform tran;
    void Start()
    {
        
    }


    void Update()
    {
       
            currentEulerAngles = mainCamera.transform.localEulerAngles;
            currentEulerAngles.y += offset;
            // Copies the main camera's local angles each frame and adds a fixed yaw offset in
            // degrees, so tran turns with the camera.
            tran.localEulerAngles = currentEulerAngles;
        
    }
}
