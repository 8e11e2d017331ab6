/*
 * Makes each lizard breed move, think, sound and look as its entry in DataManager.configged says,
 * by detouring the game's lizard, AI, graphics, cosmetic, voice and player methods; Apply
 * registers all of the detours. Most hooks find the breed's entry through DataManager.IndexOfType
 * and hand straight to the original method when that entry's dontOverride is set. Several hooks
 * borrow another breed's behaviour: they write a different type into the lizard's template, call
 * the original, then write the saved type back. Anything that reads that template while the
 * original runs sees the borrowed type. The static flags canAddCosmetic and canAddToContainer are
 * raised or lowered around the graphics constructor and InitiateSprites, so stock cosmetics and
 * container placement only go through at chosen moments. The graphics Update, DrawSprites,
 * HeadColor and BodyColor hooks, and the AI travel hook, rebuild the stock logic in full instead
 * of adjusting the original's result.
 */
using System;
using System.Linq;
using UnityEngine;
using RWCustom;
using Menu.Remix;
using Menu.Remix.MixedUI;
using UnityEngine.Rendering;
using BepInEx;
using System.Reflection;
using System.Runtime.CompilerServices;
using Smoke;
using System.Security.Permissions;
using System.Security;
using MonoMod.RuntimeDetour;
using BepInEx.Logging;
using Random = UnityEngine.Random;

namespace LizardCustomizer
{
    public static partial class LizardHooks
    {
        /// <summary>
        /// Is true only while LizardGraphics_ctor adds the configured cosmetics. While it is false,
        /// LizardGraphics_AddCosmetic refuses the listed stock cosmetic classes for overridden
        /// breeds, so the breed's own cosmetics from the original constructor are dropped.
        /// </summary>
        public static bool canAddCosmetic = false;
        
        /// <summary>
        /// Registers the detours. The constructor hooks only affect lizards, states, AIs, limbs,
        /// tongues and graphics built after this runs, so it has to run before any lizard is made.
        /// </summary>
        public static void Apply()
        {
            // Special hack
            On.Menu.Remix.MixedUI.OpFloatSlider.ClampValue += OpFloatSlider_ClampValue;
            
            // Passive effects
            On.OptionInterface._SaveConfigFile += OptionInterface_SaveConfigFile;
            // Resizes limb health to the configured leg count when a lizard state is made.
            On.LizardState.ctor += LizardState_ctor;
            
            // Lizard
            On.Lizard.ctor += Lizard_ctor;
            // Keeps a swimming breed's lungs full through each update and skips the update
            // entirely while the lizard is in a den.
            On.Lizard.Update += Lizard_Update;
            // Replaces the swim movement in full for overridden breeds.
            On.Lizard.SwimBehavior += Lizard_SwimBehavior;
            // Changes which breed the spear logic treats the lizard as.
            On.Lizard.SpearStick += Lizard_SpearStick;
            
            // Limbs & tongue
            On.LizardLimb.ctor += LizardLimb_ctor;
            // Builds the tongue as the breed chosen by tongueType.
            On.LizardTongue.ctor += LizardTongue_ctor;
            
            // AI
            On.LizardAI.ctor += LizardAI_ctor;
            // Lends Red and Spit lizards a temporary spit tracker, and sets hearing after the
            // original update.
            On.LizardAI.Update += LizardAI_Update;
            // Rebuilds path costs in full rather than adjusting the original result.
            On.LizardAI.TravelPreference += LizardAI_TravelPreference;
            // Idle spot, comfort and lurk hooks all apply the same rule: water suits only swimming
            // breeds.
            On.LizardAI.IdleSpotScore += LizardAI_IdleSpotScore;
            On.LizardAI.ComfortableIdlePosition += LizardAI_ComfortableIdlePosition;
            On.LizardAI.LurkTracker.LurkPosScore += LurkTracker_LurkPosScore;
            On.LizardAI.LurkTracker.Utility += LurkTracker_Utility;
            // Replaces the pack update so any breed with antennas can join a pack.
            On.YellowAI.Update += YellowAI_Update;
            On.YellowAI.RecieveInfoOnCritter += YellowAI_RecieveInfoOnCritter;
            
            // Graphics
            On.LizardGraphics.ctor += LizardGraphics_ctor;
            // Colours body, face and tongue from the configured colours.
            On.LizardGraphics.ApplyPalette += LizardGraphics_ApplyPalette;
            // Rebuilds the tongue and head sprites after the original sets up its sprites.
            On.LizardGraphics.InitiateSprites += LizardGraphics_InitiateSprites;
            On.LizardGraphics.AddToContainer += LizardGraphics_AddToContainer;
            // Replaces the graphics update in full.
            On.LizardGraphics.Update += LizardGraphics_Update;
            
            On.LizardGraphics.AddCosmetic += LizardGraphics_AddCosmetic; // cosmetics availabilty
            On.LizardGraphics.HeadColor += LizardGraphics_HeadColor; // head
            On.LizardGraphics.BodyColor += LizardGraphics_BodyColor; // body
            On.LizardGraphics.DrawSprites += LizardGraphics_DrawSprites; // drawing lizard
            On.LizardGraphics.DynamicBodyColor += LizardGraphics_DynamicBodyColor; // camo paint
            
            // Voice
            On.LizardVoice.GetMyVoiceTrigger += LizardVoice_GetMyVoiceTrigger; // sounds!
            
            // Render cosmetics
            On.LizardCosmetics.LongBodyScales.DrawSprites += LizardCosmetics_LongBodyScales_DrawSprites; // scale positions
            On.LizardCosmetics.Whiskers.ctor += LizardCosmetics_Whiskers_ctor; // render behind head
            On.LizardCosmetics.JumpRings.DrawSprites += LizardCosmetics_JumpRings_DrawSprites; // rings take the body color
            On.LizardCosmetics.SpineSpikes.DrawSprites += LizardCosmetics_SpineSpikes_DrawSprites; // bumps take the body color
            On.LizardCosmetics.WingScales.DrawSprites += LizardCosmetics_WingScales_DrawSprites; // dynamic body color
            On.LizardCosmetics.BodyStripes.GetBackPos += LizardCosmetics_BodyStripes_GetBackPos; // keep the scale index in range
            
            // Player interaction
            On.Player.Grabability += Player_Grabability; // allow grab
            On.Player.CanBeSwallowed += Player_CanBeSwallowed; // allow gulp
            // WallClimber is a property, so its getter is found by reflection and detoured with a
            // MonoMod Hook; get_WallClimberPatch takes the original getter as a delegate first,
            // then the instance.
            new Hook(typeof(LizardBreedParams).GetProperty(nameof(LizardBreedParams.WallClimber), BindingFlags.Instance | BindingFlags.Public).GetGetMethod(), typeof(LizardHooks).GetMethod(nameof(LizardHooks.get_WallClimberPatch))); // wall climbing
            // This relationship method is an explicit interface implementation, so it is found by
            // its interface-qualified name among public and non-public instance methods.
            new Hook(typeof(LizardAI).GetMethod("IUseARelationshipTracker.UpdateDynamicRelationship", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), typeof(LizardHooks).GetMethod(nameof(LizardHooks.UpdateDynamicRelationshipPatch), BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
        }

        // Allow grab configured lizards
        public static Player.ObjectGrabability Player_Grabability(On.Player.orig_Grabability orig, Player instance, PhysicalObject obj)
        {
            // A lizard of a grabbable breed that is not on dontOverride can be held in one hand;
            // any other object, or any other breed, gets the game's own answer.
            if (obj is Lizard)
            {
                // The lizard's template type selects its breed's entry in configged, which is how
                // most hooks here read their settings.
                int index = DataManager.IndexOfType((obj as Lizard).Template.type);
                if (DataManager.configged[index].grabbable && !DataManager.configged[index].dontOverride)
                {
                    // OneHand is returned without asking the original, so the config can make a
                    // lizard grabbable that the game would not let the player grab.
                    return Player.ObjectGrabability.OneHand;
                }
            }
            // Reached for non-lizards, for breeds that are not grabbable, and for breeds on
            // dontOverride.
            return orig(instance, obj);
        }

        /// <summary>
        /// Signature of the original WallClimber getter as MonoMod passes it to the patch.
        /// </summary>
        public delegate bool orig_WallClimber(LizardBreedParams self);
        /// <summary>
        /// Replaces the breed's wall-climbing flag with entry 4 of allowTerrainSpeeds.
        /// LizardLimb_ctor reads the same entry to choose foot sounds, so climbing and footstep
        /// sound stay in step.
        /// </summary>
        public static bool get_WallClimberPatch(orig_WallClimber orig_WallClimber, LizardBreedParams self)
        {
            // The getter has no lizard instance, so the index comes from the breed params' own
            // template.
            int index = DataManager.IndexOfType(self.template);
            // On dontOverride the stock getter decides.
            if (DataManager.configged[index].dontOverride) return orig_WallClimber(self);
            return DataManager.configged[index].allowTerrainSpeeds[4];
        }

        /// <summary>
        /// Signature of the original relationship update as MonoMod passes it to
        /// UpdateDynamicRelationshipPatch.
        /// </summary>
        public delegate CreatureTemplate.Relationship orig_UpdateDynamicRelationship(LizardAI self, RelationshipTracker.DynamicRelationship dRelation);
        /// <summary>
        /// Runs the original relationship update, then re-derives the result for slugcats. A
        /// slugcat may become an Attacks target when it endangers the lizard's friend; otherwise it
        /// gets the lizard's static relationship. Every other creature keeps the original result.
        /// </summary>
        public static CreatureTemplate.Relationship UpdateDynamicRelationshipPatch(orig_UpdateDynamicRelationship orig, LizardAI self, RelationshipTracker.DynamicRelationship dRelation)
        {
            int index = DataManager.IndexOfType((self.lizard as Lizard).Template.type);
            // orig runs in both branches; dontOverride just returns its result untouched.
            if (DataManager.configged[index].dontOverride) return orig(self, dRelation);

            CreatureTemplate.Relationship result = orig(self, dRelation);
            // Only a tracked slugcat is reconsidered, and only when the lizard's static
            // relationship to it is not SocialDependent and the original result is not Ignores.
            if (dRelation.trackerRep.representedCreature.creatureTemplate.type == CreatureTemplate.Type.Slugcat && self.StaticRelationship(dRelation.trackerRep.representedCreature).type != CreatureTemplate.Relationship.Type.SocialDependent && result.type != CreatureTemplate.Relationship.Type.Ignores)
            {
                // The defend-friend case needs a friend, friend urgency above 0.2, and a target
                // that is dangerous to players, is not the friend, is alive and realized, and has
                // a real AI to ask about aggression.
                if (self.friendTracker.friend != null && self.friendTracker.Urgency > 0.2f && dRelation.trackerRep.representedCreature.creatureTemplate.dangerousToPlayer > 0f && dRelation.trackerRep.representedCreature != self.friendTracker.friend.abstractCreature && dRelation.trackerRep.representedCreature.state.alive && dRelation.trackerRep.representedCreature.realizedCreature != null && dRelation.trackerRep.representedCreature.abstractAI != null && dRelation.trackerRep.representedCreature.abstractAI.RealAI != null)
                {
                    // attackWeight grows with urgency from 0 at 0.2 to 1 at 0.8, times the square
                    // root of danger. When the friend is a Player, danger is scaled by the
                    // target's current aggression toward it. Example: urgency 0.5 gives 0.5, and
                    // danger 0.64 with aggression 1 gives a square root of 0.8, so the weight is
                    // 0.4.
                    float attackWeight = Mathf.InverseLerp(0.2f, 0.8f, self.friendTracker.Urgency) * Mathf.Pow(dRelation.trackerRep.representedCreature.creatureTemplate.dangerousToPlayer * ((!(self.friendTracker.friend is Player)) ? 1f : dRelation.trackerRep.representedCreature.abstractAI.RealAI.CurrentPlayerAggression(self.friendTracker.friend.abstractCreature)), 0.5f);
                    // Distance between friend and target scales the weight from 1 at 7 or less
                    // down to 0 at 30 or more. Continuing the example, a distance of 18.5 gives
                    // 0.5, so the weight falls from 0.4 to 0.2.
                    attackWeight *= Mathf.InverseLerp(30f, 7f, Custom.WorldCoordFloatDist(self.friendTracker.friend.abstractCreature.pos, dRelation.trackerRep.BestGuessForPosition()));
                    // If the target is farther from the friend than this lizard is, the weight is
                    // halved again.
                    if (!Custom.DistLess(self.friendTracker.friend.abstractCreature.pos, dRelation.trackerRep.BestGuessForPosition(), Custom.WorldCoordFloatDist(self.creature.pos, self.friendTracker.friend.abstractCreature.pos)))
                    {
                        attackWeight *= 0.5f;
                    }
                    // Attack wins over the static relationship unless that relationship is Eats
                    // with an intensity of at least attackWeight, so a strong prey drive beats a
                    // weak urge to defend.
                    if (attackWeight > 0f && (self.StaticRelationship(dRelation.trackerRep.representedCreature).type != CreatureTemplate.Relationship.Type.Eats || self.StaticRelationship(dRelation.trackerRep.representedCreature).intensity < attackWeight))
                    {
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, attackWeight);
                    }
                }
                // A slugcat that does not trigger an attack gets the static relationship through
                // Duplicate, whatever the original update derived.
                return self.StaticRelationship(dRelation.trackerRep.representedCreature).Duplicate();
            }
            return result;
        }
        
        // Allow configured lizards to be swallowed, unless already dead
        public static bool Player_CanBeSwallowed(On.Player.orig_CanBeSwallowed orig, Player instance, PhysicalObject testObj)
        {
            // A living lizard of a grabbable breed not on dontOverride can be swallowed; dead
            // lizards fall through to the game's rule.
            if (testObj is Lizard)
            {
                int index = DataManager.IndexOfType((testObj as Lizard).Template.type);
                if (DataManager.configged[index].grabbable && !(testObj as Lizard).dead && !DataManager.configged[index].dontOverride)
                {
                    return true;
                }
            }
            return orig(instance, testObj);
        }
        
        /// <summary>
        /// Sliders of type OpHackedFloatSlider snap to their increment while they are not held; any
        /// other slider, and a hacked one being dragged, uses the stock clamp.
        /// </summary>
        public static float OpFloatSlider_ClampValue(On.Menu.Remix.MixedUI.OpFloatSlider.orig_ClampValue orig, Menu.Remix.MixedUI.OpFloatSlider self, float v)
        {
            if (!(self is OpHackedFloatSlider) || self.held)
            {
                return orig(self, v);
            }
            // An increment below 2 returns the value as given, with no rounding and no clamping.
            if (self.Increment < 2) return v; // No rounding needed

            // Increment counts steps of the last shown decimal. With Increment 5 and _dNum 2, the
            // step is 5 × 0.01 = 0.05.
            float increment = self.Increment * Mathf.Pow(10, -self._dNum);

            // Rounds to the nearest step. For example, 0.137 / 0.05 = 2.74, which rounds to 3,
            // giving 0.15.
            return Mathf.Round(v / increment) * increment;
        }
        
        /// <summary>
        /// Before the mod's options interface saves while HasConfigurables is false, ConfigOnChange
        /// runs first. The save itself goes ahead in every case.
        /// </summary>
        public static void OptionInterface_SaveConfigFile(On.OptionInterface.orig__SaveConfigFile orig, OptionInterface self)
        {
            if (self is LizardCustomizerOI && !self.HasConfigurables())
            {
                (self as LizardCustomizerOI).ConfigOnChange();
            }
            orig(self);
        }

        public static void LizardState_ctor(On.LizardState.orig_ctor orig, LizardState self, AbstractCreature creature)
        {
            // The stock state is built first, so only limbHealth is replaced.
            orig(self, creature);
            int index = DataManager.IndexOfType(creature.creatureTemplate.type);
            if (DataManager.configged[index].dontOverride) return;
            // One entry per configured leg, never fewer than 4, all at full health 1. For example,
            // legs 6 gives six entries, and legs 2 still gives four, matching the four limbs
            // LizardGraphics_ctor keeps for low leg counts.
            self.limbHealth = new float[Mathf.Max(4, DataManager.configged[index].legs)];
            for (int i = 0; i < self.limbHealth.Length; i++)
            {
                self.limbHealth[i] = 1f;
            }
        }
        
        public static void Lizard_ctor(On.Lizard.orig_ctor orig, Lizard self, AbstractCreature abstractCreature, World world)
        {
            // The stock constructor runs first, so every value set below overrides the one it
            // chose.
            orig(self, abstractCreature, world);
            int index = DataManager.IndexOfType(self.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                return;
            }
            // The colour is drawn as the cosmetics tab previews it: hue and lightness varied
            // around their base values, or the standard colour when variation is off.
            if (DataManager.configged[index].allowColorVariation)
            {
                // Hue uses the configured base and maximum deviation with a fixed curve of 0.6,
                // each call taking two fresh random values.
                float hue = LizardCustomizerOI.WrappedVariation(DataManager.configged[index].hueBaseValue, DataManager.configged[index].hueMaxDeviationValue, 0.6f, Random.value, Random.value);
                // Lightness varies by a fixed 0.15 around its base, shaped by the configured
                // curve.
                float lightness = LizardCustomizerOI.WrappedVariation(DataManager.configged[index].lightnessBaseValue, 0.15f, DataManager.configged[index].lightnessCurve, Random.value, Random.value);
                // Saturation is always full, so the effect colour is never greyed.
                self.effectColor = Custom.HSL2RGB(hue, 1f, lightness);
            }
            else
            {
                // With variation off, every lizard of the breed gets the breed's standard colour.
                self.effectColor = self.lizardParams.standardColor;
            }
            // Water friction is set from the config for every overridden breed, swimmer or not.
            self.waterFriction = DataManager.configged[index].waterFriction;
        }
        
        public static void Lizard_Update(On.Lizard.orig_Update orig, Lizard self, bool eu)
        {
            int index = DataManager.IndexOfType(self.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self, eu);
                return;
            }
            // While in a den, the whole update is skipped, orig included.
            if (self.abstractCreature.InDen)
            {
                return;
            }
            float savedLungs = self.lungs;
            if (DataManager.configged[index].swim)
            {
                savedLungs = 1f;
            }
            // A swimming breed's lungs are written back full after orig, so it never loses air
            // during the update; other breeds keep what orig makes of them.
            orig(self, eu);
            if (DataManager.configged[index].swim)
            {
                self.lungs = savedLungs;
            }
        }
        
