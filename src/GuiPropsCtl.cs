/*
 * Writes the hero's mana and coin counts into a label, as "MP 5  Coins 12".
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiPropsCtl : MonoBehaviour
{
    public Text teText;

    public void CalcProps(HeroCtl cHero)
    {
        teText.text = "MP " + cHero.HeroProps.MP + "  Coins " + cHero.HeroProps.Coints;
    }
}
