// Stand-in for the game's creatures, rooms and world objects: not the real game. Plain objects
// whose constructors give them the parts the plug-in reads; no physics of their own.
using System.Collections.Generic;
using RWCustom;
using UnityEngine;

public class UpdatableAndDeletable
{
    public Room room;
    public bool slatedForDeletetion;
    public void Destroy() => slatedForDeletetion = true;
}

public class BodyChunk
{
    public PhysicalObject owner;
    public Vector2 pos, lastPos, vel;
    public float rad, submersion, terrainSqueeze = 1f;
    public IntVector2 ContactPoint;
    public BodyChunk rotationChunk;
    public BodyChunk(PhysicalObject owner, Vector2 pos, float rad) { this.owner = owner; this.pos = lastPos = pos; this.rad = rad; }
}

public class PhysicalObject : UpdatableAndDeletable
{
    public class Appendage
    {
        public class Pos { }
    }

    public BodyChunk[] bodyChunks = new BodyChunk[0];
    public GraphicsModule graphicsModule;
    public float waterFriction = 0.92f;
    public BodyChunk mainBodyChunk => bodyChunks[0];
}

public class Weapon : PhysicalObject { }

public class CreatureState
{
    public bool alive = true;
    public CreatureState(AbstractCreature creature) { }
}

public class HealthState : CreatureState
{
    public float health = 1f;
    public HealthState(AbstractCreature creature) : base(creature) { }
}

public class LizardState : HealthState
{
    public float[] limbHealth;

    public LizardState(AbstractCreature creature) : base(creature)
    {
        On.LizardState.ctorHooks.Chain(CtorBody)(this, creature);
    }

    private static void CtorBody(LizardState self, AbstractCreature creature)
    {
        self.limbHealth = new float[4];
        for (int i = 0; i < self.limbHealth.Length; i++) self.limbHealth[i] = 1f;
    }
}

public class AbstractRoom
{
    public string name;
    public int index;
    public readonly List<AbstractCreature> creatures = new List<AbstractCreature>();
    public AbstractRoom(string name, int index) { this.name = name; this.index = index; }
}

public class World
{
    public readonly List<AbstractRoom> abstractRooms = new List<AbstractRoom>();
    public AbstractRoom GetAbstractRoom(WorldCoordinate coord) => abstractRooms.Find(r => r.index == coord.room);
}

public class RainWorldGame
{
    public readonly List<AbstractCreature> Players = new List<AbstractCreature>();
}

public class AbstractCreatureAI
{
    public ArtificialIntelligence RealAI;
    public WorldCoordinate destination, MigrationDestination;
    public void SetDestination(WorldCoordinate dest) => destination = dest;
}

public class AbstractCreature : AbstractPhysicalObject
{
    public struct Personality
    {
        public float energy;
    }

    public CreatureTemplate creatureTemplate;
    public World world;
    public WorldCoordinate pos;
    public CreatureState state;
    public Creature realizedCreature;
    public AbstractCreatureAI abstractAI;
    public Personality personality = new Personality { energy = 0.5f };
    public bool InDen, controlled;

    public AbstractCreature(World world, CreatureTemplate creatureTemplate, WorldCoordinate pos)
    {
        this.world = world;
        this.creatureTemplate = creatureTemplate;
        this.pos = pos;
        abstractAI = new AbstractCreatureAI();
        bool lizard = creatureTemplate.ancestor != null && creatureTemplate.ancestor.type == CreatureTemplate.Type.LizardTemplate;
        state = lizard ? new LizardState(this) : new HealthState(this);
    }

    /// <summary>Makes the creature, its AI and its graphics, as the game does when it enters a room.</summary>
    public void Realize()
    {
        // Only lizard templates get a Lizard, with its AI and graphics. Any other template gives a
        // Player in this stub, where the game makes the creature that its type names.
        if (creatureTemplate.ancestor != null && creatureTemplate.ancestor.type == CreatureTemplate.Type.LizardTemplate)
        {
            Lizard lizard = new Lizard(this, world);
            realizedCreature = lizard;
            abstractAI.RealAI = new LizardAI(this, world);
            lizard.graphicsModule = new LizardGraphics(lizard);
        }
        else
        {
            realizedCreature = new Player(this, world);
        }
    }
}

