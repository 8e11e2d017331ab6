/*
 * Checks breeds added by NewLizards. Each breed in newLizards is expected to get its own creature
 * type, a template descending from LizardTemplate, a sandbox unlock with kill score and icon, an
 * atlas flag and a loaded config. The second test covers the folder rules: .liz2 files take
 * priority, unlock files apply, and running CreateNewLizards again adds no duplicates. Every
 * template must also keep a relationship for every creature type.
 */
using System.Linq;
using LizardCustomizer;
using Xunit;
using static LizardCustomizer.DataManager;

[Collection("Game")]
public class NewLizardTests
{
    private readonly GameFixture game;
    public NewLizardTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Single throws when the name is missing or appears twice, so any lookup here also checks that
    /// it is unique.
    /// </summary>
    private static NewLizards.NewLizardInfo Info(string name) => NewLizards.newLizards.Single(l => l.name == name);

    [Fact]
    public void CustomLizardsGetTypeTemplateUnlockScoreAtlasAndConfig()
    {
        NewLizards.NewLizardInfo moss = Info("MossLizard");
        CreatureTemplate template = StaticWorld.GetCreatureTemplate(moss.type);
        Assert.Equal("MossLizard", template.name);
        Assert.Equal(moss.type, template.type);
        Assert.Equal(CreatureTemplate.Type.LizardTemplate, template.ancestor.type);
        Assert.Contains(moss.unlockID, MultiplayerUnlocks.CreatureUnlockList);
        Assert.True(moss.hasAtlas);
        Assert.True(Futile.atlasManager.DoesContainElementWithName("LCMossLizardIcon"));

        // configged is indexed by the position that IndexOfString gives for the breed name.
        LizardConfig config = configged[IndexOfString("MossLizard")];
        Assert.False(config.dontOverride);
        Assert.Equal(6, config.legs);
        Assert.Equal(0.7f, (template.breedParameters as LizardBreedParams).standardColor.g, 4);

        // The score array is sized to every unlock ID, so indexing by the custom breed's ID fits;
        // its default kill score is expected to be 1.
        int[] scores = new int[ExtEnum<MultiplayerUnlocks.SandboxUnlockID>.values.Count];
        Menu.SandboxSettingsInterface.DefaultKillScores(ref scores);
        Assert.Equal(1, scores[(int)moss.unlockID]);

        IconSymbol.IconSymbolData icon = MultiplayerUnlocks.SymbolDataForSandboxUnlock(moss.unlockID);
        Assert.Equal(moss.type, icon.critType);
        Assert.Equal(moss.unlockID, MultiplayerUnlocks.SandboxUnlockForSymbolData(icon));
        Assert.Equal("LCMossLizardIcon", CreatureSymbol.SpriteNameOfCreature(icon));
        Assert.Equal(new UnityEngine.Color(0.3f, 0.7f, 0.2f), CreatureSymbol.ColorOfCreature(icon));
        // A custom lizard's icon keeps its colour even when its config is not in force.
        config.dontOverride = true;
        Assert.Equal(new UnityEngine.Color(0.3f, 0.7f, 0.2f), CreatureSymbol.ColorOfCreature(icon));
        config.dontOverride = false;
        // With no unlock file, the MossLizard unlock reports as locked on a new
        // MultiplayerUnlocks, while Twin below reports as unlocked.
        Assert.False(new MultiplayerUnlocks().SandboxItemUnlocked(moss.unlockID));
    }

    [Fact]
    public void FolderRulesLiz2OverLizUnlockFilesAndNoDuplicates()
    {
        // Twin has both files: the .liz2 one (6 legs) is read, not the .liz one (3 legs).
        Assert.Equal(6, configged[IndexOfString("Twin")].legs);
        Assert.Single(NewLizards.newLizards, l => l.name == "Twin");
        Assert.True(new MultiplayerUnlocks().SandboxItemUnlocked(Info("Twin").unlockID));
        Assert.False(Info("OldLizard").hasAtlas);
        // A breed without an atlas falls back to the standard lizard kill icon.
        Assert.Equal("Kill_Standard_Lizard", CreatureSymbol.SpriteNameOfCreature(new IconSymbol.IconSymbolData(Info("OldLizard").type, AbstractPhysicalObject.AbstractObjectType.Creature, 0)));
        Assert.Equal(CreatureTemplate.Type.LizardTemplate, StaticWorld.GetCreatureTemplate(Info("OldLizard").type).ancestor.type);

        // Counts are taken before CreateNewLizards runs a second time, and neither the breed list
        // nor the unlock list may grow.
        int count = NewLizards.newLizards.Count, unlocks = MultiplayerUnlocks.CreatureUnlockList.Count;
        NewLizards.CreateNewLizards();
        Assert.Equal(count, NewLizards.newLizards.Count);
        Assert.Equal(unlocks, MultiplayerUnlocks.CreatureUnlockList.Count);
        // Every template has a relationship for every type, new ones included.
        Assert.All(StaticWorld.creatureTemplates, t => Assert.Equal(StaticWorld.creatureTemplates.Length, t.relationships.Length));
        // Template setup runs once more after the repeated creation above.
        LizardCustomizer.LizardCustomizer.SetUpLizardTemplates();
    }
}
