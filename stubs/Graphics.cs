// Stand-in for the game's creature graphics, cosmetics, camera and room effects: not the real
// game. Graphics objects build the body parts and the sprites of the right kinds that the plug-in
// reads and writes; they draw nothing of their own.
using System.Collections.Generic;
using RWCustom;
using UnityEngine;

public struct RoomPalette
{
    public Color blackColor;
}

public class RoomCamera
{
    public class SpriteLeaser
    {
        public FSprite[] sprites;
        public GraphicsModule drawable;
        public bool deleteMeNextFrame;

        /// <summary>What the camera does when an object enters it: sprites, palette, container.</summary>
        public SpriteLeaser(GraphicsModule drawable, RoomCamera rCam)
        {
            this.drawable = drawable;
            drawable.InitiateSprites(this, rCam);
            drawable.ApplyPalette(this, rCam, rCam.currentPalette);
        }

        public void CleanSpritesAndRemove()
        {
            deleteMeNextFrame = true;
            foreach (FSprite sprite in sprites) sprite.RemoveFromContainer();
        }
    }

    public Room room;
    public RoomPalette currentPalette = new RoomPalette { blackColor = new Color(0.01f, 0.01f, 0.01f) };
    public readonly FContainer container = new FContainer();
    public readonly Dictionary<IntVector2, Color> pixels = new Dictionary<IntVector2, Color>();

    public RoomCamera(Room room) { this.room = room; }
    public Color PixelColorAtCoordinate(Vector2 coord) => pixels.TryGetValue(room.GetTilePosition(coord), out Color c) ? c : currentPalette.blackColor;
}

public class BodyPart
{
    public Vector2 pos, lastPos, vel;
    public float rad;
    public GraphicsModule owner;
    public BodyPart(GraphicsModule owner) { this.owner = owner; }
    public virtual void Update() { lastPos = pos; pos += vel; }
    public void PushOutOfTerrain(Room room, Vector2 basePoint)
    {
        // In this stub a part that ends up inside a solid tile is simply moved back to basePoint,
        // while the game pushes the part out of the terrain it overlaps, using basePoint only as a
        // reference.
        if (room.GetTile(pos).Solid) pos = basePoint;
    }
}

public class GenericBodyPart : BodyPart
{
    public GenericBodyPart(GraphicsModule owner, float rad) : base(owner) { this.rad = rad; }

    public void ConnectToPoint(Vector2 point, float connectionRad, bool push, float elasticMovement, Vector2 hostVel, float adaptVel, float exaggerateVel)
    {
        // Only the distance clamp to connectionRad is done here; push, elasticMovement, hostVel,
        // adaptVel and exaggerateVel are ignored, unlike the game, where they shape how the part
        // is pulled and how its velocity changes.
        Vector2 d = pos - point;
        if (d.magnitude > connectionRad) pos = point + d.normalized * connectionRad;
    }
}

public class TailSegment : BodyPart
{
    public Vector2? connectedPoint;
    public bool terrainContact;
    public TailSegment(GraphicsModule owner, float rad) : base(owner) { this.rad = rad; }
    public float StretchedRad => rad;
}

public class Limb : BodyPart
{
    public BodyChunk connection;
    public Limb(GraphicsModule owner, BodyChunk connection, int num, float rad) : base(owner) { this.connection = connection; this.rad = rad; pos = lastPos = connection.pos; }
}

public class LizardLimb : Limb
{
    public LizardLimb otherLimbInPair;
    public SoundID grabSound = SoundID.None, releaseSeound = SoundID.None;
    public float flip, huntSpeed, quickness, surfaceFriction, airFriction;
    public int gripCounter;

    public LizardLimb(GraphicsModule owner, BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, LizardLimb otherLimbInPair) : base(owner, connectionChunk, num, rad)
    {
        On.LizardLimb.ctorHooks.Chain(CtorBody)(this, owner, connectionChunk, num, rad, sfFric, aFric, huntSpeed, quickness, otherLimbInPair);
    }

