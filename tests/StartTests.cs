/*
 * Checks the mod's startup and main-menu work through a shared game fixture: the start logs, menu
 * registration, list sizes, hooks being added only once, default files written, user configs
 * applied to creature templates, icon colour and index lookups. Each test that changes a breed,
 * through the fixture's Override or a saved config, restores it at the end. Later tests see the
 * same static world, so a breed left changed would break them.
 */
using System.IO;
using System.Linq;
using LizardCustomizer;
using Menu.Remix;
using Xunit;
using static LizardCustomizer.DataManager;

/// <summary>
/// Tests in the "Game" collection run one at a time, so the static game state they change is never
/// touched concurrently.
/// </summary>
[Collection("Game")]
public class StartTests
{
    private readonly GameFixture game;
    public StartTests(GameFixture game) { this.game = game; }

    [Fact]
    public void StartRegistersTheMenuBuildsTheListsAndHooksOnce()
    {
        Assert.Contains("Lizard Customizer is Awake.", game.startLog);
        Assert.Contains("Lizard Customizer is Intilaized.", game.startLog);
        Assert.IsType<LizardCustomizerOI>(MachineConnector.registeredOIs["lizardcustomizer"]);
        // Thirteen vanilla lizard breeds and thirteen cosmetics are expected, plus twelve
        // relationship types.
        Assert.Equal(13, vanillaLizards.Count);
        Assert.Equal(12, relationshipTypeList.Count);
        Assert.Equal(13, cosmeticsList.Count);

        // A second static world init and main menu must not add the hooks again: every cosmetic
        // would then be added twice.
        StaticWorld.InitStaticWorld();
        game.OpenMainMenu();
        game.Override("BlueLizard", c =>
        {
            // Every multiplier is zeroed and one slot is set to certain, with antennas on, so a
            // single set of hooks gives exactly 2 cosmetics. Hooks added twice would raise that
            // count.
            for (int i = 0; i < c.cosmeticMulti.Length; i++) c.cosmeticMulti[i] = 0;
            c.cosmeticMulti[9] = 1;
            c.cosmeticChance[9] = 1f;
            c.antennas = true;
        });
        Assert.Equal(2, game.Realize("BlueLizard").graphics.cosmetics.Count);
        game.Restore("BlueLizard");
    }

    [Fact]
    public void MainMenuWritesDefaultsAndLoadsUserFilesIntoTheBreeds()
    {
        string defaults = Path.Combine(game.root, "LizardCustomizer/DefaultLizards");
        // The defaults folder holds one file per vanilla breed. MossLizard still has a save that
        // is not in that folder, so SaveExists finds saves outside it.
        Assert.Equal(13, Directory.GetFiles(defaults, "*.liz2").Length);
        Assert.True(SaveExists("MossLizard"));
        Assert.False(File.Exists(Path.Combine(defaults, "MossLizard.liz2")));

        LizardConfig pink = LoadLizardConfig("PinkLizard");
        // With dontOverride false, the saved config is applied to the breed when the main menu
        // opens next.
        pink.dontOverride = false;
        pink.toughness = 1.5f;
        pink.leap = true;
        pink.swim = true;
        // The relationship arrays are indexed in the order of relationshipWithType, so the slot is
        // looked up by name.
        int slugcat = pink.relationshipWithType.ToList().IndexOf("Slugcat");
        pink.relationshipMeToItType[slugcat] = 2;
        pink.relationshipMeToItIntensity[slugcat] = 0.7f;
        pink.relationshipItToMeType[slugcat] = 3;
        pink.relationshipItToMeIntensity[slugcat] = 0.4f;
        // Green comes after Pink in the templates; its rebuild must not wipe what Pink wrote.
        int green = pink.relationshipWithType.ToList().IndexOf("GreenLizard");
        pink.relationshipItToMeType[green] = 3;
        pink.relationshipItToMeIntensity[green] = 0.4f;
        SaveLizardConfig("PinkLizard", pink);
        game.OpenMainMenu();

        CreatureTemplate template = StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.PinkLizard);
        CreatureTemplate slugcatTemplate = StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat);
        Assert.Equal(1.5f, (template.breedParameters as LizardBreedParams).toughness);
        // A toughness of 1.5 gives a base damage resistance of 3.
        Assert.Equal(3f, template.baseDamageResistance);
        Assert.False(template.doPreBakedPathing);
        // With leap on, the breed drops its own prebaked pathing and borrows blueTemplate's.
        Assert.Same(blueTemplate, template.preBakedPathingAncestor);
        Assert.Equal(CreatureTemplate.WaterRelationship.Amphibious, template.waterRelationship);
        // The saved type code 2 is read as Eats, and 3 as Afraid.
        Assert.Equal(CreatureTemplate.Relationship.Type.Eats, template.relationships[slugcatTemplate.type.Index].type);
        Assert.Equal(0.7f, template.relationships[slugcatTemplate.type.Index].intensity);
        // ItToMe values are written into the other creature's template, at the index of this
        // breed's type.
        Assert.Equal(CreatureTemplate.Relationship.Type.Afraid, slugcatTemplate.relationships[template.type.Index].type);
        Assert.Equal(0.4f, slugcatTemplate.relationships[template.type.Index].intensity);
        CreatureTemplate greenTemplate = StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.GreenLizard);
        Assert.Equal(CreatureTemplate.Relationship.Type.Afraid, greenTemplate.relationships[template.type.Index].type);
        Assert.Equal(0.4f, greenTemplate.relationships[template.type.Index].intensity);

        // Turned off again, leap and swim give the breed back its own pathing and water.
        pink.leap = false;
        pink.swim = false;
        SaveLizardConfig("PinkLizard", pink);
        game.OpenMainMenu();
        Assert.True(template.doPreBakedPathing);
        Assert.Null(template.preBakedPathingAncestor);
        Assert.Equal(CreatureTemplate.WaterRelationship.AirOnly, template.waterRelationship);

        // The saved file is rewritten from the stored configged entry, so later loads see the
        // original Pink config.
        game.Restore("PinkLizard");
        SaveLizardConfig("PinkLizard", configged[IndexOfString("PinkLizard")]);
    }

    [Fact]
    public void IconColourOfOverriddenLizardsComesFromTheirParams()
    {
        IconSymbol.IconSymbolData icon = new IconSymbol.IconSymbolData(CreatureTemplate.Type.RedLizard, AbstractPhysicalObject.AbstractObjectType.Creature, 0);
        // Without an override, RedLizard's icon is white.
        Assert.Equal(UnityEngine.Color.white, CreatureSymbol.ColorOfCreature(icon));
        game.Override("RedLizard", c => { c.standardColorR = 0.9f; c.standardColorG = 0.1f; c.standardColorB = 0.2f; });
        Assert.Equal(new UnityEngine.Color(0.9f, 0.1f, 0.2f), CreatureSymbol.ColorOfCreature(icon));
        game.Restore("RedLizard");
    }

    [Fact]
    public void LookupsReturn100WhenNotFound()
    {
        Assert.Equal(IndexOfString("CyanLizard"), IndexOfType(CreatureTemplate.Type.CyanLizard));
        // 100 is the not-found result. Slugcat is not in the list, and the string match is
        // case-sensitive.
        Assert.Equal(100, IndexOfType(CreatureTemplate.Type.Slugcat));
        Assert.Equal(100, IndexOfString("cyanlizard"));
    }
}
