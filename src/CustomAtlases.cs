namespace LizardCustomizer;

/// <summary>
/// Loads the atlas that a custom lizard brings in its mod's CustomLizards folder.
/// </summary>
public static class CustomAtlases
{
    /// <summary>
    /// Loads name.txt and name.png from the folder into the atlas manager. Their elements are
    /// named LC&lt;name&gt;..., for example LCFooIcon or LCFooHead0, which the sandbox icon, the
    /// head preview and DrawSprites look for.
    /// </summary>
    public static void FetchAtlas(string path, string name)
    {
        Futile.atlasManager.LoadAtlas(path + "/" + name);
    }
}