        public static void Lizard_SwimBehavior(On.Lizard.orig_SwimBehavior orig, Lizard self)
        {
            int index = DataManager.IndexOfType(self.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self);
                return;
            }
            // swim rises by 1/15 per call and reaches 1 after 15 swimming updates;
            // desperationSmoother eases 10% of the way toward 30 each call.
            self.swim = Mathf.Clamp(self.swim + 0.06666667f, 0f, 1f);
            self.desperationSmoother = Mathf.Lerp(self.desperationSmoother, 30f, 0.1f);
            // Surface bobbing happens when the head chunk is partly submerged and the next move
            // ends on the default water-level row. Vertical speed is damped to 80% and pulled
            // toward the water surface by a tenth of the gap, with the gap clamped to ±10. It is
            // skipped for swimming breeds when MMF is on.
            if ((!ModManager.MMF || !DataManager.configged[index].swim) && self.bodyChunks[0].submersion > 0f && self.bodyChunks[0].submersion < 1f && self.followingConnection.DestTile.y == self.room.defaultWaterLevel)
            {
                self.bodyChunks[0].vel.y *= 0.8f;
                self.bodyChunks[0].vel.y += Mathf.Clamp(self.room.FloatWaterLevel(self.bodyChunks[0].pos) - self.bodyChunks[0].pos.y, -10f, 10f) * 0.1f;
            }
            // The main chunk's tile; the non-swimming branch clamps its row, and the connection
            // checks after both branches read it.
            WorldCoordinate worldCoordinate = self.room.GetWorldCoordinate(self.mainBodyChunk.pos);
            
