/*
 * Converts lizard breed settings between the game's LizardBreedParams and CreatureTemplate objects
 * and a flat, serializable LizardConfig, and stores those configs on disk as one file per lizard,
 * optionally grouped into pack folders. ConfigFromParams captures a template's current values and
 * then applies SetOtherDefaults. ParamsFromConfig goes the other way: it builds fresh params and
 * also writes vision, danger and pathing preferences straight into the template it is given. The
 * static arrays templates and configged are read as parallel by index, so configged[i] belongs to
 * templates[i]. Files are written as .liz2 JSON, and loading prefers .liz2 and falls back to a
 * binary .liz file.
 */
using System;
using System.Collections.Generic;
using Menu.Remix.MixedUI;
using RWCustom;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace LizardCustomizer
{


    public static class DataManager
    {

        public static List<string> vanillaLizards;
        /// <summary>
        /// Rebuilt by GetAllPacks. Entry 0 is always "Default", and each pack folder follows with
        /// values 1, 2 and so on, in the order GetDirectories returns them.
        /// </summary>
        public static List<ListItem> lizardPacksList;
        public static List<ListItem> typeList;
        public static List<ListItem> tongueTypeList;
        public static List<ListItem> skinTypeList;
        public static List<ListItem> movementTypeList;
        public static List<ListItem> cosmeticsList;
        public static List<ListItem> relationshipTypeList;
        /// <summary>
        /// Searched linearly by IndexOfType, IndexOfString, ParamsFromConfig and LoadPack. A
        /// position found in this array is also used as the position in configged.
        /// </summary>
        public static CreatureTemplate[] templates;
        public static LizardConfig[] defaultConfig;
        /// <summary>
        /// Current config for each template, parallel to templates. LoadPack replaces entries,
        /// SavePack writes each one out, and IndexOfExtra grows their extra-data arrays in place.
        /// </summary>
        public static LizardConfig[] configged;

        public static CreatureTemplate pinkTemplate;
        public static CreatureTemplate blueTemplate;
        public static CreatureTemplate greenTemplate;



        /// <summary>
        /// Returns the position of the first template whose type equals the argument. A miss logs
        /// the type and returns 100 instead of a negative value, so a caller can only tell a miss
        /// from a hit by that number. The number lands inside templates or configged only when they
        /// hold more than 100 entries.
        /// </summary>
        public static int IndexOfType(CreatureTemplate.Type type)
        {
            for (int i = 0; i < templates.Length; i++)
            {
                if (type == templates[i].type) return i;
            }
            Debug.Log("Could not find " + type);
            return 100;
        }

        /// <summary>
        /// Same search as IndexOfType, but it compares the type's value string, so it serves
        /// lookups that start from a stored name. It returns the same 100 on a miss.
        /// </summary>
        public static int IndexOfString(string str)
        {
            for (int i = 0; i < templates.Length; i++)
            {
                if (str == templates[i].type.value) return i;
            }
            Debug.Log("Could not find " + str);
            return 100;
        }

        /// <summary>
        /// Builds a new LizardConfig from a breed's params plus the template's vision fields and
        /// relationships, then hands it to SetOtherDefaults. templateName, frillPattern and voice
        /// all start as the template type's name.
        /// </summary>
        public static LizardConfig ConfigFromParams(LizardBreedParams parrams, CreatureTemplate template)
        {
            LizardConfig config = new LizardConfig();
            config.bodyLengthFac = parrams.bodyLengthFac;
            config.bodyRadFac = parrams.bodyRadFac;
            config.pullDownFac = parrams.pullDownFac;
            config.limbThickness = parrams.limbThickness;
            config.templateName = template.type.ToString();
            config.frillPattern = template.type.ToString();
            config.voice = template.type.ToString();
            config.aggressionCurveExponent = parrams.aggressionCurveExponent;
            config.attemptBiteRadius = parrams.attemptBiteRadius;
            config.baseSpeed = parrams.baseSpeed;
            config.biteChance = parrams.biteChance;
            config.biteDamage = parrams.biteDamage;
            config.biteDamageChance = parrams.biteDamageChance;
            config.biteDelay = parrams.biteDelay;
            config.biteDominance = parrams.biteDominance;
            config.biteHomingSpeed = parrams.biteHomingSpeed;
            config.biteInFront = parrams.biteInFront;
            config.biteRadBonus = parrams.biteRadBonus;
            config.bodyMass = parrams.bodyMass;
            config.bodySizeFac = parrams.bodySizeFac;
            config.bodyStiffnes = parrams.bodyStiffnes;
            config.canExitLounge = parrams.canExitLounge;
            config.canExitLoungeWarmUp = parrams.canExitLoungeWarmUp;
            config.feetDown = parrams.feetDown;
            config.findLoungeDirection = parrams.findLoungeDirection;
            config.floorLeverage = parrams.floorLeverage;
            config.framesBetweenLookFocusChange = parrams.framesBetweenLookFocusChange;
            config.getFreeBiteChance = parrams.getFreeBiteChance;
            config.headGraphics = parrams.headGraphics;
            config.headShieldAngle = parrams.headShieldAngle;
            config.headSize = parrams.headSize;
            config.idleCounterSubtractWhenCloseToIdlePos = parrams.idleCounterSubtractWhenCloseToIdlePos;
            config.jawOpenAngle = parrams.jawOpenAngle;
            config.jawOpenLowerJawFac = parrams.jawOpenLowerJawFac;
            config.jawOpenMoveJawsApart = parrams.jawOpenMoveJawsApart;
            config.legPairDisplacement = parrams.legPairDisplacement;
            config.liftFeet = parrams.liftFeet;
            config.limbGripDelay = parrams.limbGripDelay;
            config.limbQuickness = parrams.limbQuickness;
            config.limbSize = parrams.limbSize;
            config.limbSpeed = parrams.limbSpeed;
            config.loungeDelay = parrams.loungeDelay;
            config.loungeDistance = parrams.loungeDistance;
            config.loungeJumpyness = parrams.loungeJumpyness;
            config.loungeMaximumFrames = parrams.loungeMaximumFrames;
            config.loungePropulsionFrames = parrams.loungePropulsionFrames;
            config.loungeSpeed = parrams.loungeSpeed;
            config.loungeTendensy = parrams.loungeTendensy;
            config.maxMusclePower = parrams.maxMusclePower;
            config.neckStiffness = parrams.neckStiffness;
            config.noGripSpeed = parrams.noGripSpeed;
            config.perfectVisionAngle = parrams.perfectVisionAngle;
            config.periferalVisionAngle = parrams.periferalVisionAngle;
            config.postLoungeStun = parrams.postLoungeStun;
            config.preLoungeCrouch = parrams.preLoungeCrouch;
            config.preLoungeCrouchMovement = parrams.preLoungeCrouchMovement;
            config.regainFootingCounter = parrams.regainFootingCounter;
            config.riskOfDoubleLoungeDelay = parrams.riskOfDoubleLoungeDelay;
            config.shakePrey = parrams.shakePrey;
            config.smoothenLegMovement = parrams.smoothenLegMovement;
            // The colour is split into three floats and alpha is not kept. ParamsFromConfig
            // rebuilds it with the three-argument Color, which sets alpha to 1.
            config.standardColorB = parrams.standardColor.b;
            config.standardColorG = parrams.standardColor.g;
            config.standardColorR = parrams.standardColor.r;
            config.stepLength = parrams.stepLength;
            // This copy does not survive: SetOtherDefaults, called at the end, sets stunToughness
            // equal to toughness.
            config.stunToughness = parrams.stunToughness;
            config.swimSpeed = parrams.swimSpeed;
            config.tailColorationExponent = parrams.tailColorationExponent;
            config.tailColorationStart = parrams.tailColorationStart;
            config.tailLengthFactor = parrams.tailLengthFactor;
            config.tailSegments = parrams.tailSegments;
            config.tailStiffness = parrams.tailStiffness;
            config.tailStiffnessDecline = parrams.tailStiffnessDecline;
            config.tamingDifficulty = parrams.tamingDifficulty;

            // All six terrain arrays take the length of the params' terrainSpeeds, one slot per
            // accessibility index. The two bool arrays start all false, and only SetOtherDefaults
            // switches chosen indices on.
            config.allowTerrainSpeeds = new bool[parrams.terrainSpeeds.Length];
            config.canDropFromTiles = new bool[parrams.terrainSpeeds.Length];
            config.terrainSpeedsDown = new float[parrams.terrainSpeeds.Length];
            config.terrainSpeedsHorizontal = new float[parrams.terrainSpeeds.Length];
            config.terrainSpeedsSpeed = new float[parrams.terrainSpeeds.Length];
            config.terrainSpeedsUp = new float[parrams.terrainSpeeds.Length];
            // Each SpeedMultiplier is split into four parallel float arrays so the config holds
            // only primitive arrays. ParamsFromConfig reassembles them in the order speed,
            // horizontal, up, down.
            for (int i = 0; i < parrams.terrainSpeeds.Length; i++)
            {
                config.terrainSpeedsDown[i] = parrams.terrainSpeeds[i].down;
                config.terrainSpeedsHorizontal[i] = parrams.terrainSpeeds[i].horizontal;
                config.terrainSpeedsSpeed[i] = parrams.terrainSpeeds[i].speed;
                config.terrainSpeedsUp[i] = parrams.terrainSpeeds[i].up;
            }
            config.toughness = parrams.toughness;
            config.walkBob = parrams.walkBob;
            config.wiggleDelay = parrams.wiggleDelay;
            config.wiggleSpeed = parrams.wiggleSpeed;


            // Vision and water pathing live on the CreatureTemplate rather than the params, so
            // they are read from the template argument; danger still comes from the params.
            config.visualRadius = template.visualRadius;
            config.waterVision = template.waterVision;
            config.throughSurfaceVision = template.throughSurfaceVision;
            config.movementBasedVision = template.movementBasedVision;
            config.waterPathingResistance = template.waterPathingResistance;
            config.danger = parrams.danger;

            // The five relationship arrays are sized to the full StaticWorld creature list and
            // indexed by position in it. Entry j describes the pair made of this template and
            // creatureTemplates[j].
            config.relationshipWithType = new string[StaticWorld.creatureTemplates.Length];
            config.relationshipMeToItType = new int[StaticWorld.creatureTemplates.Length];
            config.relationshipMeToItIntensity = new float[StaticWorld.creatureTemplates.Length];
            config.relationshipItToMeType = new int[StaticWorld.creatureTemplates.Length];
            config.relationshipItToMeIntensity = new float[StaticWorld.creatureTemplates.Length];
            // The outer loop only locates this template's own position i in the static list. If
            // the type is absent, nothing is filled, and the relationship arrays keep null names
            // and zero values.
            for (int i = 0; i < StaticWorld.creatureTemplates.Length; i++)
            {

                if (StaticWorld.creatureTemplates[i].type == template.type)
                {
                    // Assumes template.relationships has one entry per static template. Me-to-it
                    // reads the template's own table at j, and it-to-me reads creature j's table
                    // at this template's position i. Example: with the template at i = 5,
                    // relationshipItToMeType[2] is
                    // creatureTemplates[2].relationships[5].type.Index.
                    for (int j = 0; j < template.relationships.Length; j++)
                    {
                        config.relationshipWithType[j] = StaticWorld.creatureTemplates[j].type.ToString();
                        config.relationshipMeToItType[j] = template.relationships[j].type.Index;
                        config.relationshipMeToItIntensity[j] = template.relationships[j].intensity;
                        config.relationshipItToMeType[j] = StaticWorld.creatureTemplates[j].relationships[i].type.Index;
                        config.relationshipItToMeIntensity[j] = StaticWorld.creatureTemplates[j].relationships[i].intensity;

                    }

                    break;

                }
            }
            // Must run last. SetOtherDefaults reads templateName, toughness and the terrain arrays
            // set above, and overwrites several copied fields such as stunToughness.
            SetOtherDefaults(config);
            return config;

        }

        /// <summary>
        /// Builds LizardBreedParams from a config and also writes template-level settings and
        /// pathing costs into the template argument, so the call changes that template as well as
        /// returning params. The template argument's own type is not consulted: the params' breed
        /// type comes from the templates entry whose name matches config.templateName.
        /// </summary>
        public static LizardBreedParams ParamsFromConfig(LizardConfig config, CreatureTemplate template)
        {
            // Falls back to position 0 when no templates entry has the config's templateName, so
            // an unknown name builds params for the first template's type.
            int templateIndex = 0;


            for (int i = 0; i < templates.Length; i++)
            {
                if (templates[i].type.ToString() == config.templateName)
                {
                    templateIndex = i;
                    break;
                }
            }

            LizardBreedParams parrams = new LizardBreedParams(templates[templateIndex].type);

            parrams.bodyLengthFac = config.bodyLengthFac;
            parrams.bodyRadFac = config.bodyRadFac;
            parrams.pullDownFac = config.pullDownFac;
            parrams.limbThickness = config.limbThickness;
            parrams.aggressionCurveExponent = config.aggressionCurveExponent;
            parrams.attemptBiteRadius = config.attemptBiteRadius;
            parrams.baseSpeed = config.baseSpeed;
            parrams.biteChance = config.biteChance;
            parrams.biteDamage = config.biteDamage;
            parrams.biteDamageChance = config.biteDamageChance;
            parrams.biteDelay = config.biteDelay;
            parrams.biteDominance = config.biteDominance;
            parrams.biteHomingSpeed = config.biteHomingSpeed;
            parrams.biteInFront = config.biteInFront;
            parrams.biteRadBonus = config.biteRadBonus;
            parrams.bodyMass = config.bodyMass;
            parrams.bodySizeFac = config.bodySizeFac;
            parrams.bodyStiffnes = config.bodyStiffnes;
            parrams.canExitLounge = config.canExitLounge;
            parrams.canExitLoungeWarmUp = config.canExitLoungeWarmUp;
            parrams.danger = config.danger;
            parrams.feetDown = config.feetDown;
            parrams.findLoungeDirection = config.findLoungeDirection;
            parrams.floorLeverage = config.floorLeverage;
            parrams.framesBetweenLookFocusChange = config.framesBetweenLookFocusChange;
            parrams.getFreeBiteChance = config.getFreeBiteChance;
            parrams.headGraphics = config.headGraphics;

            parrams.headShieldAngle = config.headShieldAngle;
            parrams.headSize = config.headSize;
            parrams.idleCounterSubtractWhenCloseToIdlePos = config.idleCounterSubtractWhenCloseToIdlePos;
            parrams.jawOpenAngle = config.jawOpenAngle;
            parrams.jawOpenLowerJawFac = config.jawOpenLowerJawFac;
            parrams.jawOpenMoveJawsApart = config.jawOpenMoveJawsApart;
            parrams.legPairDisplacement = config.legPairDisplacement;
            parrams.liftFeet = config.liftFeet;
            parrams.limbGripDelay = config.limbGripDelay;
            parrams.limbQuickness = config.limbQuickness;
            parrams.limbSize = config.limbSize;
            parrams.limbSpeed = config.limbSpeed;
            parrams.loungeDelay = config.loungeDelay;
            parrams.loungeDistance = config.loungeDistance;
            parrams.loungeJumpyness = config.loungeJumpyness;
            parrams.loungeMaximumFrames = config.loungeMaximumFrames;
            parrams.loungePropulsionFrames = config.loungePropulsionFrames;
            parrams.loungeSpeed = config.loungeSpeed;
            parrams.loungeTendensy = config.loungeTendensy;
            parrams.maxMusclePower = config.maxMusclePower;
            parrams.neckStiffness = config.neckStiffness;
            parrams.noGripSpeed = config.noGripSpeed;
            parrams.perfectVisionAngle = config.perfectVisionAngle;
            parrams.periferalVisionAngle = config.periferalVisionAngle;
            parrams.postLoungeStun = config.postLoungeStun;
            parrams.preLoungeCrouch = config.preLoungeCrouch;
            parrams.preLoungeCrouchMovement = config.preLoungeCrouchMovement;
            parrams.regainFootingCounter = config.regainFootingCounter;
            parrams.riskOfDoubleLoungeDelay = config.riskOfDoubleLoungeDelay;
            parrams.shakePrey = config.shakePrey;
            parrams.smoothenLegMovement = config.smoothenLegMovement;
            // The three-argument Unity Color sets alpha to 1, so the rebuilt colour is opaque
            // whatever the original alpha was.
            parrams.standardColor = new Color(config.standardColorR, config.standardColorG, config.standardColorB);
            parrams.stepLength = config.stepLength;
            parrams.stunToughness = config.stunToughness;
            parrams.swimSpeed = config.swimSpeed;
            parrams.tailColorationExponent = config.tailColorationExponent;
            parrams.tailColorationStart = config.tailColorationStart;
            parrams.tailLengthFactor = config.tailLengthFactor;
            parrams.tailSegments = config.tailSegments;
            parrams.tailStiffness = config.tailStiffness;
            parrams.tailStiffnessDecline = config.tailStiffnessDecline;
            parrams.tamingDifficulty = config.tamingDifficulty;

            // The array is sized from the accessibility enum's name count, not from the config.
            // The config's terrain arrays therefore must be no longer than that count, and slots
            // past the config's length keep their default value.
            parrams.terrainSpeeds = new LizardBreedParams.SpeedMultiplier[Enum.GetNames(typeof(AItile.Accessibility)).Length];
            for (int i = 0; i < config.terrainSpeedsDown.Length; i++)
            {
                // The constructor takes speed, horizontal, up, down, matching how ConfigFromParams
                // split the values. Entries for disallowed indices are replaced again further
                // down.
                parrams.terrainSpeeds[i] = new LizardBreedParams.SpeedMultiplier(config.terrainSpeedsSpeed[i], config.terrainSpeedsHorizontal[i], config.terrainSpeedsUp[i], config.terrainSpeedsDown[i]);
            }
            parrams.toughness = config.toughness;
            parrams.walkBob = config.walkBob;
            parrams.wiggleDelay = config.wiggleDelay;
            parrams.wiggleSpeed = config.wiggleSpeed;

            // Tongue settings come from a fixed table keyed by tongueType 1 to 6. A value of 0, or
            // any other value, leaves the tongue fields as the constructor set them. Example:
            // tongueType 4 gives range 440, warm-up 80, 10 segments and a 0.1 chance.
            switch (config.tongueType)
            {
                case 1:
                    parrams.tongue = true;
                    parrams.tongueAttackRange = 160f;
                    parrams.tongueWarmUp = 8;
                    parrams.tongueSegments = 7;
                    parrams.tongueChance = 1f / 3f;
                    break;

                case 2:
                    parrams.tongue = true;
                    parrams.tongueAttackRange = 150f;
                    parrams.tongueWarmUp = 8;
                    parrams.tongueSegments = 7;
                    parrams.tongueChance = 1f / 3f;
                    break;

                case 3:
                    parrams.tongue = true;
                    parrams.tongueAttackRange = 140f;
                    parrams.tongueWarmUp = 10;
                    parrams.tongueSegments = 5;
                    parrams.tongueChance = 1f / 4f;
                    break;

                case 4:
                    parrams.tongue = true;
                    parrams.tongueAttackRange = 440f;
                    parrams.tongueWarmUp = 80;
                    parrams.tongueSegments = 10;
                    parrams.tongueChance = 0.1f;
                    break;

                case 5:
                    parrams.tongue = true;
                    parrams.tongueAttackRange = 350f;
                    parrams.tongueWarmUp = 8;
                    parrams.tongueSegments = 10;
                    parrams.tongueChance = 0.1f;
                    break;

                case 6:
                    parrams.tongue = true;
                    parrams.tongueAttackRange = 440f;
                    parrams.tongueWarmUp = 140;
                    parrams.tongueSegments = 10;
                    parrams.tongueChance = 0.1f;
                    break;
            }

            // These writes go straight to the template argument rather than the returned params,
            // so they take effect on that template even if the params are discarded.
            template.visualRadius = config.visualRadius;
            template.waterVision = config.waterVision;
            template.throughSurfaceVision = config.throughSurfaceVision;
            template.movementBasedVision = config.movementBasedVision;
            template.waterPathingResistance = config.waterPathingResistance;
            template.dangerousToPlayer = config.danger;
            template.wormGrassImmune = config.wormGrassImmune;
            template.meatPoints = config.meatPoints;

            // Tile and connection costs are collected first and written into the template's
            // preference tables after the loop.
            List<TileTypeResistance> tileTypes = new List<TileTypeResistance>();
            List<TileConnectionResistance> tileConnection = new List<TileConnectionResistance>();
            // Walks every terrain index. Only indices 1, 2, 3, 4, 5 and 9 produce tile or
            // connection entries; any other index adds nothing. An allowed index keeps the speed
            // copied from the config earlier.
            for (int i = 0; i < config.allowTerrainSpeeds.Length; i++)
            {

                // In the allowed branch, each handled index gets its tile cost with
                // Legality.Allowed. For indices 1 to 3 the matching connection is added only when
                // canDropFromTiles is set for that index, while indices 4 and 5 always add theirs.
                if (config.allowTerrainSpeeds[i])
                {
                    switch (i)
                    {
                        case 1:

                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Floor, 1f, PathCost.Legality.Allowed));
                            if (config.canDropFromTiles[i])
                            {
                                tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.DropToFloor, 40f, PathCost.Legality.Allowed));
                            }
                            break;

                        case 2:
                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Climb, 1.2f, PathCost.Legality.Allowed));
                            if (config.canDropFromTiles[i])
                            {
                                tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.LizardTurn, 60f, PathCost.Legality.Allowed));
                            }
                            break;

                        case 3:
                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Wall, 2.5f, PathCost.Legality.Allowed));
                            if (config.canDropFromTiles[i])
                            {
                                tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.DropToClimb, 40f, PathCost.Legality.Allowed));
                            }
                            break;

                        case 4:
                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Ceiling, 1f, PathCost.Legality.Allowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.ReachOverGap, 1.1f, PathCost.Legality.Allowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.ReachUp, 1.1f, PathCost.Legality.Allowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.ReachDown, 1.1f, PathCost.Legality.Allowed));
                            break;
                        case 5:
                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Air, 1.2f, PathCost.Legality.Allowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.CeilingSlope, 2f, PathCost.Legality.Allowed));
                            break;
                        case 9:

                            // Index 9 is written as a raw cast of the number. SetOtherDefaults
                            // enables it only for IndigoLizard.
                            tileTypes.Add(new TileTypeResistance((AItile.Accessibility)9, 1f, PathCost.Legality.Allowed));

                            break;
                    }
                } else
                {
                    // This branch repeats the same tile costs with Legality.Unallowed, so a
                    // terrain turned off in the config overrides whatever the template previously
                    // allowed for that tile.
                    switch (i)
                    {
                        case 1:

                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Floor, 1f, PathCost.Legality.Unallowed));
                            if (config.canDropFromTiles[i])
                            {
                                tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.DropToFloor, 40f, PathCost.Legality.Unallowed));
                            }
                            break;

                        case 2:
                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Climb, 1.2f, PathCost.Legality.Unallowed));
                            if (config.canDropFromTiles[i])
                            {
                                tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.LizardTurn, 60f, PathCost.Legality.Unallowed));
                            }
                            break;

                        case 3:
                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Wall, 2.5f, PathCost.Legality.Unallowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.DropToClimb, 40f, PathCost.Legality.Unallowed));
                            if (config.canDropFromTiles[i])
                            {
                                tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.DropToClimb, 40f, PathCost.Legality.Unallowed));
                            }
                            break;

                        case 4:
                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Ceiling, 1f, PathCost.Legality.Unallowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.ReachOverGap, 1.1f, PathCost.Legality.Unallowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.ReachUp, 1.1f, PathCost.Legality.Unallowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.ReachDown, 1.1f, PathCost.Legality.Unallowed));
                            break;
                        case 5:
                            tileTypes.Add(new TileTypeResistance(AItile.Accessibility.Air, 1.2f, PathCost.Legality.Unallowed));
                            tileConnection.Add(new TileConnectionResistance(MovementConnection.MovementType.CeilingSlope, 2f, PathCost.Legality.Unallowed));
                            break;
                        case 9:

                            tileTypes.Add(new TileTypeResistance((AItile.Accessibility)9, 1f, PathCost.Legality.Unallowed));

                            break;
                    }
                    // Every disallowed index, including ones the switch does not handle, has its
                    // speed replaced by a fixed multiplier: 0.1 for speed and 1 for horizontal, up
                    // and down. This discards the value copied from the config.
                    parrams.terrainSpeeds[i] = new LizardBreedParams.SpeedMultiplier(0.1f, 1f, 1f, 1f);
                }
            }


            // Tile preferences and then connection preferences are written to the template.
            for (int i = 0; i < tileTypes.Count; i++)
            {
                // The accessibility value, cast to int, is the position in
                // pathingPreferencesTiles. Tiles that never appeared in tileTypes keep the
                // template's existing cost.
                template.pathingPreferencesTiles[(int)tileTypes[i].accessibility] = tileTypes[i].cost;
                // maxAccessibleTerrain is only ever raised here, never lowered. Example: if it is
                // 3 and an allowed tile has a larger accessibility value, it takes that value; if
                // the same tile is unallowed, it stays at 3.
                if (tileTypes[i].cost.legality == PathCost.Legality.Allowed && template.maxAccessibleTerrain < (int)tileTypes[i].accessibility)
                {
                    template.maxAccessibleTerrain = (int)tileTypes[i].accessibility;
                }
            }
            for (int i = 0; i < tileConnection.Count; i++)
            {
                // Connections are indexed by movement type value, so a later entry for the same
                // movement type overwrites an earlier one.
                template.pathingPreferencesConnections[(int)tileConnection[i].movementType] = tileConnection[i].cost;
            }
            return parrams;
        }


        /// <summary>
        /// Writes every entry of configged into the named pack folder as the entry's templateName
        /// plus .liz2. The path ends in a slash because SaveLizardConfig appends the file name to
        /// it directly. SaveLizardConfig creates the folder if it is missing.
        /// </summary>
        public static void SavePack(string folderName)
        {
            string path = Custom.RootFolderDirectory() + "/LizardCustomizer/LizardPacks/" + folderName + "/";

            for (int i = 0; i < configged.Length; i++)
            {
                SaveLizardConfig(configged[i].templateName, configged[i], path);

            }
        }
        /// <summary>
        /// Loads a pack's files into configged, replacing only the entries whose template name
        /// matches a file. A missing pack folder returns before anything is read.
        /// </summary>
        public static void LoadPack(string folderName)
        {
            string path = Custom.RootFolderDirectory() + "/LizardCustomizer/LizardPacks/" + folderName;
            if (!Directory.Exists(path)) return;

            DirectoryInfo dir = new DirectoryInfo(path);
            FileInfo[] lizFiles = dir.GetFiles("*.liz");
            FileInfo[] liz2Files = dir.GetFiles("*.liz2");

            // Every .liz2 file is included. A .liz file is added only when no .liz2 file shares
            // its base name, so each lizard is loaded once and the JSON form wins.
            List<FileInfo> packFiles = new List<FileInfo>();

            for (int i = 0; i < liz2Files.Length; i++)
            {
                packFiles.Add(liz2Files[i]);
            }
            for (int i = 0; i < lizFiles.Length; i++)
            {
                bool hasLiz2 = false;
                // Cuts the four-character ".liz" suffix: "BlueLizard.liz" gives "BlueLizard",
                // which is then compared with each .liz2 name minus its five-character suffix.
                string baseName = lizFiles[i].Name.Substring(0, lizFiles[i].Name.Length - 4);
                for (int j = 0; j < liz2Files.Length; j++)
                {
                    if (liz2Files[j].Name.Substring(0, liz2Files[j].Name.Length - 5) == baseName)
                    {
                        hasLiz2 = true;
                        break;
                    }
                }
                if (!hasLiz2) packFiles.Add(lizFiles[i]);
            }


            foreach (FileInfo file in packFiles)
            {


                // The suffix length is picked from the last character. "BlueLizard.liz2" ends in
                // '2', so 5 characters are cut; "BlueLizard.liz" loses 4. Both give "BlueLizard".
                string name = file.Name.Substring(0, file.Name.Length - (file.Name[file.Name.Length - 1] == '2' ? 5 : 4));
                for (int i = 0; i < templates.Length; i++)
                {
                    if (name == templates[i].type.ToString())
                    {
                        // LoadLizardConfig gets the folder with a trailing slash and itself
                        // prefers the .liz2 file. A file whose name matches no template is
                        // ignored, and a load that yields no config stores null in configged[i].
                        configged[i] = LoadLizardConfig(name, path + "/");
                    }
                }

            }
        }
        /// <summary>
        /// Rebuilds lizardPacksList from the subfolders of the pack root, creating the root if it
        /// is missing. Example: two folders give Default = 0, then the first folder = 1 and the
        /// second = 2.
        /// </summary>
        public static void GetAllPacks()
        {
            string path = Custom.RootFolderDirectory() + "/LizardCustomizer/LizardPacks";

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            DirectoryInfo dir = new DirectoryInfo(path);
            DirectoryInfo[] packDirs = dir.GetDirectories();
            lizardPacksList = new List<ListItem>();
            lizardPacksList.Add(new ListItem("Default", 0));

            int i = 1;
            foreach (DirectoryInfo packDir in packDirs)
            {
                lizardPacksList.Add(new ListItem(packDir.Name, i));
                i++;
            }

        }

        /// <summary>
        /// Returns the slot for a named extra-data entry in configged[liz], adding the slot when
        /// the name is new. extraDataName and extraData are parallel arrays and are replaced rather
        /// than resized, so a reference held to the old arrays no longer sees new entries.
        /// </summary>
        public static int IndexOfExtra(int liz, string name)
        {
            int index = -1;
            int oldLength;
            // A failure reading the name array, such as a null array, is logged and treated as an
            // empty list.
            try
            {
                oldLength = configged[liz].extraDataName.Length;
            }
            catch (Exception e)
            {
                oldLength = 0;
                Debug.LogError(e);
            };

            // There is no break, so if a name appears more than once, the last matching slot is
            // returned.
            for (int i = 0; i < oldLength; i++)
            {
                if (configged[liz].extraDataName[i] == name)
                {
                    index = i;
                }
            }
            // Grows both arrays by one. Example: with names a and b and a request for c, both
            // arrays become length 3, c goes in slot 2, and 2 is returned.
            if (index == -1)
            {
                string[] newNames = new string[oldLength + 1];
                string[] newData = new string[oldLength + 1];

                for (int i = 0; i < oldLength; i++)
                {
                    newNames[i] = configged[liz].extraDataName[i];
                    newData[i] = configged[liz].extraData[i];
                }
                newNames[oldLength] = name;
                newData[oldLength] = "";
                // Each add-on receives the value returned by the one before it, starting from an
                // empty string, so later add-ons can override or extend earlier defaults.
                for (int i = 0; i < LizardCustomizer.addOns.Count; i++)
                {
                    newData[oldLength] = LizardCustomizer.addOns[i].SetDefaults(liz, name, newData[oldLength]);
                }
                configged[liz].extraDataName = newNames;
                configged[liz].extraData = newData;

                index = oldLength;
            }

            return index;
        }

        /// <summary>
        /// Flat copy of one lizard breed's settings. [Serializable] lets BinaryFormatter read .liz
        /// files into it, and JsonUtility writes its public fields as .liz2 JSON.
        /// </summary>
        [Serializable]
        public class LizardConfig
        {
            /// <summary>
            /// Set from the template type's name by ConfigFromParams and replaced with the file
            /// name on load. ParamsFromConfig and SetOtherDefaults choose their behaviour by
            /// comparing against it.
            /// </summary>
            public string templateName;

            /// <summary>
            /// SetOtherDefaults sets this true, and LoadLizardConfig clears it when the file name
            /// matches an entry in NewLizards.
            /// </summary>
            public bool dontOverride = false;
            public bool overrideNewLizard = false;
            //Stats
            public float toughness;
            public float stunToughness;
            public float tamingDifficulty = 1;

            //Speed
            public float baseSpeed;

            //Body Dimensions
            public float bodyLengthFac;
            public float bodyRadFac;
            public float pullDownFac;
            public float limbThickness;
            public int legs;

            //Bite
            public float biteDamage;
            public float biteDamageChance;
            public int biteDelay;
            public float biteInFront;
            public float biteRadBonus;
            public float biteHomingSpeed;
            public float biteChance;
            public float attemptBiteRadius;
            public float getFreeBiteChance;
            public float aggressionCurveExponent = 0.925f;

            //Color
            public float standardColorR;
            public float standardColorG;
            public float standardColorB;

            //Terrain Speeds
            public bool[] allowTerrainSpeeds;
            public bool[] canDropFromTiles;
            public float[] terrainSpeedsSpeed;
            public float[] terrainSpeedsHorizontal;
            public float[] terrainSpeedsUp;
            public float[] terrainSpeedsDown;

            public float waterFriction = 0.92f;
            public float bodyMass;
            public float bodySizeFac;
            public float floorLeverage;
            public float maxMusclePower;
            public float wiggleSpeed;
            public int wiggleDelay;
            public float bodyStiffnes;

            //Swim
            public float swimSpeed;

            //Behavior
            public int idleCounterSubtractWhenCloseToIdlePos;
            public bool canExitLounge;
            public bool canExitLoungeWarmUp;
            public float findLoungeDirection;
            public float loungeDistance;
            public int preLoungeCrouch;
            public float preLoungeCrouchMovement;
            public float loungeSpeed;
            public int loungePropulsionFrames;
            public int loungeMaximumFrames;
            public float loungeJumpyness;
            public int loungeDelay;
            public float riskOfDoubleLoungeDelay;
            public int shakePrey = 100;
            public int postLoungeStun;
            public float loungeTendensy;
            public float danger;
            public float waterPathingResistance;
            public float biteDominance;

            //Tracker
            public float perfectVisionAngle;
            public float periferalVisionAngle;
            public float visualRadius;
            public float waterVision;
            public float throughSurfaceVision;
            public float movementBasedVision;
            public int framesBetweenLookFocusChange;

            //Animation
            public float limbSize;
            public float stepLength;
            public float liftFeet;
            public float feetDown;
            public float noGripSpeed;
            public float limbSpeed;
            public float limbQuickness;
            public int limbGripDelay;
            public bool smoothenLegMovement;
            public float legPairDisplacement;
            public int regainFootingCounter;
            public float walkBob;
            public int tailSegments;
            public float tailLengthFactor;
            public float tailStiffness;
            public float tailStiffnessDecline;
            public float tailColorationStart;
            public float tailColorationExponent;
            public float headSize;
            public float headShieldAngle;
            public float neckStiffness;
            public float jawOpenAngle;
            public float jawOpenLowerJawFac;
            public float jawOpenMoveJawsApart;
            /// <summary>
            /// ConfigFromParams and ParamsFromConfig assign this array by reference, so a config
            /// and its params share one array until either field is reassigned.
            /// </summary>
            public int[] headGraphics = new int[5];

            // Hue/Saturation/Lightness
            public float hueBaseValue;
            public float hueMaxDeviationValue;
            public float lightnessBaseValue;
            public float lightnessCurve;

            /// <summary>
            /// True by its initializer. SetOtherDefaults only ever sets it false, for WhiteLizard,
            /// BlackLizard, EelLizard, ZoopLizard and TrainLizard.
            /// </summary>
            public bool allowColorVariation = true;

            public bool antennas;
            public bool camo;
            public bool leap;
            public bool spit;
            public bool swim;
            public bool hearing;
            public bool wormGrassImmune;
            public bool grabbable;

            /// <summary>
            /// skinType and tongueType are small codes. SetOtherDefaults resets both to 0 before a
            /// breed may set them, and ParamsFromConfig reads tongueType through its table for
            /// codes 1 to 6.
            /// </summary>
            public int skinType = 2;

            public int tongueType;

            /// <summary>
            /// Thirteen parallel cosmetic slots, each with a chance and a count. SetOtherDefaults
            /// resets them all to count 0 and chance 0.5, then raises counts for the slots each
            /// breed uses.
            /// </summary>
            public float[] cosmeticChance = new float[13];
            public int[] cosmeticMulti = new int[13];

            public bool geckoTail;
            public bool allowBodyColor;
            public float bodyColorR;
            public float bodyColorG;
            public float bodyColorB;
            public bool allowFaceColor;
            public float faceColorR;
            public float faceColorG;
            public float faceColorB;
            public float hearingMultiplier = 1f;

            public string frillPattern = "";
            public string voice = "";

            /// <summary>
            /// Parallel arrays indexed by position in StaticWorld.creatureTemplates and filled by
            /// ConfigFromParams. Relationship types are held by their Index number rather than
            /// their name.
            /// </summary>
            public string[] relationshipWithType = new string[0];
            public int[] relationshipMeToItType = new int[0];
            public float[] relationshipMeToItIntensity = new float[0];
            public int[] relationshipItToMeType = new int[0];
            public float[] relationshipItToMeIntensity = new float[0];

            /// <summary>
            /// Written to template.meatPoints by ParamsFromConfig. SetOtherDefaults resets it to 6
            /// before any breed-specific value.
            /// </summary>
            public int meatPoints = 6;

            /// <summary>
            /// Parallel name and value arrays for add-on data, grown one slot at a time by
            /// IndexOfExtra.
            /// </summary>
            public string[] extraDataName = new string[0];
            public string[] extraData = new string[0];

            /// <summary>
            /// Stamped with LizardCustomizer.version by SetOtherDefaults.
            /// </summary>
            public string version = "";

            /// <summary>
            /// Filled on load from the matching NewLizards entry; it stays false otherwise.
            /// </summary>
            public bool hasAtlas = false;

        }

        /// <summary>
        /// Restricts what BinaryFormatter may create while reading a .liz file: LizardConfig itself
        /// by full name, plus primitive types, string, and arrays of these. Any other type name, or
        /// one that cannot be resolved, throws SerializationException and ends the load.
        /// </summary>
        private sealed class LizardConfigBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(LizardConfig).FullName) return typeof(LizardConfig);

                // Passing false makes an unresolvable name return null instead of throwing, which
                // then falls through to the exception below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null)
                {
                    // Arrays are judged by their element type, so float[] and string[] fields pass
                    // while arrays of any other element type are refused.
                    Type element = type.IsArray ? type.GetElementType() : type;
                    if (element.IsPrimitive || element == typeof(string)) return type;
                }
                throw new SerializationException("Unexpected type in lizard file: " + typeName);
            }
        }

        /// <summary>
        /// Writes one config as indented JSON to fileName plus .liz2, in the Lizards folder by
        /// default or in newPath when one is given. newPath is joined directly to the file name, so
        /// it needs a trailing separator. The target folder is created if absent, and an existing
        /// file is overwritten.
        /// </summary>
        public static void SaveLizardConfig(string fileName, LizardConfig config, string newPath = "", bool saveEvenIfUnedited = false)
        {
            string fileStartPath = Custom.RootFolderDirectory() + "/LizardCustomizer/Lizards/" + fileName + ".liz2";

            string dirPath = Custom.RootFolderDirectory() + "/LizardCustomizer/Lizards";

            if(newPath != "")
            {
                fileStartPath = newPath + fileName + ".liz2";
                dirPath = newPath;
            }



            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            File.WriteAllText(fileStartPath, JsonUtility.ToJson(config, true));
            Debug.Log("Saved " + fileName);
        }

        /// <summary>
        /// Reads one config by name, preferring the .liz2 JSON file and falling back to the binary
        /// .liz file. It returns null and logs an error when neither yields a config.
        /// </summary>
        public static LizardConfig LoadLizardConfig(string fileName, string newPath = "")
        {

            string fileStartPath = Custom.RootFolderDirectory() + "/LizardCustomizer/Lizards/" + fileName + ".liz";

            if (newPath != "")
            {
                fileStartPath = newPath + fileName + ".liz";
            }

            LizardConfig config = null;

            // Appending "2" turns the .liz path into the .liz2 path, so the JSON file wins
            // whenever both exist.
            if (File.Exists(fileStartPath + "2"))
            {
                string json = File.ReadAllText(fileStartPath + "2");

                config = JsonUtility.FromJson<LizardConfig>(json);
            }
            else if (File.Exists(fileStartPath))
            {
                // With this binder, a file holding any type the binder refuses throws out of this
                // method instead of returning null.
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new LizardConfigBinder();

                // The using declaration closes the stream even if Deserialize throws.
                using FileStream dataFile = new FileStream(fileStartPath, FileMode.Open);

                // The as cast yields null when the stream holds a different type, which then
                // reaches the not-found branch below.
                config = bf.Deserialize(dataFile) as LizardConfig;

                dataFile.Close();
            }

            if (config != null)
            {
                Debug.Log("Load " + fileName);

                // The stored name is replaced by the file name, so a renamed file loads as the
                // lizard it is now named after.
                config.templateName = fileName;

                // A name matching a NewLizards entry copies its hasAtlas flag and clears
                // dontOverride. Only the first match is used.
                for (int i = 0; i < NewLizards.newLizards.Count; i++)
                {
                    if (NewLizards.newLizards[i].name == fileName)
                    {
                        config.hasAtlas = NewLizards.newLizards[i].hasAtlas;
                        config.dontOverride = false;
                        break;
                    }
                }
                return config;
            }
            else
            {
                Debug.LogError("Save " + fileName + " file not found in " + fileStartPath);
                return null;
            }
        }

        /// <summary>
        /// True when either the .liz or the .liz2 file exists for the name, using the same path
        /// rules as LoadLizardConfig.
        /// </summary>
        public static bool SaveExists(string fileName, string newPath = "")
        {
            string fileStartPath = Custom.RootFolderDirectory() + "/LizardCustomizer/Lizards/" + fileName + ".liz";

            if (newPath != "")
            {
                fileStartPath = newPath + fileName + ".liz";
            }

            return File.Exists(fileStartPath) || File.Exists(fileStartPath+"2");
        }

        /// <summary>
        /// Fills, per breed, the settings LizardBreedParams does not carry, choosing the breed by
        /// templateName. It assumes allowTerrainSpeeds and canDropFromTiles already exist and reach
        /// every index a branch uses, up to 9 for IndigoLizard. It only sets terrain entries to
        /// true, never clearing any, and add-ons run last.
        /// </summary>
        public static void SetOtherDefaults(LizardConfig config)
        {
            // Marks the config as generated from defaults; LoadLizardConfig clears this for names
            // found in NewLizards.
            config.dontOverride = true;
            config.overrideNewLizard = false;
            config.version = LizardCustomizer.version;

            config.hearingMultiplier = 1f;

            // Replaces any copied stunToughness, so both values start equal.
            config.stunToughness = config.toughness;

            //Vanilla Moddings
            config.geckoTail = false;
            config.allowBodyColor = false;
            config.bodyColorR = 1f;
            config.bodyColorG = 1f;
            config.bodyColorB = 1f;
            config.allowFaceColor = false;
            config.faceColorR = 0.1f;
            config.faceColorG = 0.1f;
            config.faceColorB = 0.1f;
            // A tongueType of 0 leaves ParamsFromConfig's tongue fields untouched unless a breed
            // below sets a code.
            config.tongueType = 0;
            config.skinType = 0;
            config.meatPoints = 6;
            // Defaults to 4 legs; only EelLizard (2) and SpitLizard (6) change it below.
            config.legs = 4;

            //Cosmetics

            for (int i = 0; i < config.cosmeticMulti.Length; i++)
            {
                // Every cosmetic slot is reset before the breed blocks add to the counts, so
                // running this again on the same config does not pile counts up.
                config.cosmeticMulti[i] = 0;
                config.cosmeticChance[i] = 0.5f;
            }

            //DingoFrills
            if (config.templateName != CreatureTemplate.Type.WhiteLizard.ToString())
            {
                // This shared block runs for every template except WhiteLizard, before the
                // breed-specific branch. Slot 3 is set to 1 and then incremented, ending at count
                // 2 with chance 0.1, since the later chance overwrites 0.35. Slots 4, 1 and 5 each
                // go from 0 to 1.
                config.cosmeticMulti[2] = 1;
                config.cosmeticChance[2] = 0.4f;

                config.cosmeticMulti[8] = 1;
                config.cosmeticChance[8] = 0.3f;

                //Tail's
                config.cosmeticMulti[3] = 1;
                config.cosmeticChance[3] = 0.35f;
                config.cosmeticMulti[4]++;
                config.cosmeticChance[4] = 0.14f;


                config.cosmeticMulti[3]++;
                config.cosmeticChance[3] = 0.1f;

                //Gills
                config.cosmeticMulti[1]++;
                config.cosmeticChance[1] = 0.07f;

                //TailSpikes
                config.cosmeticMulti[5]++;
                config.cosmeticChance[5] = 0.14f;
            }


            if (config.templateName == CreatureTemplate.Type.GreenLizard.ToString())
            {
                // Breed branches add to the shared counts rather than replace them. Example for
                // GreenLizard: slot 4 is 1 after the shared block and becomes 2 with chance 0.5.
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;

                config.canDropFromTiles[1] = true;
                config.canDropFromTiles[2] = true;


                config.hueBaseValue = 0.32f;
                config.hueMaxDeviationValue = 0.1f;
                config.lightnessBaseValue = 0.5f;
                config.lightnessCurve = 0.1f;

                config.wormGrassImmune = true;

                config.cosmeticMulti[4]++;
                config.cosmeticChance[4] = 0.5f;

                config.meatPoints = 8;
            }
            else if (config.templateName == CreatureTemplate.Type.YellowLizard.ToString())
            {
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;

                config.canDropFromTiles[1] = true;
                config.canDropFromTiles[3] = true;


                config.hueBaseValue = 0.1f;
                config.hueMaxDeviationValue = 0.05f;
                config.lightnessBaseValue = 0.5f;
                config.lightnessCurve = 0.1f;

                config.antennas = true;
                config.cosmeticMulti[4]++;
                config.cosmeticChance[4] = 0.34f;
            }
            else if (config.templateName == CreatureTemplate.Type.BlueLizard.ToString())
            {
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;
                config.allowTerrainSpeeds[4] = true;
                config.allowTerrainSpeeds[5] = true;

                config.canDropFromTiles[1] = true;
                config.canDropFromTiles[3] = true;

                config.hueBaseValue = 0.57f;
                config.hueMaxDeviationValue = 0.08f;
                config.lightnessBaseValue = 0.5f;
                config.lightnessCurve = 0.1f;

                config.meatPoints = 5;
                config.tongueType = 3;
            }
            else if (config.templateName == CreatureTemplate.Type.WhiteLizard.ToString())
            {
                // WhiteLizard skipped the shared block, so each cosmetic slot it increments goes
                // from 0 to 1.
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;
                config.allowTerrainSpeeds[4] = true;

                config.canDropFromTiles[1] = true;
                config.canDropFromTiles[3] = true;

                config.camo = true;
                config.tongueType = 4;
                config.allowColorVariation = false;


                config.cosmeticMulti[1]++;
                config.cosmeticChance[1] = 0.2f;
                config.cosmeticMulti[4]++;
                config.cosmeticChance[4] = 0.2f;

                config.cosmeticMulti[3]++;
                config.cosmeticChance[3] = 0.1f;
                config.cosmeticMulti[2]++;
                config.cosmeticChance[2] = 0.1f;

                config.cosmeticMulti[8]++;
                config.cosmeticChance[8] = 0.5f;

                config.allowBodyColor = true;
                config.bodyColorR = 1f;
                config.bodyColorG = 1f;
                config.bodyColorB = 1f;
                config.allowFaceColor = true;
                config.faceColorR = 0f;
                config.faceColorG = 0f;
                config.faceColorB = 0f;
            }
            else if (config.templateName == CreatureTemplate.Type.RedLizard.ToString())
            {
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;

                config.canDropFromTiles[3] = true;


                config.hueBaseValue = 0.0025f;
                config.hueMaxDeviationValue = 0.02f;
                config.lightnessBaseValue = 0.5f;
                config.lightnessCurve = 0.1f;

                config.spit = true;

                //Eye Cosmetics
                config.cosmeticMulti[3]++;
                // These counts stack on the shared block: slot 3 ends at 3, slots 5 and 8 at 2,
                // and slot 6 at 1.
                config.cosmeticChance[3] = 0.9f;
                config.cosmeticMulti[5]++;
                config.cosmeticChance[5] = 0.9f;
                config.cosmeticMulti[8]++;
                config.cosmeticChance[8] = 0.34f;
                config.cosmeticMulti[6]++;
                config.cosmeticChance[6] = 0.34f;

                config.tongueType = 5;
                config.meatPoints = 9;
            }
            else if (config.templateName == CreatureTemplate.Type.CyanLizard.ToString())
            {
                config.geckoTail = true;
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;
                config.allowTerrainSpeeds[4] = true;
                config.allowTerrainSpeeds[5] = true;

                config.canDropFromTiles[1] = true;
                config.canDropFromTiles[3] = true;

                config.hueBaseValue = 0.49f;
                config.hueMaxDeviationValue = 0.04f;
                config.lightnessBaseValue = 0.5f;
                config.lightnessCurve = 0.1f;

                config.leap = true;

                config.tongueType = 1;

                config.skinType = 3;

                //Scale Helmet
                config.cosmeticMulti[10]++;
                config.cosmeticChance[10] = 0.75f;

                //Eye Cosmetics
                config.cosmeticMulti[8]++;
                config.cosmeticChance[8] = 0.5f;

                config.cosmeticMulti[7]++;
                config.cosmeticChance[7] = 0.5f;
            }
            else if (config.templateName == CreatureTemplate.Type.Salamander.ToString())
            {
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;

                config.canDropFromTiles[3] = true;

                config.hueBaseValue = 0.9f;
                config.hueMaxDeviationValue = 0.15f;
                config.lightnessBaseValue = 0.4f;
                config.lightnessCurve = 0.2f;

                config.swim = true;

                config.tongueType = 2;
                config.skinType = 2;

                config.cosmeticMulti[0]++;
                config.cosmeticChance[0] = 1f;
            }
            else if (config.templateName == CreatureTemplate.Type.BlackLizard.ToString())
            {
                // BlackLizard, like EelLizard, ZoopLizard, SpitLizard and IndigoLizard below, sets
                // no hue or lightness values, so those keep whatever the config already held.
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;

                config.canDropFromTiles[3] = true;

                config.hearing = true;
                config.allowColorVariation = false;

                config.skinType = 4;

                config.cosmeticMulti[9]++;
                config.cosmeticChance[9] = 1f;
            }
            else if (config.templateName == "EelLizard")
            {
                // These names are compared as literal strings. A template whose name differs in
                // any way falls through to the final else branch.
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;
                config.allowTerrainSpeeds[4] = true;
                config.allowTerrainSpeeds[5] = true;

                config.canDropFromTiles[1] = true;
                config.canDropFromTiles[3] = true;

                config.allowColorVariation = false;

                config.swim = true;
                config.legs = 2;

                config.cosmeticMulti[0]++;
                config.cosmeticChance[0] = 1f;

                config.cosmeticMulti[7]++;
                config.cosmeticChance[7] = 1f;

                config.cosmeticMulti[3]++;
                config.cosmeticChance[3] = 1f / 4f;
                config.cosmeticMulti[6]++;
                config.cosmeticChance[6] = 1f / 4f;

                config.cosmeticMulti[4]++;
                config.cosmeticChance[4] = 3f / 4f;

                config.cosmeticMulti[8]++;
                config.cosmeticChance[8] = 3f / 4f;

                config.tongueType = 3;
                config.meatPoints = 5;
            }
            else if (config.templateName == "ZoopLizard")
            {
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;

                config.canDropFromTiles[3] = true;

                config.cosmeticMulti[10]++;
                config.cosmeticChance[10] = 0.175f;
                config.cosmeticMulti[5]++;
                config.cosmeticChance[5] = 0.825f;

                config.cosmeticMulti[8]++;
                config.cosmeticChance[8] = 1f;

                config.skinType = 8;
                config.allowColorVariation = false;

                config.tongueType = 6;
                config.meatPoints = 2;
            }
            else if (config.templateName == "SpitLizard")
            {
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;

                config.canDropFromTiles[1] = true;
                config.canDropFromTiles[2] = true;
                config.wormGrassImmune = true;
                config.meatPoints = 10;
                config.legs = 6;
                config.spit = true;
                config.skinType = 7;
                config.cosmeticMulti[11]++;
                config.cosmeticChance[11] = 0.60f;

                config.cosmeticMulti[1]++;
                config.cosmeticChance[1] = 1f / 30f;
                // Slot 8 rises by two, from 1 after the shared block to 3.
                config.cosmeticMulti[8]+=2;
                config.cosmeticChance[8] = 0.7f;
            }
            else if (config.templateName == "TrainLizard")
            {
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;

                config.canDropFromTiles[3] = true;

                config.allowColorVariation = false;

                config.hueBaseValue = 0.0025f;
                config.hueMaxDeviationValue = 0.02f;
                config.lightnessBaseValue = 0.5f;
                config.lightnessCurve = 0.1f;

                //Eye Cosmetics
                config.cosmeticMulti[3]++;
                config.cosmeticChance[3] = 0.9f;
                config.cosmeticMulti[5]++;
                config.cosmeticChance[5] = 0.9f;
                config.cosmeticMulti[8]++;
                config.cosmeticChance[8] = 0.34f;
                config.cosmeticMulti[6]++;
                config.cosmeticChance[6] = 0.34f;

                config.meatPoints = 9;
            }
            else if (config.templateName == "IndigoLizard")
            {
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;

                // Index 9 is the raw accessibility slot that ParamsFromConfig handles with a cast,
                // so the terrain arrays need at least 10 entries for IndigoLizard.
                config.allowTerrainSpeeds[9] = true;

                config.canDropFromTiles[1] = true;
                config.canDropFromTiles[2] = true;
            }
            else
            {
                // Any name not matched above gets terrain indices 1 to 3, drops on index 3, and
                // the hue and lightness values below.
                config.allowTerrainSpeeds[1] = true;
                config.allowTerrainSpeeds[2] = true;
                config.allowTerrainSpeeds[3] = true;

                config.canDropFromTiles[3] = true;

                config.hueBaseValue = 0.87f;
                config.hueMaxDeviationValue = 0.1f;
                config.lightnessBaseValue = 0.5f;
                config.lightnessCurve = 0.1f;
            }

            // Add-ons run after all built-in defaults, in list order, so a later add-on's values
            // win.
            for (int i = 0; i < LizardCustomizer.addOns.Count; i++)
            {
                LizardCustomizer.addOns[i].SetOtherDefaults(config);
            }
        }


        /// <summary>
        /// Logs a template's params and vision settings as lines of the form name = value followed
        /// by "f;", bracketed by Start and End lines that name the type, so the output reads like
        /// assignment statements.
        /// </summary>
        public static void PrintParams(LizardBreedParams parrams, CreatureTemplate template)
        {
            Debug.Log("Start " + template.type.ToString());

            Debug.Log("breedParams.aggressionCurveExponent = " + parrams.aggressionCurveExponent + "f;");
            Debug.Log("breedParams.attemptBiteRadius = " + parrams.attemptBiteRadius + "f;");
            Debug.Log("breedParams.baseSpeed = " + parrams.baseSpeed + "f;");
            Debug.Log("breedParams.biteChance = " + parrams.biteChance + "f;");
            Debug.Log("breedParams.biteDamage = " + parrams.biteDamage + "f;");
            Debug.Log("breedParams.biteDamageChance = " + parrams.biteDamageChance + "f;");
            Debug.Log("breedParams.biteDelay = " + parrams.biteDelay + "f;");
            Debug.Log("breedParams.biteDominance = " + parrams.biteDominance + "f;");
            Debug.Log("breedParams.biteHomingSpeed = " + parrams.biteHomingSpeed + "f;");
            Debug.Log("breedParams.biteInFront = " + parrams.biteInFront + "f;");
            Debug.Log("breedParams.biteRadBonus = " + parrams.biteRadBonus + "f;");
            Debug.Log("breedParams.bodyMass = " + parrams.bodyMass + "f;");
            Debug.Log("breedParams.bodySizeFac = " + parrams.bodySizeFac + "f;");
            Debug.Log("breedParams.bodyStiffnes = " + parrams.bodyStiffnes + "f;");
            Debug.Log("breedParams.canExitLounge = " + parrams.canExitLounge + "f;");
            Debug.Log("breedParams.canExitLoungeWarmUp = " + parrams.canExitLoungeWarmUp + "f;");
            Debug.Log("breedParams.feetDown = " + parrams.feetDown + "f;");
            Debug.Log("breedParams.findLoungeDirection = " + parrams.findLoungeDirection + "f;");
            Debug.Log("breedParams.floorLeverage = " + parrams.floorLeverage + "f;");
            Debug.Log("breedParams.framesBetweenLookFocusChange = " + parrams.framesBetweenLookFocusChange + ";");
            Debug.Log("breedParams.getFreeBiteChance = " + parrams.getFreeBiteChance + "f;");
            Debug.Log("breedParams.headGraphics = " + parrams.headGraphics + "f;");
            Debug.Log("breedParams.headShieldAngle = " + parrams.headShieldAngle + "f;");
            Debug.Log("breedParams.headSize = " + parrams.headSize + "f;");
            Debug.Log("breedParams.idleCounterSubtractWhenCloseToIdlePos = " + parrams.idleCounterSubtractWhenCloseToIdlePos + ";");
            Debug.Log("breedParams.jawOpenAngle = " + parrams.jawOpenAngle + "f;");
            Debug.Log("breedParams.jawOpenLowerJawFac = " + parrams.jawOpenLowerJawFac + "f;");
            Debug.Log("breedParams.jawOpenMoveJawsApart = " + parrams.jawOpenMoveJawsApart + "f;");
            Debug.Log("breedParams.legPairDisplacement = " + parrams.legPairDisplacement + "f;");
            Debug.Log("breedParams.liftFeet = " + parrams.liftFeet + "f;");
            Debug.Log("breedParams.limbGripDelay = " + parrams.limbGripDelay + "f;");
            Debug.Log("breedParams.limbQuickness = " + parrams.limbQuickness + "f;");
            Debug.Log("breedParams.limbSize = " + parrams.limbSize + "f;");
            Debug.Log("breedParams.limbSpeed = " + parrams.limbSpeed + "f;");
            Debug.Log("breedParams.loungeDelay = " + parrams.loungeDelay + "f;");
            Debug.Log("breedParams.loungeDistance = " + parrams.loungeDistance + "f;");
            Debug.Log("breedParams.loungeJumpyness = " + parrams.loungeJumpyness + "f;");
            Debug.Log("breedParams.loungeMaximumFrames = " + parrams.loungeMaximumFrames + ";");
            Debug.Log("breedParams.loungePropulsionFrames = " + parrams.loungePropulsionFrames + ";");
            Debug.Log("breedParams.loungeSpeed = " + parrams.loungeSpeed + "f;");
            Debug.Log("breedParams.loungeTendensy = " + parrams.loungeTendensy + "f;");
            Debug.Log("breedParams.maxMusclePower = " + parrams.maxMusclePower + "f;");
            Debug.Log("breedParams.neckStiffness = " + parrams.neckStiffness + "f;");
            Debug.Log("breedParams.noGripSpeed = " + parrams.noGripSpeed + "f;");
            Debug.Log("breedParams.perfectVisionAngle = " + parrams.perfectVisionAngle + "f;");
            Debug.Log("breedParams.periferalVisionAngle = " + parrams.periferalVisionAngle + "f;");
            Debug.Log("breedParams.postLoungeStun = " + parrams.postLoungeStun + "f;");
            Debug.Log("breedParams.preLoungeCrouch = " + parrams.preLoungeCrouch + "f;");
            Debug.Log("breedParams.preLoungeCrouchMovement = " + parrams.preLoungeCrouchMovement + "f;");
            Debug.Log("breedParams.regainFootingCounter = " + parrams.regainFootingCounter + "f;");
            Debug.Log("breedParams.riskOfDoubleLoungeDelay = " + parrams.riskOfDoubleLoungeDelay + "f;");
            Debug.Log("breedParams.shakePrey = " + parrams.shakePrey + "f;");
            Debug.Log("breedParams.smoothenLegMovement = " + parrams.smoothenLegMovement + "f;");
            Debug.Log("breedParams.standardColorB = " + parrams.standardColor.b + "f;");
            Debug.Log("breedParams.standardColorG = " + parrams.standardColor.g + "f;");
            Debug.Log("breedParams.standardColorR = " + parrams.standardColor.r + "f;");
            Debug.Log("breedParams.stepLength = " + parrams.stepLength + "f;");
            Debug.Log("breedParams.stunToughness = " + parrams.stunToughness + "f;");
            Debug.Log("breedParams.swimSpeed = " + parrams.swimSpeed + "f;");
            Debug.Log("breedParams.tailColorationExponent = " + parrams.tailColorationExponent + "f;");
            Debug.Log("breedParams.tailColorationStart = " + parrams.tailColorationStart + "f;");
            Debug.Log("breedParams.tailLengthFactor = " + parrams.tailLengthFactor + "f;");
            Debug.Log("breedParams.tailSegments = " + parrams.tailSegments + "f;");
            Debug.Log("breedParams.tailStiffness = " + parrams.tailStiffness + "f;");
            Debug.Log("breedParams.tailStiffnessDecline = " + parrams.tailStiffnessDecline + "f;");
            Debug.Log("breedParams.tamingDifficulty = " + parrams.tamingDifficulty + "f;");
            Debug.Log("breedParams.toughness = " + parrams.toughness + "f;");
            Debug.Log("breedParams.walkBob = " + parrams.walkBob + "f;");
            Debug.Log("breedParams.wiggleDelay = " + parrams.wiggleDelay + "f;");
            Debug.Log("breedParams.wiggleSpeed = " + parrams.wiggleSpeed + "f;");
            Debug.Log("//TemplateStuff");
            // Values from here on come from the template rather than the params, except danger.
            Debug.Log("breedParams.visualRadius = " + template.visualRadius + "f;");
            Debug.Log("breedParams.waterVision = " + template.waterVision + "f;");
            Debug.Log("breedParams.throughSurfaceVision = " + template.throughSurfaceVision + "f;");
            Debug.Log("breedParams.movementBasedVision = " + template.movementBasedVision + "f;");
            Debug.Log("breedParams.waterPathingResistance = " + template.waterPathingResistance + "f;");
            Debug.Log("breedParams.danger = " + parrams.danger + "f;");

            Debug.Log("End " + template.type.ToString());
        }
    }
}
