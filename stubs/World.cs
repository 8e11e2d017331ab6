// Stand-in for the game's world data (creature templates, ExtEnums, static world, unlocks, mods,
// menus): not the real game. A real ExtEnum registry; templates built for every registered type.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Names registered for one ExtEnum, in order; the position is the value's index.</summary>
public class ExtEnumType
{
    public readonly List<string> entries = new List<string>();
    public int Count => entries.Count;
}

public class ExtEnum<T> where T : ExtEnum<T>
{
    public static readonly ExtEnumType values = new ExtEnumType();
    public readonly string value;

    public ExtEnum(string value, bool register = false)
    {
        this.value = value;
        if (register && !values.entries.Contains(value)) values.entries.Add(value);
    }

    /// <summary>Position in the registry, -1 while the name is not registered.</summary>
    public int Index => values.entries.IndexOf(value);
    public static explicit operator int(ExtEnum<T> e) => e.Index;
    public static bool operator ==(ExtEnum<T> a, ExtEnum<T> b) => a is null ? b is null : !(b is null) && a.value == b.value;
    public static bool operator !=(ExtEnum<T> a, ExtEnum<T> b) => !(a == b);
    public override bool Equals(object obj) => obj is ExtEnum<T> e && e == this;
    public override int GetHashCode() => value.GetHashCode();
    public override string ToString() => value;
}

public class SoundID : ExtEnum<SoundID>
{
    public SoundID(string value, bool register = false) : base(value, register) { }
    // Registers the values below, in order, before the first value is made.
    static SoundID() { }
    public static readonly SoundID None = new SoundID("None", true);
    public static readonly SoundID Lizard_Green_Foot_Grab = new SoundID("Lizard_Green_Foot_Grab", true);
    public static readonly SoundID Lizard_Green_Foot_Release = new SoundID("Lizard_Green_Foot_Release", true);
    public static readonly SoundID Lizard_BlueWhite_Foot_Grab = new SoundID("Lizard_BlueWhite_Foot_Grab", true);
    public static readonly SoundID Lizard_BlueWhite_Foot_Release = new SoundID("Lizard_BlueWhite_Foot_Release", true);
    public static readonly SoundID Lizard_PinkYellowRed_Foot_Grab = new SoundID("Lizard_PinkYellowRed_Foot_Grab", true);
    public static readonly SoundID Lizard_PinkYellowRed_Foot_Release = new SoundID("Lizard_PinkYellowRed_Foot_Release", true);
    public static readonly SoundID Lizard_Lounge_Attack_LOOP = new SoundID("Lizard_Lounge_Attack_LOOP", true);
    public static readonly SoundID Lizard_Belly_Drag_LOOP = new SoundID("Lizard_Belly_Drag_LOOP", true);
}

public class AbstractPhysicalObject
{
    public class AbstractObjectType : ExtEnum<AbstractObjectType>
    {
        public AbstractObjectType(string value, bool register = false) : base(value, register) { }
        static AbstractObjectType() { }
        public static readonly AbstractObjectType Creature = new AbstractObjectType("Creature", true);
    }
}

public class AItile
{
    public enum Accessibility { OffScreen, Floor, Climb, Wall, Ceiling, Air, Corridor, Solid, Slope, Sand }
    public bool narrowSpace;
    public int floorAltitude;
}

public struct PathCost
{
    public enum Legality { Allowed, Unallowed }
    public float resistance;
    public Legality legality;
    public PathCost(float resistance, Legality legality) { this.resistance = resistance; this.legality = legality; }
    public static PathCost operator +(PathCost a, PathCost b) => new PathCost(a.resistance + b.resistance, a.legality == Legality.Unallowed || b.legality == Legality.Unallowed ? Legality.Unallowed : Legality.Allowed);
}

public class TileTypeResistance
{
    public AItile.Accessibility accessibility;
    public PathCost cost;
    public TileTypeResistance(AItile.Accessibility accessibility, float resistance, PathCost.Legality legality) { this.accessibility = accessibility; cost = new PathCost(resistance, legality); }
}

