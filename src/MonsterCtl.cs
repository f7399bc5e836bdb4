/*
 * Ties a monster to the room it belongs to.
 */
using UnityEngine;

public class MonsterCtl : MonoBehaviour
{
    public RoomCtl cRoom;
}
