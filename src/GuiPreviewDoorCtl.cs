/*
 * Shows a wall's key count, as "Keys N", in a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiPreviewDoorCtl : MonoBehaviour
{
    public Text teText;

    public void Init(WallHolderCtl cWall)
    {
        teText.text = "Keys " + cWall.RoomWall.CntKey;
    }
}
