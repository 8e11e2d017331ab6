/*
 * Realizes lizards of overridden breeds in the shared fixture and checks that the live game
 * follows the edited config. The areas covered are limbs, lungs and swimming, behaviour and voice
 * borrowed from another breed, foot sounds and wall climbing, AI modules, travel, idle and lurk
 * scoring, pack signals, friendship and player grabbing. Each test changes breeds only through
 * GameFixture.Override and restores them in finally, because configs are shared by the whole
 * collection. Several tests call a game hook chain directly with a recording original, so the
 * hook's effect on that original can be checked without a full update.
 */
using LizardCustomizer;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class LizardBehaviourTests
{
    private readonly GameFixture game;
    public LizardBehaviourTests(GameFixture game) { this.game = game; }

    /// <summary>
    /// Builds a coordinate with the same room index and last argument that Realize uses for its
    /// placement.
    /// </summary>
    private static WorldCoordinate Tile(int x, int y) => new WorldCoordinate(0, x, y, -1);

    [Fact]
    public void LimbHealthLungsAndSwimmingFollowTheConfig()
    {
        try
        {
            game.Override("Salamander", c => c.legs = 6);
            GameFixture.Realized swimmer = game.Realize("Salamander", inWater: true);
            // Six configured legs become six limb-health entries.
            Assert.Equal(6, (swimmer.lizard.State as LizardState).limbHealth.Length);
            swimmer.lizard.lungs = 0.3f;
            swimmer.lizard.Update(true);
            // In water, one update refills a swimmer's lungs from 0.3 to 1.
            Assert.Equal(1f, swimmer.lizard.lungs);
            Assert.Equal(0.06666667f, swimmer.lizard.swim, 5);

            // This Override starts again from the defaults, so legs are back to four and only
            // swimming is off.
            game.Override("Salamander", c => c.swim = false);
            GameFixture.Realized walker = game.Realize("Salamander", inWater: true);
            Assert.Equal(4, (walker.lizard.State as LizardState).limbHealth.Length);
            // Out of its den a breed that does not swim loses the air that its update takes.
            walker.lizard.lungs = 0.5f;
            // Chain wraps an original that spends 0.1 air and invokes the hook on it directly; the
            // loss is kept, so 0.5 becomes 0.4.
            On.Lizard.UpdateHooks.Chain((self, eu) => self.lungs -= 0.1f)(walker.lizard, true);
            Assert.Equal(0.4f, walker.lizard.lungs, 5);
            walker.lizard.lungs = 0.3f;
            // In its den the same update leaves lungs at 0.3 and swim at 0.
            walker.lizard.abstractCreature.InDen = true;
            walker.lizard.Update(true);
            Assert.Equal(0.3f, walker.lizard.lungs);
            Assert.Equal(0f, walker.lizard.swim);
        }
        finally
        {
            game.Restore("Salamander");
        }
    }

    [Fact]
    public void SpearStickTongueAndVoiceTakeTheirBreed()
    {
        try
        {
            game.Override("PinkLizard", c => { c.leap = true; c.tongueType = 4; c.voice = "BlueLizard"; });
            game.Override("WhiteLizard", c => c.tongueType = 5);
            GameFixture.Realized pink = game.Realize("PinkLizard");
            CreatureTemplate.Type seen = null;
            // The recording original captures the template type the hook passes down: with leap
            // on, Pink's spear stick runs as Cyan, while the lizard's own template stays Pink.
            On.Lizard.SpearStickHooks.Chain((self, source, dmg, chunk, appendage, direction) => { seen = self.Template.type; return true; })(pink.lizard, null, 1f, pink.lizard.mainBodyChunk, null, Vector2.zero);
            Assert.Equal(CreatureTemplate.Type.CyanLizard, seen);
            Assert.Equal(CreatureTemplate.Type.PinkLizard, pink.lizard.Template.type);
            // The White template carries the red tongue preset, so the tongue reaches 350.
            Assert.Equal(350f, pink.lizard.tongue.range);
            // The voice trigger follows the configured voice name, not the lizard's breed.
            Assert.Equal("Lizard_Voice_BlueLizard", pink.lizard.voice.GetMyVoiceTrigger().value);
            Assert.Equal(CreatureTemplate.Type.PinkLizard, pink.lizard.Template.type);

            // With leap off, Cyan's spear stick runs as Pink, the reverse of the case above.
            game.Override("CyanLizard", c => c.leap = false);
            GameFixture.Realized cyan = game.Realize("CyanLizard");
            On.Lizard.SpearStickHooks.Chain((self, source, dmg, chunk, appendage, direction) => { seen = self.Template.type; return true; })(cyan.lizard, null, 1f, cyan.lizard.mainBodyChunk, null, Vector2.zero);
            Assert.Equal(CreatureTemplate.Type.PinkLizard, seen);
            // Cyan keeps its own voice because only leap was changed.
            Assert.Equal("Lizard_Voice_CyanLizard", cyan.lizard.voice.GetMyVoiceTrigger().value);
        }
        finally
        {
            game.Restore("PinkLizard");
            game.Restore("WhiteLizard");
            game.Restore("CyanLizard");
        }
    }

    [Fact]
    public void FootSoundsAndWallClimbingFollowTerrainFlags()
    {
        try
        {
            // Terrain flags 3 and 4 pick the foot sounds: both off gives Green's grab sound and no
            // wall climbing, both on gives Blue-White's sounds and climbing, and only 3 gives
            // Pink-Yellow-Red's grab sound.
            game.Override("PinkLizard", c => { c.allowTerrainSpeeds[3] = false; c.allowTerrainSpeeds[4] = false; });
            // Each Realize builds a new lizard, so every assertion sees the config in force at
            // that moment.
            Assert.Equal(SoundID.Lizard_Green_Foot_Grab, game.Realize("PinkLizard").graphics.limbs[0].grabSound);
            Assert.False(game.Realize("PinkLizard").lizard.lizardParams.WallClimber);
            game.Override("PinkLizard", c => { c.allowTerrainSpeeds[3] = true; c.allowTerrainSpeeds[4] = true; });
            Assert.Equal(SoundID.Lizard_BlueWhite_Foot_Release, game.Realize("PinkLizard").graphics.limbs[1].releaseSeound);
            Assert.True(game.Realize("PinkLizard").lizard.lizardParams.WallClimber);
            game.Override("PinkLizard", c => { c.allowTerrainSpeeds[3] = true; c.allowTerrainSpeeds[4] = false; });
            Assert.Equal(SoundID.Lizard_PinkYellowRed_Foot_Grab, game.Realize("PinkLizard").graphics.limbs[0].grabSound);
        }
        finally
        {
            game.Restore("PinkLizard");
        }
        // Checked after the finally block, so this is the restored default Pink, which has no grab
        // sound.
        Assert.Equal(SoundID.None, game.Realize("PinkLizard").graphics.limbs[0].grabSound);
    }

    [Fact]
    public void AiModulesAndUpdateFollowTheAbilities()
    {
        try
        {
            game.Override("PinkLizard", c => { c.camo = true; c.antennas = true; c.spit = true; c.hearing = true; c.hearingMultiplier = 1.5f; });
            LizardAI ai = game.Realize("PinkLizard").lizard.AI;
            Assert.NotNull(ai.lurkTracker);
            // The lurk tracker is not only created but also registered with the utility comparer.
            Assert.Contains(ai.utilityComparer.uTrackers, u => u.module == ai.lurkTracker);
            Assert.Contains(ai.yellowAI, ai.modules);
            Assert.Contains(ai.redSpitAI, ai.modules);
            Assert.Contains(ai.modules, m => m is SuperHearing);
            Assert.Equal(1.5f, ai.noiseTracker.hearingSkill);
            ai.redSpitAI.spitting = true;
            // One update with spitting set raises hearingSkill from 1.5 to 3 and starts the Spit
            // animation.
            ai.Update();
            Assert.Equal(3f, ai.noiseTracker.hearingSkill);
            Assert.Equal(Lizard.Animation.Spit, ai.lizard.animation);

            // Starting again from defaults also drops antennas and hearing, so the yellow AI and
            // SuperHearing go away along with the lurk tracker.
            game.Override("PinkLizard", c => { c.swim = false; c.camo = false; });
            ai = game.Realize("PinkLizard").lizard.AI;
            Assert.Null(ai.lurkTracker);
            Assert.Null(ai.yellowAI);
            Assert.DoesNotContain(ai.modules, m => m is SuperHearing);
        }
        finally
        {
            game.Restore("PinkLizard");
        }
    }

    [Fact]
    public void TravelIdleAndLurkScoresValueWaterBySwimming()
    {
        try
        {
            game.Override("PinkLizard", c => { c.swim = true; c.camo = false; });
            GameFixture.Realized swimmer = game.Realize("PinkLizard", inWater: true);
            LizardAI ai = swimmer.lizard.AI;
            // Both connections join the lizard's water tile (10, 2) and the dry tile (10, 8), in
            // opposite directions.
            MovementConnection toDry = new MovementConnection(MovementConnection.MovementType.Standard, Tile(10, 2), Tile(10, 8), 1);
            MovementConnection toWater = new MovementConnection(MovementConnection.MovementType.Standard, Tile(10, 8), Tile(10, 2), 1);
            // Pink pays twice the floor altitude; swimmers pay 5 more out of water.
            Assert.Equal(8 * 2f + 5f, ai.TravelPreference(toDry, new PathCost(0f, PathCost.Legality.Allowed)).resistance);
            Assert.Equal(2 * 2f, ai.TravelPreference(toWater, new PathCost(0f, PathCost.Legality.Allowed)).resistance);
            Assert.True(ai.ComfortableIdlePosition());
            // The host's idle cost is the distance from the lizard, at (10, 2).
            Assert.Equal(1f, ai.IdleSpotScore(Tile(10, 1)));
            // (10, 8) is 6 tiles from the lizard and dry, so the swimmer scores 6 + 5 = 11.
            Assert.Equal(6f + 5f, ai.IdleSpotScore(Tile(10, 8)));
            // A swimmer lurks at 0.5 where its lurk position is in water, and not on dry land.
            Assert.Equal(0.5f, ai.lurkTracker.Utility());
            // Moving the lurk position onto dry land drops the utility to 0.
            ai.lurkTracker.lurkPosition = Tile(10, 8);
            Assert.Equal(0f, ai.lurkTracker.Utility());
            Assert.Equal(0f, ai.lurkTracker.LurkPosScore(Tile(10, 8)));
            Assert.True(ai.lurkTracker.LurkPosScore(Tile(10, 2)) > 0f);

            game.Override("PinkLizard", c => { c.swim = false; c.camo = true; });
            ai = game.Realize("PinkLizard", inWater: true).lizard.AI;
            // A non-swimmer is uncomfortable in water and scores its own water tile at
            // float.MaxValue, yet camo alone still gives lurk utility 0.5, and a water tile scores
            // 0 for lurking.
            Assert.False(ai.ComfortableIdlePosition());
            Assert.Equal(float.MaxValue, ai.IdleSpotScore(Tile(10, 2)));
            Assert.Equal(0.5f, ai.lurkTracker.Utility());
            Assert.Equal(0f, ai.lurkTracker.LurkPosScore(Tile(10, 2)));

            // A breed that neither swims nor hides does not lurk.
            game.Override("PinkLizard", c => { c.swim = false; c.camo = false; });
            GameFixture.Realized plain = game.Realize("PinkLizard");
            // Built by hand because the AI of a breed without swim or camo has no lurk tracker, as
            // the earlier null check showed.
            LizardAI.LurkTracker lurk = new LizardAI.LurkTracker(plain.lizard.AI, plain.lizard) { lurkPosition = Tile(10, 8) };
            Assert.Equal(0f, lurk.Utility());
        }
        finally
        {
            game.Restore("PinkLizard");
        }
    }

    [Fact]
    public void PackSignalCallsTheWholePackAndDropsInfoOnItself()
    {
        try
        {
            game.Override("YellowLizard", c => c.antennas = true);
            GameFixture.Realized leader = game.Realize("YellowLizard");
            AbstractCreature prey = new AbstractCreature(leader.lizard.abstractCreature.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat), Tile(3, 8));
            leader.lizard.AI.tracker.creatures.Add(new Tracker.CreatureRepresentation(prey));
            leader.lizard.safariControlled = true;
            // Under safari control a jump press sends the signal; one update is expected to set
            // communicating to 14 and excitement to 1.
            leader.lizard.inputWithDiagonals = new Player.InputPackage { jmp = true };
            leader.lizard.AI.yellowAI.Update();
            Assert.Equal(14, leader.lizard.AI.yellowAI.communicating);
            Assert.Equal(1f, leader.lizard.AI.excitement);

            // Information about the lizard itself is dropped, so its tracker gains no
            // representation of itself.
            leader.lizard.AI.yellowAI.RecieveInfoOnCritter(leader.lizard, new Tracker.CreatureRepresentation(leader.lizard.abstractCreature));
            Assert.Null(leader.lizard.AI.tracker.RepresentationForCreature(leader.lizard.abstractCreature, false));
        }
        finally
        {
            game.Restore("YellowLizard");
        }
    }

    [Fact]
    public void FriendedLizardAttacksWhatThreatensItsFriend()
    {
        CreatureTemplate slugcat = StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat);
        // dangerousToPlayer lives on the shared static slugcat template, so its value is saved
        // here and put back in finally.
        float danger = slugcat.dangerousToPlayer;
        try
        {
            // Pink eats slugcats a little; an attack for its friend has to beat that.
            game.Override("PinkLizard", c =>
            {
                // The relationship arrays run in step with relationshipWithType, so the slugcat
                // entry is found by its name.
                int i = System.Array.IndexOf(c.relationshipWithType, "Slugcat");
                c.relationshipMeToItType[i] = 2;
                c.relationshipMeToItIntensity[i] = 0.1f;
            });
            GameFixture.Realized pink = game.Realize("PinkLizard");
            World world = pink.lizard.abstractCreature.world;
            // Friend and threat stand at x 12 and 13, both on the far side from the lizard at x
            // 10.
            AbstractCreature friend = new AbstractCreature(world, slugcat, Tile(12, 8));
            AbstractCreature threat = new AbstractCreature(world, slugcat, Tile(13, 8));
            friend.Realize();
            threat.Realize();
            threat.abstractAI.RealAI = new ArtificialIntelligence(threat, world);
            slugcat.dangerousToPlayer = 0.64f;
            pink.lizard.AI.friendTracker.friend = friend.realizedCreature;
            pink.lizard.AI.friendTracker.Urgency = 0.5f;
            RelationshipTracker.DynamicRelationship relation = new RelationshipTracker.DynamicRelationship(new Tracker.CreatureRepresentation(threat));

            CreatureTemplate.Relationship result = ((IUseARelationshipTracker)pink.lizard.AI).UpdateDynamicRelationship(relation);
            Assert.Equal(CreatureTemplate.Relationship.Type.Attacks, result.type);
            Assert.Equal(0.4f, result.intensity, 4);
            // A threat farther from the friend than the lizard is counts half.
            threat.pos = Tile(14, 8);
            Assert.Equal(0.2f, ((IUseARelationshipTracker)pink.lizard.AI).UpdateDynamicRelationship(relation).intensity, 4);

            pink.lizard.AI.friendTracker.friend = null;
            // Without a friend, the configured intensity of 0.1 comes back unchanged.
            Assert.Equal(0.1f, ((IUseARelationshipTracker)pink.lizard.AI).UpdateDynamicRelationship(relation).intensity);
        }
        finally
        {
            slugcat.dangerousToPlayer = danger;
            game.Restore("PinkLizard");
        }
    }

    [Fact]
    public void GrabbableLizardsCanBeHeldAndSwallowedAlive()
    {
        // The player is created outside try, so it can also be tested against the restored lizard
        // after finally.
        AbstractCreature playerCreature = new AbstractCreature(new World(), StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat), Tile(1, 8));
        playerCreature.Realize();
        Player player = (Player)playerCreature.realizedCreature;
        try
        {
            game.Override("GreenLizard", c => c.grabbable = true);
            Lizard lizard = game.Realize("GreenLizard").lizard;
            Assert.Equal(Player.ObjectGrabability.OneHand, player.Grabability(lizard));
            // Swallowing is allowed only while the lizard is alive.
            Assert.True(player.CanBeSwallowed(lizard));
            lizard.State.alive = false;
            Assert.False(player.CanBeSwallowed(lizard));
        }
        finally
        {
            game.Restore("GreenLizard");
        }
        // After Restore, a freshly realized Green is back to CantGrab.
        Assert.Equal(Player.ObjectGrabability.CantGrab, player.Grabability(game.Realize("GreenLizard").lizard));
    }
}