public class TileConnectionResistance
{
    public MovementConnection.MovementType movementType;
    public PathCost cost;
    public TileConnectionResistance(MovementConnection.MovementType movementType, float resistance, PathCost.Legality legality) { this.movementType = movementType; cost = new PathCost(resistance, legality); }
}

public struct WorldCoordinate
{
    public int room, x, y, abstractNode;
    public WorldCoordinate(int room, int x, int y, int abstractNode) { this.room = room; this.x = x; this.y = y; this.abstractNode = abstractNode; }
    public RWCustom.IntVector2 Tile => new RWCustom.IntVector2(x, y);
    public bool TileDefined => x > -1 && y > -1;
    public bool NodeDefined => abstractNode > -1;
}

public struct MovementConnection
{
    public enum MovementType { Standard, DropToFloor, DropToClimb, LizardTurn, ReachOverGap, ReachUp, ReachDown, CeilingSlope }
    public MovementType type;
    public WorldCoordinate startCoord, destinationCoord;
    public int distance;
    public MovementConnection(MovementType type, WorldCoordinate startCoord, WorldCoordinate destinationCoord, int distance)
    {
        this.type = type; this.startCoord = startCoord; this.destinationCoord = destinationCoord; this.distance = distance;
    }
    public RWCustom.IntVector2 StartTile => startCoord.Tile;
    public RWCustom.IntVector2 DestTile => destinationCoord.Tile;
    public static bool operator ==(MovementConnection a, MovementConnection b) => a.type == b.type && a.startCoord.Equals(b.startCoord) && a.destinationCoord.Equals(b.destinationCoord) && a.distance == b.distance;
    public static bool operator !=(MovementConnection a, MovementConnection b) => !(a == b);
    public override bool Equals(object o) => o is MovementConnection m && m == this;
    public override int GetHashCode() => HashCode.Combine(type, startCoord, destinationCoord, distance);
}

public class BreedParameters { }

public class CreatureTemplate
{
    public class Type : ExtEnum<Type>
    {
        public Type(string value, bool register = false) : base(value, register) { }
        static Type() { }
        public static readonly Type Slugcat = new Type("Slugcat", true);
        public static readonly Type LizardTemplate = new Type("LizardTemplate", true);
        public static readonly Type PinkLizard = new Type("PinkLizard", true);
        public static readonly Type GreenLizard = new Type("GreenLizard", true);
        public static readonly Type BlueLizard = new Type("BlueLizard", true);
        public static readonly Type YellowLizard = new Type("YellowLizard", true);
        public static readonly Type WhiteLizard = new Type("WhiteLizard", true);
        public static readonly Type RedLizard = new Type("RedLizard", true);
        public static readonly Type BlackLizard = new Type("BlackLizard", true);
        public static readonly Type Salamander = new Type("Salamander", true);
        public static readonly Type CyanLizard = new Type("CyanLizard", true);
    }

    public struct Relationship
    {
        public class Type : ExtEnum<Type>
        {
            public Type(string value, bool register = false) : base(value, register) { }
            static Type() { }
            public static readonly Type DoesntTrack = new Type("DoesntTrack", true);
            public static readonly Type Ignores = new Type("Ignores", true);
            public static readonly Type Eats = new Type("Eats", true);
            public static readonly Type Afraid = new Type("Afraid", true);
            public static readonly Type StayOutOfWay = new Type("StayOutOfWay", true);
            public static readonly Type AgressiveRival = new Type("AgressiveRival", true);
            public static readonly Type Attacks = new Type("Attacks", true);
            public static readonly Type Uncomfortable = new Type("Uncomfortable", true);
            public static readonly Type Antagonizes = new Type("Antagonizes", true);
            public static readonly Type PlaysWith = new Type("PlaysWith", true);
            public static readonly Type SocialDependent = new Type("SocialDependent", true);
            public static readonly Type Pack = new Type("Pack", true);
        }

        public Type type;
        public float intensity;
        public Relationship(Type type, float intensity) { this.type = type; this.intensity = intensity; }
        public Relationship Duplicate() => new Relationship(type, intensity);
    }

    public enum WaterRelationship { AirOnly, Amphibious, WaterOnly }

