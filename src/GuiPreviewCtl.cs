/*
 * Labels an artefact with its name and mana cost, as in "Fire Wand  MP 3", and shows the price
 * only when asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiPreviewCtl : MonoBehaviour
{
    public Text teText;
    public GameObject goPrice;

    public void Init(ArtefactString cArtStr, ArtefatCtl cArt, bool bShowPrice)
    {
        teText.text = cArtStr.ArtName + "  MP " + cArtStr.ArtActiveSkillMana;
        goPrice.SetActive(bShowPrice);
    }
}
