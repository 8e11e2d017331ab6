// Stand-in for the game's creature AI: not the real game. Plain modules and trackers that hold
// what the plug-in reads; the hooked methods run through their hook points.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AIModule
{
    public ArtificialIntelligence AI;
    public AIModule(ArtificialIntelligence AI) { this.AI = AI; }
    public virtual float Utility() => 0f;
}

public class Tracker : AIModule
{
    public class CreatureRepresentation
    {
        public AbstractCreature representedCreature;
        public bool VisualContact;
        public RelationshipTracker.DynamicRelationship dynamicRelationship;
        public CreatureRepresentation(AbstractCreature representedCreature) { this.representedCreature = representedCreature; }
        public WorldCoordinate BestGuessForPosition() => representedCreature.pos;
    }

    public readonly List<CreatureRepresentation> creatures = new List<CreatureRepresentation>();
    public Tracker(ArtificialIntelligence AI) : base(AI) { }
    public int CreaturesCount => creatures.Count;
    public CreatureRepresentation GetRep(int index) => creatures[index];
    public CreatureRepresentation RepresentationForCreature(AbstractCreature crit, bool addIfMissing) => creatures.Find(c => c.representedCreature == crit);
}

public class RelationshipTracker
{
    public class DynamicRelationship
    {
        public Tracker.CreatureRepresentation trackerRep;
        public CreatureTemplate.Relationship currentRelationship;
        public DynamicRelationship(Tracker.CreatureRepresentation trackerRep) { this.trackerRep = trackerRep; }
    }
}

public interface IUseARelationshipTracker
{
    CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation);
}

public class NoiseTracker : AIModule
{
    public float hearingSkill = 1f;
    public NoiseTracker(ArtificialIntelligence AI) : base(AI) { }
}

public class ObstacleTracker : AIModule
{
    public ObstacleTracker(ArtificialIntelligence AI) : base(AI) { }
    /// <summary>
    /// In this stub every connection gives a warning of 0, while the game's obstacle tracker rates
    /// the connection against the obstacles it has recorded.
    /// </summary>
    public int ObstacleWarning(MovementConnection connection) => 0;
}

public class ThreatTracker : AIModule
{
    public Tracker.CreatureRepresentation mostThreateningCreature;
    public ThreatTracker(ArtificialIntelligence AI) : base(AI) { }
    /// <summary>
    /// Threat is always 0 in this stub for both tiles and areas, where the game weighs the
    /// creatures it tracks as threats.
    /// </summary>
    public float ThreatOfTile(WorldCoordinate coord, bool accountThreatCreatureAccessibility) => 0f;
    public float ThreatOfArea(WorldCoordinate coord, bool accountThreatCreatureAccessibility) => 0f;
}

public class PreyTracker : AIModule
{
    public Tracker.CreatureRepresentation MostAttractivePrey;
    public PreyTracker(ArtificialIntelligence AI) : base(AI) { }
}

public class FriendTracker : AIModule
{
    public Creature friend;
    public float Urgency;
    public FriendTracker(ArtificialIntelligence AI) : base(AI) { }
}

public class SuperHearing : AIModule
{
    public float superHearingDistance;
    public SuperHearing(ArtificialIntelligence AI, Tracker tracker, float superHearingDistance) : base(AI) { this.superHearingDistance = superHearingDistance; }
}

public class UtilityComparer
{
    public class UtilityTracker
    {
        public AIModule module;
    }

    public readonly List<UtilityTracker> uTrackers = new List<UtilityTracker>();
    /// <summary>
    /// The smoother, weight and exponent are ignored in this stub; the game uses them to weigh each
    /// module's utility.
    /// </summary>
    public void AddComparedModule(AIModule module, object smoother, float weight, float exponent) => uTrackers.Add(new UtilityTracker { module = module });
}

public class PathFinder
{
    public WorldCoordinate GetDestination;
    /// <summary>
    /// In this stub the destination always counts as being in the room, where the game compares the
    /// destination's room with the creature's room.
    /// </summary>
    public bool DestInRoom => true;
}

