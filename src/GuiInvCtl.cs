/*
 * Passes the hero's bag and equip slots to the grid; Hide deactivates the panel.
 */
using UnityEngine;

public class GuiInvCtl : MonoBehaviour
{
    public GuiGridCtl cGrid;

    public void Init()
    {
        cGrid.Init(GV.MyHero.Bag, GV.MyHero.EquipArt);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
