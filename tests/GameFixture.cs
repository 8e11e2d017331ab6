/*
 * Builds one shared game for every test class. The set-up points the game at a temporary root
 * folder and activates two mods: the sample mod copied beside the test binaries and a generated
 * one holding old and new lizard files. It then runs the plug-in's Awake, the game's mod and
 * static-world start-up and a main menu, capturing console output into startLog. Finally it
 * fetches the registered LizardCustomizerOI and runs three frames of its menu. Tests change breeds
 * through Override and Restore, which replace entries of DataManager.configged and rebreed, and
 * get live lizards from Realize.
 */
using System;
using System.IO;
using System.Linq;
using LizardCustomizer;
using Menu.Remix;
using Menu.Remix.MixedUI;
using RWCustom;
using UnityEngine;
using Xunit;
using static LizardCustomizer.DataManager;

/// <summary>
/// Starts the plug-in once, as example/ does, on a temporary game folder with the sample mod and
/// a second mod folder, and gives the tests the host's calls.
/// </summary>
public class GameFixture
{
    /// <summary>
    /// startLog holds whatever the plug-in and game wrote to the console during start-up.
    /// </summary>
    public readonly string root, modFolder, startLog;
    public readonly LizardCustomizer.LizardCustomizer plugin;
    public readonly LizardCustomizerOI oi;
    /// <summary>
    /// One manager shared by the main menu and the options menu.
    /// </summary>
    public readonly ProcessManager manager = new ProcessManager();

    public GameFixture()
    {
        root = Directory.CreateTempSubdirectory("lizard-root").FullName;
        // Points the game's root folder at the temporary directory before anything is loaded.
        Custom.rootFolder = root;
        // A second mod: OldLizard only as .liz, Twin as .liz and .liz2, and Twin always unlocked.
        modFolder = Directory.CreateTempSubdirectory("lizard-mod").FullName;
        string custom = Directory.CreateDirectory(Path.Combine(modFolder, "CustomLizards")).FullName;
        // The sample mod's MossLizard.liz2 is JSON, and its contents seed all three lizard files
        // of the second mod.
        string moss = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SampleMod/CustomLizards/MossLizard.liz2"));
        WriteLiz(Path.Combine(custom, "OldLizard.liz"), JsonUtility.FromJson<LizardConfig>(moss));
        LizardConfig twinOld = JsonUtility.FromJson<LizardConfig>(moss);
        // Twin's old file gets 3 legs, so a test can tell which of Twin's two files was read.
        twinOld.legs = 3;
        WriteLiz(Path.Combine(custom, "Twin.liz"), twinOld);
        File.WriteAllText(Path.Combine(custom, "Twin.liz2"), moss);
        File.WriteAllText(Path.Combine(custom, "UnlockTwin.txt"), "");
        ModManager.ActiveMods.Add(new ModManager.Mod { id = "sample", path = Path.Combine(AppContext.BaseDirectory, "SampleMod") });
        ModManager.ActiveMods.Add(new ModManager.Mod { id = "second", path = modFolder });

        // Console output is redirected only while the game starts and is put back before any test
        // runs, so startLog covers start-up alone.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        plugin = new LizardCustomizer.LizardCustomizer();
        plugin.Awake();
        new RainWorld().OnModsInit();
        StaticWorld.InitStaticWorld();
        OpenMainMenu();
        Console.SetOut(console);
        startLog = log.ToString();
        // Fetched by the id under which the plug-in registered it during start-up.
        oi = (LizardCustomizerOI)MachineConnector.registeredOIs["lizardcustomizer"];
        // Sets the static menu used by UI elements before the tabs are initialized.
        UIelement.Menu = new Menu.Menu(manager);
        oi.Initialize();
        Frames(3);
    }

