/*
 * Shows a chest's type name, as enum text, in a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiPreviewChest : MonoBehaviour
{
    public Text teText;

    public void Init(ChestCtl cChest)
    {
        teText.text = cChest.Chest_type.ToString();
    }
}