    public Type type;
    public string name;
    public CreatureTemplate ancestor;
    public BreedParameters breedParameters;
    public Relationship[] relationships;
    public PathCost[] pathingPreferencesTiles;
    public PathCost[] pathingPreferencesConnections;
    public int maxAccessibleTerrain;
    public float visualRadius, waterVision, throughSurfaceVision, movementBasedVision, waterPathingResistance = 1f;
    public float dangerousToPlayer, baseDamageResistance = 1f, baseStunResistance = 1f;
    public int meatPoints;
    public bool wormGrassImmune, doPreBakedPathing = true;
    public CreatureTemplate preBakedPathingAncestor;
    public WaterRelationship waterRelationship = WaterRelationship.AirOnly;

    public CreatureTemplate(Type type, CreatureTemplate ancestor, List<TileTypeResistance> tileResistances, List<TileConnectionResistance> connectionResistances, Relationship defaultRelationship)
    {
        On.CreatureTemplate.ctor_Type_CreatureTemplate_List1_List1_RelationshipHooks.Chain(CtorBody)(this, type, ancestor, tileResistances, connectionResistances, defaultRelationship);
    }

    private static void CtorBody(CreatureTemplate self, Type type, CreatureTemplate ancestor, List<TileTypeResistance> tileResistances, List<TileConnectionResistance> connectionResistances, Relationship defaultRelationship)
    {
        self.type = type;
        self.name = type.value;
        self.ancestor = ancestor;
        self.relationships = new Relationship[ExtEnum<Type>.values.Count];
        for (int i = 0; i < self.relationships.Length; i++) self.relationships[i] = defaultRelationship.Duplicate();
        self.pathingPreferencesTiles = new PathCost[Enum.GetNames(typeof(AItile.Accessibility)).Length];
        self.pathingPreferencesConnections = new PathCost[Enum.GetNames(typeof(MovementConnection.MovementType)).Length];
        if (ancestor != null)
        {
            Array.Copy(ancestor.pathingPreferencesTiles, self.pathingPreferencesTiles, self.pathingPreferencesTiles.Length);
            Array.Copy(ancestor.pathingPreferencesConnections, self.pathingPreferencesConnections, self.pathingPreferencesConnections.Length);
            self.maxAccessibleTerrain = ancestor.maxAccessibleTerrain;
            self.visualRadius = ancestor.visualRadius;
            self.waterVision = ancestor.waterVision;
            self.throughSurfaceVision = ancestor.throughSurfaceVision;
            self.movementBasedVision = ancestor.movementBasedVision;
            self.meatPoints = ancestor.meatPoints;
        }
        foreach (TileTypeResistance tile in tileResistances)
        {
            self.pathingPreferencesTiles[(int)tile.accessibility] = tile.cost;
            if (tile.cost.legality == PathCost.Legality.Allowed) self.maxAccessibleTerrain = Math.Max(self.maxAccessibleTerrain, (int)tile.accessibility);
        }
        foreach (TileConnectionResistance connection in connectionResistances) self.pathingPreferencesConnections[(int)connection.movementType] = connection.cost;
    }

    public Relationship CreatureRelationship(CreatureTemplate crit) => relationships[crit.type.Index];
}

public class LizardBreedParams : BreedParameters
{
    public struct SpeedMultiplier
    {
        public float speed, horizontal, up, down;
        public SpeedMultiplier(float speed, float horizontal, float up, float down) { this.speed = speed; this.horizontal = horizontal; this.up = up; this.down = down; }
    }

    private static readonly MethodBase wallClimberGetter = typeof(LizardBreedParams).GetProperty(nameof(WallClimber)).GetGetMethod();