public class Creature : PhysicalObject
{
    public class Grasp
    {
        public PhysicalObject grabbed;
        public int chunkGrabbed;
    }

    public AbstractCreature abstractCreature;
    public Grasp[] grasps = new Grasp[1];
    public int stun;
    public bool safariControlled;
    public Player.InputPackage? inputWithDiagonals, inputWithoutDiagonals;

    public Creature(AbstractCreature abstractCreature, World world)
    {
        this.abstractCreature = abstractCreature;
        bodyChunks = new[] { new BodyChunk(this, Vector2.zero, 5f) };
    }

    public CreatureTemplate Template => abstractCreature.creatureTemplate;
    public CreatureState State => abstractCreature.state;
    public bool dead => !State.alive;
    public bool Stunned => stun > 0;
    public bool Consious => !dead && !Stunned;
    public float Submersion => bodyChunks.Length == 0 ? 0f : bodyChunks[0].submersion;
}

public class Player : Creature
{
    public enum ObjectGrabability { CantGrab, OneHand, BigOneHand, TwoHands, Drag }

    public struct InputPackage
    {
        public int x, y;
        public bool jmp;
        public bool AnyDirectionalInput => x != 0 || y != 0;
    }

    public Player(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    public ObjectGrabability Grabability(PhysicalObject obj) => On.Player.GrababilityHooks.Chain(GrababilityBody)(this, obj);
    private static ObjectGrabability GrababilityBody(Player self, PhysicalObject obj) => ObjectGrabability.CantGrab;

    public bool CanBeSwallowed(PhysicalObject testObj) => On.Player.CanBeSwallowedHooks.Chain(CanBeSwallowedBody)(this, testObj);
    private static bool CanBeSwallowedBody(Player self, PhysicalObject testObj) => false;
}

public class Lizard : Creature
{
    public class Animation : ExtEnum<Animation>
    {
        public Animation(string value, bool register = false) : base(value, register) { }
        static Animation() { }
        public static readonly Animation Standard = new Animation("Standard", true);
        public static readonly Animation Lounge = new Animation("Lounge", true);
        public static readonly Animation PrepareToLounge = new Animation("PrepareToLounge", true);
        public static readonly Animation PreySpotted = new Animation("PreySpotted", true);
        public static readonly Animation PreyReSpotted = new Animation("PreyReSpotted", true);
        public static readonly Animation ThreatSpotted = new Animation("ThreatSpotted", true);
        public static readonly Animation ThreatReSpotted = new Animation("ThreatReSpotted", true);
        public static readonly Animation ShootTongue = new Animation("ShootTongue", true);
        public static readonly Animation Spit = new Animation("Spit", true);
    }

    public class MovementAnimation
    {
        public Lizard lizard;
        public MovementConnection connection;
        public MovementAnimation(Lizard lizard, MovementConnection connection, int frames, float a, float b) { this.lizard = lizard; this.connection = connection; }
    }

    public LizardAI AI;
    public LizardBreedParams lizardParams;
    public LizardTongue tongue;
    public LizardVoice voice;
    public Color effectColor;
    public Animation animation = Animation.Standard;
    public MovementAnimation movementAnimation;
    public MovementConnection followingConnection;
    public readonly List<MovementConnection> upcomingConnections = new List<MovementConnection>();
    public float lungs = 1f, swim, desperationSmoother, JawOpen, lastJawOpen;
    public int timeSpentTryingThisMove, inAllowedTerrainCounter, timeInAnimation, timeToRemainInAnimation, bubble, postLoungeStun;
    public bool salamanderLurk, applyGravity = true;

    public Lizard(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        On.Lizard.ctorHooks.Chain(CtorBody)(this, abstractCreature, world);
    }

