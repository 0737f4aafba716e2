using UnityEngine;

//Player Controls to control our player's acceleration and to check for on click events
public class PlayerMove : MonoBehaviour
{
    public float speed = 100.0f;
    public float forcePower = 1;
    public Camera mainCamera;
    private Rigidbody rg;
    private Transform tr;
    //Storing out player's rigidbody and it's transform
    void Start()
    {
        rg = gameObject.GetComponent<Rigidbody>();
        tr = gameObject.GetComponent<Transform>();
    }

    void Update()
    {
        //use the wasd keys to move in the direction that the player cvcamera faces
        if (Input.GetKey(KeyCode.W))
        {
            // Force is speed times 10 to the power of forcePower, so speed 100 with forcePower 1
            // gives 1000 per second of holding, times deltaTime each frame.
            rg.AddForce(tr.forward * speed * Time.deltaTime * Mathf.Pow(10f, forcePower));
        }
        if (Input.GetKey(KeyCode.A))
        {
            rg.AddForce(-1 * tr.right * speed * Time.deltaTime * Mathf.Pow(10f, forcePower));
        }
        if (Input.GetKey(KeyCode.S))
        {
            rg.AddForce(-1 * tr.forward * speed * Time.deltaTime * Mathf.Pow(10f, forcePower));
        }
        if (Input.GetKey(KeyCode.D))
        {
            rg.AddForce(1 * tr.right * speed * Time.deltaTime * Mathf.Pow(10f, forcePower));
        }
        //Raycast to check for orbital body objects to do the MoonInteraction on
        RaycastHit hit;
        // Only the first frame of a left click casts, so holding the button flips a moon once.
        if (Input.GetMouseButtonDown(0))
        {
            
            Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                Transform objectHit = hit.transform;
                // Only the nearest collider is tested, so a moon behind a wall or another body
                // cannot be clicked; hits without MoonInteraction are ignored.
                if (objectHit.gameObject.GetComponent<MoonInteraction>() != null)
                {
                    objectHit.gameObject.GetComponent<MoonInteraction>().FlipMoonState();

                }


            }
            
        }

    }
}
