// The host's part, in the game's order: loads the plug-in as the mod loader does, runs the game's
// mods init and static world init, opens the main menu and the plug-in's options menu, applies
// them, then realizes one lizard of each breed in a room and runs a few frames of it.
// Usage: Example <game root folder> [--mod <mod folder>]...
using System;
using System.Collections.Generic;
using System.IO;
using Menu.Remix;
using Menu.Remix.MixedUI;
using RWCustom;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // With no argument the root folder is "GameRoot"; it is created if it does not exist and
        // stored as a full path in Custom.rootFolder, where the rest of the run reads it.
        string root = args.Length > 0 ? args[0] : "GameRoot";
        Directory.CreateDirectory(root);
        Custom.rootFolder = Path.GetFullPath(root);
        // The arguments after the root are read in pairs, so "root --mod a --mod b" visits indexes
        // 1 and 3 and adds both folders; a pair whose first word is not "--mod" is skipped, and a
        // final argument with no partner is ignored.
        for (int i = 1; i + 1 < args.Length; i += 2)
        {
            // The mod id is the folder's last path segment, while path keeps the full path.
            if (args[i] == "--mod") ModManager.ActiveMods.Add(new ModManager.Mod { id = Path.GetFileName(args[i + 1]), path = Path.GetFullPath(args[i + 1]) });
        }
        Debug.Log($"Host: game root {Custom.rootFolder}, {ModManager.ActiveMods.Count} mod folder(s)");

        Debug.Log("Host: the mod loader creates the plug-in and calls Awake");
        LizardCustomizer.LizardCustomizer plugin = new LizardCustomizer.LizardCustomizer();
        // Awake runs before mods init, so anything it attaches to the game is already in place
        // when OnModsInit runs.
        plugin.Awake();

        Debug.Log("Host: mods init");
        new RainWorld().OnModsInit();
        Debug.Log("Host: static world init");
        // The static world init fills StaticWorld.creatureTemplates, which the breed list below
        // reads.
        StaticWorld.InitStaticWorld();

        Debug.Log("Host: main menu");
        ProcessManager manager = new ProcessManager();
        Menu.MainMenu mainMenu = new Menu.MainMenu(manager, true);

        Debug.Log("Host: the options menu registered as lizardcustomizer opens");
        // This lookup only works if the options interface was registered under the key
        // "lizardcustomizer" during mods init.
        OptionInterface oi = MachineConnector.registeredOIs["lizardcustomizer"];
        // The menu is set first, so it is already there while Initialize builds the tabs and their
        // elements.
        UIelement.Menu = mainMenu;
        oi.Initialize();
        // Each of the five frames updates every element of every tab, then the interface, then the
        // plug-in, in that order.
        for (int frame = 0; frame < 5; frame++)
        {
            foreach (OpTab tab in oi.Tabs)
            {
                foreach (UIelement item in tab.items) item.Update();
            }
            oi.Update();
            plugin.Update();
        }
        Debug.Log("Host: Apply");
        // Saving the config file here plays the part of pressing Apply in the options menu.
        oi._SaveConfigFile();

        World world = new World();
        AbstractRoom abstractRoom = new AbstractRoom("Example", 0);
        world.abstractRooms.Add(abstractRoom);
        // A room 40 tiles wide and 20 high, with water up to row 3.
        Room room = new Room(new RainWorldGame(), abstractRoom, 40, 20, 3);
        RoomCamera camera = new RoomCamera(room);
        List<CreatureTemplate> breeds = new List<CreatureTemplate>();
        foreach (CreatureTemplate template in StaticWorld.creatureTemplates)
        {
            if (template.ancestor != null && template.ancestor.type == CreatureTemplate.Type.LizardTemplate) breeds.Add(template);
        }
        for (int i = 0; i < breeds.Count; i++)
        {
            // Every other lizard starts in the water, below the room's water level.
            AbstractCreature creature = new AbstractCreature(world, breeds[i], new WorldCoordinate(0, 2 + i * 2, i % 2 == 0 ? 5 : 2, -1));
            // Lizard i stands at tile x = 2 + 2i; y is 5 for even i and 2 for odd i. With water up
            // to row 3, i = 1 starts at tile (4, 2), which is under water.
            creature.Realize();
            Lizard lizard = (Lizard)creature.realizedCreature;
            foreach (BodyChunk chunk in lizard.bodyChunks)
            {
                // The chunks are created around the origin, so the tile's middle is added to each
                // one. For tile (4, 2) the middle is (90, 50), and a chunk at (0, -10) moves to
                // (90, 40), which is still in row 2.
                chunk.pos += room.MiddleOfTile(creature.pos);
                // Submersion is set to 1 or 0 from the chunk's tile, so only the lizards in water
                // reach SwimBehavior when Update runs.
                chunk.submersion = room.GetTile(chunk.pos).AnyWater ? 1f : 0f;
            }
            // AddObject gives the lizard its room before its first Update.
            room.AddObject(lizard);
            RoomCamera.SpriteLeaser sLeaser = new RoomCamera.SpriteLeaser(lizard.graphicsModule, camera);
            for (int frame = 0; frame < 3; frame++)
            {
                // The bool passed to Update alternates between true and false from frame to frame.
                lizard.Update(frame % 2 == 0);
                lizard.AI.Update();
                lizard.graphicsModule.Update();
                // Sprites are drawn at timeStacker 0.5 with no camera offset.
                lizard.graphicsModule.DrawSprites(sLeaser, camera, 0.5f, Vector2.zero);
            }
            LizardGraphics graphics = (LizardGraphics)lizard.graphicsModule;
            // The tongue is reported as "yes" only for breeds whose parameters turn the tongue on.
            Debug.Log($"Host: {breeds[i].name} realized: {graphics.limbs.Length} limbs, {graphics.cosmetics.Count} cosmetics, {sLeaser.sprites.Length} sprites, colour {lizard.effectColor}, tongue {(lizard.tongue != null ? "yes" : "no")}");
        }
        Debug.Log("Host: done");
        return 0;
    }
}
