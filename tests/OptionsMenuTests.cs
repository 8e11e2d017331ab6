/*
 * Drives the options interface reached through game.oi. Tests set widget values, add keys to
 * Input.held or Input.pressedThisFrame and advance game.Frames, then read configged, the widgets
 * or files on disk. They cover per-breed saving when the selection changes, the movement, cosmetic
 * and relationship rows, apply and reset, packs, the head preview, keyboard stepping of hovered
 * sliders, snapping and clamping, and the debug print keys. Most tests end with Restore or Select
 * so later tests find the selected breed free of edits.
 */
using System;
using System.IO;
using System.Linq;
using LizardCustomizer;
using Menu.Remix.MixedUI;
using UnityEngine;
using Xunit;
using static LizardCustomizer.DataManager;

[Collection("Game")]
public class OptionsMenuTests
{
    private readonly GameFixture game;
    private LizardCustomizerOI oi => game.oi;
    public OptionsMenuTests(GameFixture game) { this.game = game; }

    // The widgets of the breed, with no unsaved edits left from before.
    private void Select(string breed)
    {
        // After loading, one frame runs so the interface's update reacts to the new selection.
        oi.selectedLizard.value = breed;
        oi.LoadToConfig();
        game.Frames(1);
    }

    private static LizardConfig Configged(string breed) => configged[IndexOfString(breed)];

    [Fact]
    public void SwitchingLizardSavesTheOldOneAndLoadsTheNew()
    {
        Assert.Equal(7, oi.Tabs.Length);
        Select("PinkLizard");
        float greenToughness = Configged("GreenLizard").toughness;
        Assert.Equal(Configged("PinkLizard").toughness, oi.toughness.GetValueFloat());

        // Switching breeds with a pending edit writes 3.3 into the pink config and loads the green
        // breed's toughness into the same slider.
        oi.toughness.SetValueFloat(3.3f);
        oi.selectedLizard.value = "GreenLizard";
        game.Frames(1);
        Assert.Equal(3.3f, Configged("PinkLizard").toughness);
        Assert.Equal(greenToughness, oi.toughness.GetValueFloat());
        Assert.Equal("PinkLizard", Configged("PinkLizard").templateName);
        game.Restore("PinkLizard");
    }

    [Fact]
    public void MovementAndCosmeticSelectorsKeepEachRow()
    {
        Select("BlueLizard");
        // Row 0 gets allow false and speed 2.5 before the selector moves to Climb; the holder
        // keeps row 0 while the slider now shows row 2's speed.
        oi.allowMovement.SetValueBool(false);
        oi.movementSpeeds[0].SetValueFloat(2.5f);
        oi.selectedMovement.value = "Climb";
        // Likewise cosmetic row 0 keeps 4 after the switch to TailFin, and the widget shows
        // cosmeticMulti[6].
        oi.cosmeticMulti.SetValueInt(4);
        oi.selectedCosmetic.value = "TailFin";
        game.Frames(1);
        Assert.False(oi.movementHolder[0].allow);
        Assert.Equal(2.5f, oi.movementHolder[0].speed);
        Assert.Equal(oi.movementHolder[2].speed, oi.movementSpeeds[0].GetValueFloat());
        Assert.Equal(4, oi.cosmeticMultis[0]);
        Assert.Equal(Configged("BlueLizard").cosmeticMulti[6], oi.cosmeticMulti.GetValueInt());

        // Saving is expected to write the movement row into allowTerrainSpeeds[1] and cosmetic row
        // 0 into cosmeticMulti[0].
        oi.SaveToConfigged("BlueLizard");
        Assert.False(Configged("BlueLizard").allowTerrainSpeeds[1]);
        Assert.Equal(4, Configged("BlueLizard").cosmeticMulti[0]);
        game.Restore("BlueLizard");
        Select("BlueLizard");
    }

