/*
 * Registers itself in GV on Start and can fill the hero's bag with every artefact id not already
 * in it.
 */
using UnityEngine;

public class DungeonCtl : MonoBehaviour
{
    public RoomCtl CurrentRoom;

    void Start()
    {
        GV.cDungeon = this;
    }

    public void GiveMeArts()
    {
        foreach (var cArt in GV.cArtefactMngr.Arts)
        {
            if (!GV.MyHero.Bag.Contains(cArt.ArtID)) GV.MyHero.Bag.Add(cArt.ArtID);
        }
    }
}
