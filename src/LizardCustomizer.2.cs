using Menu.Remix.MixedUI;
using Menu.Remix.MixedUI.ValueTypes;
using UnityEngine;
using static LizardCustomizer.LizardCustomizer;

namespace LizardCustomizer;

// Hacks the float slider to behave better
public class OpHackedFloatSlider : OpFloatSlider
{
    public OpHackedFloatSlider(Configurable<float> config, Vector2 pos, int length, float divBy = 0, byte decimalNum = 1, bool vertical = false) : 
        base(config, pos, length, decimalNum, vertical)
    {
        // A nonzero divBy replaces the maximum with length / divBy; zero keeps the base maximum
        // and also avoids dividing by zero.
        if(divBy != 0) max = length / divBy;
    }

    public override void Update()
    {
        base.Update();
        if (IsInactive) return;

        if(!held)
        {
            if (!held && Menu.manager.menuesMouseMode && MouseOver)   
            {
                // Keeps the timer filled while the pointer is over this control; the timer is used
                // outside this file.
                LizardCustomizer.canMInputTimer = 1f;
                // M is checked first, so holding both M and N gives the ×10 step, not ×100.
                int incMult = Input.GetKey(KeyCode.M)? 10 : Input.GetKey(KeyCode.N)? 100 : 1;

                for (int i = 0; i < LizardCustomizer.menuInput.Count; i++)
                {
                    // Each queued wheel step moves the value by multiplier × Increment ×
                    // 10^-_dNum, so with one decimal place and Increment 1 a plain step is 0.1, an
                    // M step 1 and an N step 10; true raises the value, false lowers it.
                    this.SetValueFloat(this.GetValueFloat() + incMult * this.Increment * Mathf.Pow(10, -_dNum) * (menuInput[i]? 1 : -1));
                    NewLizardsOI.OI.givenValueText.UpdateText(Value);
                }

                // The queue is cleared once consumed so the same wheel steps are not applied again
                // next frame or by another hovered control.
                LizardCustomizer.menuInput.Clear();
            }
        }
    }
}

// Hacks the dragger to behave better
public class OpHackedDragger : OpDragger
{
    public int myMin;
    public int myMax;

    public OpHackedDragger(Configurable<int> config, Vector2 pos) : base(config, pos)
    {
        // Defaults allow any non-negative value; callers narrow the range by setting these fields.
        myMin = 0;
        myMax = int.MaxValue;
    }

    public override void Update()
    {
        base.Update();
        if (IsInactive) return;

        if(!held)
        {
            if (!held && Menu.manager.menuesMouseMode && MouseOver)   
            {
                LizardCustomizer.canMInputTimer = 1f;
                int incMult = Input.GetKey(KeyCode.M)? 10 : Input.GetKey(KeyCode.N)? 100 : 1;

                for (int i = 0; i < LizardCustomizer.menuInput.Count; i++)
                {
                    this.SetValueInt(Mathf.Clamp(this.GetValueInt() + incMult * (menuInput[i]? 1 : -1), myMin, myMax));
                    NewLizardsOI.OI.givenValueText.UpdateText(Value);
                }

                LizardCustomizer.menuInput.Clear();
            }
        }
        else
        {
            // Wheel steps are clamped as they are applied; a drag is clamped here.
            if (this.GetValueInt() < myMin)
            {
                this.SetValueInt(myMin);
            }
            
            if (this.GetValueInt() > myMax)
            {
                this.SetValueInt(myMax);
            }
        }
    }
}

public class Sandbox
{
    public static void Apply()
    {
        // These hooks keep custom lizards' IDs, icons, colours and unlock state consistent with
        // one another in the sandbox.
        On.MultiplayerUnlocks.SandboxUnlockForSymbolData += SandboxUnlockForSymbolData;
        On.MultiplayerUnlocks.SymbolDataForSandboxUnlock += SandboxIcon;
        
        On.CreatureSymbol.ColorOfCreature += SpriteColor;
        
        On.CreatureSymbol.SpriteNameOfCreature += SpriteName;
        
        On.MultiplayerUnlocks.SandboxItemUnlocked += Unlock;
    }

    private static bool Unlock(On.MultiplayerUnlocks.orig_SandboxItemUnlocked orig, MultiplayerUnlocks self, MultiplayerUnlocks.SandboxUnlockID unlock)
    {
        for (int i = 0; i < NewLizards.newLizards.Count; i++)
        {
            if (unlock == NewLizards.newLizards[i].unlockID)
            {
                // A matching ID that is not always unlocked falls through to the normal unlock
                // check.
                if (NewLizards.newLizards[i].alwaysUnlocked)
                {
                    return true;
                }
            }
        }
        
        return orig(self, unlock);
    }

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
    
    private static Color SpriteColor(On.CreatureSymbol.orig_ColorOfCreature orig, IconSymbol.IconSymbolData iconData)
    {
        for (int i = 0; i < NewLizards.newLizards.Count; i++)
        {
            if (iconData.critType == NewLizards.newLizards[i].type)
            {
                // Assumes the template for a custom type carries LizardBreedParams; any other
                // breed parameters would make this cast null.
                return (StaticWorld.GetCreatureTemplate(iconData.critType).breedParameters as LizardBreedParams).standardColor;
            }
        }
        
        return orig(iconData);
    }
    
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

                // Lizards without their own atlas reuse the standard lizard icon.
                return "Kill_Standard_Lizard";
            }
        }
        
        return orig(iconData);
    }
}
