/*
 * An empty behaviour; it adds nothing to its object but its type.
 */
using UnityEngine;

public class GuiVictory : MonoBehaviour
{
}