    public static void WriteLiz(string path, LizardConfig config)
    {
#pragma warning disable SYSLIB0011
        using FileStream stream = File.Create(path);
        // Writes the older binary .liz format with BinaryFormatter, which the runtime marks
        // obsolete, hence the suppressed SYSLIB0011 warning.
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, config);
#pragma warning restore SYSLIB0011
    }

    public Menu.MainMenu OpenMainMenu() => new Menu.MainMenu(manager, true);

    /// <summary>Frames of the open options menu: each widget, the menu, then the plug-in.</summary>
    public void Frames(int count)
    {
        for (int f = 0; f < count; f++)
        {
            foreach (OpTab tab in oi.Tabs)
            {
                foreach (UIelement item in tab.items) item.Update();
            }
            oi.Update();
            plugin.Update();
            // Clearing the pressed keys at the end of each frame makes a simulated key press count
            // for that one frame only.
            Input.pressedThisFrame.Clear();
        }
    }

    /// <summary>A fresh copy of the breed's default config, overridden and edited, put in force.</summary>
    public LizardConfig Override(string breed, Action<LizardConfig> edit = null)
    {
        int i = IndexOfString(breed);
        // The JSON round trip gives a deep copy, so edits never reach defaultConfig; each call
        // starts again from the defaults, so edits from an earlier Override do not carry over.
        LizardConfig config = JsonUtility.FromJson<LizardConfig>(JsonUtility.ToJson(defaultConfig[i], false));
        config.dontOverride = false;
        edit?.Invoke(config);
        configged[i] = config;
        // Called after the entry is replaced, so the rebreed reads the new config.
        LizardCustomizer.LizardCustomizer.RebreedLizards();
        return config;
    }

    /// <summary>The breed's own default config back in force, not overridden.</summary>
    public void Restore(string breed)
    {
        int i = IndexOfString(breed);
        // The same deep copy without clearing dontOverride, so the default's own flag is back in
        // force.
        configged[i] = JsonUtility.FromJson<LizardConfig>(JsonUtility.ToJson(defaultConfig[i], false));
        LizardCustomizer.LizardCustomizer.RebreedLizards();
    }

    public class Realized
    {
        public Lizard lizard;
        public LizardGraphics graphics;
        public RoomCamera camera;
        public RoomCamera.SpriteLeaser sLeaser;
        public Room room;
    }

    /// <summary>One lizard of the breed in a room whose tiles up to row 3 are water.</summary>
    public Realized Realize(string breed, bool inWater = false)
    {
        World world = new World();
        AbstractRoom abstractRoom = new AbstractRoom("Test", 0);
        world.abstractRooms.Add(abstractRoom);
        Room room = new Room(new RainWorldGame(), abstractRoom, 40, 20, 3);
        // The creature is placed at tile (10, 2) in water or at (10, 8) otherwise.
        AbstractCreature creature = new AbstractCreature(world, StaticWorld.GetCreatureTemplate(new CreatureTemplate.Type(breed)), new WorldCoordinate(0, 10, inWater ? 2 : 8, -1));
        creature.Realize();
        Lizard lizard = (Lizard)creature.realizedCreature;
        foreach (BodyChunk chunk in lizard.bodyChunks)
        {
            // Moves each chunk by the tile's middle point and sets lastPos to match; submersion is
            // set directly rather than worked out from the water.
            chunk.pos += room.MiddleOfTile(creature.pos);
            chunk.lastPos = chunk.pos;
            chunk.submersion = inWater ? 1f : 0f;
        }
        room.AddObject(lizard);
        RoomCamera camera = new RoomCamera(room);
        // The sprite leaser is built for the lizard's graphics module and this camera.
        return new Realized { lizard = lizard, graphics = (LizardGraphics)lizard.graphicsModule, camera = camera, sLeaser = new RoomCamera.SpriteLeaser(lizard.graphicsModule, camera), room = room };
    }

    /// <summary>
    /// First throws when no item of type T matches, so a missing widget fails the test at once.
    /// </summary>
    public static T Item<T>(OpTab tab, Func<T, bool> match) where T : UIelement => tab.items.OfType<T>().First(match);
}

/// <summary>
/// xUnit creates a single GameFixture for all classes marked Collection("Game") and does not run
/// them in parallel, which is why each test puts back what it changes.
/// </summary>
[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
