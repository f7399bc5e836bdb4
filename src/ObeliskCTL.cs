/*
 * Holds an obelisk's room type, obelisk type and used flag.
 */
using UnityEngine;

public class ObeliskCTL : MonoBehaviour
{
    public eRoomType cRoomType;
    public eObeliskType cObeliskType;
    public bool isUsed;
}