    private static void CtorBody(LizardLimb self, GraphicsModule owner, BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, LizardLimb otherLimbInPair)
    {
        self.surfaceFriction = sfFric;
        self.airFriction = aFric;
        self.huntSpeed = huntSpeed;
        self.quickness = quickness;
        self.otherLimbInPair = otherLimbInPair;
    }
}

public class LightSource : UpdatableAndDeletable
{
    public Color color;
    public bool stayAlive, requireUpKeep;
    public Vector2? setPos;
    public float? setRad, setAlpha;
    /// <summary>
    /// environmentalLight and tiedToObject are ignored in this stub, so the light is tied to
    /// nothing; in the game they decide the kind of light and which object keeps it alive.
    /// </summary>
    public LightSource(Vector2 initPos, bool environmentalLight, Color color, UpdatableAndDeletable tiedToObject) { setPos = initPos; this.color = color; }
}

public class LizardBubble : UpdatableAndDeletable
{
    public Vector2 vel;
    public int lifeTime = 10;
    /// <summary>
    /// Every argument is ignored here, so the bubble starts with zero velocity and no position; the
    /// game places and launches it from the lizard's graphics, scaled by intensity and extraSpeed.
    /// </summary>
    public LizardBubble(LizardGraphics lizardGraphics, float intensity, float stickiness, float extraSpeed) { }
}

public class WaterDrip : UpdatableAndDeletable
{
    public Vector2 pos, vel;
    public WaterDrip(Vector2 pos, Vector2 vel, bool waterColor) { this.pos = pos; this.vel = vel; }
}

public class ChunkDynamicSoundLoop
{
    public SoundID sound = SoundID.None;
    public float Pitch = 1f, Volume;
    /// <summary>
    /// Update does nothing in this stub, so sound, Pitch and Volume never play; the game's loop
    /// starts, stops and adjusts its sound here each frame.
    /// </summary>
    public void Update() { }
}

public class CreatureLooker
{
    public Tracker.CreatureRepresentation lookCreature;
    private readonly Tracker tracker;
    public CreatureLooker(GraphicsModule owner, Tracker tracker, Creature creature, float lookAtNothingWeight, int framesBetweenLookFocusChange) { this.tracker = tracker; }
    public void ReevaluateLookObject(Tracker.CreatureRepresentation rep, float weight) { if (rep != null) lookCreature = rep; }
    /// <summary>
    /// Only the first tracked creature is taken, and only when nothing is looked at yet; the game
    /// weighs the tracked creatures and changes focus over time, using lookAtNothingWeight and
    /// framesBetweenLookFocusChange, which this stub ignores.
    /// </summary>
    public void Update() { if (lookCreature == null && tracker.CreaturesCount > 0) lookCreature = tracker.GetRep(0); }
}

public class FLabel : FNode
{
    public string text = "";
}

public class GraphicsModule
{
    public class DebugLabel
    {
        public FLabel label = new FLabel();
        public Vector2 pos;
        public bool relativePos;
    }

    public PhysicalObject owner;
    public bool culled, lastCulled;
    public DebugLabel[] DEBUGLABELS;
    public GraphicsModule(PhysicalObject owner) { this.owner = owner; }
    /// <summary>
    /// Fixed to false in this stub, so nothing is ever culled; in the game this depends on whether
    /// the owner can be seen by a room camera.
    /// </summary>
    public bool ShouldBeCulled => false;
    public virtual void Reset() { }
    public virtual void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) { }
    public virtual void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) { }
    public virtual void AddToContainer(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner) { }
    public virtual void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) { }
    public virtual void Update() { }
}

public class LizardGraphics : GraphicsModule
{
    public struct LizardSpineData
    {
        public Vector2 pos, outerPos;
        public float depthRotation;
    }

    public struct IndividualVariations
    {
        public float fatness, tailFatness, headSize, tailColor;
    }

