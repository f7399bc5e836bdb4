/*
 * Links a draggable item to its button and a return parent.
 */
using UnityEngine;

public class Draggable : MonoBehaviour
{
    public GuiBtn cArtBtn;
    public Transform parentToReturnTo;
}
