/*
 * Marks a placed artefact with its string data and sold flag.
 */
using UnityEngine;

public class ArtefatCtl : MonoBehaviour
{
    public ArtefactString ArtStr;
    public bool isSold;
}