    public Lizard lizard;
    public LizardLimb[] limbs;
    public TailSegment[] tail;
    public GenericBodyPart head;
    public GenericBodyPart[] tongue;
    public Vector2[,] drawPositions, eyes = new Vector2[2, 3];
    public IndividualVariations iVars;
    public RoomPalette palette;
    public readonly List<LizardCosmetics.Template> cosmetics = new List<LizardCosmetics.Template>();
    public LizardCosmetics.SnowAccumulation snowAccCosmetic;
    public ChunkDynamicSoundLoop soundLoop = new ChunkDynamicSoundLoop();
    public CreatureLooker creatureLooker;
    public LightSource lightSource;
    public Color whiteCamoColor, whitePickUpColor, ivarBodyColor;
    public Vector2 lookPos, tailDirection;
    public float whiteCamoColorAmount = -1f, whiteCamoColorAmountDrag = 1f, whiteDominanceHue, blackLizardLightUpHead, showDominance, bellyDragVolume;
    public float blink, lastBlink, breath, lastBreath, flickerColor, headColorSetter, eyeBeamsActive, scanning;
    public float voiceVisualization, lastVoiceVisualization, voiceVisualizationIntensity, lastVoiceVisualizationIntensity;
    public float depthRotation, lastDepthRotation, headDepthRotation, lastHeadDepthRotation, frontBob, hindBob, bodyLength, tailLength, headConnectionRad = 11f;
    public int whiteFlicker, whiteGlitchFit, flicker, freeze, legsGrabbing, frontLegsGrabbing, hindLegsGrabbing, noGripCounter, overrideHeadGraphic = -1;
    public int extraSprites;
    public bool everySecondDraw, debugVisualization, visualizeVision, blackSalamander, rotateWhileStunned, stunnedLastUpdate;

    public LizardGraphics(PhysicalObject ow) : base(ow)
    {
        On.LizardGraphics.ctorHooks.Chain(CtorBody)(this, ow);
    }

    // Four limbs, a tail of the breed's length, a head and, for a tongued lizard, tongue points.
    private static void CtorBody(LizardGraphics self, PhysicalObject ow)
    {
        self.lizard = ow as Lizard;
        LizardBreedParams breed = self.lizard.lizardParams;
        // Fatness, tail fatness and head size are fixed at 1 here, whereas the game gives each
        // lizard its own random individual variations.
        self.iVars = new IndividualVariations { fatness = 1f, tailFatness = 1f, headSize = 1f, tailColor = breed.tailColorationStart < 1f ? 0.5f : 0f };
        self.limbs = new LizardLimb[4];
        for (int i = 0; i < 4; i++)
        {
            self.limbs[i] = new LizardLimb(self, self.lizard.bodyChunks[i < 2 ? 0 : 2], i, 2.5f * breed.limbSize, 0.7f, 0.99f, breed.limbSpeed, breed.limbQuickness, i % 2 == 1 ? self.limbs[i - 1] : null);
        }
        self.tail = new TailSegment[Mathf.Max(1, breed.tailSegments)];
        for (int i = 0; i < self.tail.Length; i++) self.tail[i] = new TailSegment(self, 6f * (1f - (float)i / self.tail.Length) + 1f);
        self.head = new GenericBodyPart(self, 7f * breed.headSize);
        if (self.lizard.tongue != null)
        {
            self.tongue = new GenericBodyPart[Mathf.Max(2, breed.tongueSegments)];
            for (int i = 0; i < self.tongue.Length; i++) self.tongue[i] = new GenericBodyPart(self, 2f);
        }
        self.drawPositions = new Vector2[self.lizard.bodyChunks.Length, 2];
        self.bodyLength = 40f * breed.bodyLengthFac;
        self.tailLength = 10f * self.tail.Length * breed.tailLengthFactor;
        self.ivarBodyColor = self.palette.blackColor;
    }

    public Color effectColor => lizard.effectColor;
    public Color SalamanderColor => blackSalamander ? palette.blackColor : effectColor;
    public float BodyAndTailLength => bodyLength + tailLength;
    public float BubbleIntensity => Mathf.Clamp01(lizard.bubble / 10f);

