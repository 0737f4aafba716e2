using UnityEngine;

//Collider reporter script to assist with room moving logic
public class ColliderReport : MonoBehaviour
{
    public int roomNumber;
    public bool isForward;

    private void OnTriggerEnter(Collider other){
        // Order matters: the active room must be set before UpdateRoom shifts that room's target.
        gameObject.SendMessageUpwards("SetActiveRoom", roomNumber);
        gameObject.SendMessageUpwards("UpdateRoom", isForward);
    }
}
