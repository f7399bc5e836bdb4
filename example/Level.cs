// The engine's and the scene's part: builds a level as its scene would, runs frames and reads typed lines as clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds one level's scene in code: a HUD whose GuiCtl fields get fresh objects, a hero, rooms and
/// things to click, all kept in Named. Do turns a typed line into a reflected call plus one frame,
/// and Screen prints what the HUD shows.
/// </summary>
public class Level
{
    /// <summary>
    /// Every object from Obj and Art, plus the ding clip, keyed by name; a later object with the
    /// same name replaces the entry.
    /// </summary>
    public readonly Dictionary<string, Object> Named = new Dictionary<string, Object>();
    public Transform Hud;
    public GuiCtl Gui;
    public HeroCtl Hero;
    public RoomCtl Room1, Room2, SecretRoom;
    public ArtefatCtl Artefact;
    public ObeliskCTL Obelisk;
    public WallHolderCtl Door;
    public ChestCtl Chest;
    public GameObject Owl, Box;
    public MonsterCtl[] Monsters;
    public SkillCtl[] Skills;

    /// <summary>
    /// LoadScene comes first because it empties the object list and would drop anything built
    /// before it. One frame runs before Gui.Init, so Start has already run on the behaviours of
    /// every active object.
    /// </summary>
    public Level(int world = 1, int level = 1)
    {
        SceneManager.LoadScene("Level");
        GV.vSave = new SaveData { CurrWorld = world, CurrLevel = level };
        GV.vSaveGlobal = new SaveGlobalData();

        Hud = Obj("Hud").transform;
        Gui = Hud.gameObject.AddComponent<GuiCtl>();
        Gui.EmptyImage = Art("empty");
        Gui.MasterMixer = new AudioMixer();
        Gui.GuiMpQ = Obj("GuiMpQ", Hud, "mp").GetComponent<Image>();
        Gui.GuiMpE = Obj("GuiMpE", Hud, "mp").GetComponent<Image>();
        Gui.SkillsBtns = new[] { Btn("BtnQ", tDropZone.SkillActive1), Btn("BtnE", tDropZone.SkillActive2) };
        Gui.SkillsIcons = new[] { Btn("IconQ", tDropZone.SkillActive1), Btn("IconE", tDropZone.SkillActive2) };
        Gui.GuiBody = Obj("GuiBody", Hud);
        Gui.HeroHpBar = Obj("HeroHpBar", Gui.GuiBody.transform, "hp").GetComponent<Image>();
        Gui.HeroMPBar = Obj("HeroMPBar", Gui.GuiBody.transform, "mp").GetComponent<Image>();
        Gui.obMiniMap = Obj("obMiniMap", Hud, "minimap");
        Gui.obMaxiMap = Obj("obMaxiMap", Hud, "maximap");
        Gui.GuiTransition = Obj("GuiTransition", Hud, "fade").AddComponent<GuiTransitionCtl>();
        Gui.GuiTransition.gameObject.AddComponent<Animator>();
        // Every other field of the HUD gets an object of its own; a panel with a text shows it on that object.
        foreach (var f in typeof(GuiCtl).GetFields())
        {
            // Fields that are not engine objects, and fields set above, are skipped, so the
            // hand-made wiring is kept.
            if (!f.FieldType.IsSubclassOf(typeof(Object)) || f.GetValue(Gui) != null) continue;
            var go = Obj(f.Name, Hud);
            // A GameObject field takes the object, a Transform field its transform, and any other
            // type a new component of that type.
            var c = f.FieldType == typeof(GameObject) ? (object)go : f.FieldType == typeof(Transform) ? go.transform : go.AddComponent(f.FieldType);
            // Only a type with a public teText field gets a Text on the same object; for the rest
            // GetField yields null.
            f.FieldType.GetField("teText")?.SetValue(c, go.AddComponent<Text>());
            f.SetValue(Gui, c);
        }
        var info = Obj("Info", Hud).transform;
        // The five share one Info parent, so hiding that parent hides the whole info panel.
        foreach (var c in new Component[] { Gui.cInfoText, Gui.cInfoCaption, Gui.cInfoImage, Gui.cInfoBgImage, Gui.cInfoAudioCtl }) c.transform.parent = info;
        Gui.cInfoAudioCtl.gameObject.AddComponent<AudioSource>();
        Gui.cMiniBossName.transform.parent = Obj("MiniBoss", Hud).transform;
        Gui.GuiPreview.goPrice = Obj("Price", Gui.GuiPreview.transform, "coin");
        Gui.GuiSystem.cSoundSlider = Add<Slider>("SoundSlider", Gui.GuiSystem.transform);
        Gui.GuiSystem.cMusicSlider = Add<Slider>("MusicSlider", Gui.GuiSystem.transform);
        var grid = Gui.GuiInv.cGrid = Add<GuiGridCtl>("Grid", Gui.GuiInv.transform);
        grid.Cells = new DropZone[0];
        grid.CellsParent = Obj("Cells", grid.transform).transform;
        for (int i = 1; i <= 4; i++) Add<DropZone>("Cell" + i, grid.CellsParent);
        grid.goNext = Obj("Next", grid.transform, "next");
        grid.goPrior = Obj("Prior", grid.transform, "prior");
        grid.teCount = Add<Text>("Count", grid.transform);
        // The grid's item template stays inactive, so the frame loop skips its behaviours; it has
        // no parent, so Screen never lists it.
        var item = Add<GuiBtn>("Item");
        item.cBtnImage = item.gameObject.AddComponent<Image>();
        item.gameObject.AddComponent<Draggable>().cArtBtn = item;
        item.gameObject.SetActive(false);
        grid.preItem = item.gameObject;

        var mngr = Add<ArtefactMngr>("ArtefactMngr");
        Room1 = Add<RoomCtl>("Room1");
        Room2 = Add<RoomCtl>("Room2");
        SecretRoom = Add<RoomCtl>("SecretRoom");
        Room1.cRoomType = Room2.cRoomType = eRoomType.usual;
        SecretRoom.cRoomType = eRoomType.secret_room;
        Add<DungeonCtl>("Dungeon").CurrentRoom = Room1;
        Hero = Add<HeroCtl>("Hero");
        // 5 MP, one coin, artefacts 1 to 3 equipped and 1 to 4 in the bag, so only 4 is
        // unequipped.
        Hero.HeroProps.MP = 5;
        Hero.HeroProps.Coints = 1;
        Hero.EquipArt = new[] { 1, 2, 3 };
        Hero.Bag.AddRange(new[] { 1, 2, 3, 4 });
        // Skills need the hero first: each goes under Hero.transform and into Hero.currSkills at
        // its zone's index.
        Skills = new[] { Skill("Skill1", tDropZone.SkillActive1), Skill("Skill2", tDropZone.SkillActive2) };
        Artefact = Add<ArtefatCtl>("Artefact", null, new Vector3(2f, 1f, 0f));
        Artefact.ArtStr = mngr.GetArtStrById(5);
        Obelisk = Add<ObeliskCTL>("Obelisk", null, new Vector3(-2f, 1f, 0f));
        Obelisk.cRoomType = eRoomType.usual;
        Door = Add<WallHolderCtl>("Door", null, new Vector3(0f, 3f, 0f));
        // A door from Room1 to Room2 that needs one key; the wall back from Room2 has a key count
        // of 0.
        Door.RoomWall = new RoomWall { ChildRoom = Room2, CntKey = 1 };
        Room1.Walls = new[] { Door.RoomWall };
        Room2.Walls = new[] { new RoomWall { ChildRoom = Room1 } };
        Chest = Add<ChestCtl>("Chest", null, new Vector3(3f, -1f, 0f));
        Chest.Chest_type = tChests.one_key;
        Owl = Obj("Owl", null, null, new Vector3(-3f, -1f, 0f));
        Owl.tag = "TheOwl";
        Box = Obj("Box", null, null, new Vector3(1f, 0f, 0f));
        Box.tag = "PickUp";
        Monsters = new[] { Monster("Bat", Room1), Monster("Rat", Room1), Monster("Ghost", Room2) };
        // Registered by name only, so typed lines and tests can pass these assets as arguments.
        Art("icon");
        Art("bg");
        Named["ding"] = new AudioClip { name = "ding" };

        Wait(0f);
        Gui.Init();
        GV.GameStatus = tStatus.run;
    }