    public int SpriteBodyCirclesStart => 0;
    public int SpriteBodyCirclesEnd => 4;
    public int SpriteBodyMesh => 4;
    public int SpriteTail => 5;
    public int SpriteLimbsStart => 6;
    public int SpriteLimbsEnd => SpriteLimbsStart + limbs.Length;
    public int SpriteLimbsColorStart => SpriteLimbsEnd;
    public int SpriteHeadStart => SpriteLimbsColorStart + limbs.Length;
    public int SpriteHeadEnd => SpriteHeadStart + 5;
    public int SpriteTongueStart => SpriteHeadEnd;
    public int SpriteVisionEnd => SpriteTongueStart + 4;
    public int DebugBodyChunksStart => SpriteBodyCirclesStart;
    public int DebugBodyChunksEnd => DebugBodyChunksStart + lizard.bodyChunks.Length;
    public int startOfExtraSprites => SpriteVisionEnd;

    public float BodyChunkDisplayRad(int index) => lizard.bodyChunks[index].rad;
    public Vector2 BodyPosition(int circle, float timeStacker) => Vector2.Lerp(drawPositions[System.Math.Min(circle, drawPositions.GetLength(0) - 1), 1], drawPositions[System.Math.Min(circle, drawPositions.GetLength(0) - 1), 0], timeStacker);
    public void CamoAmountControlled() => whiteCamoColorAmountDrag = Random.value;
    public void UpdateTailSegment(int index, float stiffness) => tail[index].Update();
    public override void Reset() { foreach (BodyPart part in tail) part.lastPos = part.pos; }

    public void ColorBody(RoomCamera.SpriteLeaser sLeaser, Color color)
    {
        for (int i = SpriteBodyCirclesStart; i < SpriteBodyCirclesEnd; i++) sLeaser.sprites[i].color = color;
        sLeaser.sprites[SpriteBodyMesh].color = color;
        sLeaser.sprites[SpriteTail].color = color;
    }

    public int AddCosmetic(int spriteIndex, LizardCosmetics.Template cosmetic) => On.LizardGraphics.AddCosmeticHooks.Chain(AddCosmeticBody)(this, spriteIndex, cosmetic);
    private static int AddCosmeticBody(LizardGraphics self, int spriteIndex, LizardCosmetics.Template cosmetic)
    {
        self.cosmetics.Add(cosmetic);
        if (cosmetic is LizardCosmetics.SnowAccumulation snow) self.snowAccCosmetic = snow;
        self.extraSprites += cosmetic.numberOfSprites;
        return spriteIndex + cosmetic.numberOfSprites;
    }

    public Color HeadColor(float timeStacker) => On.LizardGraphics.HeadColorHooks.Chain(HeadColorBody)(this, timeStacker);
    private static Color HeadColorBody(LizardGraphics self, float timeStacker) => self.effectColor;

    public Color BodyColor(float f) => On.LizardGraphics.BodyColorHooks.Chain(BodyColorBody)(this, f);
    private static Color BodyColorBody(LizardGraphics self, float f) => self.palette.blackColor;

    public Color DynamicBodyColor(float f) => On.LizardGraphics.DynamicBodyColorHooks.Chain(DynamicBodyColorBody)(this, f);
    private static Color DynamicBodyColorBody(LizardGraphics self, float f) => self.palette.blackColor;

