/*
 * Holds the hero's coins, mana, three equip slots and bag, registers the hero in GV on Start, and
 * lets it carry one object at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroProps
{
    public int Coints;
    public int MP;
}

public class HeroCtl : MonoBehaviour
{
    public HeroProps HeroProps = new HeroProps();
    public Transform AttachedTr;
    public int[] EquipArt = new int[3];
    public GameObject[] currSkills = new GameObject[3];
    public List<int> Bag = new List<int>();
    public bool bWorkPickUp;
    public Vector2 vMove;
    public float fReach = 1.5f;

    void Start()
    {
        GV.MyHero = this;
    }

    public void StopHero()
    {
        vMove = Vector2.zero;
    }

    public void DoAttach()
    {
        // When something is already carried, the call only drops it by unparenting and clearing
        // the reference, without searching again.
        if (AttachedTr != null)
        {
            AttachedTr.parent = null;
            AttachedTr = null;
            return;
        }

        float fBest = fReach;
        foreach (var go in GameObject.FindGameObjectsWithTag("PickUp"))
        {
            float fDist = Vector3.Distance(go.transform.position, transform.position);
            // Uses <=, so among equal distances the later object found wins; objects beyond
            // fReach, 1.5 by default, are never picked.
            if (fDist <= fBest)
            {
                fBest = fDist;
                AttachedTr = go.transform;
            }
        }

        if (AttachedTr != null) AttachedTr.parent = transform;
    }
}
