/*
 * Plays the start clip on the attached AudioSource at the saved sound volume plus an offset.
 */
using UnityEngine;

public class AudioCtl : MonoBehaviour
{
    public AudioClip aStart;

    public void PlayStart(float f)
    {
        AudioSource cSource = GetComponent<AudioSource>();
        cSource.clip = aStart;
        cSource.volume = GV.vSaveGlobal.VolumeSound + f;
        cSource.Play();
    }
}
