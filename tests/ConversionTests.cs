/*
 * Checks both directions of DataManager's breed conversion. ConfigFromParams builds a LizardConfig
 * from a game template and its LizardBreedParams. ParamsFromConfig writes a config back into a new
 * params object and into the template it is given. The first test also shows that registered
 * add-ons get the last word through SetOtherDefaults. It removes its add-on in finally because the
 * list is static and shared by every test in the collection.
 */
using System.Collections.Generic;
using LizardCustomizer;
using Xunit;
using static LizardCustomizer.DataManager;

[Collection("Game")]
public class ConversionTests
{
    private readonly GameFixture game;
    public ConversionTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Overwrites meat points on every call, so any breed converted while this add-on is registered
    /// reports 42.
    /// </summary>
    private class MeatAddOn : AddOnLC
    {
        public override void SetOtherDefaults(LizardConfig config) => config.meatPoints = 42;
    }

    /// <summary>
    /// Looks the template up by breed name and passes both its params and the template itself.
    /// </summary>
    private static LizardConfig FromParams(string breed) => ConfigFromParams(templates[IndexOfString(breed)].breedParameters as LizardBreedParams, templates[IndexOfString(breed)]);

    [Fact]
    public void ConfigFromParamsCopiesTheBreedThenItsDefaultsThenAddOns()
    {
        LizardConfig cyan = FromParams("CyanLizard");
        Assert.Equal("CyanLizard", cyan.templateName);
        Assert.Equal("CyanLizard", cyan.voice);
        // Cyan's config converted straight from the game breed comes out with dontOverride set.
        Assert.True(cyan.dontOverride);
        Assert.True(cyan.leap);
        Assert.True(cyan.geckoTail);
        Assert.Equal(1, cyan.tongueType);
        // One relationship entry per creature template in the static world.
        Assert.Equal(StaticWorld.creatureTemplates.Length, cyan.relationshipWithType.Length);

        // White alone has no dingo frills and custom body and face colours.
        LizardConfig white = FromParams("WhiteLizard");
        Assert.Equal(0, white.cosmeticMulti[5]);
        Assert.True(white.allowBodyColor);
        Assert.Equal(1, FromParams("GreenLizard").cosmeticMulti[5]);
        Assert.Equal(3, FromParams("SpitLizard").cosmeticMulti[8]);
        // Without add-ons Pink keeps its own meat points of 6; with MeatAddOn registered even
        // Green reports 42, so SetOtherDefaults runs after the breed values are copied.
        Assert.Equal(6, FromParams("PinkLizard").meatPoints);

        MeatAddOn addOn = new MeatAddOn();
        LizardCustomizer.LizardCustomizer.addOns.Add(addOn);
        try
        {
            Assert.Equal(42, FromParams("GreenLizard").meatPoints);
        }
        finally
        {
            LizardCustomizer.LizardCustomizer.addOns.Remove(addOn);
        }
    }

    [Fact]
    public void ParamsFromConfigSetsTonguePresetsTerrainAndTemplateValues()
    {
        LizardConfig config = FromParams("PinkLizard");
        config.tongueType = 4;
        config.visualRadius = 700f;
        config.meatPoints = 9;
        // Only terrains 1 and 2 end up allowed; terrain 4 keeps an edited speed of 3 so the test
        // can show that value is ignored.
        for (int i = 0; i < config.allowTerrainSpeeds.Length; i++) config.allowTerrainSpeeds[i] = false;
        config.allowTerrainSpeeds[1] = true;
        config.allowTerrainSpeeds[2] = true;
        config.canDropFromTiles[1] = true;
        config.terrainSpeedsSpeed[1] = 2.5f;
        config.terrainSpeedsSpeed[4] = 3f;
        // A fresh template with empty resistance lists and maxAccessibleTerrain preset to 3, so
        // the checks below read what ParamsFromConfig wrote.
        CreatureTemplate template = new CreatureTemplate(CreatureTemplate.Type.PinkLizard, null, new List<TileTypeResistance>(), new List<TileConnectionResistance>(), new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f));
        template.maxAccessibleTerrain = 3;

        // Writes to both targets: tongue settings and terrain speeds land in p, while visual
        // radius, meat points and pathing tables land in the template.
        LizardBreedParams p = ParamsFromConfig(config, template);
        Assert.True(p.tongue);
        Assert.Equal(440f, p.tongueAttackRange);
        Assert.Equal(80, p.tongueWarmUp);
        Assert.Equal(700f, template.visualRadius);
        Assert.Equal(9, template.meatPoints);
        Assert.Equal(2.5f, p.terrainSpeeds[1].speed);
        // A disallowed terrain is Unallowed at speed 0.1 whatever its edited speed was.
        Assert.Equal(0.1f, p.terrainSpeeds[4].speed);
        Assert.Equal(PathCost.Legality.Unallowed, template.pathingPreferencesTiles[(int)AItile.Accessibility.Ceiling].legality);
        Assert.Equal(PathCost.Legality.Allowed, template.pathingPreferencesTiles[(int)AItile.Accessibility.Climb].legality);
        // With index 2 as the highest allowed terrain, the preset 3 is left as it was.
        Assert.Equal(3, template.maxAccessibleTerrain);
        // Can Drop on Floor allows dropping to the floor; a disallowed Ceiling disallows reaching up.
        Assert.Equal(40f, template.pathingPreferencesConnections[(int)MovementConnection.MovementType.DropToFloor].resistance);
        Assert.Equal(PathCost.Legality.Unallowed, template.pathingPreferencesConnections[(int)MovementConnection.MovementType.ReachUp].legality);

        config.tongueType = 0;
        config.allowTerrainSpeeds[9] = true;
        // Allowing terrain 9 raises maxAccessibleTerrain to 9, and tongue type 0 turns the tongue
        // off.
        p = ParamsFromConfig(config, template);
        Assert.False(p.tongue);
        Assert.Equal(9, template.maxAccessibleTerrain);
    }
}
