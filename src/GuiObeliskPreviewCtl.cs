/*
 * Shows an obelisk's type name, as the enum's text, in a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiObeliskPreviewCtl : MonoBehaviour
{
    public Text teText;

    public void Init(ObeliskCTL cObelisk)
    {
        teText.text = cObelisk.cObeliskType.ToString();
    }
}
