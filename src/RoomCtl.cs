/*
 * Counts a room as connected when any of its walls has it as ChildRoom; with no walls, nothing is.
 */
using UnityEngine;

public class RoomCtl : MonoBehaviour
{
    public eRoomType cRoomType;
    public RoomWall[] Walls = new RoomWall[0];

    public bool IsConnectedTo(RoomCtl cRoom)
    {
        return System.Array.Exists(Walls, w => w.ChildRoom == cRoom);
    }
}
