/*
 * A wall's linked room and key count, held alongside a door type.
 */
using UnityEngine;

public class RoomWall
{
    public RoomCtl ChildRoom;
    public int CntKey;
}

public class WallHolderCtl : MonoBehaviour
{
    public RoomWall RoomWall;
    public eDoorType DoorType;
}
