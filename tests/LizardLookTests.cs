/*
 * Checks that an overridden breed config shows up in a newly realized lizard and its graphics. It
 * covers creation colour and water friction, cosmetics, legs, tail, frill pattern, skin-dependent
 * colours, sprite colours and element names, the sound loop and where cosmetics are placed. Each
 * test edits the breed with game.Override and builds a new lizard with game.Realize, which returns
 * the lizard, graphics, sLeaser and camera together. It then asserts on that result and calls
 * game.Restore in a finally block, because the config is shared by every later test in the
 * collection.
 */
using System.Linq;
using LizardCustomizer;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, which matters here because Override
/// and Restore change configs that other tests read.
/// </summary>
[Collection("Game")]
public class LizardLookTests
{
    private readonly GameFixture game;
    public LizardLookTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Zeroes every cosmeticMulti entry and turns off antennas and leap, so a test that then sets a
    /// few slots gets only the cosmetics it asked for; here antennas add Antennae and leap adds
    /// JumpRings.
    /// </summary>
    private static void NoCosmetics(DataManager.LizardConfig c)
    {
        for (int i = 0; i < c.cosmeticMulti.Length; i++) c.cosmeticMulti[i] = 0;
        c.antennas = false;
        c.leap = false;
    }

    [Fact]
    public void CreationColoursFollowVariationOrTheStandardColour()
    {
        try
        {
            // With variation off the effect colour is exactly the standard RGB (0.2, 0.4, 0.6).
            game.Override("GreenLizard", c => { c.allowColorVariation = false; c.standardColorR = 0.2f; c.standardColorG = 0.4f; c.standardColorB = 0.6f; c.waterFriction = 0.5f; });
            Lizard lizard = game.Realize("GreenLizard").lizard;
            Assert.Equal(new Color(0.2f, 0.4f, 0.6f), lizard.effectColor);
            Assert.Equal(0.5f, lizard.waterFriction);

            // Hue 0.66 with zero deviation lies in the blue part of the hue circle, so blue must
            // be the largest channel of the effect colour.
            game.Override("GreenLizard", c => { c.allowColorVariation = true; c.hueBaseValue = 0.66f; c.hueMaxDeviationValue = 0f; });
            Color blue = game.Realize("GreenLizard").lizard.effectColor;
            Assert.True(blue.b > blue.r && blue.b > blue.g);
        }
        finally
        {
            game.Restore("GreenLizard");
        }
    }

