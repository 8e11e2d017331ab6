/*
 * Registers two recording add-ons on the plug-in's static add-on list and drives the shared game
 * through menu start-up, frames, a breed switch and a defaults conversion. It then checks that
 * both add-ons saw the same callbacks and that their SetDefaults results chain into one extra-data
 * slot. The add-ons go on the list only after Pink is loaded, so that load is not recorded.
 */
using System.Collections.Generic;
using LizardCustomizer;
using Xunit;
using static LizardCustomizer.DataManager;

[Collection("Game")]
public class AddOnTests
{
    private readonly GameFixture game;
    public AddOnTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Logs each callback by name, and SetDefaults appends its own suffix, so two instances called
    /// in order produce "ab".
    /// </summary>
    private class Recorder : AddOnLC
    {
        public readonly List<string> calls = new List<string>();
        public readonly string suffix;
        public Recorder(string suffix) { this.suffix = suffix; }
        public override void Initialize() => calls.Add("Initialize");
        public override void InitializeAfterTabs() => calls.Add("InitializeAfterTabs");
        public override void InitializeAfterOthers() => calls.Add("InitializeAfterOthers");
        public override void ConfigOnChange() => calls.Add("ConfigOnChange");
        public override void Update() => calls.Add("Update");
        public override void SaveToConfigged(string type) => calls.Add("SaveToConfigged " + type);
        public override void LoadToConfig() => calls.Add("LoadToConfig");
        public override void SetOtherDefaults(LizardConfig config) => calls.Add("SetOtherDefaults");
        public override string SetDefaults(int liz, string name, string value) => value + suffix;
    }

    [Fact]
    public void AddOnsGetEveryCallbackAndChainExtraDefaults()
    {
        game.oi.selectedLizard.value = "PinkLizard";
        game.oi.LoadToConfig();
        Recorder first = new Recorder("a"), second = new Recorder("b");
        LizardCustomizer.LizardCustomizer.addOns.Add(first);
        LizardCustomizer.LizardCustomizer.addOns.Add(second);
        try
        {
            game.oi.Initialize();
            game.Frames(3);
            // Switching the selection away from Pink is expected to save the breed that was
            // selected, hence the SaveToConfigged PinkLizard entry below.
            game.oi.selectedLizard.value = "GreenLizard";
            game.Frames(1);
            // Converting a breed's parameters is what gives the add-ons their SetOtherDefaults
            // call.
            ConfigFromParams(templates[0].breedParameters as LizardBreedParams, templates[0]);
            Assert.Equal(new[] { "Initialize", "InitializeAfterTabs", "ConfigOnChange", "InitializeAfterOthers" }, first.calls.GetRange(0, 4));
            Assert.Contains("LoadToConfig", first.calls);
            Assert.Contains("Update", first.calls);
            Assert.Contains("SaveToConfigged PinkLizard", first.calls);
            Assert.Contains("SetOtherDefaults", first.calls);
            Assert.Equal(first.calls, second.calls);

            int liz = IndexOfString("GreenLizard");
            int slot = IndexOfExtra(liz, "glow");
            Assert.Equal("ab", configged[liz].extraData[slot]);
            configged[liz].extraData[slot] = "kept";
            // A second lookup of the same key returns the existing slot and leaves its value
            // alone, while a new key takes the next slot.
            Assert.Equal(slot, IndexOfExtra(liz, "glow"));
            Assert.Equal("kept", configged[liz].extraData[slot]);
            Assert.Equal(slot + 1, IndexOfExtra(liz, "other"));
        }
        finally
        {
            // The add-on list and configs are shared by the whole collection, so everything
            // changed here is put back even when an assertion fails.
            LizardCustomizer.LizardCustomizer.addOns.Clear();
            game.Restore("GreenLizard");
            game.oi.selectedLizard.value = "PinkLizard";
            game.oi.LoadToConfig();
        }
    }
}
