// Stand-in for the renderer (Futile): not the real renderer. Nodes hold what is set on them and
// draw nothing; the atlas manager knows the element names of the atlases it loaded.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class Futile
{
    public static readonly FAtlasManager atlasManager = new FAtlasManager();
}

public class FAtlasElement
{
    public string name;
    public FAtlasElement(string name) { this.name = name; }
}

public class FAtlasManager
{
    private readonly HashSet<string> loadedElements = new HashSet<string>();

    /// <summary>Loads the atlas at path (path.txt, its frame list, beside path.png).</summary>
    public void LoadAtlas(string atlasPath)
    {
        using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(atlasPath + ".txt"));
        foreach (JsonProperty frame in doc.RootElement.GetProperty("frames").EnumerateObject())
        {
            loadedElements.Add(Path.ChangeExtension(frame.Name, null));
        }
    }

    public bool DoesContainElementWithName(string name) => loadedElements.Contains(name);

    // The game's own atlases are not modelled: any other name is taken as one of theirs.
    public FAtlasElement GetElementWithName(string name) => new FAtlasElement(name);
}

public class FNode
{
    public float x, y, rotation, scaleX = 1f, scaleY = 1f, alpha = 1f, anchorY = 0.5f;
    public bool isVisible = true;
    public Color color = Color.white;
    public FContainer container;
    public float scale { get => scaleX; set { scaleX = value; scaleY = value; } }
    public void RemoveFromContainer() { container?.children.Remove(this); container = null; }
}

public class FContainer : FNode
{
    public readonly List<FNode> children = new List<FNode>();
    public void AddChild(FNode node) { node.RemoveFromContainer(); children.Add(node); node.container = this; }
}

public class FFacetElementNode : FNode
{
    public FAtlasElement element;
}

public class FSprite : FFacetElementNode
{
    public FSprite(string elementName, bool quadType = true) { element = Futile.atlasManager.GetElementWithName(elementName); }
}

public class TriangleMesh : FSprite
{
    public struct Triangle
    {
        public int a, b, c;
        public Triangle(int a, int b, int c) { this.a = a; this.b = b; this.c = c; }
    }

    public Vector2[] vertices;
    public Color[] verticeColors;

    public TriangleMesh(string elementName, Triangle[] triangles, bool customColor, bool atlasedImage = false) : base(elementName)
    {
        int count = 0;
        foreach (Triangle t in triangles) count = Mathf.Max(count, Mathf.Max(t.a, Mathf.Max(t.b, t.c)) + 1);
        vertices = new Vector2[count];
        verticeColors = customColor ? new Color[count] : new Color[0];
    }

    public void MoveVertice(int index, Vector2 pos) => vertices[index] = pos;
}
