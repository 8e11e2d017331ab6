/*
 * Loads custom lizard breeds from a CustomLizards folder in each mod, registers a creature type
 * and a sandbox unlock for each one, and adds their templates to the game's static creature table.
 * CreateNewLizards fills the shared newLizards list. The hooks installed by ApplyHooks then read
 * that list: the breed hook builds any listed type from the pink lizard recipe, the constructor
 * hook renames it, and the kill-score hook gives it a default score. The breed call inside
 * CreateNewLizards goes through that hook, so ApplyHooks has to run first. Entries are matched by
 * name, so a later scan updates existing entries in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using RWCustom;
using BepInEx;

using Menu;
using static LizardCustomizer.LizardCustomizerOI;
using System.Linq;
using System.Runtime.CompilerServices;
using static LizardCustomizer.DataManager;
using static LizardBreeds;
using MonoMod.RuntimeDetour.HookGen;
using static WormGrass;

namespace LizardCustomizer;

public static class NewLizards
{
    /// <summary>
    /// Set to true whenever a scan finds a lizard name that is not yet in newLizards; nothing in
    /// this class clears it.
    /// </summary>
    public static bool arenaSetupReset;

    public class NewLizardInfo
    {
        public string name;
        public CreatureTemplate.Type type;
        public MultiplayerUnlocks.SandboxUnlockID unlockID;
        /// <summary>
        /// Holds the CustomLizards folder the definition came from, not the .liz or .liz2 file
        /// itself.
        /// </summary>
        public string filePath;
        public bool alwaysUnlocked;
        /// <summary>
        /// Guards the one-time creation of the type and unlock enum entries, so repeated scans do
        /// not register the same name twice.
        /// </summary>
        public bool enumsAdded;
        /// <summary>
        /// Copied from the owning mod's enabled flag; only active entries are added to the sandbox
        /// unlock list.
        /// </summary>
        public bool active;
        public bool hasAtlas;
    }

    /// <summary>
    /// Shared registry read by every hook below; an entry's name is its identity across scans.
    /// </summary>
    public static List<NewLizardInfo> newLizards = new List<NewLizardInfo>();

    public static void ApplyHooks()
    {
        On.LizardBreeds.BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate += LizardBreeds_BreedTemplate;
        On.CreatureTemplate.ctor_Type_CreatureTemplate_List1_List1_Relationship += CreatureTemplateCtorPatch;
        On.Menu.MultiplayerMenu.ctor += MultiplayerMenuCtorPatch;
        On.Menu.SandboxSettingsInterface.DefaultKillScores += DefaultKillScores;
    }

    public static void MultiplayerMenuCtorPatch(On.Menu.MultiplayerMenu.orig_ctor orig, MultiplayerMenu self, ProcessManager manager)
    {
        orig(self, manager);
    }

    /// <summary>
    /// For a registered custom type, builds the template by passing PinkLizard to the original,
    /// then sets its standard color to magenta and puts back the custom type. Any other type goes
    /// to the original unchanged.
    /// </summary>
    public static CreatureTemplate LizardBreeds_BreedTemplate(On.LizardBreeds.orig_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate orig, CreatureTemplate.Type type, CreatureTemplate lizardAncestor, CreatureTemplate pinkTemplate, CreatureTemplate blueTemplate, CreatureTemplate greenTemplate)
    {
        for (int i = 0; i < newLizards.Count; i++)
        {
            if (type == newLizards[i].type)
            {
                CreatureTemplate custom = orig(CreatureTemplate.Type.PinkLizard, lizardAncestor, pinkTemplate, blueTemplate, greenTemplate);
                (custom.breedParameters as LizardBreedParams).standardColor = Color.magenta;
                custom.type = type;
                return custom;
            }
        }
        return orig(type, lizardAncestor, pinkTemplate, blueTemplate, greenTemplate);
    }

    /// <summary>
    /// After the normal constructor runs, a template built with a registered type takes that
    /// lizard's file-derived name; with no match, the name stays as the original set it.
    /// </summary>
    public static void CreatureTemplateCtorPatch(On.CreatureTemplate.orig_ctor_Type_CreatureTemplate_List1_List1_Relationship orig, CreatureTemplate self, CreatureTemplate.Type type, CreatureTemplate ancestor, List<TileTypeResistance> tileResistances, List<TileConnectionResistance> connectionResistances, CreatureTemplate.Relationship defaultRelationship)
    {
        orig(self, type, ancestor, tileResistances, connectionResistances, defaultRelationship);
        for (int i = 0; i < newLizards.Count; i++)
        {
            if (type == newLizards[i].type) self.name = newLizards[i].name;
        }
    }

    /// <summary>
    /// Skips the add when the ID is already listed, so repeated scans leave one entry per lizard.
    /// </summary>
    public static void AddToSandboxCore(MultiplayerUnlocks.SandboxUnlockID unlockID)
    {
        if (!MultiplayerUnlocks.CreatureUnlockList.Contains(unlockID)) MultiplayerUnlocks.CreatureUnlockList.Add(unlockID);
    }

    /// <summary>
    /// Lets the original fill the defaults, then sets each custom lizard's score to 1, using its
    /// unlock ID as the index, so the array must be long enough for those indices.
    /// </summary>
    public static void DefaultKillScores(On.Menu.SandboxSettingsInterface.orig_DefaultKillScores orig, ref int[] killScores)
    {
        orig(ref killScores);
        for (int i = 0; i < newLizards.Count; i++)
        {
            killScores[(int)newLizards[i].unlockID] = 1;
        }
    }

    public static void CreateNewLizards()
    {
        for (int j = 0; j < ModManager.ActiveMods.Count; j++)
        {
            string path = ModManager.ActiveMods[j].path + "/CustomLizards";
            Debug.Log(path);
            if (Directory.Exists(path))
            {
                DirectoryInfo directory = new DirectoryInfo(path);
                FileInfo[] lizFiles = directory.GetFiles("*.liz");
                // A .liz2 file takes priority over a .liz file with the same base name: every
                // .liz2 is taken, and a .liz only when no .liz2 shares its name. With Frost.liz
                // and Frost.liz2 present, only Frost.liz2 is read.
                FileInfo[] liz2Files = directory.GetFiles("*.liz2");
                List<FileInfo> lizardFiles = new List<FileInfo>();
                for (int k = 0; k < liz2Files.Length; k++)
                {
                    lizardFiles.Add(liz2Files[k]);
                }
                for (int k = 0; k < lizFiles.Length; k++)
                {
                    bool found = false;
                    // Cuts the four characters of ".liz" to get the base name; the .liz2
                    // comparison below cuts five.
                    string baseName = lizFiles[k].Name.Substring(0, lizFiles[k].Name.Length - 4);
                    for (int l = 0; l < liz2Files.Length; l++)
                    {
                        if (liz2Files[l].Name.Substring(0, liz2Files[l].Name.Length - 5) == baseName)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        lizardFiles.Add(lizFiles[k]);
                    }
                }
                foreach (FileInfo f in lizardFiles)
                {
                    NewLizardInfo newLizard = new NewLizardInfo();
                    bool nameFound = false;
                    // A trailing '2' marks a .liz2 file, so five characters are cut instead of
                    // four; Frost.liz2 and Frost.liz both give Frost.
                    string name = f.Name.Substring(0, f.Name.Length - (f.Name[f.Name.Length-1] == '2' ? 5 : 4));
                    bool active = ModManager.ActiveMods[j].enabled;
                    // A name that is already registered reuses that object, so the assignments
                    // below update it in place even when its mod is now disabled.
                    for (int i = 0; i < newLizards.Count; i++)
                    {
                        if (name == newLizards[i].name)
                        {
                            newLizard = newLizards[i];
                            nameFound = true;
                            break;
                        }
                    }
                    if (!nameFound)
                    {
                        arenaSetupReset = true;
                    }
                    newLizard.name = name;
                    newLizard.filePath = path;

                    newLizard.alwaysUnlocked = File.Exists(path + "/UnlockAll.txt") || File.Exists(path + "/Unlock" + name + ".txt");
                    Debug.Log("Lizard " + name + " is always unlocked!");

                    newLizard.active = active;
                    newLizard.hasAtlas = File.Exists(path + "/" + name + ".png") && File.Exists(path + "/" + name + ".txt");

                    if (newLizard.hasAtlas)
                    {
                        CustomAtlases.FetchAtlas(path, name);
                    }

                    // Only new names from enabled mods are appended; known names were already
                    // updated through the shared reference.
                    if (active && !nameFound) newLizards.Add(newLizard);
                }
            }
        }
        for (int i = 0; i < newLizards.Count; i++)
        {
            // Passing true to the ExtEnum constructors registers the name as a new value, which is
            // done once per entry.
            if (!newLizards[i].enumsAdded)
            {
                new CreatureTemplate.Type(newLizards[i].name, true);
                new MultiplayerUnlocks.SandboxUnlockID(newLizards[i].name, true);
                newLizards[i].enumsAdded = true;
            }
        }
        // Looks each name up among the registered type values to fill the entry's type, which is
        // what the hooks compare against.
        for (int i = 0; i < ExtEnum<CreatureTemplate.Type>.values.Count; i++)
        {
            for (int j = 0; j < newLizards.Count; j++)
            {
                if (ExtEnum<CreatureTemplate.Type>.values.entries[i] == newLizards[j].name)
                {
                    newLizards[j].type = new CreatureTemplate.Type(ExtEnum<CreatureTemplate.Type>.values.entries[i]);
                }
            }
        }
        // Matches names the same way to fill each unlock ID; an active lizard is also put on the
        // sandbox unlock list.
        for (int i = 0; i < ExtEnum<MultiplayerUnlocks.SandboxUnlockID>.values.Count; i++)
        {
            for (int j = 0; j < newLizards.Count; j++)
            {
                if (ExtEnum<MultiplayerUnlocks.SandboxUnlockID>.values.entries[i] == newLizards[j].name)
                {
                    newLizards[j].unlockID = new MultiplayerUnlocks.SandboxUnlockID(ExtEnum<MultiplayerUnlocks.SandboxUnlockID>.values.entries[i]);
                    if (newLizards[j].active)
                    {
                        AddToSandboxCore(newLizards[j].unlockID);
                    }
                }
            }
        }

        // Works on a copy, so the current table stays in use until the rebuilt array replaces it.
        List<CreatureTemplate> creatureTemplates = new List<CreatureTemplate>();
        creatureTemplates.AddRange(StaticWorld.creatureTemplates);
        List<TileTypeResistance> tileResistances = new List<TileTypeResistance>();
        List<TileConnectionResistance> connectionResistances = new List<TileConnectionResistance>();
        CreatureTemplate finalT = null;
        foreach (CreatureTemplate t in creatureTemplates)
        {
            if (t.type == CreatureTemplate.Type.BlueLizard)
            {
                finalT = t;
            }
        }
        tileResistances.Clear(); connectionResistances.Clear();
        finalT = null;
        // The pink lizard's ancestor becomes the base template passed to every custom breed; the
        // other three template arguments are passed as null.
        foreach (CreatureTemplate t in creatureTemplates)
        {
            if (t.type == CreatureTemplate.Type.PinkLizard)
            {
                finalT = t.ancestor;
            }
        }
        for (int i = 0; i < newLizards.Count; i++)
        {
            creatureTemplates.Add(LizardBreeds.BreedTemplate(newLizards[i].type, finalT, null, null, null));
            creatureTemplates[creatureTemplates.Count - 1].name = newLizards[i].name;
        }
        int typeCount = ExtEnum<CreatureTemplate.Type>.values.Count;
        // Rebuilds the table so each template sits at its type's index; an index past the end
        // grows the array, and templates whose index is -1 are left out.
        StaticWorld.creatureTemplates = new CreatureTemplate[typeCount];
        for (int i = 0; i < creatureTemplates.Count; i++)
        {
            int index = (int)creatureTemplates[i].type;
            if (index == -1) { continue; }
            if (StaticWorld.creatureTemplates.Length <= index) Array.Resize(ref StaticWorld.creatureTemplates, index + 1);
            StaticWorld.creatureTemplates[index] = creatureTemplates[i];
        }
        // Fills every empty slot with a bare template that ignores everything, then pads each
        // relationships array up to the type count by repeating its first relationship. A template
        // with 50 relationships and 53 types gets slots 50 to 52 copied from slot 0.
        for (int i = 0; i < StaticWorld.creatureTemplates.Length; i++)
        {
            CreatureTemplate crit = StaticWorld.creatureTemplates[i];
            if (crit == null)
            {
                CreatureTemplate.Type type = new CreatureTemplate.Type(ExtEnum<CreatureTemplate.Type>.values.entries[i]);
                crit = StaticWorld.creatureTemplates[i] = new CreatureTemplate(type, null, new List<TileTypeResistance>(), new List<TileConnectionResistance>(), new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f));
            }
            int rels = crit.relationships.Length;
            if (rels < typeCount)
            {
                Array.Resize(ref crit.relationships, typeCount);
                for (int q = rels; q < typeCount; q++)
                    crit.relationships[q] = crit.relationships[0];
            }
        }

    }
}
