/*
 * A behaviour without members, present only as a type on its object.
 */
using UnityEngine;

public class GuiTheEndCtl : MonoBehaviour
{
}
