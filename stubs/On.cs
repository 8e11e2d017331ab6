// Stand-in for the hook library's generated On.* hook events: not the real library.
// Each event adds a handler to a HookPoint that the stand-in's own method runs through.
using System.Collections.Generic;
using UnityEngine;

namespace On
{
    public static class CreatureSymbol
    {
        public delegate Color orig_ColorOfCreature(IconSymbol.IconSymbolData iconData);
        public delegate Color hook_ColorOfCreature(orig_ColorOfCreature orig, IconSymbol.IconSymbolData iconData);
        /// <summary>
        /// The public hook-point field has no counterpart in the generated On classes, which expose
        /// only the orig and hook delegate types and the event for each method.
        /// </summary>
        public static readonly HookPoint<orig_ColorOfCreature, hook_ColorOfCreature> ColorOfCreatureHooks = new HookPoint<orig_ColorOfCreature, hook_ColorOfCreature>();
        public static event hook_ColorOfCreature ColorOfCreature { add => ColorOfCreatureHooks.Add(value); remove => ColorOfCreatureHooks.Remove(value); }
        public delegate string orig_SpriteNameOfCreature(IconSymbol.IconSymbolData iconData);
        public delegate string hook_SpriteNameOfCreature(orig_SpriteNameOfCreature orig, IconSymbol.IconSymbolData iconData);
        public static readonly HookPoint<orig_SpriteNameOfCreature, hook_SpriteNameOfCreature> SpriteNameOfCreatureHooks = new HookPoint<orig_SpriteNameOfCreature, hook_SpriteNameOfCreature>();
        public static event hook_SpriteNameOfCreature SpriteNameOfCreature { add => SpriteNameOfCreatureHooks.Add(value); remove => SpriteNameOfCreatureHooks.Remove(value); }
    }
    public static class CreatureTemplate
    {
        public delegate void orig_ctor_Type_CreatureTemplate_List1_List1_Relationship(global::CreatureTemplate self, global::CreatureTemplate.Type type, global::CreatureTemplate ancestor, List<TileTypeResistance> tileResistances, List<TileConnectionResistance> connectionResistances, global::CreatureTemplate.Relationship defaultRelationship);
        public delegate void hook_ctor_Type_CreatureTemplate_List1_List1_Relationship(orig_ctor_Type_CreatureTemplate_List1_List1_Relationship orig, global::CreatureTemplate self, global::CreatureTemplate.Type type, global::CreatureTemplate ancestor, List<TileTypeResistance> tileResistances, List<TileConnectionResistance> connectionResistances, global::CreatureTemplate.Relationship defaultRelationship);
        public static readonly HookPoint<orig_ctor_Type_CreatureTemplate_List1_List1_Relationship, hook_ctor_Type_CreatureTemplate_List1_List1_Relationship> ctor_Type_CreatureTemplate_List1_List1_RelationshipHooks = new HookPoint<orig_ctor_Type_CreatureTemplate_List1_List1_Relationship, hook_ctor_Type_CreatureTemplate_List1_List1_Relationship>();
        public static event hook_ctor_Type_CreatureTemplate_List1_List1_Relationship ctor_Type_CreatureTemplate_List1_List1_Relationship { add => ctor_Type_CreatureTemplate_List1_List1_RelationshipHooks.Add(value); remove => ctor_Type_CreatureTemplate_List1_List1_RelationshipHooks.Remove(value); }
    }
    public static class Lizard
    {
        public delegate void orig_ctor(global::Lizard self, AbstractCreature abstractCreature, World world);
        public delegate void hook_ctor(orig_ctor orig, global::Lizard self, AbstractCreature abstractCreature, World world);
        public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
        public delegate void orig_Update(global::Lizard self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Lizard self, bool eu);
        public static readonly HookPoint<orig_Update, hook_Update> UpdateHooks = new HookPoint<orig_Update, hook_Update>();
        public static event hook_Update Update { add => UpdateHooks.Add(value); remove => UpdateHooks.Remove(value); }
        public delegate void orig_SwimBehavior(global::Lizard self);
        public delegate void hook_SwimBehavior(orig_SwimBehavior orig, global::Lizard self);
        public static readonly HookPoint<orig_SwimBehavior, hook_SwimBehavior> SwimBehaviorHooks = new HookPoint<orig_SwimBehavior, hook_SwimBehavior>();
        public static event hook_SwimBehavior SwimBehavior { add => SwimBehaviorHooks.Add(value); remove => SwimBehaviorHooks.Remove(value); }
        public delegate bool orig_SpearStick(global::Lizard self, Weapon source, float dmg, BodyChunk chunk, PhysicalObject.Appendage.Pos onAppendagePos, Vector2 direction);
        public delegate bool hook_SpearStick(orig_SpearStick orig, global::Lizard self, Weapon source, float dmg, BodyChunk chunk, PhysicalObject.Appendage.Pos onAppendagePos, Vector2 direction);
        public static readonly HookPoint<orig_SpearStick, hook_SpearStick> SpearStickHooks = new HookPoint<orig_SpearStick, hook_SpearStick>();
        public static event hook_SpearStick SpearStick { add => SpearStickHooks.Add(value); remove => SpearStickHooks.Remove(value); }
    }
    public static class LizardAI
    {
        public delegate void orig_ctor(global::LizardAI self, AbstractCreature creature, World world);
        public delegate void hook_ctor(orig_ctor orig, global::LizardAI self, AbstractCreature creature, World world);
        public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
        public delegate void orig_Update(global::LizardAI self);
        public delegate void hook_Update(orig_Update orig, global::LizardAI self);
        public static readonly HookPoint<orig_Update, hook_Update> UpdateHooks = new HookPoint<orig_Update, hook_Update>();
        public static event hook_Update Update { add => UpdateHooks.Add(value); remove => UpdateHooks.Remove(value); }
        public delegate PathCost orig_TravelPreference(global::LizardAI self, MovementConnection connection, PathCost cost);
        public delegate PathCost hook_TravelPreference(orig_TravelPreference orig, global::LizardAI self, MovementConnection connection, PathCost cost);
        public static readonly HookPoint<orig_TravelPreference, hook_TravelPreference> TravelPreferenceHooks = new HookPoint<orig_TravelPreference, hook_TravelPreference>();
        public static event hook_TravelPreference TravelPreference { add => TravelPreferenceHooks.Add(value); remove => TravelPreferenceHooks.Remove(value); }
        public delegate float orig_IdleSpotScore(global::LizardAI self, WorldCoordinate coord);
        public delegate float hook_IdleSpotScore(orig_IdleSpotScore orig, global::LizardAI self, WorldCoordinate coord);
        public static readonly HookPoint<orig_IdleSpotScore, hook_IdleSpotScore> IdleSpotScoreHooks = new HookPoint<orig_IdleSpotScore, hook_IdleSpotScore>();
        public static event hook_IdleSpotScore IdleSpotScore { add => IdleSpotScoreHooks.Add(value); remove => IdleSpotScoreHooks.Remove(value); }
        public delegate bool orig_ComfortableIdlePosition(global::LizardAI self);
        public delegate bool hook_ComfortableIdlePosition(orig_ComfortableIdlePosition orig, global::LizardAI self);
        public static readonly HookPoint<orig_ComfortableIdlePosition, hook_ComfortableIdlePosition> ComfortableIdlePositionHooks = new HookPoint<orig_ComfortableIdlePosition, hook_ComfortableIdlePosition>();
        public static event hook_ComfortableIdlePosition ComfortableIdlePosition { add => ComfortableIdlePositionHooks.Add(value); remove => ComfortableIdlePositionHooks.Remove(value); }
        public static class LurkTracker
        {
            public delegate float orig_LurkPosScore(global::LizardAI.LurkTracker self, WorldCoordinate testPos);
            public delegate float hook_LurkPosScore(orig_LurkPosScore orig, global::LizardAI.LurkTracker self, WorldCoordinate testPos);
            public static readonly HookPoint<orig_LurkPosScore, hook_LurkPosScore> LurkPosScoreHooks = new HookPoint<orig_LurkPosScore, hook_LurkPosScore>();
            public static event hook_LurkPosScore LurkPosScore { add => LurkPosScoreHooks.Add(value); remove => LurkPosScoreHooks.Remove(value); }
            public delegate float orig_Utility(global::LizardAI.LurkTracker self);
            public delegate float hook_Utility(orig_Utility orig, global::LizardAI.LurkTracker self);
            public static readonly HookPoint<orig_Utility, hook_Utility> UtilityHooks = new HookPoint<orig_Utility, hook_Utility>();
            public static event hook_Utility Utility { add => UtilityHooks.Add(value); remove => UtilityHooks.Remove(value); }
        }
    }
    public static class LizardBreeds
    {
        public delegate global::CreatureTemplate orig_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate(global::CreatureTemplate.Type type, global::CreatureTemplate lizardAncestor, global::CreatureTemplate pinkTemplate, global::CreatureTemplate blueTemplate, global::CreatureTemplate greenTemplate);
        public delegate global::CreatureTemplate hook_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate(orig_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate orig, global::CreatureTemplate.Type type, global::CreatureTemplate lizardAncestor, global::CreatureTemplate pinkTemplate, global::CreatureTemplate blueTemplate, global::CreatureTemplate greenTemplate);
        public static readonly HookPoint<orig_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate, hook_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate> BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplateHooks = new HookPoint<orig_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate, hook_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate>();
        public static event hook_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate { add => BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplateHooks.Add(value); remove => BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplateHooks.Remove(value); }
    }
    public static class LizardCosmetics
    {
        public static class BodyStripes
        {
            public delegate global::LizardGraphics.LizardSpineData orig_GetBackPos(global::LizardCosmetics.BodyStripes self, int shoulderScale, float timeStacker, bool changeDepthRotation);
            public delegate global::LizardGraphics.LizardSpineData hook_GetBackPos(orig_GetBackPos orig, global::LizardCosmetics.BodyStripes self, int shoulderScale, float timeStacker, bool changeDepthRotation);
            public static readonly HookPoint<orig_GetBackPos, hook_GetBackPos> GetBackPosHooks = new HookPoint<orig_GetBackPos, hook_GetBackPos>();
            public static event hook_GetBackPos GetBackPos { add => GetBackPosHooks.Add(value); remove => GetBackPosHooks.Remove(value); }
        }
        public static class JumpRings
        {
            public delegate void orig_DrawSprites(global::LizardCosmetics.JumpRings self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
            public delegate void hook_DrawSprites(orig_DrawSprites orig, global::LizardCosmetics.JumpRings self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
            public static readonly HookPoint<orig_DrawSprites, hook_DrawSprites> DrawSpritesHooks = new HookPoint<orig_DrawSprites, hook_DrawSprites>();
            public static event hook_DrawSprites DrawSprites { add => DrawSpritesHooks.Add(value); remove => DrawSpritesHooks.Remove(value); }
        }
        public static class LongBodyScales
        {
            public delegate void orig_DrawSprites(global::LizardCosmetics.LongBodyScales self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
            public delegate void hook_DrawSprites(orig_DrawSprites orig, global::LizardCosmetics.LongBodyScales self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
            public static readonly HookPoint<orig_DrawSprites, hook_DrawSprites> DrawSpritesHooks = new HookPoint<orig_DrawSprites, hook_DrawSprites>();
            public static event hook_DrawSprites DrawSprites { add => DrawSpritesHooks.Add(value); remove => DrawSpritesHooks.Remove(value); }
        }
        public static class SpineSpikes
        {
            public delegate void orig_DrawSprites(global::LizardCosmetics.SpineSpikes self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
            public delegate void hook_DrawSprites(orig_DrawSprites orig, global::LizardCosmetics.SpineSpikes self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
            public static readonly HookPoint<orig_DrawSprites, hook_DrawSprites> DrawSpritesHooks = new HookPoint<orig_DrawSprites, hook_DrawSprites>();
            public static event hook_DrawSprites DrawSprites { add => DrawSpritesHooks.Add(value); remove => DrawSpritesHooks.Remove(value); }
        }
        public static class WingScales
        {
            public delegate void orig_DrawSprites(global::LizardCosmetics.WingScales self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
            public delegate void hook_DrawSprites(orig_DrawSprites orig, global::LizardCosmetics.WingScales self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
            public static readonly HookPoint<orig_DrawSprites, hook_DrawSprites> DrawSpritesHooks = new HookPoint<orig_DrawSprites, hook_DrawSprites>();
            public static event hook_DrawSprites DrawSprites { add => DrawSpritesHooks.Add(value); remove => DrawSpritesHooks.Remove(value); }
        }
        public static class Whiskers
        {
            public delegate void orig_ctor(global::LizardCosmetics.Whiskers self, global::LizardGraphics lGraphics, int startSprite);
            public delegate void hook_ctor(orig_ctor orig, global::LizardCosmetics.Whiskers self, global::LizardGraphics lGraphics, int startSprite);
            public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
            public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
        }
    }
    public static class LizardGraphics
    {
        public delegate void orig_ctor(global::LizardGraphics self, PhysicalObject ow);
        public delegate void hook_ctor(orig_ctor orig, global::LizardGraphics self, PhysicalObject ow);
        public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
        public delegate int orig_AddCosmetic(global::LizardGraphics self, int spriteIndex, global::LizardCosmetics.Template cosmetic);
        public delegate int hook_AddCosmetic(orig_AddCosmetic orig, global::LizardGraphics self, int spriteIndex, global::LizardCosmetics.Template cosmetic);
        public static readonly HookPoint<orig_AddCosmetic, hook_AddCosmetic> AddCosmeticHooks = new HookPoint<orig_AddCosmetic, hook_AddCosmetic>();
        public static event hook_AddCosmetic AddCosmetic { add => AddCosmeticHooks.Add(value); remove => AddCosmeticHooks.Remove(value); }
        public delegate void orig_AddToContainer(global::LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner);
        public delegate void hook_AddToContainer(orig_AddToContainer orig, global::LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContatiner);
        public static readonly HookPoint<orig_AddToContainer, hook_AddToContainer> AddToContainerHooks = new HookPoint<orig_AddToContainer, hook_AddToContainer>();
        public static event hook_AddToContainer AddToContainer { add => AddToContainerHooks.Add(value); remove => AddToContainerHooks.Remove(value); }
        public delegate void orig_ApplyPalette(global::LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette);
        public delegate void hook_ApplyPalette(orig_ApplyPalette orig, global::LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette);
        public static readonly HookPoint<orig_ApplyPalette, hook_ApplyPalette> ApplyPaletteHooks = new HookPoint<orig_ApplyPalette, hook_ApplyPalette>();
        public static event hook_ApplyPalette ApplyPalette { add => ApplyPaletteHooks.Add(value); remove => ApplyPaletteHooks.Remove(value); }
        public delegate Color orig_BodyColor(global::LizardGraphics self, float f);
        public delegate Color hook_BodyColor(orig_BodyColor orig, global::LizardGraphics self, float f);
        public static readonly HookPoint<orig_BodyColor, hook_BodyColor> BodyColorHooks = new HookPoint<orig_BodyColor, hook_BodyColor>();
        public static event hook_BodyColor BodyColor { add => BodyColorHooks.Add(value); remove => BodyColorHooks.Remove(value); }
        public delegate void orig_DrawSprites(global::LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
        public delegate void hook_DrawSprites(orig_DrawSprites orig, global::LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
        public static readonly HookPoint<orig_DrawSprites, hook_DrawSprites> DrawSpritesHooks = new HookPoint<orig_DrawSprites, hook_DrawSprites>();
        public static event hook_DrawSprites DrawSprites { add => DrawSpritesHooks.Add(value); remove => DrawSpritesHooks.Remove(value); }
        public delegate Color orig_DynamicBodyColor(global::LizardGraphics self, float f);
        public delegate Color hook_DynamicBodyColor(orig_DynamicBodyColor orig, global::LizardGraphics self, float f);
        public static readonly HookPoint<orig_DynamicBodyColor, hook_DynamicBodyColor> DynamicBodyColorHooks = new HookPoint<orig_DynamicBodyColor, hook_DynamicBodyColor>();
        public static event hook_DynamicBodyColor DynamicBodyColor { add => DynamicBodyColorHooks.Add(value); remove => DynamicBodyColorHooks.Remove(value); }
        public delegate Color orig_HeadColor(global::LizardGraphics self, float timeStacker);
        public delegate Color hook_HeadColor(orig_HeadColor orig, global::LizardGraphics self, float timeStacker);
        public static readonly HookPoint<orig_HeadColor, hook_HeadColor> HeadColorHooks = new HookPoint<orig_HeadColor, hook_HeadColor>();
        public static event hook_HeadColor HeadColor { add => HeadColorHooks.Add(value); remove => HeadColorHooks.Remove(value); }
        public delegate void orig_InitiateSprites(global::LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam);
        public delegate void hook_InitiateSprites(orig_InitiateSprites orig, global::LizardGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam);
        public static readonly HookPoint<orig_InitiateSprites, hook_InitiateSprites> InitiateSpritesHooks = new HookPoint<orig_InitiateSprites, hook_InitiateSprites>();
        public static event hook_InitiateSprites InitiateSprites { add => InitiateSpritesHooks.Add(value); remove => InitiateSpritesHooks.Remove(value); }
        public delegate void orig_Update(global::LizardGraphics self);
        public delegate void hook_Update(orig_Update orig, global::LizardGraphics self);
        public static readonly HookPoint<orig_Update, hook_Update> UpdateHooks = new HookPoint<orig_Update, hook_Update>();
        public static event hook_Update Update { add => UpdateHooks.Add(value); remove => UpdateHooks.Remove(value); }
    }
    public static class LizardLimb
    {
        public delegate void orig_ctor(global::LizardLimb self, GraphicsModule owner, BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, global::LizardLimb otherLimbInPair);
        public delegate void hook_ctor(orig_ctor orig, global::LizardLimb self, GraphicsModule owner, BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, global::LizardLimb otherLimbInPair);
        public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
    }
    public static class LizardState
    {
        public delegate void orig_ctor(global::LizardState self, AbstractCreature creature);
        public delegate void hook_ctor(orig_ctor orig, global::LizardState self, AbstractCreature creature);
        public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
    }
    public static class LizardTongue
    {
        public delegate void orig_ctor(global::LizardTongue self, global::Lizard lizard);
        public delegate void hook_ctor(orig_ctor orig, global::LizardTongue self, global::Lizard lizard);
        public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
    }
    public static class LizardVoice
    {
        public delegate SoundID orig_GetMyVoiceTrigger(global::LizardVoice self);
        public delegate SoundID hook_GetMyVoiceTrigger(orig_GetMyVoiceTrigger orig, global::LizardVoice self);
        public static readonly HookPoint<orig_GetMyVoiceTrigger, hook_GetMyVoiceTrigger> GetMyVoiceTriggerHooks = new HookPoint<orig_GetMyVoiceTrigger, hook_GetMyVoiceTrigger>();
        public static event hook_GetMyVoiceTrigger GetMyVoiceTrigger { add => GetMyVoiceTriggerHooks.Add(value); remove => GetMyVoiceTriggerHooks.Remove(value); }
    }
    public static class MultiplayerUnlocks
    {
        public delegate bool orig_SandboxItemUnlocked(global::MultiplayerUnlocks self, global::MultiplayerUnlocks.SandboxUnlockID unlock);
        public delegate bool hook_SandboxItemUnlocked(orig_SandboxItemUnlocked orig, global::MultiplayerUnlocks self, global::MultiplayerUnlocks.SandboxUnlockID unlock);
        public static readonly HookPoint<orig_SandboxItemUnlocked, hook_SandboxItemUnlocked> SandboxItemUnlockedHooks = new HookPoint<orig_SandboxItemUnlocked, hook_SandboxItemUnlocked>();
        public static event hook_SandboxItemUnlocked SandboxItemUnlocked { add => SandboxItemUnlockedHooks.Add(value); remove => SandboxItemUnlockedHooks.Remove(value); }
        public delegate global::MultiplayerUnlocks.SandboxUnlockID orig_SandboxUnlockForSymbolData(IconSymbol.IconSymbolData data);
        public delegate global::MultiplayerUnlocks.SandboxUnlockID hook_SandboxUnlockForSymbolData(orig_SandboxUnlockForSymbolData orig, IconSymbol.IconSymbolData data);
        public static readonly HookPoint<orig_SandboxUnlockForSymbolData, hook_SandboxUnlockForSymbolData> SandboxUnlockForSymbolDataHooks = new HookPoint<orig_SandboxUnlockForSymbolData, hook_SandboxUnlockForSymbolData>();
        public static event hook_SandboxUnlockForSymbolData SandboxUnlockForSymbolData { add => SandboxUnlockForSymbolDataHooks.Add(value); remove => SandboxUnlockForSymbolDataHooks.Remove(value); }
        public delegate IconSymbol.IconSymbolData orig_SymbolDataForSandboxUnlock(global::MultiplayerUnlocks.SandboxUnlockID unlockID);
        public delegate IconSymbol.IconSymbolData hook_SymbolDataForSandboxUnlock(orig_SymbolDataForSandboxUnlock orig, global::MultiplayerUnlocks.SandboxUnlockID unlockID);
        public static readonly HookPoint<orig_SymbolDataForSandboxUnlock, hook_SymbolDataForSandboxUnlock> SymbolDataForSandboxUnlockHooks = new HookPoint<orig_SymbolDataForSandboxUnlock, hook_SymbolDataForSandboxUnlock>();
        public static event hook_SymbolDataForSandboxUnlock SymbolDataForSandboxUnlock { add => SymbolDataForSandboxUnlockHooks.Add(value); remove => SymbolDataForSandboxUnlockHooks.Remove(value); }
    }
    public static class OptionInterface
    {
        public delegate void orig__SaveConfigFile(global::OptionInterface self);
        public delegate void hook__SaveConfigFile(orig__SaveConfigFile orig, global::OptionInterface self);
        public static readonly HookPoint<orig__SaveConfigFile, hook__SaveConfigFile> _SaveConfigFileHooks = new HookPoint<orig__SaveConfigFile, hook__SaveConfigFile>();
        public static event hook__SaveConfigFile _SaveConfigFile { add => _SaveConfigFileHooks.Add(value); remove => _SaveConfigFileHooks.Remove(value); }
    }
    public static class Player
    {
        public delegate bool orig_CanBeSwallowed(global::Player self, PhysicalObject testObj);
        public delegate bool hook_CanBeSwallowed(orig_CanBeSwallowed orig, global::Player self, PhysicalObject testObj);
        public static readonly HookPoint<orig_CanBeSwallowed, hook_CanBeSwallowed> CanBeSwallowedHooks = new HookPoint<orig_CanBeSwallowed, hook_CanBeSwallowed>();
        public static event hook_CanBeSwallowed CanBeSwallowed { add => CanBeSwallowedHooks.Add(value); remove => CanBeSwallowedHooks.Remove(value); }
        public delegate global::Player.ObjectGrabability orig_Grabability(global::Player self, PhysicalObject obj);
        public delegate global::Player.ObjectGrabability hook_Grabability(orig_Grabability orig, global::Player self, PhysicalObject obj);
        public static readonly HookPoint<orig_Grabability, hook_Grabability> GrababilityHooks = new HookPoint<orig_Grabability, hook_Grabability>();
        public static event hook_Grabability Grabability { add => GrababilityHooks.Add(value); remove => GrababilityHooks.Remove(value); }
    }
    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        public static readonly HookPoint<orig_OnModsInit, hook_OnModsInit> OnModsInitHooks = new HookPoint<orig_OnModsInit, hook_OnModsInit>();
        public static event hook_OnModsInit OnModsInit { add => OnModsInitHooks.Add(value); remove => OnModsInitHooks.Remove(value); }
    }
    public static class StaticWorld
    {
        public delegate void orig_InitStaticWorld();
        public delegate void hook_InitStaticWorld(orig_InitStaticWorld orig);
        public static readonly HookPoint<orig_InitStaticWorld, hook_InitStaticWorld> InitStaticWorldHooks = new HookPoint<orig_InitStaticWorld, hook_InitStaticWorld>();
        public static event hook_InitStaticWorld InitStaticWorld { add => InitStaticWorldHooks.Add(value); remove => InitStaticWorldHooks.Remove(value); }
    }
    public static class YellowAI
    {
        public delegate void orig_Update(global::YellowAI self);
        public delegate void hook_Update(orig_Update orig, global::YellowAI self);
        public static readonly HookPoint<orig_Update, hook_Update> UpdateHooks = new HookPoint<orig_Update, hook_Update>();
        public static event hook_Update Update { add => UpdateHooks.Add(value); remove => UpdateHooks.Remove(value); }
        public delegate void orig_RecieveInfoOnCritter(global::YellowAI self, global::Lizard packMember, Tracker.CreatureRepresentation rep);
        public delegate void hook_RecieveInfoOnCritter(orig_RecieveInfoOnCritter orig, global::YellowAI self, global::Lizard packMember, Tracker.CreatureRepresentation rep);
        public static readonly HookPoint<orig_RecieveInfoOnCritter, hook_RecieveInfoOnCritter> RecieveInfoOnCritterHooks = new HookPoint<orig_RecieveInfoOnCritter, hook_RecieveInfoOnCritter>();
        public static event hook_RecieveInfoOnCritter RecieveInfoOnCritter { add => RecieveInfoOnCritterHooks.Add(value); remove => RecieveInfoOnCritterHooks.Remove(value); }
    }
}

namespace On.Menu
{
    public static class MainMenu
    {
        public delegate void orig_ctor(global::Menu.MainMenu self, ProcessManager manager, bool showRegionSpecificBkg);
        public delegate void hook_ctor(orig_ctor orig, global::Menu.MainMenu self, ProcessManager manager, bool showRegionSpecificBkg);
        public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
    }
    public static class MultiplayerMenu
    {
        public delegate void orig_ctor(global::Menu.MultiplayerMenu self, ProcessManager manager);
        public delegate void hook_ctor(orig_ctor orig, global::Menu.MultiplayerMenu self, ProcessManager manager);
        public static readonly HookPoint<orig_ctor, hook_ctor> ctorHooks = new HookPoint<orig_ctor, hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
    }
    public static class SandboxSettingsInterface
    {
        public delegate void orig_DefaultKillScores(ref int[] killScores);
        public delegate void hook_DefaultKillScores(orig_DefaultKillScores orig, ref int[] killScores);
        public static readonly HookPoint<orig_DefaultKillScores, hook_DefaultKillScores> DefaultKillScoresHooks = new HookPoint<orig_DefaultKillScores, hook_DefaultKillScores>();
        public static event hook_DefaultKillScores DefaultKillScores { add => DefaultKillScoresHooks.Add(value); remove => DefaultKillScoresHooks.Remove(value); }
    }
}

namespace On.Menu.Remix.MixedUI
{
    public static class OpFloatSlider
    {
        public delegate float orig_ClampValue(global::Menu.Remix.MixedUI.OpFloatSlider self, float v);
        public delegate float hook_ClampValue(orig_ClampValue orig, global::Menu.Remix.MixedUI.OpFloatSlider self, float v);
        public static readonly HookPoint<orig_ClampValue, hook_ClampValue> ClampValueHooks = new HookPoint<orig_ClampValue, hook_ClampValue>();
        public static event hook_ClampValue ClampValue { add => ClampValueHooks.Add(value); remove => ClampValueHooks.Remove(value); }
    }
}