            // Swimming breeds steer in any direction under water; the else branch paddles along
            // the surface the way a non-swimmer does.
            if (DataManager.configged[index].swim)
            {
                if (ModManager.MMF)
                {
                    // With MMF, swimming breeds keep gravity applied while in water.
                    self.applyGravity = true;
                }
                // Lurk hold applies to a swimming breed in Lurk behaviour within Manhattan
                // distance 3 of its destination. It pulls the hind chunk toward the destination
                // tile's centre, with the pull capped at 10 and divided by 7, and turns the head
                // toward the lurk look position. salamanderLurk stops the swim strokes in
                // LizardGraphics_Update.
                if (!self.safariControlled && self.AI.behavior == LizardAI.Behavior.Lurk && Custom.ManhattanDistance(self.AI.pathFinder.GetDestination, self.room.GetWorldCoordinate(self.bodyChunks[2].pos)) < 3)
                {
                    self.bodyChunks[2].vel += Vector2.ClampMagnitude(self.room.MiddleOfTile(self.AI.pathFinder.GetDestination) - self.bodyChunks[2].pos, 10f) / 7f;
                    self.bodyChunks[0].vel += Custom.DirVec(self.bodyChunks[2].pos, self.room.MiddleOfTile(self.AI.lurkTracker.lookPosition)) * 0.2f;
                    self.salamanderLurk = true;
                }
                else
                {
                    self.salamanderLurk = false;
                    Vector2 swimDir = new Vector2(0f, 0f);
                    // When the destination is a water tile in this room that has no node and is in
                    // sight of the main chunk, the lizard swims straight at it.
                    if (!self.AI.pathFinder.GetDestination.NodeDefined && self.AI.pathFinder.GetDestination.room == self.room.abstractRoom.index && self.room.GetTile(self.AI.pathFinder.GetDestination).AnyWater && self.room.VisualContact(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination)))
                    {
                        swimDir = Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination));
                        // Under safari control, the player's input without diagonals replaces that
                        // direction, and no directional input means no push.
                        if (self.safariControlled)
                        {
                            if (!self.inputWithoutDiagonals.HasValue || !self.inputWithoutDiagonals.Value.AnyDirectionalInput)
                            {
                                swimDir = Vector2.zero;
                            }
                            else
                            {
                                swimDir = new Vector2(self.inputWithoutDiagonals.Value.x, self.inputWithoutDiagonals.Value.y).normalized;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the lizard follows the pather, and a new connection is only
                        // asked for when none is held.
                        if (self.followingConnection == default(MovementConnection))
                        {
                            self.followingConnection = (self.AI.pathFinder as LizardPather).FollowPath(self.room.GetWorldCoordinate(self.mainBodyChunk.pos), default(int?), true);
                        }
                        // Under safari control the path is discarded. If there is directional
                        // input, a one-off connection to the tile 40 units along that input is
                        // built; with no input there is no connection.
                        if (self.safariControlled)
                        {
                            self.followingConnection = default(MovementConnection);
                            if (self.inputWithoutDiagonals != null && self.inputWithoutDiagonals.Value.AnyDirectionalInput)
                            {
                                self.followingConnection = new MovementConnection(MovementConnection.MovementType.Standard, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(self.mainBodyChunk.pos + new Vector2(self.inputWithoutDiagonals.Value.x, self.inputWithoutDiagonals.Value.y) * 40f), 2);
                            }
                        }
                        if (self.followingConnection != default(MovementConnection))
                        {
                            swimDir = Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.followingConnection.destinationCoord));
                            // With MMF, a fully submerged lizard whose destination is dry aims
                            // toward its own tile's centre. If the destination is in this room,
                            // directions toward it and straight down are also added, so the summed
                            // vector can be longer than 1.
                            if (ModManager.MMF && !self.room.GetTile(self.AI.pathFinder.GetDestination).AnyWater && self.Submersion >= 1f)
                            {
                                swimDir = Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.mainBodyChunk.pos));
                                if (self.AI.pathFinder.DestInRoom)
                                {
                                    swimDir += Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination));
                                    swimDir += new Vector2(0f, -1f);
                                }
                            }
                        }
                    }
                    float swimStrength = 1f;
                    // EelLizard, a DLCShared breed, pushes 1.4 times as hard, or 2.6 times when
                    // player controlled.
                    if (ModManager.DLCShared && self.abstractCreature.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.EelLizard)
                    {
                        if (self.abstractCreature.controlled)
                        {
                            swimStrength = 2.6f;
                        }
                        else
                        {
                            swimStrength = 1.4f;
                        }
                    }
                    swimDir *= swimStrength;
                    // The push splits into 1.3 forward on the main chunk and 0.3 backward on chunk
                    // 1. Both scale from 0.5 at runSpeed 0 to 1 at runSpeed 1 and drop to 70% at
                    // the water surface. Example: runSpeed 0.5 at the surface gives 1.3 × 0.75 ×
                    // 0.7 ≈ 0.68 forward.
                    self.mainBodyChunk.vel += swimDir * 1.3f * Mathf.Lerp(0.5f, 1f, self.AI.runSpeed) * (self.room.GetTile(self.mainBodyChunk.pos).WaterSurface ? 0.7f : 1f);
                    self.bodyChunks[1].vel -= swimDir * 0.3f * Mathf.Lerp(0.5f, 1f, self.AI.runSpeed) * (self.room.GetTile(self.mainBodyChunk.pos).WaterSurface ? 0.7f : 1f);
                }
            }
            else
            {
                // Non-swimmers path from a coordinate clamped between the default water level and
                // the room's top row, so the path never starts below the water line.
                worldCoordinate.y = Custom.IntClamp(worldCoordinate.y, self.room.defaultWaterLevel, self.room.TileHeight);
                if (self.followingConnection == default(MovementConnection))
                {
                    self.followingConnection = (self.abstractCreature.abstractAI.RealAI.pathFinder as LizardPather).FollowPath(worldCoordinate, default(int?), true);
                    // A fresh connection restarts timeSpentTryingThisMove.
                    self.timeSpentTryingThisMove = 0;
                }
                if (self.swim > 0.5f)
                {
                    // While mostly swimming, inAllowedTerrainCounter is held at 0.
                    self.inAllowedTerrainCounter = 0;
                }
                if (self.followingConnection != default(MovementConnection))
                {
                    // Only horizontal paddling: velocity gains swimSpeed × BodyForce toward the
                    // target tile's x. The offset is clamped to ±1, so a distant target gives no
                    // extra speed.
                    self.mainBodyChunk.vel.x += Mathf.Clamp(self.room.MiddleOfTile(self.followingConnection.destinationCoord).x - self.mainBodyChunk.pos.x, -1f, 1f) * self.lizardParams.swimSpeed * self.BodyForce;
                    // Standing on a water target tile drops the connection, so a new one is
                    // fetched on the next call.
                    if (self.room.GetTile(self.followingConnection.DestTile).AnyWater && self.room.GetTilePosition(self.mainBodyChunk.pos).x == self.followingConnection.DestTile.x && self.room.GetTilePosition(self.mainBodyChunk.pos).y == self.followingConnection.DestTile.y)
                    {
                        self.followingConnection = default(MovementConnection);
                    }
                }
            }
            // For both branches, the connection is dropped once the lizard's column is neither its
            // start nor its end column, or once it stands on the end tile.
            if (self.followingConnection != default(MovementConnection))
            {
                if (worldCoordinate.x != self.followingConnection.StartTile.x && worldCoordinate.x != self.followingConnection.DestTile.x)
                {
                    self.followingConnection = default(MovementConnection);
                }
                else if (worldCoordinate.Tile == self.followingConnection.DestTile)
                {
                    self.followingConnection = default(MovementConnection);
                }
            }
            // A connection leading onto a dry tile ends swimming: swim goes to 0 and the terrain
            // counter is set 2 past regainFootingCounter. If the tile above the target is
            // accessible, a ReachUp animation toward it starts, letting the lizard climb out.
            if (self.followingConnection != default(MovementConnection) && self.followingConnection.destinationCoord.TileDefined && !self.room.GetTile(self.followingConnection.DestTile).AnyWater)
            {
                self.inAllowedTerrainCounter = self.lizardParams.regainFootingCounter + 2;
                self.swim = 0f;
                if (self.followingConnection.destinationCoord.TileDefined && self.room.aimap.TileAccessibleToCreature(new IntVector2(self.followingConnection.DestTile.x, self.followingConnection.DestTile.y + 1), self.Template))
                {
                    self.movementAnimation = new Lizard.MovementAnimation(self, new MovementConnection(MovementConnection.MovementType.ReachUp, self.followingConnection.startCoord, new WorldCoordinate(self.followingConnection.destinationCoord.room, self.followingConnection.DestTile.x, self.followingConnection.DestTile.y + 1, -1), 2), 1, 0.99f, 0.75f);
                }
            }
        }
        
        public static bool Lizard_SpearStick(On.Lizard.orig_SpearStick orig, Lizard self, Weapon source, float dmg, BodyChunk chunk, PhysicalObject.Appendage.Pos onAppendagePos, Vector2 direction)
        {
            // The true type is kept so it can be written back after orig.
            var cType = self.Template.type;
            int index = DataManager.IndexOfType(cType);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self, source, dmg, chunk, onAppendagePos, direction);
            }
            // Temporarily swap the type so the original treats it as the matching breed
            if (DataManager.configged[index].leap) self.Template.type = CreatureTemplate.Type.CyanLizard;
            else if (cType == CreatureTemplate.Type.CyanLizard) self.Template.type = CreatureTemplate.Type.PinkLizard;
            // A leaping breed is handled as CyanLizard, and a real CyanLizard without leap as
            // PinkLizard. The swap only lasts for this call.
            bool result = orig(self, source, dmg, chunk, onAppendagePos, direction);
            self.Template.type = cType;
            return result;
        }
        
        public static void LizardLimb_ctor(On.LizardLimb.orig_ctor orig, LizardLimb self, GraphicsModule owner, BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, LizardLimb otherLimbInPair)
        {
            orig(self, owner, connectionChunk, num, rad, sfFric, aFric, huntSpeed, quickness, otherLimbInPair);
            // The owner is cast to LizardGraphics to reach the lizard's template.
            int index = DataManager.IndexOfType(((owner as LizardGraphics).lizard).Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                return;
            }
            // Foot sounds follow terrain permissions. With neither entry 3 nor entry 4 of
            // allowTerrainSpeeds, the Green sounds play. Entry 4 gives the BlueWhite sounds
            // whether or not entry 3 is set. Entry 3 alone gives the PinkYellowRed sounds.
            if (!DataManager.configged[index].allowTerrainSpeeds[3] && !DataManager.configged[index].allowTerrainSpeeds[4])
            {
                self.grabSound = SoundID.Lizard_Green_Foot_Grab;
                self.releaseSeound = SoundID.Lizard_Green_Foot_Release;
            }
            else if (DataManager.configged[index].allowTerrainSpeeds[4])
            {
                self.grabSound = SoundID.Lizard_BlueWhite_Foot_Grab;
                self.releaseSeound = SoundID.Lizard_BlueWhite_Foot_Release;
            }
            else
            {
                self.grabSound = SoundID.Lizard_PinkYellowRed_Foot_Grab;
                self.releaseSeound = SoundID.Lizard_PinkYellowRed_Foot_Release;
            }
        }
        
        public static void LizardTongue_ctor(On.LizardTongue.orig_ctor orig, LizardTongue instance, Lizard lizard)
        {
            // Unlike most constructor hooks, the type is changed before orig runs, so orig builds
            // the tongue as it would for the chosen breed.
            int index = DataManager.IndexOfType(lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(instance, lizard);
                return;
            }
            
            var cType = lizard.Template.type;
            
            // tongueType 1 to 6 picks the breed whose tongue orig builds; any other value, 0
            // included, keeps the lizard's own type. Value 6 makes a type from the name ZoopLizard
            // instead of a static member.
            switch (DataManager.configged[index].tongueType)
            {
                case 1:
                    lizard.Template.type = CreatureTemplate.Type.CyanLizard;
                    break;
                case 2:
                    lizard.Template.type = CreatureTemplate.Type.Salamander;
                    break;
                case 3:
                    lizard.Template.type = CreatureTemplate.Type.BlueLizard;
                    break;
                case 4:
                    lizard.Template.type = CreatureTemplate.Type.WhiteLizard;
                    break;
                case 5:
                    lizard.Template.type = CreatureTemplate.Type.RedLizard;
                    break;
                case 6:
                    lizard.Template.type = new CreatureTemplate.Type("ZoopLizard");
                    break;
            }
            
            orig(instance, lizard);
            
            // Swap back!
            lizard.Template.type = cType;
        }
        
        public static void LizardAI_ctor(On.LizardAI.orig_ctor orig, LizardAI self, AbstractCreature abstractCreature, World world)
        {
            // The stock AI is built first. The steps below add or remove modules so that this AI
            // matches the config: lurk tracker, pack AI, spit tracker and super hearing.
            orig(self, abstractCreature, world);
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride) {
                return;
            }
            
            // Both camo and swim need a lurk tracker. Its utility weight runs from 0.4 at
            // personality energy 0 to 0.3 at energy 1, with the last argument 1.
            if (DataManager.configged[index].camo || DataManager.configged[index].swim)
            {
                if (self.lurkTracker == null)
                {
                    self.lurkTracker = new LizardAI.LurkTracker(self, self.lizard);
                    self.AddModule(self.lurkTracker);
                    self.utilityComparer.AddComparedModule(self.lurkTracker, null, Mathf.Lerp(0.4f, 0.3f, self.creature.personality.energy), 1f);
                }
            }
            else if (self.lurkTracker != null)
            {
                // Without camo or swim, an existing lurk tracker is taken out of both the module
                // list and the utility comparer; each loop removes only the first match.
                for (int i = 0; i < self.modules.Count; i++)
                {
                    self.lurkTracker = null;
                    if (self.modules[i] is LizardAI.LurkTracker)
                    {
                        self.modules.RemoveAt(i);
                        break;
                    }
                }
                for (int j = 0; j < self.utilityComparer.uTrackers.Count; j++)
                {
                    if (self.utilityComparer.uTrackers[j].module is LizardAI.LurkTracker)
                    {
                        self.utilityComparer.uTrackers.RemoveAt(j);
                        break;
                    }
                } 
            }

            // antennas adds a YellowAI pack module, which TravelPreference and the YellowAI hooks
            // then use; without antennas, an existing one is removed.
            if (DataManager.configged[index].antennas)
            {
                if (self.yellowAI == null)
                {
                    self.yellowAI = new YellowAI(self);
                    self.AddModule(self.yellowAI);
                }
            }
            else if (self.yellowAI != null)
            {
                self.yellowAI = null;
                for (int i = 0; i < self.modules.Count; i++)
                {
                    if (self.modules[i] is YellowAI)
                    {
                        self.modules.RemoveAt(i);
                        break;
                    }
                }
            }
            
            // spit adds a new spit tracker as redSpitAI. LizardAI_Update then plays the spit
            // animation from it for breeds other than Red and Spit lizards.
            if (DataManager.configged[index].spit)
            {
                self.redSpitAI = new LizardAI.LizardSpitTracker(self);
                self.AddModule(self.redSpitAI);
            }
            else if (self.redSpitAI != null)
            {
                self.redSpitAI = null;
                for (int i = 0; i < self.modules.Count; i++)
                {
                    if (self.modules[i] is LizardAI.LizardSpitTracker)
                    {
                        self.modules.RemoveAt(i);
                        break;
                    }
                }
            }
            
            // hearing adds a SuperHearing module over the AI's tracker; without it, the first
            // SuperHearing module, if there is one, is removed.
            if (DataManager.configged[index].hearing)
            {
                self.AddModule(new SuperHearing(self, self.tracker, 350));
            }
            else
            {
                for (int i = 0; i < self.modules.Count; i++)
                {
                    if (self.modules[i] is SuperHearing)
                    {
                        self.modules.RemoveAt(i);
                        break;
                    }
                }
            }
            // hearingSkill is scaled here for every overridden breed, and a multiplier of 1 keeps
            // it unchanged. For hearing breeds, LizardAI_Update overwrites it on every update.
            self.noiseTracker.hearingSkill *= DataManager.configged[index].hearingMultiplier;
        }
        
        public static void LizardAI_Update(On.LizardAI.orig_Update orig, LizardAI self)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self);
                return;
            }
            bool addedAI = false;
            bool dontReallyAdded = false;
            // Red and Spit lizards are marked with dontReallyAdded, and these breeds skip the
            // forced spit animation below.
            if (self.lizard.Template.type == CreatureTemplate.Type.RedLizard || self.lizard.Template.type == DLCSharedEnums.CreatureTemplateType.SpitLizard)
            {
                dontReallyAdded = true;
                if (DataManager.configged[index].spit)
                {
                    addedAI = false;
                } else
                {
                    // A Red or Spit lizard configured without spit gets a temporary spit tracker,
                    // present only while orig runs.
                    addedAI = true;
                    self.redSpitAI = new LizardAI.LizardSpitTracker(self);
                }
            }
            
            orig(self);
            
            if (addedAI)
            {
                // The temporary tracker is cleared right after orig, so the lizard keeps no spit
                // tracker between updates.
                self.redSpitAI = null;
            }

            if (DataManager.configged[index].hearing)
            {
                // orig runs first, so this hearing skill, scaled by the hearing multiplier,
                // overrides whatever it set.
                self.noiseTracker.hearingSkill = 2f * DataManager.configged[index].hearingMultiplier;
            }

            // For other breeds with spit, the Spit animation starts whenever their spit tracker
            // reports spitting.
            if (!dontReallyAdded && DataManager.configged[index].spit && self.redSpitAI.spitting)
            {
                self.lizard.EnterAnimation(Lizard.Animation.Spit, false);
            }
        }
        
        public static PathCost LizardAI_TravelPreference(On.LizardAI.orig_TravelPreference orig, LizardAI self, MovementConnection connection, PathCost cost)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self, connection, cost);
            }
            // Costs are built here instead of in orig: obstacles, threats, drops toward threats,
            // breed terrain taste, pack preference, then the swim penalty.
            if (self.obstacleTracker != null)
            {
                int obstacleWarning = self.obstacleTracker.ObstacleWarning(connection); // obstacles
                // Obstacle cost is the warning cubed times 5; a warning of 2 adds 40.
                cost += new PathCost(Mathf.Pow(obstacleWarning, 3f) * 5f, PathCost.Legality.Allowed);
            }
            if (self.threatTracker != null && self.threatTracker.Utility() > 0f)
            {
                float threat = self.threatTracker.ThreatOfTile(connection.destinationCoord, true); // evading creatures
                // Threat cost is threat cubed × 2 × the square root of fear, added only while
                // threat tracking has utility. Threat 1 with fear 0.25 adds 1.
                cost += new PathCost(Mathf.Pow(threat, 3f) * 2f * Mathf.Pow(self.fear, 0.5f), PathCost.Legality.Allowed);
            }
            // When fear is above 0.2, a drop that lands in more threat than it starts from adds a
            // flat 100.
            if (self.fear > 0.2f && (connection.type == MovementConnection.MovementType.DropToClimb || connection.type == MovementConnection.MovementType.DropToFloor) && self.threatTracker.ThreatOfArea(connection.destinationCoord, true) > self.threatTracker.ThreatOfArea(connection.startCoord, true)) // avoid drops towards threats if afraid
            {
                cost += new PathCost(100f, PathCost.Legality.Allowed);
            }
            // Terrain taste follows the lizard's actual template type, not the config, so only
            // these three stock breeds have it.
            if (self.creature.creatureTemplate.type == CreatureTemplate.Type.GreenLizard)
            {
                if (self.lizard.room.aimap.getAItile(connection.destinationCoord).narrowSpace) // narrow spaces cost more
                {
                    cost += new PathCost(10f, PathCost.Legality.Allowed);
                }
            }
            else if (self.creature.creatureTemplate.type == CreatureTemplate.Type.BlueLizard) 
            {
                // 30 minus three times the floor altitude, clamped to 0 to 10. Altitude 5 or lower
                // costs 10, altitude 8 costs 6, and altitude 10 or higher costs nothing.
                cost += new PathCost(Mathf.Clamp(30 - (self.lizard.room.aimap.getAItile(connection.destinationCoord).floorAltitude * 3), 0, 10), PathCost.Legality.Allowed); // inclined to stay high above the floor
            }
            else if (self.creature.creatureTemplate.type == CreatureTemplate.Type.PinkLizard) 
            {
                // Twice the floor altitude, so a tile at altitude 4 costs 8.
                cost += new PathCost(self.lizard.room.aimap.getAItile(connection.destinationCoord).floorAltitude * 2f, PathCost.Legality.Allowed); // inclined to stay close to the floor
            }
            
            if (self.yellowAI != null) // pack preferences
            {
                // The pack module returns the whole cost, so the result replaces cost instead of
                // adding to it.
                cost = self.yellowAI.TravelPreference(connection, cost);
            }
            
            if (DataManager.configged[index].swim)
            {
                if (!self.lizard.room.GetTile(connection.destinationCoord).AnyWater) // Options: Swim
                {
                    // Swimming breeds pay 5 extra resistance for every dry destination tile, which
                    // steers their paths through water.
                    cost.resistance += 5f;
                }
            }
            
            return cost;
        }

        public static float LizardAI_IdleSpotScore(On.LizardAI.orig_IdleSpotScore orig, LizardAI self, WorldCoordinate coord)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self, coord);
            }
            // The score is a cost. As in ComfortableIdlePosition, a water tile suits only a
            // swimming breed; as in TravelPreference, a swimming breed pays 5 for a dry tile.
            if (self.lizard.room.GetTile(coord).AnyWater) // Options: Swim
            {
                return DataManager.configged[index].swim ? orig(self, coord) : float.MaxValue;
            }
            // For example, a dry spot with a stock score of 12 scores 17 for a swimming breed and
            // stays 12 for others.
            return orig(self, coord) + (DataManager.configged[index].swim ? 5f : 0f);
        }

        public static bool LizardAI_ComfortableIdlePosition(On.LizardAI.orig_ComfortableIdlePosition orig, LizardAI self)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self);
            }
            if (self.lizard.room.GetTile(self.lizard.bodyChunks[0].pos).AnyWater) // Options: Swim
            {
                // In water, comfort depends only on whether the breed swims.
                return DataManager.configged[index].swim;
            }
            // On land, the tile 30 units ahead of the head along the body must not be solid. Head
            // and hind chunks must also share a tile row, or, for a stock BlueLizard only, a tile
            // column.
            return self.lizard.room.GetTile(self.lizard.bodyChunks[0].pos + Custom.DirVec(self.lizard.bodyChunks[1].pos, self.lizard.bodyChunks[0].pos) * 30f).Terrain != Room.Tile.TerrainType.Solid && (self.lizard.room.GetTilePosition(self.lizard.bodyChunks[0].pos).y == self.lizard.room.GetTilePosition(self.lizard.bodyChunks[2].pos).y || (self.creature.creatureTemplate.type == CreatureTemplate.Type.BlueLizard && self.lizard.room.GetTilePosition(self.lizard.bodyChunks[0].pos).x == self.lizard.room.GetTilePosition(self.lizard.bodyChunks[2].pos).x)); // Blue may also idle vertically, others need to be level
        }
        
        public static float LurkTracker_LurkPosScore(On.LizardAI.LurkTracker.orig_LurkPosScore orig, LizardAI.LurkTracker self, WorldCoordinate testPos)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self, testPos);
            }
            // A swimming breed lurks only in water and any other breed only out of it; 0 marks a
            // spot that is no use for lurking.
            if (self.lizard.room.GetTile(testPos).AnyWater != DataManager.configged[index].swim) // Options: Swim
            {
                return 0f;
            }
            return orig(self, testPos);
        }
        
        public static float LurkTracker_Utility(On.LizardAI.LurkTracker.orig_Utility orig, LizardAI.LurkTracker self)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self);
            }
            // Camo lurking always scores 0.5; a swim-only breed lurks by its lurk position below.
            // The order matters: camo is checked before swim.
            if (DataManager.configged[index].camo)
            {
                return 0.5f;
            }
            if (!DataManager.configged[index].swim)
            {
                return 0f;
            }
            // A swimming breed lurks only when its current lurk position scores above 0. Utility
            // is 0.5 when that position is water and 0.2 when it is not.
            if (self.LurkPosScore(self.lurkPosition) > 0f)
            {
                return self.lizard.room.GetTile(self.lurkPosition).AnyWater ? 0.5f : 0.2f;
            }
            return 0f;
        }

        public static void YellowAI_Update(On.YellowAI.orig_Update orig, YellowAI self)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self);
                return;
            }
            // communicating counts down by one per update and stops at 0.
            if (self.communicating > 0)
                self.communicating--;
            
            var wantToCommunicate = false;
            // A safari-controlled lizard that presses jump with no direction sets communicating to
            // 14 and rallies its pack during this update.
            if (self.lizard.safariControlled && self.lizard.inputWithDiagonals != null && !self.lizard.inputWithDiagonals.Value.AnyDirectionalInput && self.lizard.inputWithDiagonals.Value.jmp)
            {
                self.communicating = 14;
                wantToCommunicate = true;
            }
            // commFlicker chases communicating/14, rising by at most 0.25 and falling by at most
            // 0.025 per update. From 0 at communicating 14, it reaches 1 in four updates.
            float targetFlicker = Mathf.InverseLerp(0f, 14f, self.communicating);
            if (self.commFlicker < targetFlicker) {
                self.commFlicker = Mathf.Min(targetFlicker, self.commFlicker + 0.25f);
            } else
            {
                self.commFlicker =Mathf.Max(targetFlicker, self.commFlicker - 0.025f);
            }
            // Every other conscious, realized lizard in the room that has a pack AI is offered to
            // ConsiderOtherYellowLizard, whatever its breed.
            for (int i = 0; i < self.lizard.room.abstractRoom.creatures.Count; i++)
            {
                if (!(self.lizard.room.abstractRoom.creatures[i].realizedCreature is null) && self.lizard.room.abstractRoom.creatures[i].realizedCreature is Lizard && (self.lizard.room.abstractRoom.creatures[i].realizedCreature as Lizard).AI != null && (self.lizard.room.abstractRoom.creatures[i].realizedCreature as Lizard).AI.yellowAI != null && self.lizard.room.abstractRoom.creatures[i].realizedCreature.Consious && self.lizard.room.abstractRoom.creatures[i] != self.AI.creature)
                {
                    self.ConsiderOtherYellowLizard(self.lizard.room.abstractRoom.creatures[i]);
                }
            }
            // For each pack member with a real AI, every creature its tracker knows is reported
            // through PackMemberIsSeeingCreature. While rallying, each conscious member is also
            // set to full excitement and run speed and sent toward this lizard, once per tracked
            // creature.
            for (int j = 0; j < self.pack.members.Count; j++)
            {
                if (self.pack.members[j].lizard.abstractAI.RealAI != null)
                {
                    for (int k = 0; k < self.pack.members[j].lizard.abstractAI.RealAI.tracker.CreaturesCount; k++)
                    {
                        if (self.pack.members[j].lizard.realizedCreature != null && self.pack.members[j].lizard.realizedCreature.Consious)
                        {
                            self.PackMemberIsSeeingCreature(self.pack.members[j].lizard.realizedCreature as Lizard, self.pack.members[j].lizard.abstractAI.RealAI.tracker.GetRep(k));
                            if (wantToCommunicate)
                            {
                                (self.pack.members[j].lizard.realizedCreature as Lizard).AI.excitement = 1f;
                                (self.pack.members[j].lizard.realizedCreature as Lizard).AI.runSpeed = 1f;
                                self.pack.members[j].lizard.abstractAI.SetDestination(self.lizard.abstractCreature.pos);
                            }
                        }
                    }
                }
            }
        }
        
        public static void YellowAI_RecieveInfoOnCritter(On.YellowAI.orig_RecieveInfoOnCritter orig, YellowAI self, Lizard packMember, Tracker.CreatureRepresentation rep)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self, packMember, rep);
                return;
            }
            // Reports about this lizard itself are dropped; all others go to orig.
            if (rep.representedCreature == self.AI.creature)
            {
                return; // Cannot receive info on self
            }
            orig(self, packMember, rep);
        }
        
        public static void LizardGraphics_ctor(On.LizardGraphics.orig_ctor orig, LizardGraphics self, PhysicalObject ow)
        {
            orig(self, ow);
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                return;
            }
            // More than four legs gives a limb for each, in pairs along the body as DrawSprites
            // draws them, made like the first four; fewer legs keep four limbs, and DrawSprites
            // hides the ones past the count.
            if (DataManager.configged[index].legs > 4)
            {
                LizardLimb[] limbs = new LizardLimb[DataManager.configged[index].legs];
                for (int i = 0; i < limbs.Length; i++)
                {
                    LizardLimb model = self.limbs[i % 4];
                    // Each new limb copies radius and frictions from limb i mod 4, hangs from body
                    // chunk i/2 capped at 2, and is paired with the previous limb when i is odd.
                    // Example: 6 legs put limbs 0 and 1 on chunk 0, 2 and 3 on chunk 1, and 4 and
                    // 5 on chunk 2.
                    limbs[i] = new LizardLimb(self, self.lizard.bodyChunks[Math.Min(i / 2, 2)], i, model.rad, model.surfaceFriction, model.airFriction, self.lizard.lizardParams.limbSpeed, self.lizard.lizardParams.limbQuickness, i % 2 == 1 ? limbs[i - 1] : null);
                }
                self.limbs = limbs;
            }
            // A gecko tail is a fat one.
            if (DataManager.configged[index].geckoTail)
            {
                self.iVars.tailFatness *= 1.5f;
            }

            // The configured cosmetics are added while canAddCosmetic lets them through: each slot
            // of cosmeticsList, whose names are the cosmetic classes, is tried cosmeticMulti times
            // at its cosmeticChance, then antennae for antennas and rings for a leaping breed. The
            // frill pattern names the breed they are made for, as the voice names the breed the
            // voice is taken from.
            var cType = self.lizard.Template.type;
            // Any IndexOfString result other than 100 swaps the template type to that entry's type
            // while the cosmetics below are built; the saved type is written back at the end.
            int pattern = DataManager.IndexOfString(DataManager.configged[index].frillPattern);
            if (pattern != 100)
            {
                self.lizard.Template.type = DataManager.templates[pattern].type;
            }
            canAddCosmetic = true;
            // Cosmetic sprites start after the existing extra sprites. Each AddCosmetic returns
            // the next free index, which the next cosmetic is given.
            int sprite = self.startOfExtraSprites + self.extraSprites;
            for (int i = 0; i < DataManager.cosmeticsList.Count; i++)
            {
                // Cosmetic classes are looked up by name in the assembly that holds
                // LizardCosmetics.Template and built through their (graphics, start sprite)
                // constructor.
                Type cosmeticType = typeof(LizardCosmetics.Template).Assembly.GetType("LizardCosmetics." + DataManager.cosmeticsList[i].name);
                for (int j = 0; j < DataManager.configged[index].cosmeticMulti[i]; j++)
                {
                    // Each of the cosmeticMulti tries draws its own random number, so chance 0.5
                    // with multi 2 gives zero, one or two copies.
                    if (Random.value < DataManager.configged[index].cosmeticChance[i])
                    {
                        sprite = self.AddCosmetic(sprite, (LizardCosmetics.Template)Activator.CreateInstance(cosmeticType, self, sprite));
                    }
                }
            }
            if (DataManager.configged[index].antennas)
            {
                sprite = self.AddCosmetic(sprite, new LizardCosmetics.Antennae(self, sprite));
            }
            if (DataManager.configged[index].leap)
            {
                sprite = self.AddCosmetic(sprite, new LizardCosmetics.JumpRings(self, sprite));
            }
            // The flag goes back down before the type is restored, so later AddCosmetic calls from
            // elsewhere are filtered again.
            canAddCosmetic = false;
            self.lizard.Template.type = cType;
        }
        
        public static int LizardGraphics_AddCosmetic(On.LizardGraphics.orig_AddCosmetic orig, LizardGraphics self, int spriteIndex, LizardCosmetics.Template cosmetic)
        {
            int index = DataManager.IndexOfType(self.lizard.abstractCreature.creatureTemplate.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self, spriteIndex, cosmetic);
            }
            // While canAddCosmetic is false, the listed stock cosmetic classes are refused by
            // returning the sprite index unchanged, so they reserve no sprites. Classes not on the
            // list, and any call while the flag is up, go to orig.
            if (canAddCosmetic == false && ((cosmetic is LizardCosmetics.Antennae || cosmetic is LizardCosmetics.JumpRings || cosmetic is LizardCosmetics.Whiskers || cosmetic is LizardCosmetics.BumpHawk || cosmetic is LizardCosmetics.LongHeadScales || cosmetic is LizardCosmetics.LongShoulderScales || cosmetic is LizardCosmetics.ShortBodyScales || cosmetic is LizardCosmetics.SpineSpikes || cosmetic is LizardCosmetics.TailFin || cosmetic is LizardCosmetics.TailGeckoScales || cosmetic is LizardCosmetics.TailTuft || cosmetic is LizardCosmetics.WingScales || cosmetic is LizardCosmetics.BodyStripes) || cosmetic is LizardCosmetics.SnowAccumulation))
                return spriteIndex; // This stops the lizard ADDING AN UNWANTED COSMETIC
            return orig(self, spriteIndex, cosmetic);
        }
        
        public static Color LizardGraphics_HeadColor(On.LizardGraphics.orig_HeadColor orig, LizardGraphics self, float timeStacker)
        {
            int index = DataManager.IndexOfType(self.lizard.abstractCreature.creatureTemplate.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self, timeStacker);
            }
            // While whiteFlicker runs, the head shows white on every frame above 15 and on
            // alternate draws at 15 or below.
            if (self.whiteFlicker > 0 && (self.whiteFlicker > 15 || self.everySecondDraw))
            {
                return new Color(1f, 1f, 1f);
            }
            // The blend between MyHeadColor1 and MyHeadColor2 follows the blink cycle. At blink
            // 0.25 the sine gives 1, so the blend is 0; at blink 0.75 the sine gives -1, so the
            // blend is 1. Excitement sharpens the curve by raising the exponent from 1.5 up to 3.
            float headColorBlend = 1f - Mathf.Pow(0.5f + 0.5f * Mathf.Sin(Mathf.Lerp(self.lastBlink, self.blink, timeStacker) * 2f * Mathf.PI), 1.5f + self.lizard.AI.excitement * 1.5f);
            if (self.headColorSetter != 0f)
            {
                // A non-zero headColorSetter pulls the blend toward 1 when positive or 0 when
                // negative, by its absolute size.
                headColorBlend = Mathf.Lerp(headColorBlend, (self.headColorSetter <= 0f) ? 0f : 1f, Mathf.Abs(self.headColorSetter));
            }
            if (self.flicker > 10)
            {
                // Above flicker 10 the blend is the random flickerColor that DrawSprites redraws
                // each frame.
                headColorBlend = self.flickerColor;
            }
            // The voice then pulls the blend toward voiceVisualization to the power 0.75, by the
            // voice intensity, so a lizard making a sound shows it on its head.
            headColorBlend = Mathf.Lerp(headColorBlend, Mathf.Pow(Mathf.Lerp(self.lastVoiceVisualization, self.voiceVisualization, timeStacker), 0.75f), Mathf.Lerp(self.lastVoiceVisualizationIntensity, self.voiceVisualizationIntensity, timeStacker));
            return Color.Lerp(MyHeadColor1(self, index), MyHeadColor2(self, index), headColorBlend);
        }
        /// <summary>
        /// Dark end of the head blend. It starts as palette black; skinType 4 lights it toward grey
        /// by blackLizardLightUpHead; skinType 2 uses SalamanderColor. Snow debris tints it toward
        /// effectColor, and camo breeds then blend it toward the camo colour.
        /// </summary>
        public static Color MyHeadColor1(LizardGraphics self, int liz)
        {
            Color headColor = self.palette.blackColor;
            if (DataManager.configged[liz].skinType == 4)
            {
                headColor = Color.Lerp(self.palette.blackColor, new Color(0.5f, 0.5f, 0.5f), self.blackLizardLightUpHead);
            }
            if (DataManager.configged[liz].skinType == 2)
            {
                headColor = self.SalamanderColor;
            }
            if (self.snowAccCosmetic != null)
            {
                headColor = Color.Lerp(headColor, self.effectColor, Mathf.Min(1f, self.snowAccCosmetic.DebrisSaturation * 1.5f));
            }
            if (DataManager.configged[liz].camo)
            {
                return Color.Lerp(headColor, self.whiteCamoColor, self.whiteCamoColorAmount);
            }
            return headColor;
        }
        /// <summary>
        /// Bright end of the head blend: effectColor, with the same skinType and camo overrides as
        /// MyHeadColor1 but no snow tint.
        /// </summary>
        public static Color MyHeadColor2(LizardGraphics self, int liz)
        {
            Color headColor = self.effectColor;
            if (DataManager.configged[liz].skinType == 4)
            {
                headColor = Color.Lerp(self.palette.blackColor, new Color(0.5f, 0.5f, 0.5f), self.blackLizardLightUpHead);
            }
            if (DataManager.configged[liz].skinType == 2)
            {
                headColor = self.SalamanderColor;
            }
            if (DataManager.configged[liz].camo)
            {
                return Color.Lerp(headColor, self.whiteCamoColor, self.whiteCamoColorAmount);
            }
            return headColor;
        }

        public static void LizardGraphics_ApplyPalette(On.LizardGraphics.orig_ApplyPalette orig, LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette)
        {
            // The room's own black is kept before any override, so an all-black face colour can
            // fall back to it.
            Color paletteBlack = palette.blackColor;
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self, sLeaser, rCam, palette);
                return;
            }
            if (DataManager.configged[index].allowBodyColor)
            {
                Color color = new Color(DataManager.configged[index].bodyColorR, DataManager.configged[index].bodyColorG, DataManager.configged[index].bodyColorB);
                // A body colour of exact black counts as unset and keeps the palette's black.
                if (color != Color.black)
                    palette.blackColor = new Color(DataManager.configged[index].bodyColorR, DataManager.configged[index].bodyColorG, DataManager.configged[index].bodyColorB);
            }
            // The palette, with its black possibly replaced, is stored on the graphics object.
            // BodyColor, DynamicBodyColor and the head colours read that blackColor afterwards.
            self.palette = palette;
            if (!self.debugVisualization)
            {
                // The body's base colour depends on skinType: 2 uses SalamanderColor, 7 and 8 use
                // ivarBodyColor, 6 uses the breed's standardColor, and any other value uses the
                // palette black, which may be overridden.
                if (DataManager.configged[index].skinType == 2)
                {
                    self.ColorBody(sLeaser, self.SalamanderColor);
                }
                else if (DataManager.configged[index].skinType == 7 || DataManager.configged[index].skinType == 8)
                {
                    self.ColorBody(sLeaser, self.ivarBodyColor);
                }
                else if (DataManager.configged[index].skinType == 6)
                {
                    self.ColorBody(sLeaser, (self.lizard.abstractCreature.creatureTemplate.breedParameters as LizardBreedParams).standardColor);
                }
                else
                {
                    self.ColorBody(sLeaser, palette.blackColor);
                }
                // Teeth, eyes and both tongue sprites start in the palette black.
                sLeaser.sprites[self.SpriteHeadStart + 1].color = palette.blackColor;
                sLeaser.sprites[self.SpriteHeadStart + 2].color = palette.blackColor;
                sLeaser.sprites[self.SpriteHeadStart + 4].color = palette.blackColor;
                if (self.lizard.tongue != null) {
                    sLeaser.sprites[self.SpriteTongueStart].color = palette.blackColor;
                    sLeaser.sprites[self.SpriteTongueStart + 1].color = palette.blackColor;
                }
                // With face colour on, a non-black colour replaces that black. Exact black
                // restores the room's own black rather than the overridden body colour.
                if (DataManager.configged[index].allowFaceColor)
                {
                    Color color = new Color(DataManager.configged[index].faceColorR, DataManager.configged[index].faceColorG, DataManager.configged[index].faceColorB);
                    if (color != Color.black)
                    {
                        sLeaser.sprites[self.SpriteHeadStart + 1].color = color;
                        sLeaser.sprites[self.SpriteHeadStart + 2].color = color;
                        sLeaser.sprites[self.SpriteHeadStart + 4].color = color;
                        if (self.lizard.tongue != null) {
                            sLeaser.sprites[self.SpriteTongueStart].color = color;
                            sLeaser.sprites[self.SpriteTongueStart + 1].color = color;
                        }
                    }
                    else
                    {
                        sLeaser.sprites[self.SpriteHeadStart + 1].color = paletteBlack;
                        sLeaser.sprites[self.SpriteHeadStart + 2].color = paletteBlack;
                        sLeaser.sprites[self.SpriteHeadStart + 4].color = paletteBlack;
                        if (self.lizard.tongue != null)
                            {
                            sLeaser.sprites[self.SpriteTongueStart].color = paletteBlack;
                            sLeaser.sprites[self.SpriteTongueStart + 1].color = paletteBlack;
                        }
                    }
                }
                // Cosmetics receive the altered palette, so their black follows the body colour
                // override.
                for (int i = 0; i < self.cosmetics.Count; i++)
                {
                    self.cosmetics[i].ApplyPalette(sLeaser, rCam, palette);
                }
                if (self.iVars.tailColor > 0f)
                {
                    // Tail vertices are coloured in pairs through BodyColor. With 8 vertices,
                    // i/2*2 gives 0, 0, 2, 2, 4, 4, 6, 6, divided by 7, so f runs from 0 to 6/7
                    // and each pair shares one colour along the tail.
                    for (int i = 0; i < (sLeaser.sprites[self.SpriteTail] as TriangleMesh).verticeColors.Length; i++)
                    {
                        float f = i / 2 * 2f / ((sLeaser.sprites[self.SpriteTail] as TriangleMesh).verticeColors.Length - 1);
                        (sLeaser.sprites[self.SpriteTail] as TriangleMesh).verticeColors[i] = self.BodyColor(Mathf.Lerp(self.bodyLength / self.BodyAndTailLength, 1f, f));
                    }
                }
                // skinType 2 with blackSalamander gives the eyes the effect colour; skinType 3
                // turns the jaw and head sprites black.
                if (DataManager.configged[index].skinType == 2 && self.blackSalamander)
                {
                    sLeaser.sprites[self.SpriteHeadStart + 4].color = self.effectColor;
                }
                else if (DataManager.configged[index].skinType == 3)
                {
                    sLeaser.sprites[self.SpriteHeadStart].color = palette.blackColor;
                    sLeaser.sprites[self.SpriteHeadStart + 3].color = palette.blackColor;
                }
            }
            
        }
        
        /// <summary>
        /// Is false only during the original InitiateSprites, so the container call made inside it
        /// is skipped; the hook then calls AddToContainer once itself after replacing the sprites.
        /// </summary>
        public static bool canAddToContainer = true;

        public static void LizardGraphics_InitiateSprites(On.LizardGraphics.orig_InitiateSprites orig, LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self, sLeaser, rCam);
                return;
            }
            
            // The flag is lowered only around orig; it is back up before this hook's own
            // AddToContainer call.
            canAddToContainer = false;
            orig(self, sLeaser, rCam);
            canAddToContainer = true;
            
            if (!self.debugVisualization)
            {
                if (self.lizard.tongue != null)
                {
                    // The tongue tip becomes a Circle20 sprite anchored at its base.
                    FSprite tongueTip = new FSprite("Circle20", true);
                    sLeaser.sprites[self.SpriteTongueStart + 1] = tongueTip;
                    tongueTip.anchorY = 0f;
                    // Four triangles per tongue segment plus one for the tip; 6 tongue segments
                    // give 5 × 4 + 1 = 21 triangles.
                    TriangleMesh.Triangle[] tongueTriangles = new TriangleMesh.Triangle[(self.tongue.Length - 1) * 4 + 1];
                    for (int segment = 0; segment < self.tongue.Length - 1; segment++)
                    {
                        int firstVertex = segment * 4;
                        for (int triangle = 0; triangle < 4; triangle++)
                        {
                            // Each triangle uses three consecutive vertices, forming a strip over
                            // the four vertices DrawSprites moves for each segment.
                            tongueTriangles[firstVertex + triangle] = new TriangleMesh.Triangle(firstVertex + triangle, firstVertex + triangle + 1, firstVertex + triangle + 2);
                        }
                    }
                    tongueTriangles[(self.tongue.Length - 1) * 4] = new TriangleMesh.Triangle((self.tongue.Length - 1) * 4, (self.tongue.Length - 1) * 4 + 1, (self.tongue.Length - 1) * 4 + 2);
                    // The third argument turns on vertex colours only for skinType 3, which
                    // DrawSprites fills with a gradient from the head colour to black.
                    TriangleMesh tongueMesh = new TriangleMesh("Futile_White", tongueTriangles, DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].skinType == 3, false);
                    sLeaser.sprites[self.SpriteTongueStart] = tongueMesh;
                }
                
                // Every head sprite becomes a placeholder element that DrawSprites replaces each
                // frame. The anchor is 0.55 when headGraphics[3] is 1 and 0.7 otherwise.
                for (int spriteIndex = self.SpriteHeadStart; spriteIndex < self.SpriteHeadEnd; spriteIndex++)
                {
                    FSprite headSprite = new FSprite("pixel")
                    {
                        anchorY = DataManager.configged[index].headGraphics[3] != 1 ? 0.7f : 0.55f
                    };
                    sLeaser.sprites[spriteIndex] = headSprite;
                }
                // When headGraphics[4] is 3, the last head sprite is anchored higher: 0.6 or 0.75
                // by the same rule.
                if (DataManager.configged[index].headGraphics[4] == 3)
                {
                    sLeaser.sprites[self.SpriteHeadEnd - 1].anchorY = DataManager.configged[index].headGraphics[3] != 1 ? 0.75f : 0.6f;
                }
            }

            // A visualRadius of 10 or less hides the last head sprite.
            if (DataManager.configged[index].visualRadius <= 10f)
            {
                sLeaser.sprites[self.SpriteHeadEnd - 1].isVisible = false;
            }
            
            // Containers are filled only now, after the replacements, since the orig call was kept
            // out of them.
            self.AddToContainer(sLeaser, rCam, null);
        }

        public static void LizardGraphics_AddToContainer(On.LizardGraphics.orig_AddToContainer orig, LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner)
        {
            // Placement is skipped only while the flag is down and the breed is overridden; every
            // other call goes through.
            if (!canAddToContainer && !DataManager.configged[DataManager.IndexOfType(self.lizard.abstractCreature.creatureTemplate.type)].dontOverride) return;
            orig(self, sLeaser, rCam, newContatiner);
        }
        
        public static void LizardGraphics_DrawSprites(On.LizardGraphics.orig_DrawSprites orig, LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self, sLeaser, rCam, timeStacker, camPos);
                return;
            }
            if (self.DEBUGLABELS != null && self.DEBUGLABELS.Length != 0)
            {
                foreach (var label in self.DEBUGLABELS)
                {
                    if (label.relativePos)
                    {
                        label.label.x = self.owner.bodyChunks[0].pos.x + label.pos.x - camPos.x;
                        label.label.y = self.owner.bodyChunks[0].pos.y + label.pos.y - camPos.y;
                    }
                    else
                    {
                        label.label.x = label.pos.x;
                        label.label.y = label.pos.y;
                    }
                }
            }
            // A lizard that is slated for deletion, or is no longer in the camera's room, has its
            // sprites cleaned and removed.
            if (self.owner.slatedForDeletetion || self.owner.room != rCam.room)
            {
                sLeaser.CleanSpritesAndRemove();
            }

            // Visibility of all sprites is flipped only when culling changes, which is detected
            // from sprite 0.
            if (sLeaser.sprites[0].isVisible == self.culled)
            {
                for (int i = 0; i < sLeaser.sprites.Length; i++)
                {
                    sLeaser.sprites[i].isVisible = !self.culled;
                }
            }
            
            if (self.culled)
            {
                return;
            }

            // While frozen, timeStacker 1 draws the latest positions with no interpolation.
            if (self.freeze > 0)
            {
                timeStacker = 1f;
            }

            if (self.debugVisualization)
            {
                for (int i = self.DebugBodyChunksStart; i < self.DebugBodyChunksEnd; i++)
                {
                    sLeaser.sprites[i].x = self.owner.bodyChunks[i - self.DebugBodyChunksStart].pos.x - camPos.x;
                    sLeaser.sprites[i].y = self.owner.bodyChunks[i - self.DebugBodyChunksStart].pos.y - camPos.y;
                    sLeaser.sprites[i].scale = self.BodyChunkDisplayRad(i - self.DebugBodyChunksStart) * self.lizard.bodyChunks[i - self.DebugBodyChunksStart].terrainSqueeze * 2f;
                }
                if (Random.value > 0.025f)
                {
                    self.everySecondDraw = !self.everySecondDraw;
                }
                return;
            }

            // skinType 5 colours the body with the head colour on every frame.
            if (DataManager.configged[index].skinType == 5)
            {
                self.ColorBody(sLeaser, self.HeadColor(timeStacker));
            }

            for (int cosm = 0; cosm < self.cosmetics.Count; cosm++) {
                self.cosmetics[cosm].DrawSprites(sLeaser, rCam, timeStacker, camPos);
            }

            
            // Camo samples the screen colour under the three body chunks. If any two samples
            // match, that colour is picked up; otherwise their average is used. While
            // whiteCamoColorAmount is -1, the first sample snaps the camo fully to it.
            if (DataManager.configged[index].camo)
            {
                self.ColorBody(sLeaser, self.DynamicBodyColor(0f));
                Color chunk0Color = rCam.PixelColorAtCoordinate(self.lizard.mainBodyChunk.pos);
                Color chunk1Color = rCam.PixelColorAtCoordinate(self.lizard.bodyChunks[1].pos);
                Color chunk2Color = rCam.PixelColorAtCoordinate(self.lizard.bodyChunks[2].pos);
                if (chunk0Color == chunk1Color)
                {
                    self.whitePickUpColor = chunk0Color;
                }
                else if (chunk1Color == chunk2Color)
                {
                    self.whitePickUpColor = chunk1Color;
                }
                else if (chunk2Color == chunk0Color)
                {
                    self.whitePickUpColor = chunk2Color;
                }
                else
                {
                    self.whitePickUpColor = (chunk0Color + chunk1Color + chunk2Color) / 3f;
                }
                if (self.whiteCamoColorAmount == -1f)
                {
                    self.whiteCamoColor = self.whitePickUpColor;
                    self.whiteCamoColorAmount = 1f;
                }
            }
            else if (DataManager.configged[index].skinType == 5)
            {
                // For skinType 5 the body is recoloured with DynamicBodyColor, which for that skin
                // is the head colour.
                self.ColorBody(sLeaser, self.DynamicBodyColor(0f));
            }
            float depthRot = Mathf.Lerp(self.lastHeadDepthRotation, self.headDepthRotation, timeStacker);
            float jawOpen = Mathf.Lerp(self.lizard.lastJawOpen, self.lizard.JawOpen, timeStacker);
            // A conscious lizard ready to bite trembles its jaw by up to 0.2.
            if (self.lizard.JawReadyForBite && self.lizard.Consious)
            {
                jawOpen += Random.value * 0.2f;
            }
            // The voice pulls the jaw toward the voice level plus 0.2, by up to 0.8 of the voice
            // intensity.
            jawOpen = Mathf.Lerp(
                jawOpen, 
                Mathf.Lerp(self.lastVoiceVisualization, self.voiceVisualization, timeStacker) + 0.2f, 
                Mathf.Lerp(self.lastVoiceVisualizationIntensity, self.voiceVisualizationIntensity, timeStacker) * 0.8f
            );
            jawOpen = Mathf.Clamp(jawOpen, 0f, 1f);
            float prevRad = 5f;
            // The body mesh starts at the neck position, moved 20% toward the head, with a radius
            // of 5.
            Vector2 prevPos = Vector2.Lerp(self.drawPositions[0, 1], self.drawPositions[0, 0], timeStacker);
            prevPos = Vector2.Lerp(prevPos, Vector2.Lerp(self.head.lastPos, self.head.pos, timeStacker), 0.2f);
            // breathFac swells the body with the breath cycle and fades to 0 as runSpeed nears 1.
            float breathFac = (Mathf.Sin(Mathf.Lerp(self.lastBreath, self.breath, timeStacker) * Mathf.PI * 2f) + 1f) * 0.5f * Mathf.Pow(1f - self.lizard.AI.runSpeed, 2f);
            
            // Each body circle writes four vertices, 4i to 4i+3: two at the previous circle's
            // position and radius, then two at this circle's own.
            for (int i = self.SpriteBodyCirclesStart; i < self.SpriteBodyCirclesEnd - 1; i++)
            {
                // Circles 0 and 1 take chunk 1's radius and later ones chunk 2's; even circles
                // average it with the chunk in front.
                int radChunk = (i >= 2) ? 2 : 1;
                Vector2 bodyPos = self.BodyPosition(i, timeStacker);
                if (self.lizard.animation == Lizard.Animation.ThreatSpotted || self.lizard.animation == Lizard.Animation.ThreatReSpotted)
                {
                    bodyPos += Custom.DegToVec(Random.value * 360f) * Random.value * 2f;
                }
                float bodyRad = self.BodyChunkDisplayRad(radChunk);
                if (i % 2 == 0)
                {
                    bodyRad = (bodyRad + self.BodyChunkDisplayRad(radChunk - 1)) / 2f;
                }
                // The breath swell is (3 − i) × 10% of breathFac, halved for circle 0, so it
                // tapers toward the back.
                bodyRad *= 1f + breathFac * (3 - i) * 0.1f * ((i == 0) ? 0.5f : 1f);
                bodyRad *= self.iVars.fatness;
                Vector2 direction = (prevPos - bodyPos).normalized;
                Vector2 perpendicularVector = Custom.PerpendicularVector(direction);
                float distance = Vector2.Distance(bodyPos, prevPos);
                (sLeaser.sprites[self.SpriteBodyMesh] as TriangleMesh).MoveVertice(i * 4, bodyPos + direction * distance - perpendicularVector * prevRad - camPos);
                (sLeaser.sprites[self.SpriteBodyMesh] as TriangleMesh).MoveVertice(i * 4 + 1, bodyPos + direction * distance + perpendicularVector * prevRad - camPos);
                (sLeaser.sprites[self.SpriteBodyMesh] as TriangleMesh).MoveVertice(i * 4 + 2, bodyPos - perpendicularVector * bodyRad - camPos);
                (sLeaser.sprites[self.SpriteBodyMesh] as TriangleMesh).MoveVertice(i * 4 + 3, bodyPos + perpendicularVector * bodyRad - camPos);
                prevRad = bodyRad;
                prevPos = bodyPos;
                // A circle sprite's scale is its radius over 10, so radius 7 gives 0.7.
                sLeaser.sprites[i].scale = bodyRad / 10f;
                sLeaser.sprites[i].x = bodyPos.x - camPos.x;
                sLeaser.sprites[i].y = bodyPos.y - camPos.y;
            }
            
            // Each limb's colour overlay sprite sits a fixed distance after its limb sprite.
            int limbSpriteColorOffset = self.SpriteLimbsColorStart - self.SpriteLimbsStart;
            for (int i = self.SpriteLimbsStart; i < self.SpriteLimbsEnd; i++)
            {
                Vector2 limbPos = Vector2.Lerp(self.limbs[i - self.SpriteLimbsStart].lastPos, self.limbs[i - self.SpriteLimbsStart].pos, timeStacker);
                // With four limbs, the first two hang from chunk 0 and the rest from chunk 2. With
                // more limbs, each pair uses chunk pair/2 capped at 2, as LizardGraphics_ctor
                // attached them.
                int limbChunk = (i < self.SpriteLimbsStart + 2) ? 0 : 2;
                if (self.limbs.Length > 4)
                {
                    limbChunk = Math.Min((int)((i - self.SpriteLimbsStart) / 2f), 2);
                }
                Vector2 limbBasePos = Vector2.Lerp(self.drawPositions[limbChunk, 1], self.drawPositions[limbChunk, 0], timeStacker);
                // Front limb bases are moved 20% toward chunk 1.
                if (i < self.SpriteLimbsStart + 2)
                {
                    limbBasePos = Vector2.Lerp(limbBasePos, Vector2.Lerp(self.drawPositions[1, 1], self.drawPositions[1, 0], timeStacker), 0.2f);
                }
                // The frame runs 1 to 9 by reach over 4 × limbSize. It adds 9 per flip band and 27
                // for hind limbs, where the band is |flip| × 3 truncated and clamped to 0 to 2,
                // and 9 is added for each step below 2. Example: reach 20 with limbSize 1 gives 6;
                // |flip| 0.5 is band 1, adding 9 for 15; a hind limb would use 42.
                int armFrame = (int)(Vector2.Distance(limbPos, limbBasePos) / (4f * self.lizard.lizardParams.limbSize)) + 1;
                armFrame = Custom.IntClamp(armFrame, 1, 9);
                armFrame += 9 * (2 - (int)Mathf.Clamp(Mathf.Abs(self.limbs[i - self.SpriteLimbsStart].flip) * 3f, 0f, 2f));
                if (i >= self.SpriteLimbsStart + 2)
                {
                    armFrame += 27;
                }
                sLeaser.sprites[i].x = limbPos.x - camPos.x;
                sLeaser.sprites[i].y = limbPos.y - camPos.y;
                sLeaser.sprites[i].rotation = Custom.AimFromOneVectorToAnother(limbBasePos, limbPos) - 90f; // Where all the sprite are rotated
                sLeaser.sprites[i].scaleY = Mathf.Sign(self.limbs[i - self.SpriteLimbsStart].flip) * self.lizard.lizardParams.limbThickness;
                // Frames below 10 need a leading zero in the element name.
                if (armFrame < 10)
                {
                    (sLeaser.sprites[i] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardArm_0" + armFrame.ToString());
                }
                else
                {
                    (sLeaser.sprites[i] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardArm_" + armFrame.ToString());
                }
                sLeaser.sprites[i + limbSpriteColorOffset].x = limbPos.x - camPos.x;
                sLeaser.sprites[i + limbSpriteColorOffset].y = limbPos.y - camPos.y;
                sLeaser.sprites[i + limbSpriteColorOffset].rotation = Custom.AimFromOneVectorToAnother(limbBasePos, limbPos) - 90f; // Where the coloring of arms are rotated
                sLeaser.sprites[i + limbSpriteColorOffset].scaleY = Mathf.Sign(self.limbs[i - self.SpriteLimbsStart].flip) * self.lizard.lizardParams.limbThickness;
                if (armFrame < 10)
                {
                    (sLeaser.sprites[i + limbSpriteColorOffset] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardArmColor_0" + armFrame.ToString());
                }
                else
                {
                    (sLeaser.sprites[i + limbSpriteColorOffset] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardArmColor_" + armFrame.ToString());
                }

                // Limb sprites past the configured leg count are hidden, so a breed with fewer
                // than four legs still simulates four limbs but draws fewer.
                if (i >= self.SpriteLimbsStart + DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].legs)
                {
                    sLeaser.sprites[i].isVisible = false;
                    sLeaser.sprites[i + limbSpriteColorOffset].isVisible = false;
                } else
                {
                    sLeaser.sprites[i].isVisible = true;
                    sLeaser.sprites[i + limbSpriteColorOffset].isVisible = true;
                }
            }
            // The limb colour overlays depend on skin. For camo, skinType 4 or skinType 3, they
            // fade with the camo amount, peaking at 0.3 when the amount is 0.5, and are tinted
            // black. For skinType 2, odd overlays fall from 0.3 to 0.1 with depth rotation. Any
            // other skin fades every second overlay from 1 to 0.3 with depth rotation.
            if ((DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].camo || DataManager.configged[index].skinType == 4) || DataManager.configged[index].skinType == 3)
            {
                for (int i = self.SpriteLimbsStart; i < self.SpriteLimbsEnd; i++)
                {
                    sLeaser.sprites[i + limbSpriteColorOffset].alpha = Mathf.Sin(self.whiteCamoColorAmount * Mathf.PI) * 0.3f;
                    sLeaser.sprites[i + limbSpriteColorOffset].color = self.palette.blackColor;
                }
            }
            else if (DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].skinType == 2)
            {
                for (int i = self.SpriteLimbsStart; i < self.SpriteLimbsEnd; i++)
                {
                    if (i % 2 == 1)
                        sLeaser.sprites[i + limbSpriteColorOffset].alpha = Mathf.Lerp(0.3f, 0.1f, Mathf.Abs(Mathf.Lerp(self.lastDepthRotation, self.depthRotation, timeStacker)));
                    else
                        sLeaser.sprites[i + limbSpriteColorOffset].alpha = 0.3f;
                    sLeaser.sprites[i + limbSpriteColorOffset].color = (self.blackSalamander) ? self.effectColor : self.palette.blackColor;
                }
            }
            else
            {
                for (int i = self.SpriteLimbsStart; i < self.SpriteLimbsEnd; i+=2)
                {
                    sLeaser.sprites[i + limbSpriteColorOffset].alpha = Mathf.Lerp(1f, 0.3f, Mathf.Abs(Mathf.Lerp(self.lastDepthRotation, self.depthRotation, timeStacker)));
                }
            }
            
            // The tail mesh starts at the hind chunk's radius. Each segment's near edge uses the
            // average of the previous radius and this segment's, with everything scaled by fatness
            // and tailFatness.
            prevPos = Vector2.Lerp(self.drawPositions[2, 1], self.drawPositions[2, 0], timeStacker);
            prevRad = self.BodyChunkDisplayRad(2) * self.iVars.fatness;
            for (int j = 0; j < self.tail.Length; j++)
            {
                Vector2 tailPos = Vector2.Lerp(self.tail[j].lastPos, self.tail[j].pos, timeStacker);
                Vector2 direction = (tailPos - prevPos).normalized;
                Vector2 perpendicularVector = Custom.PerpendicularVector(direction);
                float d = Vector2.Distance(tailPos, prevPos) / 5f;
                (sLeaser.sprites[self.SpriteTail] as TriangleMesh).MoveVertice(j * 4, prevPos - perpendicularVector * (prevRad + self.tail[j].StretchedRad) * 0.5f * self.iVars.fatness * self.iVars.tailFatness + direction * d - camPos);
                (sLeaser.sprites[self.SpriteTail] as TriangleMesh).MoveVertice(j * 4 + 1, prevPos + perpendicularVector * (prevRad + self.tail[j].StretchedRad) * 0.5f * self.iVars.fatness * self.iVars.tailFatness + direction * d - camPos);
                // The last segment closes to a single point at the tail tip.
                if (j < self.tail.Length - 1)
                {
                    (sLeaser.sprites[self.SpriteTail] as TriangleMesh).MoveVertice(j * 4 + 2, tailPos - perpendicularVector * self.tail[j].StretchedRad * self.iVars.fatness * self.iVars.tailFatness - direction * d - camPos);
                    (sLeaser.sprites[self.SpriteTail] as TriangleMesh).MoveVertice(j * 4 + 3, tailPos + perpendicularVector * self.tail[j].StretchedRad * self.iVars.fatness * self.iVars.tailFatness - direction * d - camPos);
                }
                else
                {
                    (sLeaser.sprites[self.SpriteTail] as TriangleMesh).MoveVertice(j * 4 + 2, tailPos - camPos);
                }
                prevRad = self.tail[j].StretchedRad * self.iVars.fatness * self.iVars.tailFatness;
                prevPos = tailPos;
            }

            
            // The head is drawn 20% of the way back toward the neck.
            Vector2 headPos = Vector2.Lerp(Vector2.Lerp(self.head.lastPos, self.head.pos, timeStacker), Vector2.Lerp(self.drawPositions[0, 1], self.drawPositions[0, 0], timeStacker), 0.2f);
            if (self.lizard.Consious)
            {
                if (self.lizard.bubble > 0)
                {
                    headPos += Custom.DegToVec(Random.value * 360f) * 2f * self.BubbleIntensity * self.lizard.SnakeCoil;
                }
                if (self.whiteFlicker > 0)
                {
                    headPos += Custom.DegToVec(Random.value * 360f) * Random.value * 2f * self.lizard.SnakeCoil;
                }
                if (self.lizard.animation == Lizard.Animation.PreySpotted || self.lizard.animation == Lizard.Animation.PreyReSpotted || self.lizard.animation == Lizard.Animation.ThreatSpotted || self.lizard.animation == Lizard.Animation.ThreatReSpotted)
                {
                    headPos += Custom.DegToVec(Random.value * 360f) * Random.value * (1f + 2f * Mathf.Lerp(self.lastVoiceVisualization, self.voiceVisualization, timeStacker)) * self.lizard.SnakeCoil;
                }
            }
            float headRotation = Custom.AimFromOneVectorToAnother(Vector2.Lerp(self.drawPositions[0, 1], self.drawPositions[0, 0], timeStacker), Vector2.Lerp(self.head.lastPos, self.head.pos, timeStacker));
            Vector2 jawApartDir = Custom.PerpendicularVector(Vector2.Lerp(self.drawPositions[0, 1], self.drawPositions[0, 0], timeStacker) - Vector2.Lerp(self.head.lastPos, self.head.pos, timeStacker)).normalized;
            // Head sprites after index 1 move with the upper jaw and the first two with the lower
            // jaw. jawOpenLowerJawFac splits the opening between them, and depth rotation scales
            // it.
            for (int k = self.SpriteHeadStart; k < self.SpriteHeadEnd; k++)
            {
                if (k > self.SpriteHeadStart + 1)
                {
                    sLeaser.sprites[k].x = headPos.x + jawApartDir.x * jawOpen * depthRot * self.lizard.lizardParams.jawOpenMoveJawsApart * (1f - self.lizard.lizardParams.jawOpenLowerJawFac) - camPos.x;
                    sLeaser.sprites[k].y = headPos.y + jawApartDir.y * jawOpen * depthRot * self.lizard.lizardParams.jawOpenMoveJawsApart * (1f - self.lizard.lizardParams.jawOpenLowerJawFac) - camPos.y;
                    sLeaser.sprites[k].rotation = headRotation + self.lizard.lizardParams.jawOpenAngle * (1f - self.lizard.lizardParams.jawOpenLowerJawFac) * jawOpen * depthRot;
                }
                else
                {
                    sLeaser.sprites[k].x = headPos.x - jawApartDir.x * jawOpen * depthRot * self.lizard.lizardParams.jawOpenMoveJawsApart * self.lizard.lizardParams.jawOpenLowerJawFac - camPos.x;
                    sLeaser.sprites[k].y = headPos.y - jawApartDir.y * jawOpen * depthRot * self.lizard.lizardParams.jawOpenMoveJawsApart * self.lizard.lizardParams.jawOpenLowerJawFac - camPos.y;
                    sLeaser.sprites[k].rotation = headRotation - self.lizard.lizardParams.jawOpenAngle * self.lizard.lizardParams.jawOpenLowerJawFac * jawOpen * depthRot;
                }
                // The sign of depth rotation mirrors the head horizontally.
                sLeaser.sprites[k].scaleX = Mathf.Sign(depthRot) * self.lizard.lizardParams.headSize * self.iVars.headSize;
                sLeaser.sprites[k].scaleY = self.lizard.lizardParams.headSize * self.iVars.headSize;
            }
            // headFrame runs from 3 at depth rotation 0 down to 0 near ±1; |depthRot| 0.5 gives 3
            // − 1 = 2.
            int headFrame = 3 - (int)(Mathf.Abs(depthRot) * 3.9f);
            string newJsonElementName0 = null;
            string newJsonElementName1 = null;
            string newJsonElementName2 = null;
            bool headLoaded = false;
            // A breed with its own atlas looks for elements named LC plus the template name, the
            // part and the frame, and falls back to the stock element for each missing part. Only
            // a custom head element sets headLoaded.
            if (DataManager.defaultConfig[index].hasAtlas)
            {
                newJsonElementName0 = "LC" + DataManager.defaultConfig[index].templateName + "Jaw" + headFrame.ToString();
                if (Futile.atlasManager.DoesContainElementWithName(newJsonElementName0))
                    (sLeaser.sprites[self.SpriteHeadStart] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName(newJsonElementName0);
                else
                    (sLeaser.sprites[self.SpriteHeadStart] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardJaw" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[0]);
                
                newJsonElementName1 = "LC" + DataManager.defaultConfig[index].templateName + "LowerTeeth" + headFrame.ToString();
                if (Futile.atlasManager.DoesContainElementWithName(newJsonElementName1))
                    (sLeaser.sprites[self.SpriteHeadStart + 1] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName(newJsonElementName1);
                else
                    (sLeaser.sprites[self.SpriteHeadStart + 1] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardLowerTeeth" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[1]);
                
                newJsonElementName2 = "LC" + DataManager.defaultConfig[index].templateName + "UpperTeeth" + headFrame.ToString();
                if (Futile.atlasManager.DoesContainElementWithName(newJsonElementName2))
                    (sLeaser.sprites[self.SpriteHeadStart + 2] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName(newJsonElementName2);
                else
                    (sLeaser.sprites[self.SpriteHeadStart + 2] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardUpperTeeth" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[2]);
                
                newJsonElementName2 = "LC" + DataManager.defaultConfig[index].templateName + "Head" + headFrame.ToString();
                if (Futile.atlasManager.DoesContainElementWithName(newJsonElementName2))
                {
                    (sLeaser.sprites[self.SpriteHeadStart + 3] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName(newJsonElementName2);
                    headLoaded = true;
                }
                else
                    (sLeaser.sprites[self.SpriteHeadStart + 3] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardHead" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[3]);

                newJsonElementName2 = "LC" + DataManager.defaultConfig[index].templateName + "Eyes" + headFrame.ToString();
                if (Futile.atlasManager.DoesContainElementWithName(newJsonElementName2))
                    (sLeaser.sprites[self.SpriteHeadStart + 4] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName(newJsonElementName2);
                else
                    (sLeaser.sprites[self.SpriteHeadStart + 4] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardEyes" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[4]);
            }
            else
            {
                (sLeaser.sprites[self.SpriteHeadStart] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardJaw" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[0]);
                (sLeaser.sprites[self.SpriteHeadStart + 1] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardLowerTeeth" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[1]);
                (sLeaser.sprites[self.SpriteHeadStart + 2] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardUpperTeeth" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[2]);
                (sLeaser.sprites[self.SpriteHeadStart + 3] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardHead" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[3]);
                (sLeaser.sprites[self.SpriteHeadStart + 4] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardEyes" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[4]);
            }

            // Without a custom head element, overrideHeadGraphic, when 0 or more, replaces the
            // head sprite chosen above.
            if (!headLoaded)
            {
                if (self.overrideHeadGraphic >= 0) {(sLeaser.sprites[self.SpriteHeadStart + 3] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardHead" + headFrame.ToString() + "." + self.overrideHeadGraphic.ToString());}
                else {(sLeaser.sprites[self.SpriteHeadStart + 3] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("LizardHead" + headFrame.ToString() + "." + self.lizard.lizardParams.headGraphics[3].ToString());}
            }

            
            // skinType 3 keeps the eyes in the effect colour and the teeth in the head colour;
            // with camo, jaw and head take the camo body colour.
            if (DataManager.configged[index].skinType == 3)
            {
                sLeaser.sprites[self.SpriteHeadStart + 4].color = self.effectColor;
                sLeaser.sprites[self.SpriteHeadStart + 1].color = self.HeadColor(timeStacker);
                sLeaser.sprites[self.SpriteHeadStart + 2].color = self.HeadColor(timeStacker);
                if (DataManager.configged[index].camo)
                {
                    Color camoBodyColor = self.DynamicBodyColor(0f);
                    sLeaser.sprites[self.SpriteHeadStart].color = camoBodyColor;
                    sLeaser.sprites[self.SpriteHeadStart + 3].color = camoBodyColor;
                }
            }
            else
            {
                if (DataManager.configged[index].skinType == 4)
                {
                    // The exponent is 1 − 0.95 × jawOpen, so with the jaw fully open the light-up
                    // is raised to the power 0.05 and the upper teeth light up almost fully.
                    sLeaser.sprites[self.SpriteHeadStart + 2].color = Color.Lerp(self.palette.blackColor, new Color(0.5f, 0.5f, 0.5f), Mathf.Pow(self.blackLizardLightUpHead, 1f - 0.95f * jawOpen));
                }
                sLeaser.sprites[self.SpriteHeadStart].color = self.HeadColor(timeStacker);
                sLeaser.sprites[self.SpriteHeadStart + 3].color = self.HeadColor(timeStacker);
            }
            
            if (self.lizard.tongue != null)
            {
                if (self.lizard.tongue.Out)
                {
                    sLeaser.sprites[self.SpriteTongueStart + 1].isVisible = true;
                    sLeaser.sprites[self.SpriteTongueStart].isVisible = true;
                    Vector2 tipPos = Vector2.Lerp(self.lizard.tongue.graphPos[1], self.lizard.tongue.graphPos[0], timeStacker);
                    Vector2 beforeTipPos = Vector2.Lerp(self.tongue[self.tongue.Length - 2].lastPos, self.tongue[self.tongue.Length - 2].pos, timeStacker);
                    sLeaser.sprites[self.SpriteTongueStart + 1].x = tipPos.x - camPos.x;
                    sLeaser.sprites[self.SpriteTongueStart + 1].y = tipPos.y - camPos.y;
                    sLeaser.sprites[self.SpriteTongueStart + 1].rotation = Custom.AimFromOneVectorToAnother(tipPos, beforeTipPos);
                    // Tip width scale is 0.2 for tongueType 3 and 0.25 otherwise; its length scale
                    // follows the distance to the second-to-last segment.
                    sLeaser.sprites[self.SpriteTongueStart + 1].scaleX = 0.05f * (DataManager.configged[index].tongueType == 3 ? 4 : 5);
                    sLeaser.sprites[self.SpriteTongueStart + 1].scaleY = 0.05f * Vector2.Distance(tipPos, beforeTipPos);
                    // The tongue mesh starts at the neck with a radius of 8 and is built like the
                    // tail mesh.
                    prevPos = Vector2.Lerp(self.drawPositions[0, 1], self.drawPositions[0, 0], timeStacker);
                    prevRad = 8f;
                    for (int l = 0; l < self.tongue.Length; l++)
                    {
                        Vector2 tonguePos = Vector2.Lerp(self.tongue[l].lastPos, self.tongue[l].pos, timeStacker);
                        Vector2 direction = (tonguePos - prevPos).normalized;
                        Vector2 perpendicularVector = Custom.PerpendicularVector(direction);
                        float d = Vector2.Distance(tonguePos, prevPos) / 5f;
                        float rad2 = self.tongue[l].rad;
                        (sLeaser.sprites[self.SpriteTongueStart] as TriangleMesh).MoveVertice(l * 4, prevPos - perpendicularVector * (prevRad + rad2) * 0.5f + direction * d - camPos);
                        (sLeaser.sprites[self.SpriteTongueStart] as TriangleMesh).MoveVertice(l * 4 + 1, prevPos + perpendicularVector * (prevRad + rad2) * 0.5f + direction * d - camPos);
                        if (l < self.tongue.Length - 1)
                        {
                            (sLeaser.sprites[self.SpriteTongueStart] as TriangleMesh).MoveVertice(l * 4 + 2, tonguePos - perpendicularVector * rad2 - direction * d - camPos);
                            (sLeaser.sprites[self.SpriteTongueStart] as TriangleMesh).MoveVertice(l * 4 + 3, tonguePos + perpendicularVector * rad2 - direction * d - camPos);
                        }
                        else
                        {
                            (sLeaser.sprites[self.SpriteTongueStart] as TriangleMesh).MoveVertice(l * 4 + 2, tonguePos - camPos);
                        }
                        prevRad = rad2;
                        prevPos = tonguePos;
                    }
                    // skinType 3 grades the vertex colours from the head colour at the base to
                    // black at the tip.
                    if (DataManager.configged[index].skinType == 3)
                    {
                        for (int n = 0; n < (sLeaser.sprites[self.SpriteTongueStart] as TriangleMesh).verticeColors.Length; n++)
                        {
                            (sLeaser.sprites[self.SpriteTongueStart] as TriangleMesh).verticeColors[n] = Color.Lerp(self.HeadColor(timeStacker), self.palette.blackColor, Mathf.InverseLerp(0f, (sLeaser.sprites[self.SpriteTongueStart] as TriangleMesh).verticeColors.Length - 1, n));
                        }
                    }
                }
                else
                {
                    sLeaser.sprites[self.SpriteTongueStart + 1].isVisible = false;
                    sLeaser.sprites[self.SpriteTongueStart].isVisible = false;
                }
            }
            if (self.visualizeVision && self.lizard.room != null)
            {
                // Each eye casts a beam 10000 units toward its look point. Outside the peripheral
                // angle it is bent back to that limit. It is stopped at the first solid tile,
                // sampled every 10 units, and at the looked-at creature's body chunks.
                if (self.eyeBeamsActive >= 0.2f)
                {
                    for (int eye = 0; eye < 2; eye++)
                    {
                        Vector2 beamEnd = headPos + Custom.DirVec(headPos, Vector2.Lerp(self.eyes[eye, 1], self.eyes[eye, 0], timeStacker)) * 10000f;
                        Vector2 chunk0Pos = Vector2.Lerp(self.lizard.bodyChunks[0].lastPos, self.lizard.bodyChunks[0].pos, timeStacker);
                        Vector2 chunk1Pos = Vector2.Lerp(self.lizard.bodyChunks[1].lastPos, self.lizard.bodyChunks[1].pos, timeStacker);
                        if (Vector2.Dot((chunk0Pos - chunk1Pos).normalized, (beamEnd - chunk1Pos).normalized) < self.lizard.lizardParams.periferalVisionAngle)
                        {
                            beamEnd = headPos + Custom.DegToVec(Custom.AimFromOneVectorToAnother(chunk1Pos, chunk0Pos) + self.lizard.lizardParams.periferalVisionAngle * Mathf.Sign(Custom.DistanceToLine(beamEnd, chunk0Pos, chunk1Pos))) * 10000f;
                        }
                        float beamLength = Vector2.Distance(beamEnd, headPos);
                        Vector2 beamDir = (beamEnd - headPos).normalized;
                        for (float dist = 0f; dist < beamLength; dist += 10f)
                        {
                            if (self.lizard.room.GetTile(headPos + beamDir * dist).Terrain == Room.Tile.TerrainType.Solid)
                            {
                                beamEnd = headPos + beamDir * dist;
                                break;
                            }
                        }
                        
                        if (self.creatureLooker.lookCreature != null && self.creatureLooker.lookCreature.VisualContact && self.creatureLooker.lookCreature.representedCreature.realizedCreature != null)
                        {
                            for (int chunk = 0; chunk < self.creatureLooker.lookCreature.representedCreature.realizedCreature.bodyChunks.Length; chunk++)
                            {
                                float hitTime = Custom.CirclesCollisionTime(
                                    headPos.x, 
                                    headPos.y, 
                                    self.creatureLooker.lookCreature.representedCreature.realizedCreature.bodyChunks[chunk].pos.x, 
                                    self.creatureLooker.lookCreature.representedCreature.realizedCreature.bodyChunks[chunk].pos.y, 
                                    beamEnd.x - headPos.x, 
                                    beamEnd.y - headPos.y, 
                                    0f, 
                                    self.creatureLooker.lookCreature.representedCreature.realizedCreature.bodyChunks[chunk].rad
                                );
                                // Only a hit between the head and the current beam end shortens
                                // the beam, and later chunks can shorten it further.
                                if (hitTime > 0f && hitTime < 1f)
                                {
                                    beamEnd = Vector2.Lerp(headPos, beamEnd, hitTime);
                                }
                            }
                        }
                        // The beam sprite's length scale is 0.06 of the beam length.
                        sLeaser.sprites[self.SpriteVisionEnd - 1 - eye].scaleY = Vector2.Distance(headPos, beamEnd) * 0.06f;
                        sLeaser.sprites[self.SpriteVisionEnd - 1 - eye].isVisible = true;
                        sLeaser.sprites[self.SpriteVisionEnd - 1 - eye].alpha = Mathf.InverseLerp(0.2f, 1f, self.eyeBeamsActive);
                        sLeaser.sprites[self.SpriteVisionEnd - 1 - eye].x = beamEnd.x - camPos.x;
                        sLeaser.sprites[self.SpriteVisionEnd - 1 - eye].y = beamEnd.y - camPos.y;
                        sLeaser.sprites[self.SpriteVisionEnd - 1 - eye].rotation = Custom.AimFromOneVectorToAnother(beamEnd, headPos);
                    }
                }
                else
                {
                    sLeaser.sprites[self.SpriteVisionEnd - 1].isVisible = false;
                    sLeaser.sprites[self.SpriteVisionEnd - 2].isVisible = false;
                }
            }
            
            // While flicker is above 10, flickerColor is redrawn every frame and feeds HeadColor.
            if (self.flicker > 10)
            {
                self.flickerColor = Random.value;
            }
            // everySecondDraw flips on most frames, but 2.5% of frames skip the flip.
            if (Random.value > 0.025f)
            {
                self.everySecondDraw = !self.everySecondDraw;
            }
        }
        
        public static void LizardGraphics_Update(On.LizardGraphics.orig_Update orig, LizardGraphics self)
        {
            int index = DataManager.IndexOfType(self.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self);
                return;
            }
            // The lizard is Reset once, on the update it stops being culled.
            self.lastCulled = self.culled;
            self.culled = self.ShouldBeCulled;
            if (!self.culled && self.lastCulled)
            {
                self.Reset();
            }
            self.lastVoiceVisualizationIntensity = self.voiceVisualizationIntensity;
            self.voiceVisualizationIntensity = self.lizard.voice.MakingASound ? 1f : 0f;
            self.lastVoiceVisualization = self.voiceVisualization;
            self.voiceVisualization = self.lizard.voice.VisualizedIntensity;
            if (self.lizard.animation == Lizard.Animation.Lounge)
            {
                self.soundLoop.sound = SoundID.Lizard_Lounge_Attack_LOOP;
                self.soundLoop.Pitch = 1f;
                self.soundLoop.Volume = 1f;
            }
            else
            {
                self.soundLoop.sound = SoundID.Lizard_Belly_Drag_LOOP;
                self.soundLoop.Pitch = 1f;
                self.soundLoop.Volume = 1f;
                float dragContact = 0f;
                float verticalDragSpeed = 0f;
                float horizontalDragSpeed = 0f;
                // Belly drag: a chunk in contact, or with a solid tile within its radius + 6, adds
                // 1/3 on contact or 1/6 when only near, checked sideways and up-down separately.
                // Sideways contact collects vertical speed and up-down contact collects horizontal
                // speed.
                for (int i = 0; i < 3; i++)
                {
                    if (self.lizard.bodyChunks[i].ContactPoint.x != 0 || self.lizard.room.GetTile(self.lizard.bodyChunks[i].pos - new Vector2(self.BodyChunkDisplayRad(i) + 6f, 0f)).Solid || self.lizard.room.GetTile(self.lizard.bodyChunks[i].pos + new Vector2(self.BodyChunkDisplayRad(i) + 6f, 0f)).Solid)
                    {
                        dragContact += ((self.lizard.bodyChunks[i].ContactPoint.x != 0) ? 1f : 0.5f) / 3f;
                        verticalDragSpeed += Mathf.Abs(self.lizard.bodyChunks[i].vel.y) / 3f;
                    }
                    if (self.lizard.bodyChunks[i].ContactPoint.y != 0 || self.lizard.room.GetTile(self.lizard.bodyChunks[i].pos - new Vector2(0f, self.BodyChunkDisplayRad(i) + 6f)).Solid || self.lizard.room.GetTile(self.lizard.bodyChunks[i].pos + new Vector2(0f, self.BodyChunkDisplayRad(i) + 6f)).Solid)
                    {
                        dragContact += ((self.lizard.bodyChunks[i].ContactPoint.y != 0) ? 1f : 0.5f) / 3f;
                        horizontalDragSpeed += Mathf.Abs(self.lizard.bodyChunks[i].vel.x) / 3f;
                    }
                }
                // Tail segments touching terrain share an extra 0.5, and counting stops once the
                // drag passes 1.
                for (int j = 0; j < self.tail.Length; j++)
                {
                    if (dragContact > 1f)
                    {
                        break;
                    }
                    if (self.tail[j].terrainContact)
                    {
                        dragContact += 0.5f / self.tail.Length;
                    }
                }
                self.bellyDragVolume = Mathf.Lerp(self.bellyDragVolume, Mathf.Clamp(dragContact, 0f, 1f), 0.2f);
                // Speed between 0.2 and 8 maps to 0 to 1, is pulled 30% toward 0.5, then maps to a
                // pitch of 0.3 to 2.2. At rest that gives 0.15 and a pitch of 0.585.
                self.soundLoop.Pitch = Mathf.Lerp(0.3f, 2.2f, Mathf.Lerp(Mathf.InverseLerp(0.2f, 8f, Mathf.Max(verticalDragSpeed, horizontalDragSpeed)), 0.5f, 0.3f));
                self.soundLoop.Volume = self.bellyDragVolume * Mathf.InverseLerp(0.2f, 2f, Mathf.Max(verticalDragSpeed, horizontalDragSpeed));
            }
            self.soundLoop.Update();
            // showDominance decays by 1/60 to 1/120 per update and stays between 0 and 1.
            self.showDominance = Mathf.Clamp(self.showDominance - 1f / Mathf.Lerp(60f, 120f, Random.value), 0f, 1f);
            if (DataManager.configged[DataManager.IndexOfType(self.lizard.abstractCreature.creatureTemplate.type)].camo)
            {
                if (self.lizard.dead)
                {
                    // A dead camo lizard slowly settles at a camo amount of 0.3.
                    self.whiteCamoColorAmount = Mathf.Lerp(self.whiteCamoColorAmount, 0.3f, 0.01f);
                }
                else
                {
                    // Below 0.6 health, a glitch fit can start; the odds rise with remaining
                    // health and need a 1-in-40 roll, or 1-in-10 when stunned. The fit lasts 5 to
                    // 40 updates, scaled by damage times a random value.
                    if ((self.lizard.State as LizardState).health < 0.6f && Random.value * 1.5f < (self.lizard.State as LizardState).health && Random.value < 1f / ((!self.lizard.Stunned) ? 40f : 10f))
                    {
                        self.whiteGlitchFit = (int)Mathf.Lerp(5f, 40f, (1f - (self.lizard.State as LizardState).health) * Random.value);
                    }
                    // A stunned lizard not already in a fit also starts a 2-update fit with 5%
                    // chance.
                    if (self.whiteGlitchFit == 0 && self.lizard.Stunned && Random.value < 0.05f)
                    {
                        self.whiteGlitchFit = 2;
                    }
                    // During a fit the camo drag, amount, colour and picked-up colour jump at
                    // random, with colour jumps growing with damage.
                    if (self.whiteGlitchFit > 0)
                    {
                        self.whiteGlitchFit--;
                        float damage = 1f - (self.lizard.State as LizardState).health;
                        if (Random.value < 0.2f)
                        {
                            self.whiteCamoColorAmountDrag = 1f;
                        }
                        if (Random.value < 0.2f)
                        {
                            self.whiteCamoColorAmount = 1f;
                        }
                        if (Random.value < 0.5f)
                        {
                            self.whiteCamoColor = Color.Lerp(self.whiteCamoColor, new Color(Random.value, Random.value, Random.value), Mathf.Pow(damage, 0.2f) * Mathf.Pow(Random.value, 0.1f));
                        }
                        if (Random.value < 0.33333334f)
                        {
                            self.whitePickUpColor = new Color(Random.value, Random.value, Random.value);
                        }
                    }
                    else if (self.showDominance > 0f)
                    {
                        // Dominance cycles the camo hue and dips the camo amount. At showDominance
                        // 1 the sine term is sin(π/1.1) ≈ 0.28, so the amount heads toward about
                        // 0.72.
                        self.whiteDominanceHue += Random.value * Mathf.Pow(self.showDominance, 2f) * 0.2f;
                        if (self.whiteDominanceHue > 1f)
                        {
                            self.whiteDominanceHue -= 1f;
                        }
                        self.whiteCamoColor = Color.Lerp(self.whiteCamoColor, Custom.HSL2RGB(self.whiteDominanceHue, 1f, 0.5f), Mathf.InverseLerp(0.5f, 1f, Mathf.Pow(self.showDominance, 0.5f)) * Random.value);
                        self.whiteCamoColorAmount = Mathf.Lerp(self.whiteCamoColorAmount, 1f - Mathf.Sin(Mathf.InverseLerp(0f, 1.1f, Mathf.Pow(self.showDominance, 0.5f)) * Mathf.PI), 0.1f);
                    }
                    else
                    {
                        // During tongue and lunge animations the camo target drag drops to 0;
                        // otherwise CamoAmountControlled runs on 10% of updates.
                        if (self.lizard.animation == Lizard.Animation.ShootTongue || self.lizard.animation == Lizard.Animation.PrepareToLounge || self.lizard.animation == Lizard.Animation.Lounge)
                        {
                            self.whiteCamoColorAmountDrag = 0f;
                        }
                        else if (Random.value < 0.1f)
                        {
                            self.CamoAmountControlled();
                        }
                        // The amount eases toward the drag by up to 10% at random, never below
                        // 0.15, while the colour moves 10% toward the picked-up colour.
                        self.whiteCamoColorAmount = Mathf.Clamp(Mathf.Lerp(self.whiteCamoColorAmount, self.whiteCamoColorAmountDrag, 0.1f * Random.value), 0.15f, 1f);
                        self.whiteCamoColor = Color.Lerp(self.whiteCamoColor, self.whitePickUpColor, 0.1f);
                    }
                }
            }
            else if (DataManager.configged[index].skinType == 4)
            {
                if (self.lizard.bubble > 0)
                {
                    // The head light-up grows by 0.1 per update while bubbling, up to 1, and
                    // decays by 10% otherwise.
                    self.blackLizardLightUpHead = Mathf.Min(self.blackLizardLightUpHead + 0.1f, 1f);
                }
                else
                {
                    self.blackLizardLightUpHead *= 0.9f;
                }
            }
            else if (DataManager.configged[index].skinType == 8)
            {
                self.whiteCamoColor = Color.Lerp(self.whiteCamoColor, self.whitePickUpColor, 0.1f);
            }
            if (!self.culled)
            {
                for (int k = 0; k < self.cosmetics.Count; k++)
                {
                    self.cosmetics[k].Update();
                }
            }
            if (self.whiteFlicker > 0)
            {
                self.whiteFlicker--;
            }
            if (self.freeze > 0)
            {
                self.freeze--;
            }
            else
            {
                // The creature looker is made on the first unfrozen update and only updated
                // afterwards.
                if (self.creatureLooker == null)
                {
                    self.creatureLooker = new CreatureLooker(self, self.lizard.AI.tracker, self.lizard, 0.3f, self.lizard.lizardParams.framesBetweenLookFocusChange);
                }
                else
                {
                    self.creatureLooker.Update();
                }
                if (self.lizard.animation == Lizard.Animation.PreySpotted || self.lizard.animation == Lizard.Animation.PreyReSpotted)
                {
                    self.creatureLooker.ReevaluateLookObject(self.lizard.AI.preyTracker.MostAttractivePrey, 10f);
                }
                else if (self.lizard.animation == Lizard.Animation.ThreatSpotted || self.lizard.animation == Lizard.Animation.ThreatReSpotted)
                {
                    self.creatureLooker.ReevaluateLookObject(self.lizard.AI.threatTracker.mostThreateningCreature, 10f);
                }
                if (self.creatureLooker.lookCreature != null)
                {
                    if (self.creatureLooker.lookCreature.VisualContact)
                    {
                        // The look position moves toward the target by 100 per update for a loose
                        // neck, down to 20 for a stiff one.
                        self.lookPos = Custom.MoveTowards(self.lookPos, self.creatureLooker.lookCreature.representedCreature.realizedCreature.mainBodyChunk.pos, Mathf.Lerp(100f, 20f, self.lizard.lizardParams.neckStiffness));
                    }
                    else
                    {
                        self.lookPos = Custom.MoveTowards(self.lookPos, self.lizard.room.MiddleOfTile(self.creatureLooker.lookCreature.BestGuessForPosition().Tile), Mathf.Lerp(100f, 20f, self.lizard.lizardParams.neckStiffness));
                    }
                }
                // Eye wander starts at 180, drops to 100 when looking at something while
                // conscious, and to 50 when that thing is also in sight. In sight of something
                // eaten, or with relationship intensity above 0.5, the beams turn fully on.
                float eyeWander = 180f;
                if (self.creatureLooker.lookCreature != null && self.lizard.Consious)
                {
                    eyeWander -= 80f;
                    if (self.creatureLooker.lookCreature.VisualContact)
                    {
                        eyeWander -= 50f;
                        if (self.lizard.Template.CreatureRelationship(self.creatureLooker.lookCreature.representedCreature.creatureTemplate).type == CreatureTemplate.Relationship.Type.Eats || self.lizard.Template.CreatureRelationship(self.creatureLooker.lookCreature.representedCreature.creatureTemplate).intensity > 0.5f)
                        {
                            self.eyeBeamsActive = 1f;
                        }
                        else
                        {
                            self.eyeBeamsActive = Mathf.Clamp(self.eyeBeamsActive + 0.033333335f, 0f, 1f);
                        }
                    }
                    else
                    {
                        self.eyeBeamsActive = Mathf.Clamp(self.eyeBeamsActive - 0.0125f, 0f, 1f);
                    }
                }
                else
                {
                    self.eyeBeamsActive = Mathf.Clamp(self.eyeBeamsActive - 0.05f, 0f, 1f);
                }
                // A point 300 units ahead of the head along the body, which the eyes drift back
                // to.
                Vector2 aheadPos = self.lizard.bodyChunks[0].pos + Custom.DirVec(self.lizard.bodyChunks[1].pos, self.lizard.bodyChunks[0].pos) * 300f;
                for (int l = 0; l < 2; l++)
                {
                    self.eyes[l, 1] = self.eyes[l, 0];
                    self.eyes[l, 2] = Vector2.Lerp(self.eyes[l, 2], Vector2.ClampMagnitude(self.eyes[l, 2] + Custom.DegToVec(Random.value * 360f) * eyeWander * 0.5f * Random.value, eyeWander), 0.5f);
                    if (l == 0)
                    {
                        // Eye 0 follows the look position plus its wander, while eye 1 blends
                        // toward straight ahead as wander grows.
                        self.eyes[l, 0] = Vector2.Lerp(self.eyes[l, 0], self.lookPos + self.eyes[l, 2], 0.6f);
                    }
                    else
                    {
                        self.eyes[l, 0] = Vector2.Lerp(self.eyes[l, 0], Vector2.Lerp(self.lookPos, aheadPos, Mathf.InverseLerp(25f, 180f, eyeWander)) + self.eyes[l, 2], 0.3f);
                    }
                    if (self.creatureLooker.lookCreature != null && self.creatureLooker.lookCreature.VisualContact)
                    {
                        self.eyes[l, 2] *= 0.5f;
                    }
                    // An eye outside the peripheral angle, or more than 300 from aheadPos, is
                    // pulled toward it; one closer than 100 to the head is pushed back out to 100.
                    if (Vector2.Dot((self.lizard.bodyChunks[0].pos - self.lizard.bodyChunks[1].pos).normalized, (self.eyes[l, 0] - self.lizard.bodyChunks[1].pos).normalized) < self.lizard.lizardParams.periferalVisionAngle)
                    {
                        self.eyes[l, 0] = Vector2.Lerp(self.eyes[l, 0], aheadPos, 0.1f);
                        self.eyes[l, 2] *= 0.85f;
                    }
                    if (!Custom.DistLess(self.eyes[l, 0], aheadPos, 300f))
                    {
                        self.eyes[l, 0] = Vector2.Lerp(self.eyes[l, 0], aheadPos, 0.1f);
                    }
                    if (Custom.DistLess(self.eyes[l, 0], self.lizard.bodyChunks[0].pos, 100f))
                    {
                        self.eyes[l, 0] = self.lizard.bodyChunks[0].pos + Custom.DirVec(self.lizard.bodyChunks[0].pos, self.eyes[l, 0]) * 100f;
                    }
                }
                if (self.DEBUGLABELS != null)
                {
                    // The debug labels read relationship, behaviour and migration data for the
                    // game's first player.
                    self.DEBUGLABELS[0].label.text = "like player: " + self.lizard.AI.LikeOfPlayer(self.lizard.AI.tracker.RepresentationForCreature(self.lizard.room.game.Players[0], false)).ToString();
                    if (self.lizard.AI.tracker.RepresentationForCreature(self.lizard.room.game.Players[0], false) != null && self.lizard.AI.tracker.RepresentationForCreature(self.lizard.room.game.Players[0], false).dynamicRelationship != null)
                    {
                        self.DEBUGLABELS[1].label.text = "Player rel : " + self.lizard.AI.tracker.RepresentationForCreature(self.lizard.room.game.Players[0], false).dynamicRelationship.currentRelationship.type.ToString() + " " + self.lizard.AI.tracker.RepresentationForCreature(self.lizard.room.game.Players[0], false).dynamicRelationship.currentRelationship.intensity.ToString();
                    }
                    else
                    {
                        self.DEBUGLABELS[1].label.text = "~";
                    }
                    self.DEBUGLABELS[2].label.text = "behav: " + self.lizard.AI.behavior.ToString() + "    run speed: " + self.lizard.AI.runSpeed.ToString();
                    self.DEBUGLABELS[3].label.text = "migrate to: " + self.lizard.abstractCreature.world.GetAbstractRoom(self.lizard.abstractCreature.abstractAI.MigrationDestination).name;
                }
                if (self.lizard.animation == Lizard.Animation.PrepareToLounge)
                {
                    // PrepareToLounge lowers headColorSetter over half the preLoungeCrouch; a
                    // crouch of 20 takes 10 updates to go from 0 to −1.
                    self.headColorSetter = Mathf.Clamp(self.headColorSetter - 1f / (self.lizard.lizardParams.preLoungeCrouch / 2f), -1f, 1f);
                }
                else if (self.lizard.animation == Lizard.Animation.Lounge)
                {
                    self.headColorSetter = 1f;
                    if (!self.debugVisualization)
                    {
                        self.lizard.room.AddObject(new LizardBubble(self, 0f, 1f, self.voiceVisualization * 10f));
                    }
                    // Only a stock GreenLizard lunging throws 3 water drips from each chunk that
                    // is on the floor and moving faster than 7.
                    if (self.lizard.Template.type == CreatureTemplate.Type.GreenLizard)
                    {
                        for (int m = 0; m < self.lizard.bodyChunks.Length; m++)
                        {
                            BodyChunk bodyChunk = self.lizard.bodyChunks[m];
                            if (bodyChunk.ContactPoint.y < 0 && bodyChunk.vel.magnitude > 7f)
                            {
                                for (int n = 0; n < 3; n++)
                                {
                                    Vector2 dripVel = Custom.DegToVec(Random.value * 360f) * Random.value * 10f;
                                    dripVel.y = Mathf.Abs(dripVel.y);
                                    dripVel.x += bodyChunk.vel.x;
                                    self.lizard.room.AddObject(new WaterDrip(bodyChunk.pos + new Vector2(0f, -1f) * self.BodyChunkDisplayRad(m) * 0.9f, dripVel, false));
                                }
                            }
                        }
                    }
                }
                else if (self.lizard.animation == Lizard.Animation.ThreatSpotted || self.lizard.animation == Lizard.Animation.ThreatReSpotted)
                {
                    // Threat bubbles appear on each of the first 10 updates of the animation, then
                    // on about one update in six.
                    if (self.lizard.timeInAnimation < 10 || Random.value < 0.16666667f)
                    {
                        LizardBubble lizardBubble = new LizardBubble(self, 0f, 0.5f, Mathf.Pow(self.voiceVisualization, 2f) * 20f);
                        lizardBubble.vel = Custom.DegToVec(Random.value * 360f) * Mathf.Lerp(17f, 21f, Random.value);
                        lizardBubble.lifeTime = (int)Mathf.Lerp(10f, 15f, Random.value);
                        self.lizard.room.AddObject(lizardBubble);
                    }
                }
                else
                {
                    self.headColorSetter = Mathf.Lerp(self.headColorSetter, 0f, 0.2f);
                }
                if (self.lizard.postLoungeStun > 0)
                {
                    self.headColorSetter = Mathf.Lerp(self.headColorSetter, -1f, 0.8f);
                }
                // scanning cycles through 0 to 1 every 20 updates.
                self.scanning += 0.05f;
                if (self.scanning > 1f)
                {
                    self.scanning -= 1f;
                }
                if (self.lizard.Stunned && !self.stunnedLastUpdate)
                {
                    self.rotateWhileStunned = true;
                }
                self.stunnedLastUpdate = self.lizard.Stunned;
                for (int n = 0; n < self.owner.bodyChunks.Length; n++)
                {
                    // Column 1 keeps last update's draw position and column 0 takes the current
                    // chunk position before the bob and swim offsets below.
                    self.drawPositions[n, 1] = self.drawPositions[n, 0];
                    self.drawPositions[n, 0] = self.owner.bodyChunks[n].pos;
                }
                
                // With walkBob 1, bobSmoothing is (4 + 7) / 2 = 5.5, and each bob becomes a
                // running average toward the grabbing leg count minus 1, with that weight.
                float bobSmoothing = (4f + 7f / self.lizard.lizardParams.walkBob) / 2f;
                self.frontBob = (self.frontBob * bobSmoothing + (self.frontLegsGrabbing - 1)) / (bobSmoothing + 1f);
                self.hindBob = (self.hindBob * bobSmoothing + (self.hindLegsGrabbing - 1)) / (bobSmoothing + 1f);
                self.drawPositions[0, 0].y += self.frontBob * self.lizard.lizardParams.walkBob;
                self.drawPositions[1, 0].y += (self.frontBob + self.hindBob) * self.lizard.lizardParams.walkBob * 0.5f;
                self.drawPositions[2, 0].y += self.hindBob * self.lizard.lizardParams.walkBob;
                if (self.lizard.animation == Lizard.Animation.ShootTongue)
                {
                    // ShootTongue pulls the head and hind draw points toward each other, then
                    // pushes them apart from two updates before the midpoint of the animation.
                    float shotPull = (self.lizard.timeInAnimation >= self.lizard.timeToRemainInAnimation / 2 - 2) ? -1 : 2;
                    self.drawPositions[0, 0] += Custom.DirVec(self.drawPositions[0, 0], self.lizard.bodyChunks[2].pos) * ((float)self.lizard.timeInAnimation / self.lizard.lizardParams.tongueWarmUp) * 10f * shotPull;
                    self.drawPositions[2, 0] += Custom.DirVec(self.drawPositions[2, 0], self.lizard.bodyChunks[0].pos) * ((float)self.lizard.timeInAnimation / self.lizard.lizardParams.tongueWarmUp) * 10f * shotPull;
                }
                if (self.flicker > 0)
                {
                    self.flicker--;
                    self.blink = Random.value;
                    self.lastBlink = Random.value;
                }
                else
                {
                    self.lastBlink = self.blink;
                    if (!self.lizard.Consious)
                    {
                        // An unconscious lizard's blink settles toward 0.25 within its cycle.
                        self.blink = Mathf.Lerp(self.blink - Mathf.Floor(self.blink), 0.25f, 0.02f);
                    }
                    else
                    {
                        // A conscious lizard blinks faster with excitement or dominance, from
                        // 0.0025 up to 0.07 per update plus a little noise.
                        self.blink += Mathf.Lerp(0.0025f, 0.07f, Mathf.Max(self.lizard.AI.excitement, self.showDominance)) + Random.value * 0.001f;
                    }
                }
                // The light follows the head at radius 100. skinType 4 gives white light scaled by
                // the head light-up; others give effect-coloured light dimmed by the camo amount.
                // The light is dropped once deleted or where the room has no darkness, and is only
                // made in darkness for skins other than 2.
                if (self.lightSource != null)
                {
                    self.lightSource.stayAlive = true;
                    self.lightSource.setPos = new Vector2?(self.head.pos);
                    self.lightSource.setRad = new float?(100f);
                    if (DataManager.configged[index].skinType == 4)
                    {
                        self.lightSource.color = new Color(1f, 1f, 1f);
                        self.lightSource.setAlpha = new float?(0.35f * self.blackLizardLightUpHead);
                    }
                    else
                    {
                        self.lightSource.setAlpha = new float?(0.6f * (1f - self.whiteCamoColorAmount));
                        self.lightSource.color = self.effectColor;
                    }
                    if (self.lightSource.slatedForDeletetion || self.lizard.room.Darkness(self.head.pos) == 0f)
                    {
                        self.lightSource = null;
                    }
                }
                else if (self.lizard.room.Darkness(self.head.pos) > 0f && !(DataManager.configged[index].skinType == 2))
                {
                    self.lightSource = new LightSource(self.head.pos, false, self.effectColor, self.lizard);
                    self.lightSource.requireUpKeep = true;
                    self.lizard.room.AddObject(self.lightSource);
                }
                self.lastBreath = self.breath;
                if (!self.lizard.dead)
                {
                    self.breath += 0.0125f;
                }
                if (self.lizard.Consious && Random.value < 0.05f)
                {
                    self.tailDirection = Custom.DegToVec(Random.value * 360f) * Random.value;
                }
                float depthRotationTarget = 0f;
                self.legsGrabbing = 0;
                self.frontLegsGrabbing = 0;
                self.hindLegsGrabbing = 0;
                bool noLimbGripping = true;
                // Counts gripping legs: the first two are front legs and the last two hind legs,
                // so the middle legs of a longer body only count toward legsGrabbing.
                for (int limbIndex = 0; limbIndex < self.limbs.Length; limbIndex++)
                {
                    if (self.lizard.Consious && self.lizard.swim > 0.5f)
                    {
                        if (DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].swim)
                        {
                            // Swimming breeds stroke their limbs in a wave staggered by each
                            // limb's place along the body. The stroke pulls a limb in to 5 either
                            // side of the midline, then pushes it out sideways.
                            if (!self.lizard.salamanderLurk)
                            {
                                Vector2 bodyDir = Custom.DirVec(self.drawPositions[2, 0], self.drawPositions[0, 0]);
                                Vector2 bodyPerp = Custom.PerpendicularVector(Custom.DirVec(self.drawPositions[2, 0], self.drawPositions[0, 0]));
                                float phase = (float)limbIndex / self.limbs.Length + self.breath * 1.5f;
                                self.limbs[limbIndex].vel += bodyDir * Mathf.Sin(phase * Mathf.PI * 2f) * 3f;
                                if (Mathf.Sin(phase * Mathf.PI * 2f) > 0f)
                                {
                                    self.limbs[limbIndex].vel *= 0.7f;
                                    self.limbs[limbIndex].vel += (Custom.ClosestPointOnLine(self.drawPositions[1, 0] - bodyDir, self.drawPositions[1, 0] + bodyDir, self.limbs[limbIndex].pos) + bodyPerp * ((limbIndex % 2 == 0) ? -5f : 5f) - self.limbs[limbIndex].pos) / 5f;
                                }
                                else
                                {
                                    self.limbs[limbIndex].vel += bodyPerp * (0.5f + 0.5f * Mathf.Cos(phase * Mathf.PI * 2f)) * 1.5f * ((limbIndex % 2 == 0) ? -1f : 1f);
                                }
                            }
                        }
                        else
                        {
                            // Non-swimmers paddle their limbs sideways with the breath cycle,
                            // scaled by swim.
                            self.limbs[limbIndex].vel.x += Mathf.Sin(((float)limbIndex / self.limbs.Length * ((!self.lizard.lizardParams.smoothenLegMovement) ? 0.1f : 1f) + self.breath * 2f) * Mathf.PI * 2f) * self.lizard.swim * 0.5f;
                        }
                    }
                    self.limbs[limbIndex].Update();
                    if (self.limbs[limbIndex].gripCounter >= self.lizard.lizardParams.limbGripDelay)
                    {
                        self.legsGrabbing++;
                        if (limbIndex < 2)
                        {
                            self.frontLegsGrabbing++;
                        }
                        else if (limbIndex >= self.limbs.Length - 2)
                        {
                            self.hindLegsGrabbing++;
                        }
                    }
                    if (self.limbs[limbIndex].gripCounter > 0)
                    {
                        noLimbGripping = false;
                    }
                    // A limb more than 10 from its chunk's line votes its side for depth rotation,
                    // with the first two limbs counted reversed. Its flip eases 30% toward the
                    // side it is on.
                    float limbOffset = Custom.DistanceToLine(self.limbs[limbIndex].pos, self.limbs[limbIndex].connection.pos, self.limbs[limbIndex].connection.rotationChunk.pos);
                    limbOffset *= ((limbIndex > 1) ? 1f : -1f);
                    if (Mathf.Abs(limbOffset) > 10f)
                    {
                        depthRotationTarget += Mathf.Sign(limbOffset);
                    }
                    self.limbs[limbIndex].flip = Mathf.Lerp(self.limbs[limbIndex].flip, (limbOffset < 0f) ? 1f : -1f, 0.3f);
                }
                depthRotationTarget = Mathf.Clamp(depthRotationTarget, -1f, 1f);
                if (self.lizard.Consious)
                {
                    // While swimming, depth rotation is pulled toward which way the head faces, by
                    // the swim amount.
                    depthRotationTarget = Mathf.Lerp(depthRotationTarget, (self.drawPositions[0, 0].x > self.drawPositions[1, 0].x) ? -1f : 1f, self.lizard.swim);
                }
                self.lastDepthRotation = self.depthRotation;
                // A stunned lizard keeps its rotation unless rotateWhileStunned was set when the
                // stun began.
                if (!self.lizard.Stunned || self.rotateWhileStunned)
                {
                    self.depthRotation = Mathf.Lerp(self.depthRotation, depthRotationTarget, 0.1f);
                }
                self.lastHeadDepthRotation = self.headDepthRotation;
                // Head depth rotation follows body rotation fully once the look and head
                // directions line up within a dot product of 0.6.
                float headLookAlignment = Vector2.Dot((self.lookPos - self.drawPositions[0, 0]).normalized, (self.head.pos - self.drawPositions[0, 0]).normalized);
                headLookAlignment = Mathf.InverseLerp(0f, 0.6f, Mathf.Abs(headLookAlignment));
                self.headDepthRotation = Mathf.Lerp(self.headDepthRotation, self.depthRotation * headLookAlignment, 0.5f);
                if (noLimbGripping)
                {
                    self.noGripCounter++;
                }
                else
                {
                    self.noGripCounter = 0;
                }
                self.tail[0].connectedPoint = new Vector2?(self.drawPositions[2, 0]);
                // Tail stiffness rises toward 900 as dominance grows.
                float tailStiffness = Mathf.Lerp(self.lizard.lizardParams.tailStiffness, 900f, self.showDominance);
                // Tail segments update front to back while swimming and not lurking, and back to
                // front otherwise.
                if (self.lizard.Consious && self.lizard.swim > 0.5f && !self.lizard.salamanderLurk)
                {
                    for (int segment = 0; segment < self.tail.Length; segment++)
                    {
                        self.UpdateTailSegment(segment, tailStiffness);
                    }
                    // Swimming breeds wave their body draw points sideways at 3 cycles per breath
                    // cycle, with amplitudes 3.5, 3 and 2 from head to hind and phase lags of 0.4.
                    if (DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].swim && !self.lizard.salamanderLurk)
                    {
                        Vector2 sideDir = Custom.PerpendicularVector(Custom.DirVec(self.lizard.bodyChunks[2].pos, self.lizard.bodyChunks[0].pos));
                        self.drawPositions[0, 0] += sideDir * Mathf.Sin(self.breath * Mathf.PI * 2f * 3f) * 3.5f * self.lizard.swim;
                        self.drawPositions[1, 0] += sideDir * Mathf.Sin((self.breath + 0.4f) * Mathf.PI * 2f * 3f) * 3f * self.lizard.swim;
                        self.drawPositions[2, 0] += sideDir * Mathf.Sin((self.breath + 0.8f) * Mathf.PI * 2f * 3f) * 2f * self.lizard.swim;
                    }
                }
                else
                {
                    for (int segment = self.tail.Length - 1; segment >= 0; segment--)
                    {
                        self.UpdateTailSegment(segment, tailStiffness);
                    }
                }
                
                
                // The head's motion before its update, used below to spot sudden jumps.
                Vector2 headMove = self.head.pos - self.head.lastPos;
                self.head.Update();
                if (self.lizard.grasps[0] != null && self.lizard.grasps[0].grabbed is Creature)
                {
                    // The head locks onto the grabbed creature's chunk.
                    self.head.pos = self.lizard.grasps[0].grabbed.bodyChunks[self.lizard.grasps[0].chunkGrabbed].pos;
                }
                else if (self.lizard.Consious)
                {
                    Vector2 headDir = Custom.DirVec(self.drawPositions[0, 0], self.lookPos);
                    
                    if (self.lizard.upcomingConnections.Count > 0)
                    {
                        headDir = Vector3.Slerp(headDir, Custom.DirVec(self.drawPositions[0, 0], self.lizard.room.MiddleOfTile(self.lizard.upcomingConnections[self.lizard.upcomingConnections.Count - 1].destinationCoord)), 0.15f + self.lizard.lizardParams.neckStiffness * 0.15f);
                    }
                    // straighten grows as the head turns back over the body. A head turned half
                    // back (dot −0.5) gives 1 − 0.5³ = 0.875 before neck stiffness scales it down.
                    float straighten = Vector2.Dot(headDir, Custom.DirVec(self.drawPositions[1, 0], self.drawPositions[0, 0]));
                    straighten = Mathf.Clamp(-straighten, 0f, 1f);
                    straighten = 1f - straighten;
                    straighten = Mathf.Pow(straighten, 3f);
                    straighten = 1f - straighten;
                    straighten *= 1f - self.lizard.lizardParams.neckStiffness;
                    if (straighten > 0f)
                    {
                        headDir = Vector3.Slerp(headDir, Custom.DirVec(self.drawPositions[1, 0], self.drawPositions[0, 0]), straighten);
                    }
                    self.head.vel += headDir * Mathf.Lerp(6f, 2f, self.lizard.lizardParams.neckStiffness);
                }
                if (self.lizard.tongue != null && self.lizard.tongue.Out)
                {
                    // While the tongue is out, the head points at the tongue.
                    self.head.vel = Custom.DirVec(self.drawPositions[0, 0], self.lizard.tongue.pos) * 5f;
                }
                // The head is tethered 12 × headSize ahead of the neck along the body.
                self.head.ConnectToPoint(self.drawPositions[0, 0] + Custom.DirVec(self.drawPositions[1, 0], self.drawPositions[0, 0]) * 12f * self.lizard.lizardParams.headSize, self.headConnectionRad, false, 0.2f, self.owner.bodyChunks[0].vel, 0.5f, 0.1f);
                // A head that ends up more than 40 away from where its previous motion would have
                // carried it sheds 1 to 5 bubbles, more for faster motion.
                if (!Custom.DistLess(self.head.pos, self.head.lastPos + headMove, 40f))
                {
                    for (int i = 0; i < 1 + (int)(Mathf.InverseLerp(10f, 180f, headMove.magnitude) * 4f); i++)
                    {
                        if (!self.debugVisualization)
                        {
                            self.lizard.room.AddObject(new LizardBubble(self, 1f, Random.value, 3f + self.voiceVisualization * 10f));
                        }
                    }
                }
                if (self.lizard.bubble > 0)
                {
                    self.head.pos += Custom.DegToVec(Random.value * 360f) * 5f * self.BubbleIntensity;
                }
                if (self.lizard.bubble > 0 || self.voiceVisualization > 0.5f)
                {
                    // Random.Range with integers excludes the upper bound, so low BubbleIntensity
                    // gives exactly one bubble.
                    for (int i = 0; i < Random.Range(1, 1 + (int)(self.BubbleIntensity * 3f)); i++)
                    {
                        if (!self.debugVisualization)
                        {
                            self.lizard.room.AddObject(new LizardBubble(self, self.BubbleIntensity, 0f, Mathf.Pow(self.voiceVisualization, 2f) * 20f));
                        }
                    }
                }
                if (self.lizard.tongue != null)
                {
                    for (int tongueSegment = 0; tongueSegment < self.tongue.Length; tongueSegment++)
                    {
                        if (!self.lizard.tongue.Out)
                        {
                            // Retracted tongue segments sit on the tongue's position with no
                            // velocity.
                            self.tongue[tongueSegment].pos = self.lizard.tongue.pos;
                            self.tongue[tongueSegment].lastPos = self.lizard.tongue.lastPos;
                            self.tongue[tongueSegment].vel *= 0f;
                        }
                        else
                        {
                            self.tongue[tongueSegment].Update();
                            if (Random.value < 0.01f && self.tongue[tongueSegment].vel.magnitude > 10f)
                            {
                                self.lizard.room.AddObject(new WaterDrip(self.tongue[tongueSegment].pos, self.tongue[tongueSegment].vel * Random.value, false));
                            }
                            float alongTongue = (float)tongueSegment / (self.tongue.Length - 1);
                            // fromMiddle is 0 at the middle segment and 1 at both ends; 5 segments
                            // give 1, 0.5, 0, 0.5, 1.
                            float fromMiddle = Mathf.Abs(tongueSegment - (self.tongue.Length - 1f) / 2f) / ((self.tongue.Length - 1f) / 2f);
                            float targetPull = fromMiddle;
                            if (self.lizard.tongue.state == LizardTongue.State.Retracting)
                            {
                                // While retracting, every segment is pulled fully onto its target.
                                targetPull = 1f;
                            }
                            // The target is a point along a curve from the neck to the tongue tip,
                            // bending toward the body direction near the base and less as the
                            // tongue stretches.
                            Vector2 tongueTarget = self.drawPositions[0, 0] + (Vector2)Vector3.Slerp(Custom.DirVec(self.drawPositions[0, 0], self.lizard.tongue.graphPos[0]), Custom.DirVec(self.drawPositions[1, 0], self.drawPositions[0, 0]), Mathf.Pow(1f - alongTongue, 1f + Mathf.Pow(self.lizard.tongue.Stretched, 2f) * 10f) * 0.5f) * Vector2.Distance(self.drawPositions[0, 0], self.lizard.tongue.graphPos[0]) * alongTongue;
                            self.tongue[tongueSegment].pos = Vector2.Lerp(self.tongue[tongueSegment].pos, tongueTarget, Mathf.Max(self.lizard.tongue.Stretched * 0.05f + self.lizard.tongue.SuperStretched * 0.2f, Mathf.Pow(targetPull, 3f)));
                            self.tongue[tongueSegment].vel += (tongueTarget - self.tongue[tongueSegment].pos) * (self.lizard.tongue.Stretched * 0.2f + self.lizard.tongue.SuperStretched * 0.3f);
                            // The segment radius formula follows tongueType: 1 and 3 share one, 4
                            // and 2 have their own, and any other type keeps the radius set
                            // elsewhere.
                            if (DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].tongueType == 3 || DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].tongueType == 1)
                            {
                                self.tongue[tongueSegment].rad = (2f + Mathf.Lerp(3f, 1f, fromMiddle) * (1f - Mathf.Pow(self.lizard.tongue.CombinedStretched, 0.5f))) / (1f + alongTongue * 0.5f + (self.lizard.tongue.SuperStretched + 0.5f) * 0.5f * (1f - fromMiddle));
                            }
                            else if (DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].tongueType == 4)
                            {
                                self.tongue[tongueSegment].rad = (2f + 0.75f * (1f - self.lizard.tongue.CombinedStretched) + Mathf.Lerp(8f, 1f, fromMiddle) * (1f - Mathf.Pow(self.lizard.tongue.CombinedStretched, 0.5f))) / (1f + alongTongue * 0.5f + (self.lizard.tongue.SuperStretched + 0.5f) * 3f * (1f - fromMiddle));
                            }
                            else if (DataManager.configged[DataManager.IndexOfType(self.lizard.Template.type)].tongueType == 2)
                            {
                                self.tongue[tongueSegment].rad = (3f + 0.5f * (1f - self.lizard.tongue.CombinedStretched) + Mathf.Lerp(8f, 1f, fromMiddle) * (1f - Mathf.Pow(self.lizard.tongue.CombinedStretched, 0.3f))) / (1f + alongTongue * 0.5f + (self.lizard.tongue.SuperStretched + 0.5f) * 2f * (1f - fromMiddle));
                            }
                            
                            self.tongue[tongueSegment].PushOutOfTerrain(self.lizard.room, self.lizard.mainBodyChunk.pos);
                        }
                    }
                }
                if (self.voiceVisualization > 0.2f)
                {
                    for (int chunk = 0; chunk < 3; chunk++)
                    {
                        // The voice shakes the draw points, less toward the back: full at the
                        // head, half at chunk 1, a third at chunk 2.
                        self.drawPositions[chunk, 0] += Custom.RNV() * 8f * Mathf.Pow(Mathf.InverseLerp(0.2f, 1f, self.voiceVisualization), 0.5f) / (1 + chunk);
                    }
                }
            }
        }
        
        public static Color LizardGraphics_BodyColor(On.LizardGraphics.orig_BodyColor orig, LizardGraphics self, float f)
        {
            int index = DataManager.IndexOfType(self.lizard.abstractCreature.creatureTemplate.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self, f);
            }
            // f is the fraction from head to tail tip. Camo breeds other than skinType 8 take the
            // camo-blended colour from DynamicBodyColor.
            if (DataManager.configged[index].camo && !(DataManager.configged[index].skinType == 8))
            {
                return self.DynamicBodyColor(f);
            }
            // skinType 7 and 8 use ivarBodyColor along the body, or everywhere when tail colour is
            // 0.
            if ((DataManager.configged[index].skinType == 7 || DataManager.configged[index].skinType == 8) && (f < self.bodyLength / self.BodyAndTailLength || self.iVars.tailColor == 0f))
            {
                return self.ivarBodyColor;
            }
            else if (DataManager.configged[index].skinType == 2)
            {
                return self.SalamanderColor;
            }
            else if (DataManager.configged[index].skinType == 5)
            {
                return self.HeadColor(f);
            }
            else if (DataManager.configged[index].skinType == 6)
            {
                return (self.lizard.abstractCreature.creatureTemplate.breedParameters as LizardBreedParams).standardColor;
            }
            // The body, or every point when tail colour is 0, is the palette black, which
            // ApplyPalette may have replaced with the configured body colour.
            if (f < self.bodyLength / self.BodyAndTailLength || self.iVars.tailColor == 0f)
            {
                return self.palette.blackColor;
            }
            // Tail colouration example: with a body fraction of 0.4, f 0.7 gives a tail fraction
            // of 0.5. With tailColorationStart 0.3 that is (0.5 − 0.3) / 0.65 ≈ 0.31, before the
            // exponent and the tailColor scale.
            float tailFraction = Mathf.InverseLerp(self.bodyLength / self.BodyAndTailLength, 1f, f);
            float tailColoration = Mathf.Clamp(Mathf.InverseLerp(self.lizard.lizardParams.tailColorationStart, 0.95f, tailFraction), 0f, 1f);
            tailColoration = Mathf.Pow(tailColoration, self.lizard.lizardParams.tailColorationExponent) * self.iVars.tailColor;
            if (DataManager.configged[index].skinType == 7 || DataManager.configged[index].skinType == 8)
            {
                return Color.Lerp(self.ivarBodyColor, self.effectColor, tailColoration);
            }
            return Color.Lerp(self.palette.blackColor, self.effectColor, tailColoration);
        }

        public static Color LizardGraphics_DynamicBodyColor(On.LizardGraphics.orig_DynamicBodyColor orig, LizardGraphics self, float f)
        {
            int index = DataManager.IndexOfType(self.lizard.abstractCreature.creatureTemplate.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self, f);
            }
            // The base colour is chosen by skinType and the skinType checks do not overlap;
            // skinType 8 then mixes in snow, and camo breeds finally blend toward the camo colour.
            var regularColor = self.palette.blackColor;
            if ((DataManager.configged[index].skinType == 7 || DataManager.configged[index].skinType == 8) && (f < self.bodyLength / self.BodyAndTailLength || self.iVars.tailColor == 0f))
            {
                regularColor = self.ivarBodyColor;
            }
            if (DataManager.configged[index].skinType == 5)
            {
                regularColor = self.HeadColor(f);
            }
            if (DataManager.configged[index].skinType == 6)
            {
                regularColor = (self.lizard.abstractCreature.creatureTemplate.breedParameters as LizardBreedParams).standardColor;
            }
            if (DataManager.configged[index].skinType == 2)
            {
                regularColor = self.SalamanderColor;
            }
            if (DataManager.configged[index].skinType == 8 && self.snowAccCosmetic != null)
            {
                // Snow tints skinType 8 toward halfway between ivarBodyColor and the camo colour,
                // fully once debris saturation reaches 2/3.
                regularColor = Color.Lerp(regularColor, Color.Lerp(self.ivarBodyColor, self.whiteCamoColor, 0.5f), Mathf.Min(1f, self.snowAccCosmetic.DebrisSaturation * 1.5f));
            }
            if (DataManager.configged[index].camo)
            {
                return Color.Lerp(regularColor, self.whiteCamoColor, self.whiteCamoColorAmount);
            }
            return regularColor;
        }

        public static void LizardCosmetics_LongBodyScales_DrawSprites(On.LizardCosmetics.LongBodyScales.orig_DrawSprites orig, LizardCosmetics.LongBodyScales self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
        {
            int index = DataManager.IndexOfType(self.lGraphics.lizard.Template.type);
            if (DataManager.configged[index].dontOverride)
            {
                orig(self, sLeaser, rCam, timeStacker, camPos);
            } else
            {
                // Scales are positioned back to front. Camo breeds re-apply the palette every
                // frame so the scales follow the changing body colour.
                for (int i = self.startSprite + self.scalesPositions.Length - 1; i >= self.startSprite; i--)
                {
                    LizardGraphics.LizardSpineData backPos = self.GetBackPos(i - self.startSprite, timeStacker, true);
                    sLeaser.sprites[i].x = backPos.outerPos.x - camPos.x;
                    sLeaser.sprites[i].y = backPos.outerPos.y - camPos.y;
                    sLeaser.sprites[i].rotation = Custom.AimFromOneVectorToAnother(backPos.outerPos, Vector2.Lerp(self.scaleObjects[i - self.startSprite].lastPos, self.scaleObjects[i - self.startSprite].pos, timeStacker));
                    sLeaser.sprites[i].scaleX = self.scaleObjects[i - self.startSprite].width * Mathf.Sign(backPos.depthRotation);
                    if (self.colored)
                    {
                        // Colour overlay sprites sit scalesPositions.Length after their scale
                        // sprites.
                        sLeaser.sprites[i + self.scalesPositions.Length].x = backPos.outerPos.x - camPos.x;
                        sLeaser.sprites[i + self.scalesPositions.Length].y = backPos.outerPos.y - camPos.y;
                        sLeaser.sprites[i + self.scalesPositions.Length].rotation = Custom.AimFromOneVectorToAnother(backPos.outerPos, Vector2.Lerp(self.scaleObjects[i - self.startSprite].lastPos, self.scaleObjects[i - self.startSprite].pos, timeStacker));
                        sLeaser.sprites[i + self.scalesPositions.Length].scaleX = self.scaleObjects[i - self.startSprite].width * Mathf.Sign(backPos.depthRotation);
                    }
                }
                if (DataManager.configged[index].camo)
                {
                    self.ApplyPalette(sLeaser, rCam, self.palette);
                }
            }
        }
        
        public static void LizardCosmetics_Whiskers_ctor(On.LizardCosmetics.Whiskers.orig_ctor orig, LizardCosmetics.Whiskers self, LizardGraphics lGraphics, int startSprite)
        {
            orig(self, lGraphics, startSprite);
            if (DataManager.configged[DataManager.IndexOfType(self.lGraphics.lizard.Template.type)].dontOverride)
            {
                return;
            }
            // Overridden breeds draw whiskers behind the head, whatever the original constructor
            // set.
            self.spritesOverlap = LizardCosmetics.Template.SpritesOverlap.BehindHead;
        }
        
        public static void LizardCosmetics_JumpRings_DrawSprites(On.LizardCosmetics.JumpRings.orig_DrawSprites orig, LizardCosmetics.JumpRings self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
        {
            orig(self, sLeaser, rCam, timeStacker, camPos);
            if (DataManager.configged[DataManager.IndexOfType(self.lGraphics.lizard.Template.type)].dontOverride)
            {
                return;
            }
            // Ring colour sprites take the body colour at 0.06 and 0.18 along the body, the same
            // for both rings of a pair.
            for (int i = 0; i < 2; i++)
            {
                float f = 0.06f + 0.12f * i;
                for (int j = 0; j < 2; j++)
                {
                    sLeaser.sprites[self.RingSprite(i, j, 1)].color = self.lGraphics.BodyColor(f);
                }
            }
        }
        
        public static void LizardCosmetics_SpineSpikes_DrawSprites(On.LizardCosmetics.SpineSpikes.orig_DrawSprites orig, LizardCosmetics.SpineSpikes self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
        {
            orig(self, sLeaser, rCam, timeStacker, camPos);
            if (DataManager.configged[DataManager.IndexOfType(self.lGraphics.lizard.Template.type)].dontOverride)
            {
                return;
            }
            for (int i = self.startSprite + self.bumps - 1; i >= self.startSprite; i--)
            {
                // Bumps sample the body colour evenly from 0.05 to the end of the spine.
                float bumpFraction = Mathf.InverseLerp(self.startSprite, self.startSprite + self.bumps - 1, i);
                sLeaser.sprites[i].color = self.lGraphics.BodyColor(Mathf.Lerp(0.05f, self.spineLength / self.lGraphics.BodyAndTailLength, bumpFraction));
            }
        }
        
        public static void LizardCosmetics_WingScales_DrawSprites(On.LizardCosmetics.WingScales.orig_DrawSprites orig, LizardCosmetics.WingScales self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
        {
            orig(self, sLeaser, rCam, timeStacker, camPos);
            if (DataManager.configged[DataManager.IndexOfType(self.lGraphics.lizard.Template.type)].dontOverride)
            {
                return;
            }
            for (int j = 0; j < self.scales.GetLength(1); j++)
            {
                for (int k = 0; k < self.scales.GetLength(0); k++)
                {
                    // Wing scale rows take the body colour from 0.05 onward in steps of 0.15,
                    // compressed by posSqueeze.
                    sLeaser.sprites[self.ScaleSprite(k, j)].color = self.lGraphics.BodyColor(0.025f + (0.025f + 0.15f * j) * self.posSqueeze);
                }
            }
        }
        
        public static LizardGraphics.LizardSpineData LizardCosmetics_BodyStripes_GetBackPos(On.LizardCosmetics.BodyStripes.orig_GetBackPos orig, LizardCosmetics.BodyStripes self, int shoulderScale, float timeStacker, bool changeDepthRotation)
        {
            // Applies to every breed, dontOverride included: an index past the end reads the last
            // scale position.
            shoulderScale = Mathf.Clamp(shoulderScale, 0, self.scalesPositions.Length - 1);
            return orig(self, shoulderScale, timeStacker, changeDepthRotation);
        }
        
        public static SoundID LizardVoice_GetMyVoiceTrigger(On.LizardVoice.orig_GetMyVoiceTrigger orig, LizardVoice self)
        {
            int index = DataManager.IndexOfType(self.lizard.abstractCreature.creatureTemplate.type);
            if (DataManager.configged[index].dontOverride)
            {
                return orig(self);
            }
            // The voice comes from the first creature template whose type name equals the
            // configured voice; with no match, the lizard's own type is used.
            var oType = self.lizard.Template.type;
            foreach(var template in StaticWorld.creatureTemplates)
            {
                if (template.type.ToString() == DataManager.configged[index].voice)
                {
                    self.lizard.Template.type = template.type;
                    break;
                }
            }
            var result = orig(self);
            // The real type is restored right after the voice trigger is chosen.
            self.lizard.Template.type = oType;
            return result;
        }
    }
}
