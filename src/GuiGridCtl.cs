/*
 * Fills a paged grid of DropZone cells with draggable artefact items. Init gets item IDs plus an
 * exclusion array, works out the page count, and fills the current page's cells, reusing an
 * existing item whose ID matches. The next and prior handlers change CurrPage and run Init again
 * with the remembered lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuiGridCtl : MonoBehaviour
{
    public DropZone[] Cells;
    public Transform CellsParent;
    public GameObject goNext;
    public GameObject goPrior;
    public GameObject preItem;
    public Text teCount;
    private int LastCellId;
    public int CurrPage;
    public int CountPage;
    private List<int> aLastItems;
    private int[] aLastNotItems;

    void Start()
    {
        CellInit();
    }

    /// <summary>
    /// Cells come from the children of CellsParent, and paging restarts at page 1.
    /// </summary>
    void CellInit()
    {
        Cells = CellsParent.GetComponentsInChildren<DropZone>();
        CurrPage = 1;
    }

    public void Init(List<int> aItems, int[] aNotItems)
    {
        LastCellId = -1;
        aLastItems = aItems;
        aLastNotItems = aNotItems;

        // Fills Cells when Init runs before Start has collected them.
        if (Cells.Length == 0) CellInit();

        // Ceiling division: 20 items in 8 cells gives 19/8+1 = 3 pages. An empty list gives -1/8+1
        // = 1 page.
        CountPage = (aItems.Count - 1) / Cells.Length + 1;
        teCount.text = CurrPage + "/" + CountPage;
        goNext.SetActive(CurrPage < CountPage);
        goPrior.SetActive(CurrPage > 1);

        // Every attached item is hidden first, so cells not refilled for this page stay empty.
        foreach (var cCell in Cells)
        {
            if (cCell.cAttached) cCell.cAttached.gameObject.SetActive(false);
        }

        ArtefactString cArtefactString;

        // LastCellId advances for excluded items too, which leaves their cells empty. Indices past
        // the last cell are skipped.
        for (int i = (CurrPage - 1) * Cells.Length; i < aItems.Count; i++)
        {
            LastCellId++;
            if (LastCellId >= Cells.Length) continue;
            if (MyTools.ArrContains(aNotItems, aItems[i])) continue;

            cArtefactString = GV.cArtefactMngr.GetArtStrById(aItems[i]);

            GameObject goChild = null;
            bool bSameItem = false;
            // A cell whose item already has the same ArtID keeps that object. Otherwise the old
            // one is destroyed and a new copy of preItem is created.
            if (Cells[LastCellId].cAttached)
            {
                if (Cells[LastCellId].cAttached.cArtBtn.cArtefactString.ArtID == aItems[i]) bSameItem = true;
            }

            if (!bSameItem)
            {
                if (Cells[LastCellId].cAttached) Destroy(Cells[LastCellId].cAttached.gameObject);
                goChild = Instantiate(preItem);
                goChild.SetActive(true);
                goChild.transform.parent = Cells[LastCellId].transform;
                goChild.transform.localPosition = Vector2.zero;
                goChild.transform.localScale = preItem.transform.localScale;
            }
            else
            {
                goChild = Cells[LastCellId].cAttached.gameObject;
                goChild.SetActive(true);
            }

            goChild.GetComponent<GuiBtn>().gID = cArtefactString.ArtID;
            goChild.GetComponent<GuiBtn>().cBtnImage.sprite = GV.cArtefactMngr.GetArtSprite(cArtefactString);
            goChild.GetComponent<GuiBtn>().cArtefactString = cArtefactString;

            Cells[LastCellId].cAttached = goChild.GetComponent<Draggable>();
            // Dragging the item returns it to this cell.
            goChild.GetComponent<Draggable>().parentToReturnTo = Cells[LastCellId].transform;
        }
        

    }

    public void OnNextClick()
    {
        if (CurrPage < CountPage) CurrPage++;
        // Init runs again even at the first or last page, which refreshes the current page.
        Init(aLastItems, aLastNotItems);
    }
    public void OnPriorClick()
    {
        if (CurrPage > 1) CurrPage--;
        Init(aLastItems, aLastNotItems);
    }
}
