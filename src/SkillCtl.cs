/*
 * Shows or hides the skill's area object as CheckAOE is told.
 */
using UnityEngine;

public class SkillCtl : MonoBehaviour
{
    public GameObject goAOE;

    public void CheckAOE(bool bOn)
    {
        goAOE.SetActive(bOn);
    }
}
