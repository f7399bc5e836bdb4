/*
 * Records which draggable item, if any, sits in this zone.
 */
using UnityEngine;

public class DropZone : MonoBehaviour
{
    public Draggable cAttached;
}