    public override void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) => On.LizardGraphics.InitiateSpritesHooks.Chain(InitiateSpritesBody)(this, sLeaser, rCam);
    private static void InitiateSpritesBody(LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
    {
        sLeaser.sprites = new FSprite[self.startOfExtraSprites + self.extraSprites];
        for (int i = self.SpriteBodyCirclesStart; i < self.SpriteBodyCirclesEnd; i++) sLeaser.sprites[i] = new FSprite("Circle20");
        sLeaser.sprites[self.SpriteBodyMesh] = new TriangleMesh("Futile_White", Strip((self.SpriteBodyCirclesEnd - 1) * 4), false);
        sLeaser.sprites[self.SpriteTail] = new TriangleMesh("Futile_White", Strip(self.tail.Length * 4 - 1), true);
        for (int i = self.SpriteLimbsStart; i < self.SpriteLimbsEnd; i++)
        {
            sLeaser.sprites[i] = new FSprite("LizardArm_01");
            sLeaser.sprites[i + self.limbs.Length] = new FSprite("LizardArmColor_01");
        }
        for (int i = self.SpriteHeadStart; i < self.SpriteHeadEnd; i++) sLeaser.sprites[i] = new FSprite("pixel");
        sLeaser.sprites[self.SpriteTongueStart] = new TriangleMesh("Futile_White", Strip(self.tongue == null ? 3 : self.tongue.Length * 4 - 1), false);
        sLeaser.sprites[self.SpriteTongueStart + 1] = new FSprite("Circle20");
        for (int i = self.SpriteTongueStart + 2; i < self.SpriteVisionEnd; i++) sLeaser.sprites[i] = new FSprite("pixel") { isVisible = false };
        foreach (LizardCosmetics.Template cosmetic in self.cosmetics) cosmetic.InitiateSprites(sLeaser, rCam);
        self.AddToContainer(sLeaser, rCam, null);
    }

    // Triangles (k, k + 1, k + 2) over a row of vertices.
    private static TriangleMesh.Triangle[] Strip(int vertices)
    {
        TriangleMesh.Triangle[] triangles = new TriangleMesh.Triangle[Mathf.Max(1, vertices - 2)];
        for (int k = 0; k < triangles.Length; k++) triangles[k] = new TriangleMesh.Triangle(k, k + 1, k + 2);
        return triangles;
    }

    public override void AddToContainer(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner) => On.LizardGraphics.AddToContainerHooks.Chain(AddToContainerBody)(this, sLeaser, rCam, newContatiner);
    private static void AddToContainerBody(LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner)
    {
        foreach (FSprite sprite in sLeaser.sprites) (newContatiner ?? rCam.container).AddChild(sprite);
    }

    public override void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) => On.LizardGraphics.ApplyPaletteHooks.Chain(ApplyPaletteBody)(this, sLeaser, rCam, palette);
    private static void ApplyPaletteBody(LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette)
    {
        self.palette = palette;
        self.ColorBody(sLeaser, palette.blackColor);
        foreach (LizardCosmetics.Template cosmetic in self.cosmetics) cosmetic.ApplyPalette(sLeaser, rCam, palette);
    }

    public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => On.LizardGraphics.DrawSpritesHooks.Chain(DrawSpritesBody)(this, sLeaser, rCam, timeStacker, camPos);
    private static void DrawSpritesBody(LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
    {
        foreach (LizardCosmetics.Template cosmetic in self.cosmetics) cosmetic.DrawSprites(sLeaser, rCam, timeStacker, camPos);
    }

    public override void Update() => On.LizardGraphics.UpdateHooks.Chain(UpdateBody)(this);
    private static void UpdateBody(LizardGraphics self)
    {
        for (int i = 0; i < self.drawPositions.GetLength(0); i++)
        {
            self.drawPositions[i, 1] = self.drawPositions[i, 0];
            self.drawPositions[i, 0] = self.lizard.bodyChunks[i].pos;
        }
        foreach (LizardCosmetics.Template cosmetic in self.cosmetics) cosmetic.Update();
    }
}

namespace LizardCosmetics
{
    public class Template
    {
        public enum SpritesOverlap { Behind, BehindHead, InFront }

        public LizardGraphics lGraphics;
        public int startSprite, numberOfSprites;
        public SpritesOverlap spritesOverlap = SpritesOverlap.Behind;
        public RoomPalette palette;

        public Template(LizardGraphics lGraphics, int startSprite) { this.lGraphics = lGraphics; this.startSprite = startSprite; }

