/*
 * Starts HP at maxHP and subtracts each amount, so negative amounts heal; at or below zero it
 * clamps to 0 and deactivates the object.
 */
using UnityEngine;

public class HP_ctl : MonoBehaviour
{
    public float maxHP;
    public float HP;

    void Start()
    {
        HP = maxHP;
    }

    public void ChangeHP(float fAmount, bool bShow, eSkill cSkill, eDamageType cDamageType)
    {
        HP -= fAmount;
        if (HP <= 0f)
        {
            HP = 0f;
            gameObject.SetActive(false);
        }
    }
}
