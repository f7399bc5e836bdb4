/*
 * Holds a chest's type and whether it has been used.
 */
using UnityEngine;

public class ChestCtl : MonoBehaviour
{
    public tChests Chest_type;
    public bool Used;
}
