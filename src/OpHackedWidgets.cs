/*
 * Two option widgets, a float slider and an int dragger, extend the base controls. While hovered
 * and not held, each entry in the shared menuInput list steps the value up (true) or down (false).
 * Holding M multiplies the step by 10, N by 100. Each step also refreshes the shared value text,
 * and the list is cleared afterwards.
 */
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
        // A nonzero divBy replaces the maximum with length / divBy, e.g. length 300 and divBy 10
        // give a max of 30.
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
                LizardCustomizer.canMInputTimer = 1f;
                int incMult = Input.GetKey(KeyCode.M)? 10 : Input.GetKey(KeyCode.N)? 100 : 1;

                for (int i = 0; i < LizardCustomizer.menuInput.Count; i++)
                {
                    // Each entry moves the value by incMult * Increment * 10^-_dNum, e.g.
                    // Increment 1, _dNum 1 and M held add 1.0 per true entry.
                    this.SetValueFloat(this.GetValueFloat() + incMult * this.Increment * Mathf.Pow(10, -_dNum) * (menuInput[i]? 1 : -1));
                    NewLizardsOI.OI.givenValueText.UpdateText(Value);
                }

                // Clearing consumes the queued steps so they are not applied again next frame.
                LizardCustomizer.menuInput.Clear();
            }
        }
    }
}

// Hacks the dragger to behave better
public class OpHackedDragger : OpDragger
{
    /// <summary>
    /// Bounds applied to both stepped and dragged values, defaulting to 0 and int.MaxValue.
    /// </summary>
    public int myMin;
    public int myMax;

    public OpHackedDragger(Configurable<int> config, Vector2 pos) : base(config, pos)
    {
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
                    // Example: value 5, myMax 8 and M held, so a true entry gives 15, clamped to
                    // 8.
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