    public CreatureTemplate.Type template;
    public SpeedMultiplier[] terrainSpeeds;
    public Color standardColor = Color.white;
    public int[] headGraphics = new int[5];
    public float bodyLengthFac = 1f, bodyRadFac = 1f, pullDownFac = 1f, limbThickness = 1f, aggressionCurveExponent = 0.9f, attemptBiteRadius = 90f, baseSpeed = 4f;
    public float biteChance = 0.5f, biteDamage = 0.5f, biteDamageChance = 0.5f, biteDominance = 0.5f, biteHomingSpeed = 1f, biteInFront = 20f, biteRadBonus = 10f;
    public float bodyMass = 1.5f, bodySizeFac = 1f, bodyStiffnes, danger = 0.4f, feetDown = 0.5f, findLoungeDirection = 1f, floorLeverage = 1f;
    public float getFreeBiteChance = 0.5f, headShieldAngle = 100f, headSize = 1f, jawOpenAngle = 100f, jawOpenLowerJawFac = 0.5f, jawOpenMoveJawsApart = 20f;
    public float legPairDisplacement, liftFeet, limbQuickness = 0.6f, limbSize = 1f, limbSpeed = 6f, loungeDistance = 100f, loungeJumpyness = 1f;
    public float loungeSpeed = 2.5f, loungeTendensy = 0.2f, maxMusclePower = 5f, neckStiffness, noGripSpeed = 0.2f, perfectVisionAngle = 0.8f, periferalVisionAngle = 0.1f;
    public float preLoungeCrouchMovement = -0.2f, riskOfDoubleLoungeDelay = 0.1f, stepLength = 0.4f, stunToughness = 1f, swimSpeed = 0.5f;
    public float tailColorationExponent = 1f, tailColorationStart = 0.5f, tailLengthFactor = 1f, tailStiffness = 200f, tailStiffnessDecline = 0.2f;
    public float tamingDifficulty = 1f, toughness = 1f, walkBob = 1f, wiggleSpeed = 1f, tongueAttackRange, tongueChance;
    public int biteDelay = 10, framesBetweenLookFocusChange = 20, idleCounterSubtractWhenCloseToIdlePos, limbGripDelay = 1, loungeDelay = 300;
    public int loungeMaximumFrames = 20, loungePropulsionFrames = 10, postLoungeStun = 20, preLoungeCrouch = 20, regainFootingCounter = 4, shakePrey = 100;
    public int tailSegments = 7, tongueSegments, tongueWarmUp = 8, wiggleDelay = 15;
    public bool canExitLounge = true, canExitLoungeWarmUp = true, smoothenLegMovement = true, tongue;

    public LizardBreedParams(CreatureTemplate.Type template) { this.template = template; }

    public bool WallClimber => MonoMod.RuntimeDetour.Hook.Run(wallClimberGetter, () => WallClimberBody(this), this);
    /// <summary>
    /// Always false here, for every breed, where the game's answer depends on the breed.
    /// </summary>
    private static bool WallClimberBody(LizardBreedParams self) => false;
}

public static class LizardBreeds
{
    public static CreatureTemplate BreedTemplate(CreatureTemplate.Type type, CreatureTemplate lizardAncestor, CreatureTemplate pinkTemplate, CreatureTemplate blueTemplate, CreatureTemplate greenTemplate)
    {
        return On.LizardBreeds.BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplateHooks.Chain(BreedTemplateBody)(type, lizardAncestor, pinkTemplate, blueTemplate, greenTemplate);
    }

    // Every breed gets the same plain parameters: floor, climb and wall pathing.
    private static CreatureTemplate BreedTemplateBody(CreatureTemplate.Type type, CreatureTemplate lizardAncestor, CreatureTemplate pinkTemplate, CreatureTemplate blueTemplate, CreatureTemplate greenTemplate)
    {
        List<TileTypeResistance> tiles = new List<TileTypeResistance>
        {
            new TileTypeResistance(AItile.Accessibility.Floor, 1f, PathCost.Legality.Allowed),
            new TileTypeResistance(AItile.Accessibility.Climb, 1f, PathCost.Legality.Allowed),
            new TileTypeResistance(AItile.Accessibility.Wall, 1f, PathCost.Legality.Allowed),
        };
        CreatureTemplate template = new CreatureTemplate(type, lizardAncestor, tiles, new List<TileConnectionResistance>(), new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f));
        LizardBreedParams breed = new LizardBreedParams(type);
        breed.terrainSpeeds = new LizardBreedParams.SpeedMultiplier[Enum.GetNames(typeof(AItile.Accessibility)).Length];
        for (int i = 0; i < breed.terrainSpeeds.Length; i++) breed.terrainSpeeds[i] = new LizardBreedParams.SpeedMultiplier(1f, 1f, 1f, 1f);
        template.breedParameters = breed;
        template.visualRadius = 1000f;
        template.meatPoints = 6;
        template.dangerousToPlayer = breed.danger;
        return template;
    }
}