    /// <summary>
    /// The parent is set before localPosition because the parent setter keeps the world position;
    /// in this order pos ends up relative to the parent.
    /// </summary>
    GameObject Obj(string name, Transform parent = null, string sprite = null, Vector3 pos = default)
    {
        var go = new GameObject(name);
        Named[name] = go;
        go.transform.parent = parent;
        go.transform.localPosition = pos;
        if (sprite != null) go.AddComponent<Image>().sprite = Art(sprite);
        return go;
    }

    T Add<T>(string name, Transform parent = null, Vector3 pos = default) where T : Component => Obj(name, parent, null, pos).AddComponent<T>();

    /// <summary>
    /// Each call makes a new sprite and overwrites the entry; mp is asked for three times, so Named
    /// keeps only the last one.
    /// </summary>
    Sprite Art(string name) => (Sprite)(Named[name] = new Sprite { name = name });

    /// <summary>
    /// Each button gets an Image, a text child ending in Mana and a hidden child ending in NoMana.
    /// </summary>
    GuiBtn Btn(string name, tDropZone zone)
    {
        var b = Obj(name, Hud).AddComponent<GuiBtn>();
        b.cBtnImage = b.gameObject.AddComponent<Image>();
        b.SomeText = Add<Text>(name + "Mana", b.transform);
        b.SomeObj = Obj(name + "NoMana", b.transform, "nomana");
        b.SomeObj.SetActive(false);
        b.BtnDropZone = zone;
        return b;
    }

