/*
 * Labels the pause panel with the saved world and level numbers; Hide deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiPauseCtl : MonoBehaviour
{
    public Text teText;

    public void Init()
    {
        teText.text = "World " + GV.vSave.CurrWorld + "  Level " + GV.vSave.CurrLevel;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