    [Fact]
    public void GraphicsGetTheConfiguredCosmeticsLegsTailAndPattern()
    {
        CreatureTemplate.Type seen = null;
        // Records the template type of the lizard whose graphics reach the Whiskers constructor,
        // then calls the original so the cosmetic is still built.
        On.LizardCosmetics.Whiskers.hook_ctor record = (orig, self, lGraphics, startSprite) => { seen = lGraphics.lizard.Template.type; orig(self, lGraphics, startSprite); };
        // The handler is detached in the finally block so it cannot fire during later tests.
        On.LizardCosmetics.Whiskers.ctor += record;
        try
        {
            game.Override("PinkLizard", c =>
            {
                NoCosmetics(c);
                // Slot 9 with multi 2 and chance 1 gives two Whiskers, while slot 1 with multi 3
                // and chance 0 gives none, which is why the expected list has no entry for slot 1.
                c.cosmeticMulti[9] = 2;
                c.cosmeticChance[9] = 1f;
                c.cosmeticMulti[1] = 3;
                c.cosmeticChance[1] = 0f;
                c.antennas = true;
                c.leap = true;
                c.legs = 6;
                c.geckoTail = true;
                // The frill pattern is expected to make the Whiskers constructor see BlueLizard,
                // while the lizard's own template stays PinkLizard afterwards.
                c.frillPattern = "BlueLizard";
            });
            GameFixture.Realized pink = game.Realize("PinkLizard");
            Assert.Equal(new[] { "Whiskers", "Whiskers", "Antennae", "JumpRings" }, pink.graphics.cosmetics.Select(c => c.GetType().Name).ToArray());
            Assert.Equal(CreatureTemplate.Type.BlueLizard, seen);
            Assert.Equal(CreatureTemplate.Type.PinkLizard, pink.lizard.Template.type);
            Assert.Equal(6, pink.graphics.limbs.Length);
            // With six legs, limb 3 is expected to hang from bodyChunks[1].
            Assert.Same(pink.lizard.bodyChunks[1], pink.graphics.limbs[3].connection);
            // A gecko tail is expected to set tailFatness to 1.5.
            Assert.Equal(1.5f, pink.graphics.iVars.tailFatness);
            // Every sprite slot counted by startOfExtraSprites plus extraSprites must exist in the
            // leaser, no more and no fewer.
            Assert.Equal(pink.graphics.startOfExtraSprites + pink.graphics.extraSprites, pink.sLeaser.sprites.Length);

            // The filter: while canAddCosmetic is false the listed cosmetics are dropped.
            int index = pink.graphics.startOfExtraSprites + pink.graphics.extraSprites;
            // A TailFin offered now returns the index unchanged and is not added, so the count
            // stays at the four built earlier, while AxolotlGills moves the index on.
            Assert.Equal(index, pink.graphics.AddCosmetic(index, new LizardCosmetics.TailFin(pink.graphics, index)));
            Assert.Equal(4, pink.graphics.cosmetics.Count);
            Assert.NotEqual(index, pink.graphics.AddCosmetic(index, new LizardCosmetics.AxolotlGills(pink.graphics, index)));
        }
        finally
        {
            On.LizardCosmetics.Whiskers.ctor -= record;
            game.Restore("PinkLizard");
        }
        // Once restored, a newly realized pink lizard has an empty cosmetics list.
        Assert.Empty(game.Realize("PinkLizard").graphics.cosmetics);
        // Salamander's own defaults give it gills.
        game.Override("Salamander");
        Assert.Contains(game.Realize("Salamander").graphics.cosmetics, c => c is LizardCosmetics.AxolotlGills);
        game.Restore("Salamander");
    }

    [Fact]
    public void HeadBodyAndDynamicColoursFollowTheSkin()
    {
        try
        {
            // The returned config object is kept so that later lines can change skinType and camo
            // on it and see the effect on the same graphics without realizing again.
            DataManager.LizardConfig config = game.Override("BlackLizard", c => { c.skinType = 6; c.standardColorR = 1f; c.standardColorG = 0f; c.standardColorB = 0f; });
            LizardGraphics graphics = game.Realize("BlackLizard").graphics;
            // Skin type 6 gives the standard colour, red here, at any point along the body, both
            // for BodyColor and DynamicBodyColor.
            Assert.Equal(Color.red, graphics.BodyColor(0.9f));
            Assert.Equal(Color.red, graphics.DynamicBodyColor(0f));
            // Under skin type 5 the body colour at 0.2 equals the head colour at 0.5.
            config.skinType = 5;
            Assert.Equal(graphics.HeadColor(0.5f), graphics.BodyColor(0.2f));
            // Skin type 0 gives the palette's black as the body colour.
            config.skinType = 0;
            Assert.Equal(graphics.palette.blackColor, graphics.BodyColor(0.1f));
            // Camo with a white camo colour at amount 1 turns both the dynamic body colour and the
            // head colour white.
            config.camo = true;
            graphics.whiteCamoColor = Color.white;
            graphics.whiteCamoColorAmount = 1f;
            Assert.Equal(Color.white, graphics.DynamicBodyColor(0f));
            Assert.Equal(Color.white, graphics.HeadColor(0.5f));
            // A whiteFlicker of 20 keeps the head white after camo is switched off.
            graphics.whiteFlicker = 20;
            config.camo = false;
            Assert.Equal(Color.white, graphics.HeadColor(0.5f));
        }
        finally
        {
            game.Restore("BlackLizard");
        }
    }