    SkillCtl Skill(string name, tDropZone zone)
    {
        var s = Add<SkillCtl>(name, Hero.transform);
        s.goAOE = Obj(name + "AOE", s.transform);
        s.goAOE.SetActive(false);
        Hero.currSkills[(int)zone] = s.gameObject;
        return s;
    }

    MonsterCtl Monster(string name, RoomCtl room)
    {
        var m = Add<MonsterCtl>(name);
        m.cRoom = room;
        m.gameObject.AddComponent<HP_ctl>().maxHP = 10f;
        return m;
    }

    // Runs frames of 1/60 s for the given game time, at least one.
    public void Wait(float seconds)
    {
        // Seconds times 60, rounded, with at least 1 frame: Wait(1.9f) runs 114 frames, Wait(0.4f)
        // runs 24 and Wait(0f) runs 1.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60f)); i++) EngineLoop.Step(1f / 60f);
    }

    // Runs one typed line and a frame, or "wait S"; returns the error line of a bad one, else "".
    public string Do(string line)
    {
        // Quoted text becomes one token with its quotes trimmed, and the rest splits on white
        // space: DoInfo "Hi there" 2 gives three tokens.
        var a = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (a.Length == 0) return "";
        try
        {
            if (a[0] == "wait")
            {
                Wait(float.Parse(a[1], CultureInfo.InvariantCulture));
                return "";
            }
            var d = a[0].Split('.');
            // A bare name calls a method of Gui; Name.Method uses the first MonoBehaviour on the
            // named object that has that method. An unknown name or a non-GameObject entry throws
            // and is reported.
            object target = d.Length == 1 ? Gui : ((GameObject)Named[d[0]]).GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(d[1]) != null);
            // d[^1] is the method name in both forms; the error repeats the whole first token.
            var m = target?.GetType().GetMethod(d[^1]) ?? throw new Exception("no method " + a[0]);
            var ps = m.GetParameters();
            // Each parameter takes the next token through Arg. Once the tokens run out, a
            // parameter takes its default, or null if it has none, and extra tokens are ignored.
            m.Invoke(target, ps.Select((p, i) => i + 1 < a.Length ? Arg(a[i + 1], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null).ToArray());
            Wait(0f);
            return "";
        }
        catch (Exception e)
        {
            // Invoke wraps what the method throws, so the inner message is the one shown; the
            // newline sets it apart from Screen's output.
            return "error: " + (e.InnerException ?? e).Message + "\n";
        }
    }

    object Arg(string s, Type t)
    {
        // A token naming no registered object is converted with invariant culture, so 0.25 becomes
        // a float.
        if (!Named.TryGetValue(s, out var o)) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        // A registered object is passed as is if it fits the type; otherwise the named
        // GameObject's component of that type is passed.
        return t.IsInstanceOfType(o) ? o : ((GameObject)o).GetComponent(t);
    }

    public string Screen()
    {
        var sb = new StringBuilder();
        // Skip(1) drops the Hud itself; inactive objects and everything below them are left out,
        // so hidden panels print nothing.
        foreach (var t in Hud.GetComponentsInChildren<Transform>().Skip(1))
        {
            var parts = new List<string>();
            var te = t.GetComponent<Text>();
            var im = t.GetComponent<Image>();
            var sl = t.GetComponent<Slider>();
            if (te && te.text != "") parts.Add("\"" + te.text + "\"");
            // The fill is shown only below 1, as in [mp] fill 0.625.
            if (im && im.sprite) parts.Add("[" + im.sprite.name + "]" + (im.fillAmount < 1f ? " fill " + im.fillAmount : ""));
            if (sl) parts.Add("slider " + sl.value);
            if (!t.localPosition.Equals(Vector3.zero)) parts.Add("at (" + t.position.x + ", " + t.position.y + ")");
            if (parts.Count > 0) sb.AppendLine(Path(t) + ": " + string.Join(" ", parts));
        }
        // If MusicVol was never set, GetFloat fails and fMusic stays 0.
        Gui.MasterMixer.GetFloat("MusicVol", out float fMusic);
        var src = Gui.cInfoAudioCtl.GetComponent<AudioSource>();
        sb.AppendLine("status " + GV.GameStatus + ", cursor " + (Cursor.visible ? "shown" : "hidden") + ", MusicVol " + fMusic
            + ", scene " + SceneManager.GetActiveScene().name + ", carried " + (Hero.AttachedTr ? Hero.AttachedTr.gameObject.name : "nothing")
            + (src.isPlaying ? ", sound " + src.clip?.name + " at " + src.volume : ""));
        sb.AppendLine("HP: " + string.Join(", ", Monsters.Select(m => m.gameObject.name + " " + m.GetComponent<HP_ctl>().HP)));
        sb.AppendLine("AOE: " + string.Join(", ", Skills.Select(s => s.gameObject.name + (s.goAOE.activeSelf ? " on" : " off"))));
        return sb.ToString();
    }

    /// <summary>
    /// Names are joined from just below the Hud, as in GuiInv/Grid/Cells/Cell1.
    /// </summary>
    string Path(Transform t) => t.parent == Hud ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
}
