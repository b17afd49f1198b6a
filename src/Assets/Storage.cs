/*
 * Saves and loads settings and game saves as Atom text through PlatformIO, and writes a 320x180
 * PNG screenshot for each save. LoadState restores the global state and changes scene. It then
 * defers enabling the characters and choosing the current player to RoomProperties.AfterLoading,
 * which runs once the new room is up. SaveState first copies each enabled character's scene and
 * position into GameState. It then writes the screenshot and the state file under the same base
 * name.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Storage
{
    /// <summary>
    /// The autosave is the file auto.sav in the Save folder.
    /// </summary>
    public static bool AutosaveExists { get { return PlatformIO.CheckFileExists("auto.sav"); } }

    public static Atom ReadAtom(string filename)
    {
        var text = PlatformIO.ReadText(filename);
        // A missing file gives a null Atom rather than an exception.
        return text == null ? null : Atom.Parse(text);
    }

    private static void WriteAtom(Atom atom, string filename)
    {
        PlatformIO.WriteText(filename, atom.AsString());
    }

    public static void LoadSettings()
    {
        // On first run the defaults are applied and written, so the next launch reads the file
        // instead.
        if (!PlatformIO.CheckFileExists("settings.cfg"))
        {
            Settings.Music = true;
            Settings.Sound = true;
            Settings.Clownshoes = false;
            Settings.SetScreen(Settings.ScreenSizes.Full);
            SaveSettings();
            return;
        }

        var settings = ReadAtom("settings.cfg");
        // The casts expect the value types that SaveSettings wrote for each key.
        Settings.Music = (bool)settings["Music"];
        Settings.Sound = (bool)settings["Sound"];
        Settings.Clownshoes = (bool)settings["Clownshoes"];
        // The Fullscreen key holds the enum's name from SaveSettings. "Full" and any unknown text
        // both give Full.
        Settings.SetScreen(
            (string)settings["Fullscreen"] == "Small" ? Settings.ScreenSizes.Small :
            (string)settings["Fullscreen"] == "Medium" ? Settings.ScreenSizes.Medium :
            Settings.ScreenSizes.Full);
    }

    public static void SaveSettings()
    {
        var all = new List<Atom>();
        all.Add(new Atom("Music", Settings.Music));
        all.Add(new Atom("Sound", Settings.Sound));
        all.Add(new Atom("Clownshoes", Settings.Clownshoes));
        // Despite the key name, this stores the enum name ("Small", "Medium" or "Full"), not a
        // bool.
        all.Add(new Atom("Fullscreen", Settings.ScreenSize.ToString()));
        var settings = new Atom(all);
        WriteAtom(settings, "settings.cfg");
    }

    public static void LoadState(string filename)
    {
        // Nothing in this method sets IsLoading back to false.
        GameState.IsLoading = true;
        // Both are cleared before the load and added back in the AfterLoading callback once the
        // room exists.
        Hugger.Clear();
        EughhMark.Clear();
        var state = ReadAtom(filename + ".sav");
        // The dictionaries are replaced, not refilled, so references taken earlier still point to
        // the old contents.
        GameState.Flags = (Dictionary<string, bool>)state["Flags"];
        GameState.Strings = (Dictionary<string, string>)state["Strings"];
        GameState.Numbers = (Dictionary<string, int>)state["Numbers"];
        Inventory.Contents = (List<string>)state["Inventory"];
        Clock.TotalHours = (int)state["Time"];

        var currentScene = (string)state["CurrentScene"];
        var bridge = (string)state["BridgePointToUse"];

        // These are filled before the scene change so that the new scene can read them.
        GameState.Scenes[Players.Dropsy] = (string)state["DropsyScene"];
        GameState.Scenes[Players.Eughh] = (string)state["EughhScene"];
        GameState.Scenes[Players.Mousy] = (string)state["MousyScene"];
        GameState.Scenes[Players.Birdy] = (string)state["BirdyScene"];
        GameState.Positions[Players.Dropsy] = Util.Vector3FromString((string)state["DropsyPosition"]);
        GameState.Positions[Players.Eughh] = Util.Vector3FromString((string)state["EughhPosition"]);
        GameState.Positions[Players.Mousy] = Util.Vector3FromString((string)state["MousyPosition"]);
        GameState.Positions[Players.Birdy] = Util.Vector3FromString((string)state["BirdyPosition"]);
        // Set before ChangeToScene so that this call already sees it.
        SceneBridge.UseLoadedPositions = true;
        SceneBridge.ChangeToScene(currentScene, bridge);
        // The characters and badges are there once the loaded room is up
        RoomProperties.AfterLoading = () => {
        // A character is enabled only if its saved scene is the one being loaded. The three
        // companions also need IsAvailable.
        Player.Dropsy.Enabled = currentScene == GameState.Scenes[Players.Dropsy];
        Player.Eughh.Enabled = currentScene == GameState.Scenes[Players.Eughh] && Eughh.IsAvailable;
        Player.Mousy.Enabled = currentScene == GameState.Scenes[Players.Mousy] && Mousy.IsAvailable;
        Player.Birdy.Enabled = currentScene == GameState.Scenes[Players.Birdy] && Birdy.IsAvailable;

        // This is Player.Current.name from SaveState. Any name other than Eughh, Birdy or Mousy
        // falls back to Dropsy.
        var current = state["Current Player"];
        Player.Current = 
            (string)current == "Eughh" ? Player.Eughh : 
            (string)current == "Birdy" ? Player.Birdy : 
            (string)current == "Mousy" ? Player.Mousy : 
            Player.Dropsy;
        Cursor.ClearAction();

        Hugger.ForceAdd();
        EughhMark.ForceAdd();
        };
    }

    public static void SaveState(string filename)
    {
        // Only enabled characters are refreshed. A disabled character keeps whatever scene and
        // position GameState last held, for example from a previous load.
        if (Player.Dropsy.Enabled)
        {
            GameState.Scenes[Players.Dropsy] = Application.loadedLevelName;
            GameState.Positions[Players.Dropsy] = Player.Dropsy.transform.position;
        }
        if (Player.Eughh.Enabled)
        {
            GameState.Scenes[Players.Eughh] = Application.loadedLevelName;
            GameState.Positions[Players.Eughh] = Player.Eughh.transform.position;
        }
        if (Player.Mousy.Enabled)
        {
            GameState.Scenes[Players.Mousy] = Application.loadedLevelName;
            GameState.Positions[Players.Mousy] = Player.Mousy.transform.position;
        }
        if (Player.Birdy.Enabled)
        {
            GameState.Scenes[Players.Birdy] = Application.loadedLevelName;
            GameState.Positions[Players.Birdy] = Player.Birdy.transform.position;
        }

        var state = new Atom(new List<Atom> {
            new Atom("Date", DateTime.Now.ToString()),
            new Atom("Flags", GameState.Flags),
            new Atom("Strings", GameState.Strings),
            new Atom("Numbers", GameState.Numbers),
            new Atom("Inventory", Inventory.Contents),
            new Atom("Time", Clock.TotalHours),
            new Atom("Current Player", Player.Current.name),
            new Atom("PreviousSceneName", RoomProperties.PreviousSceneName),

            new Atom("CurrentScene", Application.loadedLevelName),
            new Atom("BridgePointToUse", SceneBridge.BridgePointToUse),
            new Atom("DropsyScene", GameState.Scenes[Players.Dropsy]),
            new Atom("EughhScene", GameState.Scenes[Players.Eughh]),
            new Atom("MousyScene", GameState.Scenes[Players.Mousy]),
            new Atom("BirdyScene", GameState.Scenes[Players.Birdy]),
            new Atom("DropsyPosition", Util.StringFromVector3(GameState.Positions[Players.Dropsy])),
            new Atom("EughhPosition", Util.StringFromVector3(GameState.Positions[Players.Eughh])),
            new Atom("BirdyPosition", Util.StringFromVector3(GameState.Positions[Players.Birdy])),
            new Atom("MousyPosition", Util.StringFromVector3(GameState.Positions[Players.Mousy])),
        });

        // The screenshot and the state file share a base name, so LoadScreenshot(filename +
        // ".png") finds the image that goes with a save.
        SaveScreenshot(filename + ".png");
        WriteAtom(state, filename + ".sav");

        OptionsWindow.Close();
    }

    public static Sprite LoadScreenshot(string filename)
    {
        var bytes = PlatformIO.ReadBinary(filename);
        if (bytes == null)
            return null;

        // The texture is created at 320x180, and the sprite uses a bottom-centre pivot (0.5, 0) at
        // 1 pixel per unit.
        var texture = new Texture2D(320, 180, TextureFormat.RGB24, false);
        texture.filterMode = FilterMode.Trilinear;
        texture.LoadImage(bytes);
        return Sprite.Create(texture, new Rect(0, 0, 320, 180), new Vector2(0.5f, 0), 1);
    }

    private static void SaveScreenshot(string filename)
    {
        // This clamp is paired with ScreenshotUnclamp at the end, so the two calls bracket the
        // render.
        CameraSystem.ScreenshotClamp();

        // Temporarily switch the camera to a smaller render texture.
        var rt = new RenderTexture(320, 180, 24);
        // The camera is found by its object names, and the lookup fails if "Main Camera" or its
        // "RenderCamera" child is renamed.
        var camera = GameObject.Find("Main Camera").transform.FindChild("RenderCamera").GetComponent<Camera>();
        var prevRT = camera.targetTexture;
        // Renders once into the small texture, then restores the previous target so the normal
        // view is unchanged.
        camera.targetTexture = rt;
        camera.Render();
        camera.targetTexture = prevRT;

        // Copy the current RenderTexture to a PNG file for use in loading later.
        var prevActive = RenderTexture.active;
        // ReadPixels reads from the active RenderTexture, so rt must be active here. The previous
        // active texture is restored afterwards.
        RenderTexture.active = rt;
        var png = new Texture2D(rt.width, rt.height);
        png.ReadPixels(new Rect(0, 0, png.width, png.height), 0, 0);
        var ret = png.EncodeToPNG();
        PlatformIO.WriteBinary(filename, ret);
        // The temporary textures are destroyed so that repeated saves don't pile up GPU memory.
        GameObject.Destroy(png);
        RenderTexture.active = prevActive;
        GameObject.Destroy(rt);

        CameraSystem.ScreenshotUnclamp();
    }
}