    [Fact]
    public void RelationshipRowsAreMirroredIntoTheOtherLizard()
    {
        Select("PinkLizard");
        int green = CreatureTemplate.Type.GreenLizard.Index;
        // Pink eats green at 0.6 while green fears pink; after saving pink, green's entry for pink
        // is expected to hold the mirrored sides, meToIt 3 and itToMe 2 at intensity 0.6.
        oi.relationships[green].meToItRel.value = "Eats";
        oi.relationships[green].meToItIntensity.SetValueFloat(0.6f);
        oi.relationships[green].itToMeRel.value = "Afraid";
        oi.SaveToConfigged("PinkLizard");

        LizardConfig other = Configged("GreenLizard");
        int atPink = Array.IndexOf(other.relationshipWithType, "PinkLizard");
        Assert.Equal(3, other.relationshipMeToItType[atPink]);
        Assert.Equal(2, other.relationshipItToMeType[atPink]);
        Assert.Equal(0.6f, other.relationshipItToMeIntensity[atPink]);
        game.Restore("PinkLizard");
        game.Restore("GreenLizard");
        Select("PinkLizard");
    }

    [Fact]
    public void ApplySavesAndRebreedsAndResetReloadsTheDefault()
    {
        Select("YellowLizard");
        // Applying with override on rebuilds the template: toughness 5 is expected as
        // baseDamageResistance 10, and the file on disk reads back 5.
        oi.overrideLizard.SetValueBool(true);
        oi.toughness.SetValueFloat(5f);
        oi._SaveConfigFile();
        Assert.Equal(10f, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.YellowLizard).baseDamageResistance);
        Assert.Equal(5f, LoadLizardConfig("YellowLizard").toughness);