    private static void CtorBody(Lizard self, AbstractCreature abstractCreature, World world)
    {
        self.lizardParams = abstractCreature.creatureTemplate.breedParameters as LizardBreedParams;
        self.bodyChunks = new BodyChunk[3];
        for (int i = 0; i < 3; i++) self.bodyChunks[i] = new BodyChunk(self, new Vector2(0f, -10f * i), 8f * self.lizardParams.bodySizeFac);
        for (int i = 0; i < 3; i++) self.bodyChunks[i].rotationChunk = self.bodyChunks[i == 0 ? 1 : i - 1];
        self.effectColor = self.lizardParams.standardColor;
        self.voice = new LizardVoice(self);
        if (self.lizardParams.tongue) self.tongue = new LizardTongue(self);
    }

    public float BodyForce => lizardParams.floorLeverage;
    public bool JawReadyForBite => JawOpen > 0.9f;
    public float SnakeCoil => 1f;

    public void EnterAnimation(Animation anim, bool forceAnimationChange)
    {
        animation = anim;
        timeInAnimation = 0;
    }

    public void Update(bool eu) => On.Lizard.UpdateHooks.Chain(UpdateBody)(this, eu);
    /// <summary>
    /// Each Update in this stub only copies positions into lastPos, counts time in the animation
    /// and swims when submerged. There is no physics, movement or AI, all of which the game's
    /// Lizard.Update runs.
    /// </summary>
    private static void UpdateBody(Lizard self, bool eu)
    {
        foreach (BodyChunk chunk in self.bodyChunks) chunk.lastPos = chunk.pos;
        self.timeInAnimation++;
        if (self.Submersion > 0f) self.SwimBehavior();
    }

    public void SwimBehavior() => On.Lizard.SwimBehaviorHooks.Chain(SwimBehaviorBody)(this);
    private static void SwimBehaviorBody(Lizard self) => self.swim = Mathf.Clamp(self.swim + 0.05f, 0f, 1f);

    public bool SpearStick(Weapon source, float dmg, BodyChunk chunk, PhysicalObject.Appendage.Pos onAppendagePos, Vector2 direction) => On.Lizard.SpearStickHooks.Chain(SpearStickBody)(this, source, dmg, chunk, onAppendagePos, direction);
    private static bool SpearStickBody(Lizard self, Weapon source, float dmg, BodyChunk chunk, PhysicalObject.Appendage.Pos onAppendagePos, Vector2 direction) => true;
}

public class LizardTongue
{
    public enum State { Hidden, Attacking, Retracting }

    public Lizard lizard;
    public State state = State.Hidden;
    public Vector2 pos, lastPos;
    public Vector2[] graphPos = new Vector2[2];
    public float range;
    public float Stretched, SuperStretched;

    public LizardTongue(Lizard lizard)
    {
        On.LizardTongue.ctorHooks.Chain(CtorBody)(this, lizard);
    }

    // The tongue takes the parameters of the breed its lizard's template names.
    private static void CtorBody(LizardTongue self, Lizard lizard)
    {
        self.lizard = lizard;
        LizardBreedParams breed = StaticWorld.GetCreatureTemplate(lizard.Template.type).breedParameters as LizardBreedParams;
        self.range = breed.tongueAttackRange;
        self.pos = self.lastPos = lizard.mainBodyChunk.pos;
    }

    public bool Out => state != State.Hidden;
    public float CombinedStretched => Mathf.Clamp01(Stretched + SuperStretched);
}

public class LizardVoice
{
    public Lizard lizard;
    public bool MakingASound;
    public float VisualizedIntensity;
    public LizardVoice(Lizard lizard) { this.lizard = lizard; }

