/*
 * Sets the sound and music sliders from the saved global volumes when initialised; Hide
 * deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiSystemCtl : MonoBehaviour
{
    public Slider cSoundSlider;
    public Slider cMusicSlider;

    public void Init()
    {
        cSoundSlider.value = GV.vSaveGlobal.VolumeSound;
        cMusicSlider.value = GV.vSaveGlobal.VolumeMusic;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