public static class StaticWorld
{
    public static CreatureTemplate[] creatureTemplates = new CreatureTemplate[0];

    public static CreatureTemplate GetCreatureTemplate(CreatureTemplate.Type type) => creatureTemplates[type.Index];

    public static void InitStaticWorld() => On.StaticWorld.InitStaticWorldHooks.Chain(InitStaticWorldBody)();

    // One template a registered type, at the type's index; lizard breeds through BreedTemplate.
    private static void InitStaticWorldBody()
    {
        List<string> breeds = new List<string> { "PinkLizard", "GreenLizard", "BlueLizard", "YellowLizard", "WhiteLizard", "RedLizard", "BlackLizard", "Salamander", "CyanLizard" };
        if (ModManager.DLCShared) breeds.AddRange(new[] { "SpitLizard", "EelLizard", "ZoopLizard", "TrainLizard" });
        List<TileTypeResistance> none = new List<TileTypeResistance>();
        CreatureTemplate.Relationship ignores = new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f);
        CreatureTemplate lizardTemplate = new CreatureTemplate(CreatureTemplate.Type.LizardTemplate, null, none, new List<TileConnectionResistance>(), ignores);
        creatureTemplates = new CreatureTemplate[ExtEnum<CreatureTemplate.Type>.values.Count];
        for (int i = 0; i < creatureTemplates.Length; i++)
        {
            CreatureTemplate.Type type = new CreatureTemplate.Type(ExtEnum<CreatureTemplate.Type>.values.entries[i]);
            if (type == CreatureTemplate.Type.LizardTemplate) creatureTemplates[i] = lizardTemplate;
            else if (breeds.Contains(type.value)) creatureTemplates[i] = LizardBreeds.BreedTemplate(type, lizardTemplate, null, null, null);
            else creatureTemplates[i] = new CreatureTemplate(type, null, none, new List<TileConnectionResistance>(), ignores);
        }
    }
}

public static class DLCSharedEnums
{
    public static class CreatureTemplateType
    {
        public static CreatureTemplate.Type SpitLizard, EelLizard, ZoopLizard, TrainLizard;

        public static void RegisterValues()
        {
            SpitLizard = new CreatureTemplate.Type("SpitLizard", true);
            EelLizard = new CreatureTemplate.Type("EelLizard", true);
            ZoopLizard = new CreatureTemplate.Type("ZoopLizard", true);
            TrainLizard = new CreatureTemplate.Type("TrainLizard", true);
        }
    }
}

public class MultiplayerUnlocks
{
    public class SandboxUnlockID : ExtEnum<SandboxUnlockID>
    {
        public SandboxUnlockID(string value, bool register = false) : base(value, register) { }
    }

    public static readonly List<SandboxUnlockID> CreatureUnlockList = new List<SandboxUnlockID>();
    /// <summary>What the player has unlocked so far.</summary>
    public readonly List<SandboxUnlockID> unlocked = new List<SandboxUnlockID>();

    public bool SandboxItemUnlocked(SandboxUnlockID unlockID) => On.MultiplayerUnlocks.SandboxItemUnlockedHooks.Chain(SandboxItemUnlockedBody)(this, unlockID);
    private static bool SandboxItemUnlockedBody(MultiplayerUnlocks self, SandboxUnlockID unlockID) => self.unlocked.Contains(unlockID);

    public static SandboxUnlockID SandboxUnlockForSymbolData(IconSymbol.IconSymbolData data) => On.MultiplayerUnlocks.SandboxUnlockForSymbolDataHooks.Chain(SandboxUnlockForSymbolDataBody)(data);
    // The stand-in keeps no sandbox table: it knows no creature's unlock, nor any unlock's icon.
    private static SandboxUnlockID SandboxUnlockForSymbolDataBody(IconSymbol.IconSymbolData data) => null;

    public static IconSymbol.IconSymbolData SymbolDataForSandboxUnlock(SandboxUnlockID unlockID) => On.MultiplayerUnlocks.SymbolDataForSandboxUnlockHooks.Chain(SymbolDataForSandboxUnlockBody)(unlockID);
    private static IconSymbol.IconSymbolData SymbolDataForSandboxUnlockBody(SandboxUnlockID unlockID) => default(IconSymbol.IconSymbolData);
}

