/*
 * Exercises DataManager's lizard file store in a fresh temporary folder per test. It covers JSON
 * .liz2 saves, older BinaryFormatter .liz files and the type check applied when reading them. It
 * also covers the flags forced on the sample mod's breed name. Files are addressed only by the
 * name passed in, so saving and loading are checked by that name alone.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using LizardCustomizer;
using Xunit;
using static LizardCustomizer.DataManager;

[Collection("Game")]
public class ConfigTests
{
    private readonly GameFixture game;
    public ConfigTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Each call makes a new directory, and the trailing slash lets callers build file paths by
    /// plain concatenation.
    /// </summary>
    private string Folder() => Directory.CreateTempSubdirectory("liz").FullName + "/";

    [Fact]
    public void Liz2SavedAndLoadedUnderAnotherNameTakesTheFileName()
    {
        string folder = Folder();
        LizardConfig config = new LizardConfig { templateName = "PinkLizard", toughness = 2.5f, cosmeticMulti = new int[13] };
        config.cosmeticMulti[4] = 3;
        SaveLizardConfig("Renamed", config, folder);
        Assert.True(SaveExists("Renamed", folder));
        Assert.False(SaveExists("PinkLizard", folder));

        LizardConfig loaded = LoadLizardConfig("Renamed", folder);
        // The loaded name comes from the file name, not from the templateName of PinkLizard that
        // was saved.
        Assert.Equal("Renamed", loaded.templateName);
        Assert.Equal(2.5f, loaded.toughness);
        Assert.Equal(3, loaded.cosmeticMulti[4]);
        Assert.Null(LoadLizardConfig("Missing", folder));
    }

    [Fact]
    public void OldLizFilesLoadAndLiz2WinsOverThem()
    {
        string folder = Folder();
        GameFixture.WriteLiz(folder + "Old.liz", new LizardConfig { toughness = 4f });
        Assert.True(SaveExists("Old", folder));
        Assert.Equal(4f, LoadLizardConfig("Old", folder).toughness);

        // Saving puts a .liz2 beside the existing Old.liz; loading 6 rather than 4 shows that the
        // newer file is read first.
        SaveLizardConfig("Old", new LizardConfig { toughness = 6f }, folder);
        Assert.Equal(6f, LoadLizardConfig("Old", folder).toughness);
    }

    [Serializable]
    private class Foreign { public int x; }

    [Fact]
    public void BinderRefusesForeignTypesInsideLiz()
    {
        string folder = Folder();
#pragma warning disable SYSLIB0011
        using (FileStream stream = File.Create(folder + "Bad.liz"))
        {
            // Writes a valid BinaryFormatter stream whose only object is a type that LizardConfig
            // loading does not accept.
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new Foreign());
        }
#pragma warning restore SYSLIB0011
        Assert.Throws<SerializationException>(() => LoadLizardConfig("Bad", folder));
    }

    [Fact]
    public void NewLizardFilesLoadAsOverriddenWithTheirAtlasFlag()
    {
        string folder = Folder();
        // MossLizard is the sample mod's breed; although it was saved with dontOverride set, it
        // comes back overridden and marked as having an atlas.
        SaveLizardConfig("MossLizard", new LizardConfig { dontOverride = true }, folder);
        LizardConfig loaded = LoadLizardConfig("MossLizard", folder);
        Assert.False(loaded.dontOverride);
        Assert.True(loaded.hasAtlas);
    }
}
