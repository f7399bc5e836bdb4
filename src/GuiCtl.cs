/*
 * Runs the in-game HUD. Start registers the instance in GV.cGuiCtl, and Init resets every panel,
 * the skill slots and the level caption. Popups for artefacts, obelisks, doors, mentors, chests
 * and pick-ups are placed over world objects by projecting them through Camera.main and adding
 * per-type pixel offsets. The pause, system and inventory panels exclude each other, and each one
 * switches GV.GameStatus between pause and run. The skill buttons and icons are rebuilt from the
 * hero's equipped artefacts by RefreshSkillBtns, and the scene methods reset GV flags and load a
 * scene chosen by GV.cGT.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class GuiCtl : MonoBehaviour
{
    public GuiHpBarCtl GuiHpBar;
    public GuiHpBarCtl GuiMpBar;
    public Image GuiMpQ;
    public Image GuiMpE;
    public GuiPropsCtl GuiProps;
    public GuiPrizeCtl GuiPrize;
    public GuiPauseCtl GuiPause;
    public GuiInvCtl GuiInv;
    public GuiPreviewCtl GuiPreview;
    public GuiTheEndCtl GuiTheEnd;
    public GuiObeliskPreviewCtl GuiPreviewObelisk;
    public GuiTutorialCtl GuiPreviewTutorial;
    public GuiPreviewDoorCtl GuiPreviewDoor;
    public GuiPreviewChest cGuiPreviewChest;
    public GuiPreviewPickUp cGuiPreviewPickUp;
    public GuiPreviewMentor GuiPreviewMentor;
    public GuiTransitionCtl GuiTransition;
    public GuiSystemCtl GuiSystem;
    public GuiVictory cGuiVictory;
    public Image BossHp;
    public Image BossRec;
    public GameObject BossObj;
    public tStatus tmpStatus;
    public Sprite EmptyImage;
    public GuiBtn[] SkillsBtns;
    public GuiBtn[] SkillsIcons;
    public GameObject oJoysticks;
    public Text cLvlCaption;
    public Text cFpsCaption;
    public Image HeroHpBar;
    public Image HeroMPBar;
    public GameObject FG_particles;
    public GameObject LowHP;
    public Text cMiniBossName;
    public Transform GuiCross;
    public Text cInfoText;
    public Image cInfoImage;
    public Image cInfoBgImage;
    public Text cInfoCaption;
    public AudioCtl cInfoAudioCtl;
    public GameObject obMiniMap;
    public GameObject obMaxiMap;
    public GameObject GuiBody;
    public GameObject GuiLog;
    public AudioMixer MasterMixer;
    public GameObject oCinema;

    /// <summary>
    /// AOE toggle state for the two active-skill slots. OnSkillBtnClick flips it on each click and
    /// passes it to SkillCtl.CheckAOE.
    /// </summary>
    bool active1On;
    bool active2On;

    /// <summary>
    /// Length of each FPS sample in seconds. lastInterval uses real time since startup, so the
    /// sample is not affected by time scaling.
    /// </summary>
    public float updateInterval = 0.5F;
    private double lastInterval;
    private int frames = 0;
    private float fps;
    void Start()
    {
        // Init and RefreshSkillBtns read EmptyImage through GV.cGuiCtl, so this registration must
        // happen before either of them runs.
        GV.cGuiCtl = this;
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    public void Init()
    {
        GuiProps.CalcProps(GV.MyHero);
        GuiPrize.gameObject.SetActive(false);
        GuiPause.gameObject.SetActive(false);
        GuiInv.gameObject.SetActive(false);
        GuiPreview.gameObject.SetActive(false);
        GuiPreviewObelisk.gameObject.SetActive(false);
        GuiTheEnd.gameObject.SetActive(false);
        cGuiVictory.gameObject.SetActive(false);
        GuiTransition.gameObject.SetActive(false);
        GuiSystem.gameObject.SetActive(false);
        BossRec.gameObject.SetActive(false);

        // Converts the saved music volume to mixer attenuation: 1 gives 0 dB, 0.5 gives
        // (1-0.5)*-40 = -20 dB, and 0 gives -40 dB. SetMusicVol uses the same formula.
        MasterMixer.SetFloat("MusicVol", (1f - GV.vSaveGlobal.VolumeMusic) * -40f);

        if (cMiniBossName != null) cMiniBossName.transform.parent.gameObject.SetActive(false);

        // The info panel is hidden through its parent object. ShowInfo later uses that parent's
        // activeSelf as its busy flag.
        if (cInfoText != null) cInfoText.transform.parent.gameObject.SetActive(false);

        if (oCinema != null) oCinema.SetActive(false);
        CheckMapState();

        if (BossObj != null) BossObj.SetActive(false);

        // Clears every skill button to the empty sprite with gID 0. The slots are filled again
        // only when RefreshSkillBtns runs.
        foreach (var item in SkillsBtns)
        {
            item.cBtnImage.sprite = GV.cGuiCtl.EmptyImage;
            item.gID = 0;
        }
        foreach (var item in SkillsIcons)
        {
            item.cBtnImage.sprite = GV.cGuiCtl.EmptyImage;
            item.SomeText.text = string.Empty;
            item.SomeObj.SetActive(false);
        }
        oJoysticks.SetActive(true);
        // For world 2, level 3 the caption reads "Lvl 2.3".
        cLvlCaption.text = "Lvl " + GV.vSave.CurrWorld.ToString() + "." + GV.vSave.CurrLevel.ToString();

        // The GuiBody group is hidden in world 1 and shown in every other world.
        GuiBody.SetActive(GV.vSave.CurrWorld != 1);
    }

    /// <summary>
    /// MapState 0 shows the mini map and 1 shows the maxi map. Any other value hides both.
    /// </summary>
    void CheckMapState()
    {
        if (obMiniMap != null) obMiniMap.SetActive(GV.vSave.MapState == 0);
        if (obMaxiMap != null) obMaxiMap.SetActive(GV.vSave.MapState == 1);
    }

    public void ShowTransition()
    {
        StartCoroutine(ieShowTransition());
    }

    /// <summary>
    /// The transition stays fully shown for 1.5 s, then the Animator gets the "hide" trigger, and
    /// the object is deactivated 0.5 s later, so the whole sequence takes 2 s of scaled time.
    /// </summary>
    IEnumerator ieShowTransition()
    {
        GuiTransition.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        GuiTransition.gameObject.GetComponent<Animator>().SetTrigger("hide");
        yield return new WaitForSeconds(0.5f);
        GuiTransition.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cycles MapState 0 → 1 → 0.
    /// </summary>
    public void NextMapState()
    {
        GV.vSave.MapState++;
        if (GV.vSave.MapState > 1) GV.vSave.MapState = 0;
        CheckMapState();
    }

    public void DoInfo(string InfoName, Sprite InfoImage, Sprite InfoBgImage, AudioClip InfoAudioClip, float fDelay = 6f, bool bCenter = false, string InfoCaption = "")
    {
        // Scenes without an info panel ignore the request.
        if (cInfoText == null) return;
        StartCoroutine(ShowInfo(InfoName, InfoImage, InfoBgImage, InfoAudioClip, fDelay, bCenter, InfoCaption));
    }

    IEnumerator ShowInfo(string InfoName, Sprite InfoImage, Sprite InfoBgImage, AudioClip InfoAudioClip, float fDelay = 6f, bool bCenter = false, string InfoCaption = "")
    {
        // Polls once a second while a message is still on screen, so a new message waits for the
        // current one to close instead of overwriting it.
        while (cInfoText.transform.parent.gameObject.activeSelf)
        {
            yield return new WaitForSeconds(1f);
        }

        cInfoText.text = InfoName;
        // Centered messages move the panel to x = -40 and anchor the text at the top center.
        // Otherwise the panel sits at x = 0 with middle-left text. The y position is kept in both
        // cases.
        if (bCenter)
        {
            cInfoText.transform.parent.localPosition = new Vector2(-40f, cInfoText.transform.parent.localPosition.y);
            cInfoText.alignment = TextAnchor.UpperCenter;
        }
        else {
            cInfoText.transform.parent.localPosition = new Vector2(0f, cInfoText.transform.parent.localPosition.y);
            cInfoText.alignment = TextAnchor.MiddleLeft;
        }

        cInfoImage.sprite = InfoImage;
        cInfoBgImage.sprite = InfoBgImage;

        // The clip is handed to the audio controller before the panel is activated, and it is
        // played right after the panel becomes visible.
        cInfoAudioCtl.aStart = InfoAudioClip;

        cInfoCaption.text = InfoCaption;

        cInfoText.transform.parent.gameObject.SetActive(true);

        cInfoAudioCtl.PlayStart(-0.2f);

        // The message stays for fDelay seconds, which defaults to 6, and is then hidden. Hiding it
        // frees the panel for any waiting ShowInfo.
        yield return new WaitForSeconds(fDelay);
        
        cInfoText.transform.parent.gameObject.SetActive(false);
    }


    public void ShowPreview(GameObject PreviewObj)
    {
        // Only objects that carry an ArtefatCtl get a preview. The third Init argument is true
        // while the artefact is not sold.
        ArtefatCtl cArt = PreviewObj.GetComponent<ArtefatCtl>();
        if (cArt != null)
        {
            GuiPreview.gameObject.SetActive(true);
            GuiPreview.Init(cArt.ArtStr, cArt, !cArt.isSold);
            // The world position is projected into screen pixels, and the popup is then moved 30
            // pixels down.
            GuiPreview.transform.position = Camera.main.WorldToScreenPoint(PreviewObj.transform.position);
            GuiPreview.transform.position = GuiPreview.transform.position + new Vector3(0f, -30f, 0f);
        }
    }

    public void ShowObeliskDialog(GameObject ObeliskObj)
    {
        ObeliskCTL cObelisk = ObeliskObj.GetComponent<ObeliskCTL>();

        if (cObelisk != null)
        {
            // No dialog appears for shop, first-tutorial or untyped rooms, nor for an obelisk
            // already used.
            if (cObelisk.cRoomType == eRoomType.shop_room || cObelisk.cRoomType == eRoomType.first_Tutorial || cObelisk.cRoomType == eRoomType.none || cObelisk.isUsed) return;

            // Coin-gated obelisks, whether by boss-coin room or Key_Coin type, open only if the
            // hero has at least one coin.
            if (cObelisk.cRoomType == eRoomType.boss_coins || cObelisk.cObeliskType == eObeliskType.Key_Coin)
            {
                if (GV.MyHero.HeroProps.Coints < 1) return;
            }

            GuiPreviewObelisk.gameObject.SetActive(true);
            GuiPreviewObelisk.Init(cObelisk);
            GuiPreviewObelisk.transform.position = Camera.main.WorldToScreenPoint(ObeliskObj.transform.position);
            // The popup is raised 50 pixels above the obelisk's projected screen point.
            GuiPreviewObelisk.transform.position = GuiPreviewObelisk.transform.position + new Vector3(0f, 50f, 0f);
        }
    }

    public void HideObeliskPreview()
    {
        GuiPreviewObelisk.gameObject.SetActive(false);
    }

    public void ShowDoorDialog(GameObject oObj)
    {
        WallHolderCtl cObj = oObj.GetComponent<WallHolderCtl>();

        // bHide stays true unless every check below passes, so a failed check closes any door
        // preview left open.
        bool bHide = true;

        if (cObj != null)
        {
            if (cObj.RoomWall != null)
            {
                if (cObj.RoomWall.ChildRoom != null)
                {
                    // The dialog needs a child room that is connected to the current room, is not
                    // a secret room, and has CntKey above 0.
                    if (GV.cDungeon.CurrentRoom.IsConnectedTo(cObj.RoomWall.ChildRoom))
                    {
                        if (cObj.RoomWall.ChildRoom.cRoomType != eRoomType.secret_room)
                        {
                            if (cObj.RoomWall.CntKey > 0)
                            {
                                GuiPreviewDoor.gameObject.SetActive(true);
                                GuiPreviewDoor.Init(cObj);
                                GuiPreviewDoor.transform.position = Camera.main.WorldToScreenPoint(oObj.transform.position);

                                // Offsets depend on door side: Down (+50,+70), Up (+50,-70), Left
                                // (+100,+50), Right (-100,+50). A door type not listed keeps the
                                // raw projected point.
                                if (cObj.DoorType == eDoorType.DoorDown) GuiPreviewDoor.transform.position = GuiPreviewDoor.transform.position + new Vector3(50f, 70f, 0f);
                                if (cObj.DoorType == eDoorType.DoorUp) GuiPreviewDoor.transform.position = GuiPreviewDoor.transform.position + new Vector3(50f, -70f, 0f);
                                if (cObj.DoorType == eDoorType.DoorLeft) GuiPreviewDoor.transform.position = GuiPreviewDoor.transform.position + new Vector3(100f, 50f, 0f);
                                if (cObj.DoorType == eDoorType.DoorRight) GuiPreviewDoor.transform.position = GuiPreviewDoor.transform.position + new Vector3(-100f, 50f, 0f);

                                bHide = false;
                            }
                        }
                    }
                }
            }
        }

        if (bHide) HideDoorPreview();
    }

    public void HideDoorPreview()
    {
        GuiPreviewDoor.gameObject.SetActive(false);
    }

    public void ShowMentorDialog(GameObject oObj)
    {
        // No mentor dialog opens while the game is paused.
        if (GV.GameStatus == tStatus.pause) return;

        bool bHide = true;

        if (oObj != null)
        {
            GuiPreviewMentor.gameObject.SetActive(true);
            GuiPreviewMentor.Init(oObj);
            GuiPreviewMentor.transform.position = Camera.main.WorldToScreenPoint(oObj.transform.position);

            // Each tag adds its own pixel offset. For example, TheOwl shifts the popup by (-350,
            // 270). Objects with other tags stay at the projected point.
            if (oObj.CompareTag("Warm1")) GuiPreviewMentor.transform.position = GuiPreviewMentor.transform.position + new Vector3(-70f, 70f, 0f);
            if (oObj.CompareTag("Warm2")) GuiPreviewMentor.transform.position = GuiPreviewMentor.transform.position + new Vector3(-100f, 0f, 0f);
            if (oObj.CompareTag("Warm3")) GuiPreviewMentor.transform.position = GuiPreviewMentor.transform.position + new Vector3(100f, 0f, 0f);
            if (oObj.CompareTag("Warm4")) GuiPreviewMentor.transform.position = GuiPreviewMentor.transform.position + new Vector3(100f, 0f, 0f);

            if (oObj.CompareTag("TheMap")) GuiPreviewMentor.transform.position = GuiPreviewMentor.transform.position + new Vector3(50f, 0f, 0f);
            if (oObj.CompareTag("TheOwl")) GuiPreviewMentor.transform.position = GuiPreviewMentor.transform.position + new Vector3(-350f, 270f, 0f);
            if (oObj.CompareTag("TheRobot")) GuiPreviewMentor.transform.position = GuiPreviewMentor.transform.position + new Vector3(-50f, -70f, 0f);

            bHide = false;
        }

        // A null object closes the mentor preview.
        if (bHide) HideMentorPreview();

    }

    public void HideMentorPreview()
    {
        GuiPreviewMentor.gameObject.SetActive(false);
    }

    public void ShowChestDialog(GameObject oObj)
    {
        ChestCtl cObj = oObj.GetComponent<ChestCtl>();

        bool bHide = true;

        if (cObj != null)
        {
            // Only unused chests of type one_key show a preview. Any other chest hides it.
            if ((cObj.Chest_type == tChests.one_key) && !cObj.Used)
            {
                cGuiPreviewChest.gameObject.SetActive(true);
                cGuiPreviewChest.Init(cObj);
                cGuiPreviewChest.transform.position = Camera.main.WorldToScreenPoint(oObj.transform.position);
                bHide = false;
            }
        }

        if (bHide) HideChestPreview();
    }

    public void HideChestPreview()
    {
        cGuiPreviewChest.gameObject.SetActive(false);
    }

    public void ShowPickUpDialog(GameObject oObj)
    {
        bool bHide = true;

        // The pick-up prompt appears only while the hero has nothing attached (AttachedTr is
        // null).
        if (GV.MyHero.AttachedTr == null)
        {
            cGuiPreviewPickUp.gameObject.SetActive(true);
            cGuiPreviewPickUp.Init();
            cGuiPreviewPickUp.transform.position = Camera.main.WorldToScreenPoint(oObj.transform.position);
            bHide = false;
        }

        if (bHide) HidePickUpPreview();
    }

    public void HidePickUpPreview()
    {
        cGuiPreviewPickUp.gameObject.SetActive(false);
    }


    public void HidePreview()
    {
        GuiPreview.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each button's BtnDropZone, cast to int, indexes GV.MyHero.EquipArt, where 0 means an empty
    /// slot. The Equip zone is never shown as a skill. A button whose mana cost is more than the
    /// hero's MP shows "MP/cost", for example 3 MP against cost 10 gives "3/10".
    /// </summary>
    public void RefreshSkillBtns()
    {
        foreach (var cBtn in SkillsBtns)
        {
            if ((GV.MyHero.EquipArt[(int)cBtn.BtnDropZone] != 0) && (cBtn.BtnDropZone != tDropZone.Equip))
            {
                cBtn.cArtefactString = GV.cArtefactMngr.GetArtStrById(GV.MyHero.EquipArt[(int)cBtn.BtnDropZone]);
                cBtn.cBtnImage.sprite = GV.cArtefactMngr.GetArtSprite(cBtn.cArtefactString);
                cBtn.gID = cBtn.cArtefactString.ArtID;
                cBtn.SomeText.text = cBtn.cArtefactString.ArtActiveSkillMana.ToString();
                if (cBtn.cArtefactString.ArtActiveSkillMana > GV.MyHero.HeroProps.MP) cBtn.SomeText.text = GV.MyHero.HeroProps.MP.ToString() + "/" + cBtn.cArtefactString.ArtActiveSkillMana.ToString();
            }
            else
            {
                // Empty buttons get the empty sprite, gID 0 and a null artefact.
                cBtn.cBtnImage.sprite = GV.cGuiCtl.EmptyImage;
                cBtn.gID = 0;
                cBtn.SomeObj.SetActive(false);
                cBtn.cArtefactString = null;
            }
        }

        foreach (var cBtn in SkillsIcons)
        {
            // Every icon is hidden first and shown again only if its slot holds an artefact.
            cBtn.SomeObj.SetActive(false);
            cBtn.gameObject.SetActive(false);

            if ((GV.MyHero.EquipArt[(int)cBtn.BtnDropZone] != 0) && (cBtn.BtnDropZone != tDropZone.Equip))
            {
                cBtn.gameObject.SetActive(true);
                cBtn.cArtefactString = GV.cArtefactMngr.GetArtStrById(GV.MyHero.EquipArt[(int)cBtn.BtnDropZone]);
                cBtn.cBtnImage.sprite = GV.cArtefactMngr.GetArtSprite(cBtn.cArtefactString);
                cBtn.gID = cBtn.cArtefactString.ArtID;
                cBtn.SomeText.text = cBtn.cArtefactString.ArtActiveSkillMana.ToString();
                // SomeObj acts as the not-enough-mana marker: it shows when the cost is more than
                // the current MP.
                if (cBtn.cArtefactString.ArtActiveSkillMana > GV.MyHero.HeroProps.MP) cBtn.SomeObj.SetActive(true);

                // Fill amount is MP divided by the skill cost. For example, 5 MP against cost 20
                // gives 0.25. A cost of 0 skips the update to avoid dividing by zero. Slots 0 and
                // 1 feed GuiMpQ and GuiMpE, so SkillsIcons needs at least two entries when either
                // image is assigned.
                if (GV.cGuiCtl.GuiMpQ != null)
                {
                    if (GV.cGuiCtl.SkillsIcons[0].cArtefactString != null)
                    {
                        if (GV.cGuiCtl.SkillsIcons[0].cArtefactString.ArtActiveSkillMana != 0)
                        {
                            GV.cGuiCtl.GuiMpQ.fillAmount = (float)GV.MyHero.HeroProps.MP / GV.cGuiCtl.SkillsIcons[0].cArtefactString.ArtActiveSkillMana;
                        }
                    }
                }
                if (GV.cGuiCtl.GuiMpE != null)
                {
                    if (GV.cGuiCtl.SkillsIcons[1].cArtefactString != null)
                    {
                        if (GV.cGuiCtl.SkillsIcons[1].cArtefactString.ArtActiveSkillMana != 0)
                        {
                            GV.cGuiCtl.GuiMpE.fillAmount = (float)GV.MyHero.HeroProps.MP / GV.cGuiCtl.SkillsIcons[1].cArtefactString.ArtActiveSkillMana;
                        }
                    }
                }
            }
            else
            {
                cBtn.cBtnImage.sprite = GV.cGuiCtl.EmptyImage;
                cBtn.SomeText.text = string.Empty;
                // Empty icons use gID -1, which OnSkillBtnClick treats as "do nothing".
                cBtn.gID = -1;
                cBtn.cArtefactString = null;
            }
        }
    }

    public void ShowSystem(bool bShow)
    {
        // Requests made during the init or prize status are ignored.
        if (!(GV.GameStatus == tStatus.init || GV.GameStatus == tStatus.prize))
        {
            // The other two modal panels are closed first, so only one of pause, system and
            // inventory is ever open through these methods.
            GuiInv.gameObject.SetActive(false);
            GuiPause.gameObject.SetActive(false);

            if (bShow)
            {
                GV.ShowCursor();
                // The previous status is stored in tmpStatus before pausing. Closing the panel
                // always sets the status to run.
                tmpStatus = GV.GameStatus;
                GV.GameStatus = tStatus.pause;
            }
            else
            {
                GV.GameStatus = tStatus.run;
                GV.HideCursor();
            }

            GuiSystem.gameObject.SetActive(bShow);

            if (bShow) GuiSystem.Init();
            else GuiSystem.Hide();
        }
    }

    public void ShowPause(bool bShow)
    {
        if (!(GV.GameStatus == tStatus.init || GV.GameStatus == tStatus.prize))
        {
            GuiInv.gameObject.SetActive(false);
            GuiSystem.gameObject.SetActive(false);

            if (bShow)
            {
                GV.ShowCursor();
                tmpStatus = GV.GameStatus;
                GV.GameStatus = tStatus.pause;
            }
            else
            {
                GV.GameStatus = tStatus.run;
                GV.HideCursor();
            }

            GuiPause.gameObject.SetActive(bShow);

            if (bShow) GuiPause.Init();
            else GuiPause.Hide();
        }
    }

    public void ShowInv(bool bShow)
    {
        if (!(GV.GameStatus == tStatus.init || GV.GameStatus == tStatus.prize))
        {
            GuiPause.gameObject.SetActive(false);
            GuiSystem.gameObject.SetActive(false);

            if (bShow)
            {
                GV.ShowCursor();
                tmpStatus = GV.GameStatus;
                GV.GameStatus = tStatus.pause;
            }
            else
            {
                GV.GameStatus = tStatus.run;
                // Skill buttons are rebuilt on close so they show any equipment changed in the
                // inventory.
                RefreshSkillBtns();
                GV.HideCursor();
            }

            GuiInv.gameObject.SetActive(bShow);

            if (bShow) GuiInv.Init();
            else GuiInv.Hide();
        }
    }


    public void OnSkillBtnClick(GuiBtn cBtn)
    {
        // Ignores empty icons and slots that have no skill object in currSkills at the same index.
        if (cBtn.gID == -1) return;
        if (GV.MyHero.currSkills[(int)cBtn.BtnDropZone] == null) return;
        SkillCtl cSkill = GV.MyHero.currSkills[(int)cBtn.BtnDropZone].GetComponent<SkillCtl>();

        // Each active slot keeps its own AOE toggle. Buttons in other zones only trigger the
        // refresh.
        if (cBtn.BtnDropZone == tDropZone.SkillActive1)
        {
            active1On = !active1On;
            cSkill.CheckAOE(active1On);
        }
        if (cBtn.BtnDropZone == tDropZone.SkillActive2)
        {
            active2On = !active2On;
            cSkill.CheckAOE(active2On);
        }
        GV.cGuiCtl.RefreshSkillBtns();
    }

    public void OnSpaceBtnClick()
    {
        // bWorkPickUp is raised only for the duration of StopHero and DoAttach, then cleared.
        GV.MyHero.bWorkPickUp = true;
        GV.MyHero.StopHero();
        GV.MyHero.DoAttach();
        GV.MyHero.bWorkPickUp = false;
    }

    /// <summary>
    /// Progress is saved before the run scene reloads. When GV.cGT is SI, the SSI scene variant is
    /// loaded instead.
    /// </summary>
    public void RestartLevel()
    {
        GV.GameStatus = tStatus.none;
        GV.isShuttingDown = false;
        GV.Save();
        GV.isLoad = false;
        if (GV.cGT == eGT.SI)
        {
            SceneManager.LoadScene(GV.cRunSceneSSI);
        }
        else
        {
            SceneManager.LoadScene(GV.cRunScene);
        }
    }

    public void RestartRun()
    {
        GV.GameStatus = tStatus.none;
        // Resets progress to world 1, level 1 with MaxOpenLevel 2, then saves before reloading.
        GV.vSave.CurrLevel = 1;
        GV.vSave.CurrWorld = 1;
        GV.vSave.MaxOpenLevel = 2;

        GV.Save();
        GV.isLoad = false;
        if (GV.cGT == eGT.SI)
        {
            SceneManager.LoadScene(GV.cRunSceneSSI);
        }
        else
        {
            SceneManager.LoadScene(GV.cRunScene);
        }
    }

    public void RestartWorld()
    {
        // Returns to the worlds scene with bFromRun set and without saving. EndGame does the same
        // but leaves bFromRun untouched.
        GV.GameStatus = tStatus.SceneWorlds;
        GV.bFromRun = true;
        GV.isLoad = false;
        if (GV.cGT == eGT.SI)
        {
            SceneManager.LoadScene(GV.cSceneWorldsSSI);
        }
        else
        {
            SceneManager.LoadScene(GV.cSceneWorlds);
        }
    }

    public void EndGame()
    {
        GV.GameStatus = tStatus.SceneWorlds;
        GV.isLoad = false;
        if (GV.cGT == eGT.SI)
        {
            SceneManager.LoadScene(GV.cSceneWorldsSSI);
        }
        else
        {
            SceneManager.LoadScene(GV.cSceneWorlds);
        }
    }

    public void Quit()
    {
        // Progress is saved before the application quits.
        GV.Save();
        Application.Quit();
    }

    public void GiveMeArts()
    {
        GV.cDungeon.GiveMeArts();
    }

    public void KillAllEnemies()
    {
        // FindObjectsOfTypeAll also returns inactive objects. Only monsters whose cRoom is the
        // current room are handled.
        MonsterCtl[] aMonsters = Resources.FindObjectsOfTypeAll<MonsterCtl>();
        foreach (MonsterCtl cMonster in aMonsters)
        {
            if (cMonster.cRoom == GV.cDungeon.CurrentRoom)
            {
                HP_ctl curHp = cMonster.GetComponent<HP_ctl>();
                // Passes the monster's full maxHP to ChangeHP.
                curHp.ChangeHP((int)curHp.maxHP, false, eSkill.None, eDamageType.none);
            }
        }
    }

    public void Update()
    {
        frames++;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Average frame rate over the sample. For example, 30 frames in 0.5 s gives 60. The
            // counter then restarts.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
            cFpsCaption.text = "FPS = " + (int)fps;
        }
    }

    /// <summary>
    /// Only stores and saves the sound volume; no mixer value is changed here.
    /// </summary>
    public void SetSoundVol(float vol)
    {
        GV.vSaveGlobal.VolumeSound = vol;
        GV.SaveGlobal();
    }

    public void SetMusicVol(float vol)
    {
        GV.vSaveGlobal.VolumeMusic = vol;
        GV.SaveGlobal();
        // Applies the new music volume right away with the same dB mapping that Init uses.
        MasterMixer.SetFloat("MusicVol", (1f - GV.vSaveGlobal.VolumeMusic)*-40f);
    }
}