    [Fact]
    public void PaletteAndSpritesTakeBodyFaceAndEyes()
    {
        try
        {
            // Body colour (0.5, 0, 0), face colour blue, visual radius 10, tongue type 3, skin
            // type 3, head graphic 3 set to variant 1 and two legs, each checked on the built
            // sprites below.
            game.Override("WhiteLizard", c => { c.bodyColorR = 0.5f; c.bodyColorG = 0f; c.bodyColorB = 0f; c.faceColorR = 0f; c.faceColorG = 0f; c.faceColorB = 1f; c.visualRadius = 10f; c.tongueType = 3; c.skinType = 3; c.headGraphics[3] = 1; c.legs = 2; });
            GameFixture.Realized white = game.Realize("WhiteLizard");
            LizardGraphics g = white.graphics;
            FSprite[] sprites = white.sLeaser.sprites;
            Assert.Equal(new Color(0.5f, 0f, 0f), sprites[g.SpriteBodyCirclesStart].color);
            Assert.Equal(new Color(0f, 0f, 1f), sprites[g.SpriteHeadStart + 1].color);
            // Under this config the last head sprite is expected to be hidden.
            Assert.False(sprites[g.SpriteHeadEnd - 1].isVisible);
            Assert.Equal(0.55f, sprites[g.SpriteHeadStart].anchorY);
            Assert.NotEmpty((sprites[g.SpriteTongueStart] as TriangleMesh).verticeColors);
            // Only the final sprites are in the container, none of those swapped out.
            Assert.Equal(sprites.Length, white.camera.container.children.Count);

            // One Update and one DrawSprites run a full frame, so limb visibility and sprite
            // element names reflect drawn state.
            g.Update();
            g.DrawSprites(white.sLeaser, white.camera, 1f, Vector2.zero);
            // With two legs, limb sprite 1 is shown and limb sprite 2 is hidden.
            Assert.True(sprites[g.SpriteLimbsStart + 1].isVisible);
            Assert.False(sprites[g.SpriteLimbsStart + 2].isVisible);
            Assert.StartsWith("LizardArm_", sprites[g.SpriteLimbsStart].element.name);
            // Head sprite 3 must use variant 1 of its element, matching headGraphics[3] = 1, with
            // one digit before it that changes as the head animates.
            Assert.Matches(@"^LizardHead\d\.1$", sprites[g.SpriteHeadStart + 3].element.name);
        }
        finally
        {
            game.Restore("WhiteLizard");
        }
    }

    [Fact]
    public void CustomAtlasSpritesDrawTheCustomHead()
    {
        // MossLizard is not overridden, so its own config and atlas apply; head sprite 3 uses the
        // custom LCMossLizardHead element while the jaw keeps the standard LizardJaw element.
        GameFixture.Realized moss = game.Realize("MossLizard");
        moss.graphics.Update();
        moss.graphics.DrawSprites(moss.sLeaser, moss.camera, 1f, Vector2.zero);
        Assert.Matches(@"^LCMossLizardHead\d$", moss.sLeaser.sprites[moss.graphics.SpriteHeadStart + 3].element.name);
        Assert.StartsWith("LizardJaw", moss.sLeaser.sprites[moss.graphics.SpriteHeadStart].element.name);
    }

