/*
 * Sets its text to the fixed pick-up hint when initialised.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiPreviewPickUp : MonoBehaviour
{
    public Text teText;

    public void Init()
    {
        teText.text = "Space: pick up";
    }
}
