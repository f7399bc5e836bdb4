/*
 * Holds a fixed table of artefacts, each pairing an id with a name and a mana cost, and publishes
 * itself through GV.cArtefactMngr in Start. Callers look entries up by id, and sprites load from
 * Resources under the id number.
 */
using UnityEngine;

public class ArtefactString
{
    public int ArtID;
    public string ArtName;
    public int ArtActiveSkillMana;

    public ArtefactString(int id, string name, int mana)
    {
        ArtID = id;
        ArtName = name;
        ArtActiveSkillMana = mana;
    }
}

public class ArtefactMngr : MonoBehaviour
{
    public ArtefactString[] Arts =
    {
        new ArtefactString(1, "Ring of Life", 0),
        new ArtefactString(2, "Fire Wand", 3),
        new ArtefactString(3, "Frost Staff", 8),
        new ArtefactString(4, "Iron Boots", 0),
        new ArtefactString(5, "Storm Orb", 4),
        new ArtefactString(6, "Stone Shield", 2),
        new ArtefactString(7, "Owl Feather", 0),
        new ArtefactString(8, "Dark Tome", 6),
    };

    void Start()
    {
        GV.cArtefactMngr = this;
    }

    public ArtefactString GetArtStrById(int id)
    {
        // Gives null when no entry carries the id.
        return System.Array.Find(Arts, a => a.ArtID == id);
    }

    public Sprite GetArtSprite(ArtefactString cArt)
    {
        return Resources.Load<Sprite>("Arts/" + cArt.ArtID);
    }
}
