/*
 * Holds the game's shared state as static fields: enums used across scripts, the per-run and
 * global save data, and references that components publish in their Start methods. Save and
 * SaveGlobal each write their data object as JSON into the persistent data folder, and the cursor
 * helpers toggle its visibility.
 */
using System.IO;
using UnityEngine;

public enum tStatus { none, init, run, pause, prize, SceneWorlds }
public enum eGT { Normal, SI }
public enum eRoomType { none, first_Tutorial, shop_room, boss_coins, secret_room, usual }
public enum eObeliskType { Key_Hp, Key_Coin }
public enum eDoorType { DoorUp, DoorDown, DoorLeft, DoorRight }
public enum tChests { simple, one_key }
public enum tDropZone { Equip, SkillActive1, SkillActive2 }
public enum eSkill { None }
public enum eDamageType { none }

public class SaveData
{
    public int CurrWorld = 1;
    public int CurrLevel = 1;
    public int MaxOpenLevel = 2;
    public int MapState;
}

public class SaveGlobalData
{
    public float VolumeMusic = 1f;
    public float VolumeSound = 1f;
}

public static class GV
{
    /// <summary>
    /// These references stay null until the matching component's Start has run, so reading them
    /// earlier fails.
    /// </summary>
    public static GuiCtl cGuiCtl;
    public static HeroCtl MyHero;
    public static DungeonCtl cDungeon;
    public static ArtefactMngr cArtefactMngr;
    public static tStatus GameStatus;
    public static SaveData vSave = new SaveData();
    public static SaveGlobalData vSaveGlobal = new SaveGlobalData();
    public static bool isShuttingDown;
    public static bool isLoad;
    public static bool bFromRun;
    public static eGT cGT;
    public static string cRunScene = "Run";
    public static string cRunSceneSSI = "RunSI";
    public static string cSceneWorlds = "Worlds";
    public static string cSceneWorldsSSI = "WorldsSI";

    public static void Save()
    {
        // Overwrites save.json whole on each call; JsonUtility writes the public fields, so a
        // field added to SaveData is saved with no further change.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "save.json"), JsonUtility.ToJson(vSave));
    }

    public static void SaveGlobal()
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "global.json"), JsonUtility.ToJson(vSaveGlobal));
    }

    public static void ShowCursor()
    {
        Cursor.visible = true;
    }

    public static void HideCursor()
    {
        Cursor.visible = false;
    }
}