        public virtual void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
        {
            for (int i = startSprite; i < startSprite + numberOfSprites; i++) sLeaser.sprites[i] = new FSprite("pixel");
        }
        public virtual void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) => this.palette = palette;
        public virtual void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) { }
        public virtual void Update() { }
    }

    /// <summary>Scales placed along the back.</summary>
    public class BodyScales : Template
    {
        public Vector2[] scalesPositions = new Vector2[4];
        public BodyScales(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = scalesPositions.Length; }

        public virtual LizardGraphics.LizardSpineData GetBackPos(int shoulderScale, float timeStacker, bool changeDepthRotation)
        {
            Vector2 pos = Vector2.Lerp(lGraphics.head.pos, lGraphics.tail[0].pos, scalesPositions[shoulderScale].y);
            return new LizardGraphics.LizardSpineData { pos = pos, outerPos = pos, depthRotation = lGraphics.depthRotation };
        }
    }

    public class LongBodyScales : BodyScales
    {
        public class Scale
        {
            public Vector2 pos, lastPos;
            public float width = 1f;
        }

        public Scale[] scaleObjects;
        public bool colored = true;

        public LongBodyScales(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite)
        {
            scaleObjects = new Scale[scalesPositions.Length];
            for (int i = 0; i < scaleObjects.Length; i++) scaleObjects[i] = new Scale();
            numberOfSprites = scalesPositions.Length * (colored ? 2 : 1);
        }

        public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => On.LizardCosmetics.LongBodyScales.DrawSpritesHooks.Chain((self, s, r, t, c) => { })(this, sLeaser, rCam, timeStacker, camPos);
    }

    public class LongHeadScales : LongBodyScales { public LongHeadScales(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { } }
    public class LongShoulderScales : LongBodyScales { public LongShoulderScales(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { } }
    public class ShortBodyScales : BodyScales { public ShortBodyScales(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { } }
    public class TailGeckoScales : BodyScales { public TailGeckoScales(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { } }

    public class BodyStripes : BodyScales
    {
        public BodyStripes(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { }
        public override LizardGraphics.LizardSpineData GetBackPos(int shoulderScale, float timeStacker, bool changeDepthRotation) => On.LizardCosmetics.BodyStripes.GetBackPosHooks.Chain(GetBackPosBody)(this, shoulderScale, timeStacker, changeDepthRotation);
        private static LizardGraphics.LizardSpineData GetBackPosBody(BodyStripes self, int shoulderScale, float timeStacker, bool changeDepthRotation) => self.BaseGetBackPos(shoulderScale, timeStacker, changeDepthRotation);
        private LizardGraphics.LizardSpineData BaseGetBackPos(int shoulderScale, float timeStacker, bool changeDepthRotation) => base.GetBackPos(shoulderScale, timeStacker, changeDepthRotation);
    }

    public class SpineSpikes : Template
    {
        public int bumps = 5, spineLength;
        public SpineSpikes(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = bumps; spineLength = (int)lGraphics.bodyLength; }
        public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => On.LizardCosmetics.SpineSpikes.DrawSpritesHooks.Chain((self, s, r, t, c) => { })(this, sLeaser, rCam, timeStacker, camPos);
    }

    public class WingScales : Template
    {
        public Vector2[,] scales = new Vector2[2, 2];
        public float posSqueeze = 1f;
        public WingScales(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = scales.Length; }
        public int ScaleSprite(int side, int scale) => startSprite + side * scales.GetLength(1) + scale;
        public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => On.LizardCosmetics.WingScales.DrawSpritesHooks.Chain((self, s, r, t, c) => { })(this, sLeaser, rCam, timeStacker, camPos);
    }

    public class JumpRings : Template
    {
        public JumpRings(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = 8; }
        public int RingSprite(int ring, int side, int part) => startSprite + ring * 4 + side * 2 + part;
        public override void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => On.LizardCosmetics.JumpRings.DrawSpritesHooks.Chain((self, s, r, t, c) => { })(this, sLeaser, rCam, timeStacker, camPos);
    }

    public class Whiskers : Template
    {
        public Whiskers(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite)
        {
            On.LizardCosmetics.Whiskers.ctorHooks.Chain(CtorBody)(this, lGraphics, startSprite);
        }
        private static void CtorBody(Whiskers self, LizardGraphics lGraphics, int startSprite) { self.numberOfSprites = 4; self.spritesOverlap = SpritesOverlap.InFront; }
    }

    public class SnowAccumulation : Template
    {
        public float DebrisSaturation;
        public SnowAccumulation(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = 1; }
    }

    public class Antennae : Template { public Antennae(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = 2; } }
    public class AxolotlGills : Template { public AxolotlGills(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = 6; } }
    public class BumpHawk : Template { public BumpHawk(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = 3; } }
    public class TailFin : Template { public TailFin(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = 3; } }
    public class TailTuft : Template { public TailTuft(LizardGraphics lGraphics, int startSprite) : base(lGraphics, startSprite) { numberOfSprites = 3; } }
}