    [Fact]
    public void GraphicsUpdatePicksTheSoundAndLooksAtWhatTheLizardTracks()
    {
        try
        {
            game.Override("RedLizard");
            GameFixture.Realized red = game.Realize("RedLizard");
            // A lounge animation is expected to switch the loop to the lounge-attack sound and to
            // leave a creatureLooker in place, while standard movement gives the belly-drag loop.
            red.lizard.animation = Lizard.Animation.Lounge;
            red.graphics.Update();
            Assert.Equal(SoundID.Lizard_Lounge_Attack_LOOP, red.graphics.soundLoop.sound);
            Assert.NotNull(red.graphics.creatureLooker);
            red.lizard.animation = Lizard.Animation.Standard;
            red.graphics.Update();
            Assert.Equal(SoundID.Lizard_Belly_Drag_LOOP, red.graphics.soundLoop.sound);
        }
        finally
        {
            game.Restore("RedLizard");
        }
    }

    [Fact]
    public void CosmeticsDrawInBodyColourAndStayInRange()
    {
        try
        {
            // Five cosmetic slots at chance 1 plus leap are expected to produce one each of
            // LongHeadScales, SpineSpikes, WingScales, JumpRings, Whiskers and BodyStripes.
            game.Override("CyanLizard", c =>
            {
                NoCosmetics(c);
                c.leap = true;
                c.skinType = 6;
                c.standardColorR = 0f; c.standardColorG = 1f; c.standardColorB = 1f;
                c.cosmeticMulti[9] = 1; c.cosmeticChance[9] = 1f;
                c.cosmeticMulti[11] = 1; c.cosmeticChance[11] = 1f;
                c.cosmeticMulti[2] = 1; c.cosmeticChance[2] = 1f;
                c.cosmeticMulti[5] = 1; c.cosmeticChance[5] = 1f;
                c.cosmeticMulti[10] = 1; c.cosmeticChance[10] = 1f;
            });
            GameFixture.Realized cyan = game.Realize("CyanLizard");
            cyan.graphics.Update();
            // A non-zero camera position shows that sprite x is the world position minus the
            // camera offset: with camPos.x = 5, a back position at x = 105 draws at 105 − 5 = 100.
            Vector2 camPos = new Vector2(5f, 5f);
            cyan.graphics.DrawSprites(cyan.sLeaser, cyan.camera, 1f, camPos);
            LizardCosmetics.LongHeadScales scales = cyan.graphics.cosmetics.OfType<LizardCosmetics.LongHeadScales>().Single();
            Assert.Equal(scales.GetBackPos(0, 1f, true).outerPos.x - camPos.x, cyan.sLeaser.sprites[scales.startSprite].x);
            LizardCosmetics.SpineSpikes spikes = cyan.graphics.cosmetics.OfType<LizardCosmetics.SpineSpikes>().Single();
            // Under skin type 6 the spikes, wing scales and jump rings are drawn in the cyan
            // standard colour (0, 1, 1).
            Assert.Equal(new Color(0f, 1f, 1f), cyan.sLeaser.sprites[spikes.startSprite].color);
            LizardCosmetics.WingScales wings = cyan.graphics.cosmetics.OfType<LizardCosmetics.WingScales>().Single();
            Assert.Equal(new Color(0f, 1f, 1f), cyan.sLeaser.sprites[wings.ScaleSprite(1, 1)].color);
            LizardCosmetics.JumpRings rings = cyan.graphics.cosmetics.OfType<LizardCosmetics.JumpRings>().Single();
            Assert.Equal(new Color(0f, 1f, 1f), cyan.sLeaser.sprites[rings.RingSprite(1, 0, 1)].color);
            Assert.Equal(LizardCosmetics.Template.SpritesOverlap.BehindHead, cyan.graphics.cosmetics.OfType<LizardCosmetics.Whiskers>().Single().spritesOverlap);
            LizardCosmetics.BodyStripes stripes = cyan.graphics.cosmetics.OfType<LizardCosmetics.BodyStripes>().Single();
            // A back-position index far past the end, 99, must give the same position as the last
            // scale.
            Assert.Equal(stripes.GetBackPos(stripes.scalesPositions.Length - 1, 1f, true).pos, stripes.GetBackPos(99, 1f, true).pos);
        }
        finally
        {
            game.Restore("CyanLizard");
        }
    }
}
