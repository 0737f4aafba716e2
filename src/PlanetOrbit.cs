using UnityEngine;

//Orbital Machanics Script
//This Provides the orbit for our moons around their parent body
public class PlanetOrbit : MonoBehaviour
{
    public Transform parentTransform;
    private Transform selfTransform;
    public float orbitRate;

    void Start()
    {
        selfTransform = gameObject.GetComponent<Transform>();
        
    }

    void Update()
    {
        // Degrees per second around the parent's up axis; scaling by deltaTime keeps the speed
        // independent of frame rate.
        selfTransform.RotateAround(parentTransform.position, parentTransform.up, orbitRate * Time.deltaTime);
    }
}