public class LizardPather : PathFinder
{
    /// <summary>
    /// In this stub following a path always gives an empty default connection, where the game's
    /// pather returns the next step toward the destination.
    /// </summary>
    public MovementConnection FollowPath(WorldCoordinate originPos, int? bodyDirection, bool actuallyFollowingThisPath) => default(MovementConnection);
}

public class ArtificialIntelligence
{
    public AbstractCreature creature;
    public Tracker tracker;
    public PathFinder pathFinder;
    public readonly List<AIModule> modules = new List<AIModule>();
    public UtilityComparer utilityComparer = new UtilityComparer();

    public ArtificialIntelligence(AbstractCreature creature, World world)
    {
        this.creature = creature;
        creature.abstractAI.RealAI = this;
    }

    public void AddModule(AIModule module) => modules.Add(module);
    /// <summary>
    /// A fixed 1 in this stub, where the game works out the aggression for each player.
    /// </summary>
    public float CurrentPlayerAggression(AbstractCreature player) => 1f;
}

public class LizardAI : ArtificialIntelligence, IUseARelationshipTracker
{
    public enum Behavior { Idle, Hunt, Flee, Lurk }

    public class LurkTracker : AIModule
    {
        public Lizard lizard;
        public WorldCoordinate lurkPosition, lookPosition;
        public LurkTracker(ArtificialIntelligence AI, Lizard lizard) : base(AI) { this.lizard = lizard; lurkPosition = lookPosition = lizard.abstractCreature.pos; }

        public float LurkPosScore(WorldCoordinate testPos) => On.LizardAI.LurkTracker.LurkPosScoreHooks.Chain(LurkPosScoreBody)(this, testPos);
        // Any open tile will do for lurking.
        private static float LurkPosScoreBody(LurkTracker self, WorldCoordinate testPos) => self.lizard.room.GetTile(testPos).Solid ? 0f : 1f;

        public override float Utility() => On.LizardAI.LurkTracker.UtilityHooks.Chain(UtilityBody)(this);
        private static float UtilityBody(LurkTracker self) => 0f;
    }

    public class LizardSpitTracker : AIModule
    {
        public bool spitting;
        public LizardSpitTracker(LizardAI AI) : base(AI) { }
    }

    private static readonly MethodBase updateDynamicRelationship = typeof(LizardAI).GetMethod("IUseARelationshipTracker.UpdateDynamicRelationship", BindingFlags.Instance | BindingFlags.NonPublic);

    public Lizard lizard;
    public LurkTracker lurkTracker;
    public YellowAI yellowAI;
    public LizardSpitTracker redSpitAI;
    public NoiseTracker noiseTracker;
    public ObstacleTracker obstacleTracker;
    public ThreatTracker threatTracker;
    public PreyTracker preyTracker;
    public FriendTracker friendTracker;
    public Behavior behavior = Behavior.Idle;
    public float runSpeed, excitement, fear;
    public readonly Dictionary<AbstractCreature, float> likeOfPlayer = new Dictionary<AbstractCreature, float>();

    public LizardAI(AbstractCreature creature, World world) : base(creature, world)
    {
        On.LizardAI.ctorHooks.Chain(CtorBody)(this, creature, world);
    }

    private static void CtorBody(LizardAI self, AbstractCreature creature, World world)
    {
        self.lizard = creature.realizedCreature as Lizard;
        self.lizard.AI = self;
        self.pathFinder = new LizardPather { GetDestination = creature.pos };
        self.AddModule(self.tracker = new Tracker(self));
        self.AddModule(self.noiseTracker = new NoiseTracker(self));
        self.AddModule(self.obstacleTracker = new ObstacleTracker(self));
        self.AddModule(self.threatTracker = new ThreatTracker(self));
        self.AddModule(self.preyTracker = new PreyTracker(self));
        self.AddModule(self.friendTracker = new FriendTracker(self));
    }

