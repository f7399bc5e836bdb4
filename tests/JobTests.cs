/*
 * Checks each job of the HUD on the example level: dialogs, the info queue, the transition, menus,
 * inventory paging, skill buttons, scene changes, saves, cheats and volumes. Each test gets a
 * fresh Level, and because GV, the object list and the clock are static, the tests run one at a
 * time. Time is driven with L.Wait in frames of 1/60 s. Screen points come from the stub camera,
 * at 100 pixels a unit around (480, 270).
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the HUD through the example's scene, as the program joins it; then the rules it rests on.
public class JobTests
{
    /// <summary>
    /// The field initializer builds the level before the constructor body redirects the data path;
    /// xUnit makes one instance per test, so each test reloads the scene.
    /// </summary>
    readonly Level L = new Level();
    readonly GuiCtl G;

    public JobTests()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gui-tests");
        G = L.Gui;
    }

    /// <summary>
    /// This checks only the object's own flag, not whether a parent is hidden.
    /// </summary>
    static bool On(Component c) => c.gameObject.activeSelf;

    // What a shown dialog says and where; nothing when it is hidden.
    static (string, float, float) Seen(Component c) => On(c) ? (c.GetComponent<Text>().text, c.transform.position.x, c.transform.position.y) : default;

    static string Saved(string file) => File.ReadAllText(Path.Combine(Application.persistentDataPath, file));

    [Fact]
    public void InitSetsUpTheLevel()
    {
        // A second level reloads the scene, so g is the new HUD and G the first level's, whose
        // body the assertion expects to be hidden.
        var g = new Level(2, 3).Gui;
        Assert.Equal("Lvl 2.3", g.cLvlCaption.text);
        Assert.True(g.GuiBody.activeSelf && g.obMiniMap.activeSelf && !g.obMaxiMap.activeSelf && !G.GuiBody.activeSelf);
        Assert.False(On(g.GuiPause) || On(g.GuiInv) || On(g.cInfoText.transform.parent));
        Assert.All(g.SkillsBtns, b => Assert.Same(g.EmptyImage, b.cBtnImage.sprite));
        // Music at 0.5 should give -20 on the mixer; VolumesAreSavedAndUsed has 0.25 giving -30.
        GV.vSaveGlobal.VolumeMusic = 0.5f;
        g.Init();
        g.MasterMixer.GetFloat("MusicVol", out float fMusic);
        Assert.Equal(-20f, fMusic);
    }

    [Fact]
    public void TypedLinesSwitchTheMapAndABadOneIsReported()
    {
        // A bare name runs on Gui and returns an empty line; NextMapState swaps the mini map and
        // the maxi map.
        Assert.Equal("", L.Do("NextMapState"));
        Assert.True(G.obMaxiMap.activeSelf && !G.obMiniMap.activeSelf);
        Assert.StartsWith("error: no method Nope", L.Do("Nope"));
        L.Do("NextMapState");
        Assert.Contains("obMiniMap: [minimap]", L.Screen());
    }

    [Fact]
    public void InfoShowsForItsDelayAndWaitsForTheOneBefore()
    {
        var icon = (Sprite)L.Named["icon"];
        var src = G.cInfoAudioCtl.GetComponent<AudioSource>();
        // The first info shows at once with its caption, its image, its sound at 0.8 and the panel
        // at x -40; the second waits.
        G.DoInfo("First", icon, null, (AudioClip)L.Named["ding"], 2f, true, "Cap");
        G.DoInfo("Second", null, null, null, 2f);
        Assert.Equal(("First", "Cap", icon, -40f, "ding", 0.8f), (G.cInfoText.text, G.cInfoCaption.text, G.cInfoImage.sprite, G.cInfoText.transform.parent.localPosition.x, src.clip.name, src.volume));
        // After 114 frames the first info's 2 s are not up; after 210 frames in all, the second
        // has replaced it.
        L.Wait(1.9f);
        Assert.Equal("First", G.cInfoText.text);
        L.Wait(1.6f);
        Assert.Equal(("Second", TextAnchor.MiddleLeft), (G.cInfoText.text, G.cInfoText.alignment));
        L.Wait(2f);
        Assert.False(On(G.cInfoText.transform.parent));
    }

    [Fact]
    public void TransitionTriggersHideThenCloses()
    {
        var anim = G.GuiTransition.GetComponent<Animator>();
        // 84 frames after the call no hide trigger is set, by 96 frames it is, and by 126 frames
        // the transition is hidden.
        G.ShowTransition();
        L.Wait(1.4f);
        Assert.True(On(G.GuiTransition) && !anim.GetBool("hide"));
        L.Wait(0.2f);
        Assert.True(anim.GetBool("hide"));
        L.Wait(0.5f);
        Assert.False(On(G.GuiTransition));
    }

    [Fact]
    public void ArtefactPreviewShowsNameManaAndPriceUntilSold()
    {
        // The artefact at world (2, 1) maps to screen (680, 370); the preview is expected 30
        // pixels lower, with a price while unsold.
        G.ShowPreview(L.Artefact.gameObject);
        Assert.Equal(("Storm Orb  MP 4", 680f, 340f), Seen(G.GuiPreview));
        Assert.True(G.GuiPreview.goPrice.activeSelf);
        L.Artefact.isSold = true;
        G.ShowPreview(L.Artefact.gameObject);
        Assert.False(G.GuiPreview.goPrice.activeSelf);
        G.HidePreview();
        G.ShowPreview(L.Box);
        Assert.False(On(G.GuiPreview));
    }

    [Fact]
    public void ObeliskDialogFollowsRoomAndCoinRules()
    {
        var ob = L.Obelisk;
        // The dialog is hidden first, so each call shows whether this call alone opens it.
        bool Opens()
        {
            G.HideObeliskPreview();
            G.ShowObeliskDialog(ob.gameObject);
            return On(G.GuiPreviewObelisk);
        }
        Assert.True(Opens());
        Assert.Equal(("Key_Hp", 280f, 420f), Seen(G.GuiPreviewObelisk));
        // A coin obelisk opens with the hero's one coin and is refused with none.
        ob.cObeliskType = eObeliskType.Key_Coin;
        Assert.True(Opens());
        GV.MyHero.HeroProps.Coints = 0;
        Assert.False(Opens());
        ob.cObeliskType = eObeliskType.Key_Hp;
        // Any room type but usual refuses, as does a used obelisk.
        foreach (var t in new[] { eRoomType.boss_coins, eRoomType.shop_room, eRoomType.first_Tutorial, eRoomType.none })
        {
            ob.cRoomType = t;
            Assert.False(Opens());
        }
        ob.cRoomType = eRoomType.usual;
        ob.isUsed = true;
        Assert.False(Opens());
    }

    [Fact]
    public void DoorDialogNeedsALinkedLockedRoomThatIsNotSecret()
    {
        var wall = L.Door.RoomWall;
        (string, float, float) Dialog()
        {
            G.ShowDoorDialog(L.Door.gameObject);
            return Seen(G.GuiPreviewDoor);
        }
        // The door at world (0, 3) has its dialog at (530, 500). No keys, a secret child room, the
        // current room as the child or no wall at all each leave the dialog hidden.
        Assert.Equal(("Keys 1", 530f, 500f), Dialog());
        wall.CntKey = 0;
        Assert.Equal(default, Dialog());
        wall.CntKey = 1;
        wall.ChildRoom = L.SecretRoom;
        Assert.Equal(default, Dialog());
        wall.ChildRoom = L.Room2;
        GV.cDungeon.CurrentRoom = L.Room2;
        Assert.Equal(default, Dialog());
        L.Door.RoomWall = null;
        Assert.Equal(default, Dialog());
    }

    [Fact]
    public void MentorDialogIsPlacedByTagAndRefusedWhilePaused()
    {
        G.ShowMentorDialog(L.Owl);
        // The owl maps to screen (180, 170), yet its dialog is expected at (-170, 440).
        Assert.Equal(("Owl", -170f, 440f), Seen(G.GuiPreviewMentor));
        G.HideMentorPreview();
        GV.GameStatus = tStatus.pause;
        G.ShowMentorDialog(L.Owl);
        Assert.False(On(G.GuiPreviewMentor));
    }

    [Fact]
    public void ChestDialogOnlyForAnUnusedOneKeyChest()
    {
        G.ShowChestDialog(L.Chest.gameObject);
        // The dialog sits on the chest's own screen point; a used or simple chest gets none.
        Assert.Equal(("one_key", 780f, 170f), Seen(G.cGuiPreviewChest));
        L.Chest.Used = true;
        G.ShowChestDialog(L.Chest.gameObject);
        Assert.False(On(G.cGuiPreviewChest));
        L.Chest.Used = false;
        L.Chest.Chest_type = tChests.simple;
        G.ShowChestDialog(L.Chest.gameObject);
        Assert.False(On(G.cGuiPreviewChest));
    }

    [Fact]
    public void SpaceCarriesTheBoxInReachThenDropsIt()
    {
        G.ShowPickUpDialog(L.Box);
        // The box at world (1, 0) shows its hint at its screen point; Space parents it to the
        // hero, and the hint is refused while it is carried.
        Assert.Equal(("Space: pick up", 580f, 270f), Seen(G.cGuiPreviewPickUp));
        G.OnSpaceBtnClick();
        Assert.Same(L.Hero.transform, L.Box.transform.parent);
        G.ShowPickUpDialog(L.Box);
        Assert.False(On(G.cGuiPreviewPickUp));
        // A second Space drops the box back at x 1; moved to x 2, it is no longer picked up.
        G.OnSpaceBtnClick();
        Assert.Equal((null, 1f), (GV.MyHero.AttachedTr, L.Box.transform.position.x));
        L.Box.transform.position = new Vector3(2f, 0f, 0f);
        G.OnSpaceBtnClick();
        Assert.Null(GV.MyHero.AttachedTr);
    }

    [Fact]
    public void SkillButtonsShowEquippedArtefactsAndToggleTheirArea()
    {
        var q = G.SkillsBtns[0];
        var iconE = G.SkillsIcons[1];
        G.RefreshSkillBtns();
        // With MP 5 and artefacts 1 to 3 equipped, Q shows Arts/2 with id 2, E reads 5/8 and the E
        // mana bar fills to 0.625.
        Assert.Equal(("Arts/2", 2, "3", "5/8"), (q.cBtnImage.sprite.name, q.gID, q.SomeText.text, G.SkillsBtns[1].SomeText.text));
        Assert.Equal((true, false, 0.625f), (iconE.SomeObj.activeSelf, G.SkillsIcons[0].SomeObj.activeSelf, G.GuiMpE.fillAmount));
        G.OnSkillBtnClick(q);
        Assert.True(L.Skills[0].goAOE.activeSelf);
        G.OnSkillBtnClick(q);
        Assert.False(L.Skills[0].goAOE.activeSelf);
        // Clearing the third slot empties E: the blank sprite, a hidden icon with id -1, and a
        // click that turns nothing on.
        GV.MyHero.EquipArt[2] = 0;
        G.RefreshSkillBtns();
        Assert.Equal((G.EmptyImage, false, -1), (G.SkillsBtns[1].cBtnImage.sprite, On(iconE), iconE.gID));
        G.OnSkillBtnClick(iconE);
        Assert.False(L.Skills[1].goAOE.activeSelf);
    }

    [Fact]
    public void MenusPauseTheGameAndAreRefusedInInitAndPrize()
    {
        G.ShowPause(true);
        // Pause sets the status, shows the cursor and names the world and level.
        Assert.Equal((tStatus.pause, true, "World 1  Level 1"), (GV.GameStatus, Cursor.visible, G.GuiPause.teText.text));
        G.SetMusicVol(0.25f);
        // The system menu replaces the pause panel, and its slider shows the music volume set just
        // before.
        G.ShowSystem(true);
        Assert.Equal((false, 0.25f), (On(G.GuiPause), G.GuiSystem.cMusicSlider.value));
        G.ShowSystem(false);
        Assert.Equal((tStatus.run, false, false), (GV.GameStatus, Cursor.visible, On(G.GuiSystem)));
        foreach (var s in new[] { tStatus.init, tStatus.prize })
        {
            GV.GameStatus = s;
            G.ShowPause(true);
            G.ShowInv(true);
            G.ShowSystem(true);
            Assert.Equal((s, false), (GV.GameStatus, On(G.GuiPause) || On(G.GuiInv) || On(G.GuiSystem)));
        }
    }

    [Fact]
    public void InventoryShowsTheBagLessTheEquippedPageByPage()
    {
        var grid = G.GuiInv.cGrid;
        // One entry per cell, then the page count, then < and > where those arrows are shown.
        string Shown() => string.Join(" ", grid.Cells.Select(c => c.cAttached && On(c.cAttached) ? c.cAttached.cArtBtn.cBtnImage.sprite.name : "-"))
            + " " + grid.teCount.text + (grid.goPrior.activeSelf ? " <" : "") + (grid.goNext.activeSelf ? " >" : "");
        G.ShowInv(true);
        // A bag of 1 to 4, less the equipped 1 to 3, leaves Arts/4 alone in the fourth cell.
        Assert.Equal("- - - Arts/4 1/1", Shown());
        var item = grid.Cells[3].cAttached;
        G.GiveMeArts();
        G.ShowInv(true);
        // Now 4 to 8 are free: page one keeps Arts/4 in the same item object, and page two holds 5
        // to 8.
        Assert.Equal("- - - Arts/4 1/2 >", Shown());
        Assert.Same(item, grid.Cells[3].cAttached);
        // A second Next on the last page stays there, and the page-one item is gone from the
        // object list.
        grid.OnNextClick();
        grid.OnNextClick();
        Assert.Equal("Arts/5 Arts/6 Arts/7 Arts/8 2/2 <", Shown());
        Assert.DoesNotContain(item, Resources.FindObjectsOfTypeAll<Draggable>());
        grid.OnPriorClick();
        grid.OnPriorClick();
        Assert.Equal("- - - Arts/4 1/2 >", Shown());
    }

    [Fact]
    public void SceneChangesSaveAndLoadTheRightScene()
    {
        var scenes = "";
        // SI gives WorldsSI, WorldsSI and RunSI for the three calls; Normal gives Worlds, Worlds
        // and Run.
        foreach (var gt in new[] { eGT.SI, eGT.Normal })
        {
            GV.cGT = gt;
            foreach (var a in new Action[] { G.RestartWorld, G.EndGame, G.RestartRun })
            {
                a();
                scenes += SceneManager.GetActiveScene().name + " ";
            }
        }
        Assert.Equal("WorldsSI WorldsSI RunSI Worlds Worlds Run ", scenes);
        Assert.Contains("\"CurrWorld\":1,\"CurrLevel\":1,\"MaxOpenLevel\":2", Saved("save.json"));
        GV.vSave.CurrWorld = 3;
        G.RestartLevel();
        Assert.Contains("\"CurrWorld\":3", Saved("save.json"));
        bool bQuit = false;
        Application.quitting += () => bQuit = true;
        GV.vSave.CurrWorld = 4;
        G.Quit();
        Assert.True(bQuit && Saved("save.json").Contains("\"CurrWorld\":4"));
    }

    [Fact]
    public void CheatsFillTheBagAndKillOnlyTheCurrentRoom()
    {
        G.GiveMeArts();
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, GV.MyHero.Bag);
        var hp = L.Monsters.Select(m => m.GetComponent<HP_ctl>()).ToArray();
        // The ghost in Room2 loses 3 of its 10 HP and survives the cheat; both Room1 monsters drop
        // to 0 and their objects go inactive.
        hp[2].ChangeHP(3f, false, eSkill.None, eDamageType.none);
        G.KillAllEnemies();
        Assert.Equal((0f, false, 0f, false, 7f, true), (hp[0].HP, On(hp[0]), hp[1].HP, On(hp[1]), hp[2].HP, On(hp[2])));
    }

    [Fact]
    public void FpsIsWrittenEveryHalfSecond()
    {
        // 24 frames leave no reading; by 36 frames one is written, near 60 since each frame is
        // 1/60 s of stub time.
        L.Wait(0.4f);
        Assert.Equal("", G.cFpsCaption.text);
        L.Wait(0.2f);
        Assert.Matches("^FPS = (59|60|61)$", G.cFpsCaption.text);
    }

    [Fact]
    public void VolumesAreSavedAndUsed()
    {
        // Music at 0.25 gives -30 on the mixer; with sound at 0.5 the info clip plays at 0.3,
        // against 0.8 in the info test.
        G.SetMusicVol(0.25f);
        G.MasterMixer.GetFloat("MusicVol", out float fMusic);
        Assert.Equal(-30f, fMusic);
        G.SetSoundVol(0.5f);
        Assert.Contains("\"VolumeMusic\":0.25,\"VolumeSound\":0.5", Saved("global.json"));
        G.DoInfo("Hi", null, null, null);
        Assert.Equal(0.3f, G.cInfoAudioCtl.GetComponent<AudioSource>().volume, 3);
    }
}