public class IconSymbol
{
    public struct IconSymbolData
    {
        public CreatureTemplate.Type critType;
        public AbstractPhysicalObject.AbstractObjectType itemType;
        public int intData;
        public IconSymbolData(CreatureTemplate.Type critType, AbstractPhysicalObject.AbstractObjectType itemType, int intData) { this.critType = critType; this.itemType = itemType; this.intData = intData; }
    }
}

public static class CreatureSymbol
{
    public static Color ColorOfCreature(IconSymbol.IconSymbolData iconData) => On.CreatureSymbol.ColorOfCreatureHooks.Chain(ColorOfCreatureBody)(iconData);
    /// <summary>
    /// Every creature's icon is white in this stub, unlike the game, which colors icons by creature
    /// type, lizards included.
    /// </summary>
    private static Color ColorOfCreatureBody(IconSymbol.IconSymbolData iconData) => Color.white;

    public static string SpriteNameOfCreature(IconSymbol.IconSymbolData iconData) => On.CreatureSymbol.SpriteNameOfCreatureHooks.Chain(SpriteNameOfCreatureBody)(iconData);
    /// <summary>
    /// Builds the name from the type's own name, for example GreenLizard gives Kill_GreenLizard;
    /// the game keeps its own sprite names, which do not follow this pattern for every creature.
    /// </summary>
    private static string SpriteNameOfCreatureBody(IconSymbol.IconSymbolData iconData) => "Kill_" + iconData.critType.value;
}

public static class ModManager
{
    public class Mod
    {
        public string id, path;
        public bool enabled = true;
    }

    public static readonly List<Mod> ActiveMods = new List<Mod>();
    /// <summary>
    /// Fixed starting values, with MMF and DLCShared on and MSC off, that stay so unless code
    /// assigns them; the game sets these flags from the mods that are enabled.
    /// </summary>
    public static bool MMF = true, MSC = false, DLCShared = true;
}

public class RainWorld
{
    public void OnModsInit() => On.RainWorld.OnModsInitHooks.Chain(OnModsInitBody)(this);
    private static void OnModsInitBody(RainWorld self)
    {
        if (ModManager.DLCShared) DLCSharedEnums.CreatureTemplateType.RegisterValues();
    }
}

public class ProcessManager
{
    public object arenaSetup = new object();
    public bool menuesMouseMode = true;
}

/// <summary>Worm grass, which some breeds are immune to.</summary>
public static class WormGrass { }

namespace Smoke
{
    // The plug-in names this namespace and uses nothing in it.
    internal static class Namespace { }
}

namespace HUD
{
    // The plug-in names this namespace and uses nothing in it.
    internal static class Namespace { }
}

namespace Menu
{
    public class Menu
    {
        public ProcessManager manager;
        public Menu(ProcessManager manager) { this.manager = manager; }
    }

    public class MainMenu : Menu
    {
        public MainMenu(ProcessManager manager, bool showRegionSpecificBkg) : base(manager)
        {
            // The body run inside the hook chain is empty, so this menu builds no pages or buttons
            // of its own, unlike the game's main menu.
            On.Menu.MainMenu.ctorHooks.Chain((self, m, bkg) => { })(this, manager, showRegionSpecificBkg);
        }
    }

    public class MultiplayerMenu : Menu
    {
        public MultiplayerMenu(ProcessManager manager) : base(manager)
        {
            // Empty body as well: no multiplayer menu content is built here.
            On.Menu.MultiplayerMenu.ctorHooks.Chain((self, m) => { })(this, manager);
        }
    }

    public static class SandboxSettingsInterface
    {
        public static void DefaultKillScores(ref int[] killScores) => On.Menu.SandboxSettingsInterface.DefaultKillScoresHooks.Chain(DefaultKillScoresBody)(ref killScores);
        /// <summary>
        /// Empty body: the kill scores come back as they were passed in, where the game fills in a
        /// default score for each creature.
        /// </summary>
        private static void DefaultKillScoresBody(ref int[] killScores) { }
    }
}
