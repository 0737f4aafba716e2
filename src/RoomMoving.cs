using System.Collections.Generic;
using UnityEngine;
//Primary class for changing room state, implements additional Room class and uses colliders to check where the player
//is and what rooms they are in, then shifting the other rooms accordingly
internal class Room
{
    public int currentRoom;
    public GameObject roomModel;
    public Vector3 roomPosition;
    public Quaternion roomRotation;
    public Dictionary<int, GameObject> modelDict;


    public Room targetRoom;
    /// <summary>
    /// Seven models cycle through four slots. Adding 2 modulo 7, with 0 mapped to 7, keeps the
    /// number in 1 to 7: room 6 gives 8 % 7 = 1, and room 5 gives 7 % 7 = 0, so 7.
    /// </summary>
    public void UpdateRoomForward()
    {
        //u+2 logic to shift the current room ahead by one

        int nextRoomCheck = (currentRoom + 2) % 7;
        targetRoom.currentRoom = (nextRoomCheck == 0) ? 7 : nextRoomCheck;
        // The outgoing model is parked at (20, 20, 20) before the slot takes its new model.
        targetRoom.roomModel.transform.position = new Vector3(20, 20, 20);
        // modelDict must hold keys 1 to 7, or this throws KeyNotFoundException.
        targetRoom.roomModel = modelDict[targetRoom.currentRoom];
        targetRoom.roomModel.transform.SetPositionAndRotation(targetRoom.roomPosition, targetRoom.roomRotation);
        
    }
    /// <summary>
    /// Adding 5 steps back 2 in a cycle of 7: room 1 gives 6, and room 2 gives 7 % 7 = 0, so 7.
    /// </summary>
    public void UpdateRoomBackward()
    {
        //u+5 logic to shift the current room backward by one
        int nextRoomCheck = (currentRoom + 5) % 7;
        targetRoom.currentRoom = (nextRoomCheck == 0) ? 7 : nextRoomCheck;
        targetRoom.roomModel.transform.position = new Vector3(20, 20, 20);
        targetRoom.roomModel = modelDict[targetRoom.currentRoom];
        targetRoom.roomModel.transform.SetPositionAndRotation(targetRoom.roomPosition, targetRoom.roomRotation);
    }

}

public class RoomMoving : MonoBehaviour
{   
    //Model references for use in the engine
    public GameObject roomAModel;
    public GameObject roomBModel;
    public GameObject roomCModel;
    public GameObject roomDModel;
    public GameObject roomEModel;
    public GameObject roomFModel;
    public GameObject roomGModel;
    //Dictionary and room references
    private Dictionary<int, GameObject> modelDict = new Dictionary<int, GameObject>();
    private Room roomOne = new Room();
    private Room roomTwo = new Room();
    private Room roomThree = new Room();
    private Room roomFour = new Room();
    private Room activeRoom;
    //Position and rotation constants to make shifting rooms easier
    private Vector3 positionOne = new Vector3(0, 0, 0);
    private Vector3 rotationOne = new Vector3(0, 0, 0);
    private Vector3 positionTwo = new Vector3(0, 0, 10.1f);
    private Vector3 rotationTwo = new Vector3(0, 90, 0);
    private Vector3 positionThree = new Vector3(10.1f, 0, 10.1f);
    private Vector3 rotationThree = new Vector3(0, 180, 0);
    private Vector3 positionFour = new Vector3(10.1f, 0, 0);
    private Vector3 rotationFour = new Vector3(0, 270, 0);

    // Start is called before the first frame update
    void Start()
    {
        //simple setup function to populate the model dictionary as well as room one's state.
        //this is because room one does not move in the initial phase of gameplay
        modelDict.Add(1, roomAModel);
        modelDict.Add(2, roomBModel);
        modelDict.Add(3, roomCModel);
        modelDict.Add(4, roomDModel);
        modelDict.Add(5, roomEModel);
        modelDict.Add(6, roomFModel);
        modelDict.Add(7, roomGModel);
        
        roomOne.currentRoom = 1;
        roomOne.roomModel = roomAModel;
        // Slots sit on a square 10.1 units apart, each turned a further 90 degrees.
        roomOne.roomPosition = positionOne;
        roomOne.roomRotation = Quaternion.Euler(rotationOne);
        // Each slot targets the slot diagonally opposite: one with three, two with four.
        roomOne.targetRoom = roomThree;
        roomOne.modelDict = modelDict;

        // Start numbers 1, 7, 3, 2 match the shift rules. Forward from slot one writes 3 into slot
        // three, its starting room, and backward from slot three gives 8 % 7 = 1, slot one's room.
        roomTwo.currentRoom = 7;
        roomTwo.roomModel = roomGModel;
        roomTwo.roomPosition = positionTwo;
        roomTwo.roomRotation = Quaternion.Euler(rotationTwo);
        roomTwo.targetRoom = roomFour;
        roomTwo.modelDict = modelDict;

        roomThree.currentRoom = 3;
        roomThree.roomModel = roomCModel;
        roomThree.roomPosition = positionThree;
        roomThree.roomRotation = Quaternion.Euler(rotationThree);
        roomThree.targetRoom = roomOne;
        roomThree.modelDict = modelDict;

        roomFour.currentRoom = 2;
        roomFour.roomModel = roomBModel;
        roomFour.roomPosition = positionFour;
        roomFour.roomRotation = Quaternion.Euler(rotationFour);
        roomFour.targetRoom = roomTwo;
        roomFour.modelDict = modelDict;

        activeRoom = roomOne;

    }


    /// <summary>
    /// Reached through SendMessageUpwards from ColliderReport, right after SetActiveRoom.
    /// </summary>
    public void UpdateRoom(bool isForward)
    {
        if (isForward)
        {
            activeRoom.UpdateRoomForward();
        }
        else
        {
            activeRoom.UpdateRoomBackward();
        }
    }
    /// <summary>
    /// Values outside 1 to 4 leave the active room unchanged.
    /// </summary>
    public void SetActiveRoom(int playerInRoom)
    {
        switch (playerInRoom)
        {
            case 1:
                activeRoom = roomOne;
                break;
            case 2:
                activeRoom = roomTwo;
                break;
            case 3:
                activeRoom = roomThree;
                break;
            case 4:
                activeRoom = roomFour;
                break;
            default:
                break;
        }
    }






}
