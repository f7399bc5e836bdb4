/*
 * Holds a HUD button's image, id, extra text and object, zone and artefact data.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiBtn : MonoBehaviour
{
    public Image cBtnImage;
    public int gID;
    public Text SomeText;
    public GameObject SomeObj;
    public tDropZone BtnDropZone;
    public ArtefactString cArtefactString;
}