    public SoundID GetMyVoiceTrigger() => On.LizardVoice.GetMyVoiceTriggerHooks.Chain(GetMyVoiceTriggerBody)(this);
    // Each breed's voice is the sound named after its type.
    private static SoundID GetMyVoiceTriggerBody(LizardVoice self) => new SoundID("Lizard_Voice_" + self.lizard.Template.type.value, true);
}

public class Room : UpdatableAndDeletable
{
    public class Tile
    {
        public enum TerrainType { Air, Solid }
        public TerrainType Terrain;
        public bool AnyWater, WaterSurface;
        public bool Solid => Terrain == TerrainType.Solid;
    }

    public class AImap
    {
        private readonly Room room;
        public AImap(Room room) { this.room = room; }
        /// <summary>
        /// The AI tile is made up on the spot in this stub, with its floor altitude equal to the
        /// row and no narrow space, where the game reads each tile from the room's AI map.
        /// </summary>
        public AItile getAItile(WorldCoordinate coord) => new AItile { floorAltitude = coord.y, narrowSpace = false };
        public bool TileAccessibleToCreature(IntVector2 pos, CreatureTemplate crit) => !room.GetTile(pos).Solid;
    }

    public AbstractRoom abstractRoom;
    public AImap aimap;
    public RainWorldGame game;
    public readonly List<UpdatableAndDeletable> updateList = new List<UpdatableAndDeletable>();
    public int TileWidth, TileHeight, defaultWaterLevel;
    public float darkness;

    /// <summary>A box of tiles with a solid floor row and water up to waterLevel.</summary>
    public Room(RainWorldGame game, AbstractRoom abstractRoom, int width, int height, int waterLevel)
    {
        this.game = game; this.abstractRoom = abstractRoom; TileWidth = width; TileHeight = height; defaultWaterLevel = waterLevel;
        aimap = new AImap(this);
    }

    /// <summary>
    /// Tiles are computed on each call in this stub: row 0 and below, and anything outside the
    /// width and height, is solid, and water fills every row up to defaultWaterLevel. The game
    /// instead reads stored tiles loaded with the room, while this returns a new object each time,
    /// so changes to a returned tile are lost.
    /// </summary>
    public Tile GetTile(IntVector2 pos) => new Tile
    {
        Terrain = pos.y <= 0 || pos.x < 0 || pos.x >= TileWidth || pos.y >= TileHeight ? Tile.TerrainType.Solid : Tile.TerrainType.Air,
        AnyWater = pos.y <= defaultWaterLevel,
        WaterSurface = pos.y == defaultWaterLevel,
    };
    public Tile GetTile(Vector2 pos) => GetTile(GetTilePosition(pos));
    public Tile GetTile(WorldCoordinate pos) => GetTile(pos.Tile);
    public IntVector2 GetTilePosition(Vector2 pos) => new IntVector2((int)Mathf.Floor(pos.x / 20f), (int)Mathf.Floor(pos.y / 20f));
    public WorldCoordinate GetWorldCoordinate(Vector2 pos) { IntVector2 t = GetTilePosition(pos); return new WorldCoordinate(abstractRoom.index, t.x, t.y, -1); }
    public Vector2 MiddleOfTile(IntVector2 t) => new Vector2(t.x * 20f + 10f, t.y * 20f + 10f);
    public Vector2 MiddleOfTile(WorldCoordinate c) => MiddleOfTile(c.Tile);
    public Vector2 MiddleOfTile(Vector2 pos) => MiddleOfTile(GetTilePosition(pos));
    public float FloatWaterLevel(Vector2 pos) => (defaultWaterLevel + 1) * 20f;
    public float Darkness(Vector2 pos) => darkness;
    /// <summary>
    /// In this stub visual contact checks only the two end tiles, where the game traces the tiles
    /// along the line between the two points.
    /// </summary>
    public bool VisualContact(Vector2 a, Vector2 b) => !GetTile(a).Solid && !GetTile(b).Solid;

    public void AddObject(UpdatableAndDeletable obj)
    {
        obj.room = this;
        updateList.Add(obj);
        if (obj is Creature c && !abstractRoom.creatures.Contains(c.abstractCreature)) abstractRoom.creatures.Add(c.abstractCreature);
    }
}