    public void Update() => On.LizardAI.UpdateHooks.Chain(UpdateBody)(this);
    private static void UpdateBody(LizardAI self)
    {
        // Each frame this stub only updates the YellowAI modules, where the game's LizardAI.Update
        // runs the whole AI: trackers, behaviour choice and pathing.
        foreach (AIModule module in self.modules) if (module is YellowAI yellow) yellow.Update();
    }

    public PathCost TravelPreference(MovementConnection connection, PathCost cost) => On.LizardAI.TravelPreferenceHooks.Chain(TravelPreferenceBody)(this, connection, cost);
    private static PathCost TravelPreferenceBody(LizardAI self, MovementConnection connection, PathCost cost) => cost;

    public float IdleSpotScore(WorldCoordinate coord) => On.LizardAI.IdleSpotScoreHooks.Chain(IdleSpotScoreBody)(this, coord);
    // A cost: the farther from the lizard, the worse the spot.
    private static float IdleSpotScoreBody(LizardAI self, WorldCoordinate coord) => RWCustom.Custom.ManhattanDistance(coord, self.creature.pos);

    public bool ComfortableIdlePosition() => On.LizardAI.ComfortableIdlePositionHooks.Chain(ComfortableIdlePositionBody)(this);
    private static bool ComfortableIdlePositionBody(LizardAI self) => true;

    public CreatureTemplate.Relationship StaticRelationship(AbstractCreature otherCreature) => lizard.Template.CreatureRelationship(otherCreature.creatureTemplate);
    public float LikeOfPlayer(Tracker.CreatureRepresentation player) => player != null && likeOfPlayer.TryGetValue(player.representedCreature, out float like) ? like : 0f;

    CreatureTemplate.Relationship IUseARelationshipTracker.UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation)
    {
        return MonoMod.RuntimeDetour.Hook.Run(updateDynamicRelationship, () => UpdateDynamicRelationshipBody(this, dRelation), this, dRelation);
    }
    private static CreatureTemplate.Relationship UpdateDynamicRelationshipBody(LizardAI self, RelationshipTracker.DynamicRelationship dRelation) => self.StaticRelationship(dRelation.trackerRep.representedCreature);
}

public class YellowAI : AIModule
{
    public class Pack
    {
        public class PackMember
        {
            public AbstractCreature lizard;
            public PackMember(AbstractCreature lizard) { this.lizard = lizard; }
        }

        public readonly List<PackMember> members = new List<PackMember>();
    }

    public Lizard lizard;
    public Pack pack = new Pack();
    public int communicating;
    public float commFlicker;

    public YellowAI(LizardAI AI) : base(AI)
    {
        lizard = AI.lizard;
        pack.members.Add(new Pack.PackMember(lizard.abstractCreature));
    }

    public void Update() => On.YellowAI.UpdateHooks.Chain(UpdateBody)(this);
    /// <summary>
    /// An empty body in this stub, where the game's YellowAI.Update runs the pack's signalling.
    /// </summary>
    private static void UpdateBody(YellowAI self) { }

    // Another pack lizard in the room joins this one's pack.
    public void ConsiderOtherYellowLizard(AbstractCreature otherLiz)
    {
        if (!pack.members.Exists(m => m.lizard == otherLiz)) pack.members.Add(new Pack.PackMember(otherLiz));
    }

    public void PackMemberIsSeeingCreature(Lizard packMember, Tracker.CreatureRepresentation rep) => RecieveInfoOnCritter(packMember, rep);

    public void RecieveInfoOnCritter(Lizard packMember, Tracker.CreatureRepresentation rep) => On.YellowAI.RecieveInfoOnCritterHooks.Chain(RecieveInfoOnCritterBody)(this, packMember, rep);
    private static void RecieveInfoOnCritterBody(YellowAI self, Lizard packMember, Tracker.CreatureRepresentation rep)
    {
        Tracker tracker = self.AI.tracker;
        if (tracker.RepresentationForCreature(rep.representedCreature, false) == null) tracker.creatures.Add(new Tracker.CreatureRepresentation(rep.representedCreature));
    }

    public PathCost TravelPreference(MovementConnection connection, PathCost cost) => cost;
}