        // Pressing the reset hold button on the first tab sets dontOverride and shows the default
        // toughness, and a save keeps dontOverride in the file.
        GameFixture.Item<OpHoldButton>(oi.Tabs[0], b => b.text == "Reset Lizard").Press();
        Assert.True(Configged("YellowLizard").dontOverride);
        Assert.Equal(defaultConfig[IndexOfString("YellowLizard")].toughness, oi.toughness.GetValueFloat());
        oi._SaveConfigFile();
        Assert.True(LoadLizardConfig("YellowLizard").dontOverride);
    }

    [Fact]
    public void MenuShowsOverrideColourDropLabelAndLegsWarning()
    {
        Select("Salamander");
        // Override on is expected to give a green edge, six legs red text and the Corridor
        // movement the visible label "Turn"; the second half expects the opposite for override
        // off, four legs and Wall.
        oi.overrideLizard.SetValueBool(true);
        oi.numberOfLegs.SetValueInt(6);
        oi.selectedMovement.value = "Corridor";
        game.Frames(1);
        Assert.Equal(Color.green, oi.overrideLizard.colorEdge);
        Assert.Equal("Turn", oi.canDropLabel.text);
        Assert.False(oi.canDropLabel.isHidden);
        Assert.Equal(Color.red, oi.numberOfLegs.colorText);

        oi.overrideLizard.SetValueBool(false);
        oi.numberOfLegs.SetValueInt(4);
        oi.selectedMovement.value = "Wall";
        game.Frames(1);
        Assert.Equal(Color.red, oi.overrideLizard.colorEdge);
        Assert.True(oi.canDropLabel.isHidden);
        Assert.NotEqual(Color.red, oi.numberOfLegs.colorText);
        Select("Salamander");
    }

    [Fact]
    public void PacksSaveListAndLoadButNeverAsDefault()
    {
        Select("PinkLizard");
        oi.fileName.value = "MyPack";
        game.Frames(1);
        // Saving a pack writes one .liz2 file per configged breed, and the pack list then holds
        // exactly Default and MyPack.
        oi.saveButton.Press();
        string pack = Path.Combine(game.root, "LizardCustomizer/LizardPacks/MyPack");
        Assert.Equal(configged.Length, Directory.GetFiles(pack, "*.liz2").Length);
        Assert.Contains(oi.selectedPacks.GetItemList(), i => i.name == "MyPack");
        GetAllPacks();
        Assert.Equal(new[] { "Default", "MyPack" }, lizardPacksList.Select(i => i.name).ToArray());

        // The pack file is edited on disk before loading, so 9 can only come from reading the file
        // back.
        LizardConfig edited = LoadLizardConfig("PinkLizard", pack + "/");
        edited.toughness = 9f;
        SaveLizardConfig("PinkLizard", edited, pack + "/");
        oi.loadButton.Press();
        Assert.Equal(9f, Configged("PinkLizard").toughness);
        Assert.Equal(9f, oi.toughness.GetValueFloat());

        // Loading a pack that does not exist leaves the current config untouched.
        LoadPack("NoSuchPack");
        Assert.Equal(9f, Configged("PinkLizard").toughness);

        // Choosing Default copies its name into fileName and greys out saving; calling SaveButton
        // directly still creates no Default folder, and loading Default restores the default
        // toughness.
        oi.selectedPacks.value = "Default";
        game.Frames(1);
        Assert.Equal("Default", oi.fileName.value);
        Assert.True(oi.saveButton.greyedOut);
        oi.SaveButton(null);
        Assert.False(Directory.Exists(Path.Combine(game.root, "LizardCustomizer/LizardPacks/Default")));
        oi.loadButton.Press();
        Assert.Equal(defaultConfig[IndexOfString("PinkLizard")].toughness, Configged("PinkLizard").toughness);
    }

    [Fact]
    public void HeadPreviewFollowsChoicesSkinAndColours()
    {
        Select("PinkLizard");
        oi.jaw.SetValueInt(2);
        oi.allowColorVariation.SetValueBool(false);
        oi.standardColor.value = "FF0000";
        oi.skinType.value = "LeapSkin";
        oi.allowBodyColor.SetValueBool(false);
        oi.allowFaceColor.SetValueBool(false);
        oi.visualRadius.SetValueFloat(500f);
        game.Frames(1);
        // The expected blink frame uses the same formula as the preview, based on the interface's
        // timer, so the element name can be predicted.
        int blink = Mathf.RoundToInt(LizardCustomizerOI.SinValue(oi.timer * 0.1f) * 3) % 4;
        // The dark colour is near black, and lit is red moved 85% of the way toward that dark
        // colour.
        Color dark = new Color(0.01f, 0.01f, 0.01f), lit = Color.Lerp(Color.red, dark, 0.85f);
        Assert.Equal($"LizardJaw{blink}.2", oi.headImage[0].element);
        // Under LeapSkin the jaw image is dark and image 1 is lit; with NormalSkin the jaw becomes
        // lit.
        Assert.Equal(dark, oi.headImage[0].color);
        Assert.Equal(lit, oi.headImage[1].color);
        // A visual radius of 500 gives image 4 a non-zero scale, and a radius of 10 shrinks it to
        // zero.
        Assert.NotEqual(Vector2.zero, oi.headImage[4].scale);

        oi.skinType.value = "NormalSkin";
        oi.allowFaceColor.SetValueBool(true);
        oi.faceColor.value = "00FF00";
        oi.visualRadius.SetValueFloat(10f);
        game.Frames(1);
        Assert.Equal(lit, oi.headImage[0].color);
        Assert.Equal(Color.green, oi.headImage[4].color);
        Assert.Equal(Vector2.zero, oi.headImage[4].scale);

        oi.allowColorVariation.SetValueBool(true);
        oi.hueBaseValue.SetValueFloat(0.33f);
        oi.hueMaxDeviationValue.SetValueFloat(0f);
        game.Frames(1);
        // With variation on, hue 0.33 and no deviation, green must be the largest channel of the
        // jaw colour.
        Assert.True(oi.headImage[0].color.g > oi.headImage[0].color.r && oi.headImage[0].color.g > oi.headImage[0].color.b);

        Select("MossLizard");
        blink = Mathf.RoundToInt(LizardCustomizerOI.SinValue(oi.timer * 0.1f) * 3) % 4;
        Assert.Equal($"LCMossLizardHead{blink}", oi.headImage[3].element);
        Assert.StartsWith("LizardJaw", oi.headImage[0].element);
        Select("PinkLizard");
    }

    [Fact]
    public void KeysStepTheHoveredSliderAndShowTheValue()
    {
        Select("PinkLizard");
        oi.toughness.SetValueFloat(1f);
        oi.toughness.MouseOver = true;
        try
        {
            // Each pass presses Period on the hovered slider with no modifier, M or N held, so
            // from 1 the value goes to 1.1, then 2.1, then 12.1; Comma then takes it back to 12.
            foreach ((KeyCode? mult, float step) in new (KeyCode?, float)[] { (null, 0.1f), (KeyCode.M, 1f), (KeyCode.N, 10f) })
            {
                float before = oi.toughness.GetValueFloat();
                if (mult.HasValue) Input.held.Add(mult.Value);
                Input.pressedThisFrame.Add(KeyCode.Period);
                game.Frames(2);
                Input.held.Clear();
                Assert.Equal(before + step, oi.toughness.GetValueFloat(), 4);
                // The shared value text must echo the slider's current value after each step.
                Assert.Equal(oi.toughness.value, NewLizardsOI.OI.givenValueText.text);
            }
            Input.pressedThisFrame.Add(KeyCode.Comma);
            game.Frames(2);
            Assert.Equal(12f, oi.toughness.GetValueFloat(), 4);
        }
        finally
        {
            oi.toughness.MouseOver = false;
            // Queued menu input is cleared so leftover keys cannot reach a later test.
            LizardCustomizer.LizardCustomizer.menuInput.Clear();
        }
    }

    [Fact]
    public void ReleasedSlidersSnapToTheirIncrementAndDraggersClampToTheirRange()
    {
        // With Increment 5 a released slider snaps 1.37 to 1.5, while held it gives 1; with
        // Increment 1 the value 0.37 is kept as given.
        oi.hueBaseValue.Increment = 5;
        oi.hueBaseValue.SetValueFloat(1.37f);
        Assert.Equal(1.5f, oi.hueBaseValue.GetValueFloat(), 4);
        oi.hueBaseValue.held = true;
        oi.hueBaseValue.SetValueFloat(1.37f);
        Assert.Equal(1f, oi.hueBaseValue.GetValueFloat());
        oi.hueBaseValue.held = false;
        oi.hueBaseValue.Increment = 1;
        oi.hueBaseValue.SetValueFloat(0.37f);
        Assert.Equal(0.37f, oi.hueBaseValue.GetValueFloat());

        oi.eyes.MouseOver = true;
        // Ten steps up on the eyes dragger stop at 3, a step down from 0 stays at 0, and a held
        // Update pulls 9 back to 3.
        Input.held.Add(KeyCode.N);
        Input.pressedThisFrame.Add(KeyCode.Period);
        game.Frames(2);
        Input.held.Clear();
        oi.eyes.MouseOver = false;
        Assert.Equal(3, oi.eyes.GetValueInt());
        oi.eyes.SetValueInt(0);
        oi.eyes.MouseOver = true;
        Input.pressedThisFrame.Add(KeyCode.Comma);
        game.Frames(2);
        oi.eyes.MouseOver = false;
        Assert.Equal(0, oi.eyes.GetValueInt());
        oi.eyes.SetValueInt(9);
        oi.eyes.held = true;
        oi.eyes.Update();
        oi.eyes.held = false;
        Assert.Equal(3, oi.eyes.GetValueInt());
        Select("PinkLizard");
    }

    [Fact]
    public void DebugKeysPrintParamsAndRelationships()
    {
        Select("PinkLizard");
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured and restored in finally, so the printed debug text can be
        // searched.
        Console.SetOut(output);
        try
        {
            Input.held.Add(KeyCode.R);
            Input.held.Add(KeyCode.P);
            Input.pressedThisFrame.Add(KeyCode.I);
            game.Frames(1);
            Input.held.Clear();
            Input.pressedThisFrame.Add(KeyCode.H);
            game.Frames(1);
        }
        finally
        {
            Console.SetOut(console);
        }
        string text = output.ToString();
        Assert.Contains("Start PinkLizard", text);
        Assert.Contains($"breedParams.toughness = {Configged("PinkLizard").toughness}f;", text);
        Assert.Contains("Print Relationships", text);
        Assert.Contains("LizardTemplate Ignores 0", text);
    }
}
