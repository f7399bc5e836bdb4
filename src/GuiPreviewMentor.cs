/*
 * Fills its text with the given mentor object's name when initialised.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiPreviewMentor : MonoBehaviour
{
    public Text teText;

    public void Init(GameObject oMentor)
    {
        teText.text = oMentor.name;
    }
}
