/*
 * Hooks the game's sandbox lookups so that the custom lizard breeds in NewLizards.newLizards get
 * an unlock ID, an icon, an icon colour and an unlock state. Apply attaches the five handlers.
 * Each handler walks the list, answers for the first matching entry, and calls the game's original
 * for anything it does not match.
 */
using UnityEngine;

namespace LizardCustomizer;

public class Sandbox
{
    public static void Apply()
    {
        On.MultiplayerUnlocks.SandboxUnlockForSymbolData += SandboxUnlockForSymbolData;
        On.MultiplayerUnlocks.SymbolDataForSandboxUnlock += SandboxIcon;
        
        On.CreatureSymbol.ColorOfCreature += SpriteColor;
        
        On.CreatureSymbol.SpriteNameOfCreature += SpriteName;
        
        On.MultiplayerUnlocks.SandboxItemUnlocked += Unlock;
    }

    /// <summary>
    /// Only a matching entry with alwaysUnlocked returns true at once. A matching entry without it
    /// does not end the loop, so that ID, like any unknown one, gets the game's own answer.
    /// </summary>
    private static bool Unlock(On.MultiplayerUnlocks.orig_SandboxItemUnlocked orig, MultiplayerUnlocks self, MultiplayerUnlocks.SandboxUnlockID unlock)
    {
        for (int i = 0; i < NewLizards.newLizards.Count; i++)
        {
            if (unlock == NewLizards.newLizards[i].unlockID)
            {
                if (NewLizards.newLizards[i].alwaysUnlocked)
                {
                    return true;
                }
            }
        }
        
        return orig(self, unlock);
    }

    /// <summary>
    /// When two entries share a creature type, the first one in the list supplies the unlock ID.
    /// </summary>
    private static MultiplayerUnlocks.SandboxUnlockID SandboxUnlockForSymbolData(On.MultiplayerUnlocks.orig_SandboxUnlockForSymbolData orig, IconSymbol.IconSymbolData data)
    {
        for (int i = 0; i < NewLizards.newLizards.Count; i++)
        {
            if (data.critType == NewLizards.newLizards[i].type)
            {
                return NewLizards.newLizards[i].unlockID;
            }
        }
        
        return orig(data);
    }
    
    /// <summary>
    /// The icon data names the breed's type as a creature, with extra data 0.
    /// </summary>
    private static IconSymbol.IconSymbolData SandboxIcon(On.MultiplayerUnlocks.orig_SymbolDataForSandboxUnlock orig, MultiplayerUnlocks.SandboxUnlockID unlockID)
    {
        for (int i = 0; i < NewLizards.newLizards.Count; i++)
        {
            if (unlockID == NewLizards.newLizards[i].unlockID)
            {
                return new IconSymbol.IconSymbolData(NewLizards.newLizards[i].type, AbstractPhysicalObject.AbstractObjectType.Creature, 0);
            }
        }
        
        return orig(unlockID);
    }
    
    /// <summary>
    /// The colour is the standardColor of the breed's registered template, so the matched type
    /// needs a template whose breedParameters are LizardBreedParams; otherwise the as-cast gives
    /// null.
    /// </summary>
    private static Color SpriteColor(On.CreatureSymbol.orig_ColorOfCreature orig, IconSymbol.IconSymbolData iconData)
    {
        for (int i = 0; i < NewLizards.newLizards.Count; i++)
        {
            if (iconData.critType == NewLizards.newLizards[i].type)
            {
                return (StaticWorld.GetCreatureTemplate(iconData.critType).breedParameters as LizardBreedParams).standardColor;
            }
        }
        
        return orig(iconData);
    }
    
    /// <summary>
    /// An entry with an atlas gets "LC" + name + "Icon", so a breed named "Foo" uses the element
    /// "LCFooIcon" from the atlas CustomAtlases.FetchAtlas loads. An entry without an atlas shares
    /// the game's standard lizard kill icon.
    /// </summary>
    private static string SpriteName(On.CreatureSymbol.orig_SpriteNameOfCreature orig, IconSymbol.IconSymbolData iconData)
    {
        for (int i = 0; i < NewLizards.newLizards.Count; i++)
        {
            if (iconData.critType == NewLizards.newLizards[i].type)
            {
                if (NewLizards.newLizards[i].hasAtlas)
                {
                    return "LC" + NewLizards.newLizards[i].name + "Icon";
                }

                return "Kill_Standard_Lizard";
            }
        }
        
        return orig(iconData);
    }
}
