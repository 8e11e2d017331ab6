/*
 * Builds and drives a Remix options menu that edits per-lizard settings in DataManager.configged,
 * one lizard at a time. Initialize lays out seven tabs of widgets. LoadToConfig copies the
 * selected lizard's entry into them and SaveToConfigged copies them back. Movement and frill
 * values are buffered per type because one set of widgets edits several entries. Update polls the
 * combo boxes each frame, saving the old selection before loading a new one, and animates a
 * layered head preview. A frame counter keeps anything from being saved before the first load, and
 * registered add-ons are called at each stage.
 */
using BepInEx;
using HUD;
using Menu;
using Menu.Remix;
using Menu.Remix.MixedUI;
using Menu.Remix.MixedUI.ValueTypes;
using RWCustom;
using System;
using UnityEngine;

namespace LizardCustomizer
{
    /// <summary>
    /// The widget fields of this single instance double as the editing buffer for whichever lizard
    /// entry lastSelectedLizard names. Any code reading them must first know which lizard has been
    /// loaded into them.
    /// </summary>
    public class LizardCustomizerOI : OptionInterface {
        /// <summary>
        /// Static handle assigned in Initialize, so it is null until the menu has been initialized
        /// once and then points at the latest initialized instance. Update reads the standard color
        /// through it.
        /// </summary>
        public static LizardCustomizerOI lizardCustomizerOI;
        /// <summary>
        /// Name of the lizard whose values the widgets currently hold. Update compares it with
        /// selectedLizard each frame. On a mismatch the widgets are saved under this name and the
        /// new selection is loaded, and LoadToConfig then sets this field to the new name. The
        /// initial value is also the default bound to the lizard combo box.
        /// </summary>
        public string lastSelectedLizard = "PinkLizard";
        /// <summary>
        /// Update call counter, reset to 0 in Initialize. At 1 the first LoadToConfig runs. While
        /// it is 1 or less, Update returns early and ConfigOnChange skips saving, so widget
        /// defaults from construction never overwrite stored lizard data. It also drives the
        /// sine-based preview animation.
        /// </summary>
        public int timer = 0;

        /// <summary>
        /// headImageFlip is the current horizontal mirroring of the head preview. headImageFlip2
        /// latches while the blink value sits at 3, so the mirror toggles once per peak instead of
        /// on every frame of the peak.
        /// </summary>
        public bool headImageFlip = false, headImageFlip2 = false;

        /// <summary>
        /// Five stacked preview sprites drawn at one position, indexed as jaw, lower teeth, upper
        /// teeth, head and eyes. This is the same order as the headGraphics array written in
        /// SaveToConfigged.
        /// </summary>
        public OpImage[] headImage = new OpImage[5];

        public OpComboBox selectedLizard;
        public OpTextBox fileName;
        public OpComboBox selectedPacks;
        /// <summary>
        /// Pack name last copied into fileName. Update calls LoadPackSelect whenever the pack combo
        /// box differs from it.
        /// </summary>
        public string lastSelectedPacks;

        public OpHoldButton loadButton;
        public OpHoldButton saveButton;

        /// <summary>
        /// Main tab sliders for three lizard-wide values, each copied to the configged field of the
        /// same name.
        /// </summary>
        public OpHackedFloatSlider toughness, stunToughness, tamingDifficulty;


        /// <summary>
        /// When checked, the customized values are used for this lizard. New lizards store the
        /// state as overrideNewLizard, others store the inverse as dontOverride. Update colors the
        /// box and overrideLizardText green when checked and red when not.
        /// </summary>
        public OpCheckBox overrideLizard;
        public OpLabel overrideLizardText;

        /// <summary>
        /// Body tab sliders. SaveToConfigged copies each to the configged field of the same name
        /// and LoadToConfig copies it back, with a few rounded to integers on save.
        /// </summary>
        public OpHackedFloatSlider bodyMass, bodySizeFac, floorLeverage, maxMusclePower, wiggleSpeed, wiggleDelay, bodyStiffnes, swimSpeed, waterFriction;
        public OpHackedDragger meatPoints;

        public OpHackedFloatSlider bodyRadFac, bodyLengthFac, headSize, headShieldAngle, neckStiffness;

        public OpHackedFloatSlider limbSize, limbThickness, stepLength, liftFeet, feetDown, noGripSpeed, limbSpeed, limbQuickness, limbGripDelay, legPairDisplacement, regainFootingCounter, walkBob;
        public OpCheckBox smoothenLegMovement;
        public OpHackedDragger numberOfLegs;

        public OpHackedFloatSlider biteDamage, biteDamageChance, biteChance, attemptBiteRadius, biteDelay, biteInFront, biteRadBonus, biteHomingSpeed, getFreeBiteChance, biteDominance;
        public OpHackedFloatSlider shakePrey;

        public OpCheckBox canExitLounge, canExitLoungeWarmUp;
        public OpHackedFloatSlider findLoungeDirection, preLoungeCrouch, preLoungeCrouchMovement, loungePropulsionFrames, loungeMaximumFrames, loungeJumpyness, loungeDelay, riskOfDoubleLoungeDelay, postLoungeStun, loungeDistance, loungeTendensy, loungeSpeed;

        /// <summary>
        /// Head variant draggers. Their values pick the sprite variants shown in the preview and
        /// fill the headGraphics slots.
        /// </summary>
        public OpColorPicker standardColor;
        public OpHackedDragger jaw, lowerTeeth, upperTeeth, head, eyes;

        public OpCheckBox allowColorVariation;
        public OpHackedFloatSlider hueBaseValue, hueMaxDeviationValue, lightnessBaseValue, lightnessCurve;

        /// <summary>
        /// Skin type is stored as a list item value. Choosing LeapSkin or AxolotlSkin changes which
        /// preview layers take the effect color.
        /// </summary>
        public OpComboBox skinType;

        public OpHackedDragger tailSegments;
        public OpHackedFloatSlider tailLengthFactor, tailStiffness, tailStiffnessDecline, tailColorationStart, tailColorationExponent;

        public OpHackedFloatSlider jawOpenAngle, jawOpenLowerJawFac, jawOpenMoveJawsApart;

        /// <summary>
        /// Frill cosmetic whose chance and multiplier the shared cosmeticChance and cosmeticMulti
        /// widgets currently show. lastSelectedCosmetic lets Update detect a switch so that
        /// SaveCosmetic can store the old one first.
        /// </summary>
        public OpComboBox selectedCosmetic;
        public string lastSelectedCosmetic;
        public OpHackedFloatSlider cosmeticChance;
        public OpHackedDragger cosmeticMulti;
        /// <summary>
        /// Per-cosmetic buffers indexed by position in DataManager.cosmeticsList, because one
        /// slider and one dragger edit every frill type. SaveToConfigged and LoadToConfig copy as
        /// many entries as the configged cosmeticMulti array holds.
        /// </summary>
        public float[] cosmeticChances = new float[13];
        public int[] cosmeticMultis = new int[13];

        public OpComboBox frillPattern, voice;

        public OpColorPicker bodyColor;
        public OpCheckBox allowBodyColor;

        public OpColorPicker faceColor;
        public OpCheckBox allowFaceColor;

        /// <summary>
        /// Ability flags plus the geckoTail cosmetic flag, each copied to the configged field of
        /// the same name.
        /// </summary>
        public OpCheckBox geckoTail, antennas, camo, leap, spit, swim, hearing, wormGrassImmune;

        public OpComboBox tongueType;

        public OpHackedFloatSlider perfectVisionAngle, periferalVisionAngle, visualRadius, waterVision, throughSurfaceVision, movementBasedVision, framesBetweenLookFocusChange, hearingMultiplier;

        /// <summary>
        /// Movement combo box and its last value. The four movementSpeeds sliders, allowMovement
        /// and canDrop edit whichever movement type is selected, buffered in movementHolder.
        /// </summary>
        public OpComboBox selectedMovement;
        public string lastSelectedMovement;
        public OpCheckBox allowMovement, canDrop;
        public OpLabel canDropLabel;
        public OpHackedFloatSlider baseSpeed;
        public OpHackedDragger idleCounterSubtractWhenCloseToIdlePos;
        /// <summary>
        /// Six per-movement-type buffers, indexed by the movement list item value minus one.
        /// SaveToConfigged maps buffer i to terrain slot i + 1, except buffer 5, which maps to slot
        /// 9; for example buffer 2 goes to slot 3. Initialize recreates the elements with defaults.
        /// </summary>
        public MovementData[] movementHolder = new MovementData[6];
        /// <summary>
        /// Sliders in the order speed, horizontal, up and down, matching the MovementData fields
        /// used by SaveMovement and LoadMovement.
        /// </summary>
        public OpHackedFloatSlider[] movementSpeeds = new OpHackedFloatSlider[4];

        public OpHackedFloatSlider waterPathingResistance;

        /// <summary>
        /// Yellow label that LoadToConfig shows only for lizards listed in NewLizards.newLizards
        /// and hides for all others.
        /// </summary>
        public OpLabel newLizardWarning;

        /// <summary>
        /// One row of relationship widgets per creature template. Initialize replaces it with an
        /// array sized to StaticWorld.creatureTemplates, so index i refers to template i in both
        /// the save loop and the load loop.
        /// </summary>
        public RelationshipData[] relationships = new RelationshipData[0];

        /// <summary>
        /// Subscribes ConfigOnChange, so every config change notifies add-ons, saves once past the
        /// first frames, and rebreeds lizards.
        /// </summary>
        public LizardCustomizerOI() : base() {
            OnConfigChanged += ConfigOnChange;
        }

        /// <summary>
        /// Tab indices into Tabs; index 0 is the Main tab and is addressed directly. Initialize
        /// allocates seven tabs, so any new index must stay below that count.
        /// </summary>
        public int CosmeticsTab => 1;
        public int AbilitiesTab => 2;
        public int BodyTab => 3;
        public int AttackTab => 4;
        public int MovementTab => 5;
        public int RelationshipsTab => 6;

        /// <summary>
        /// Builds every widget of all seven tabs, in a required order. Add-ons initialize before
        /// tabs exist, and DataManager.GetAllPacks fills the pack list before the pack combo box
        /// reads it. Add-ons then get InitializeAfterTabs. After all built-in widgets exist,
        /// ConfigOnChange runs once and add-ons get InitializeAfterOthers. Each widget binds its
        /// own Configurable with a null key and a fixed default. Stored lizard values are not
        /// applied here but by the first LoadToConfig from Update.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Set before the tabs are built because each OpTab is constructed with this static
            // reference.
            lizardCustomizerOI = this;

            for (int i = 0; i < LizardCustomizer.addOns.Count; i++) 
            {
                LizardCustomizer.addOns[i].Initialize();
            }


            // Must exceed the largest tab index property; RelationshipsTab is 6, so seven slots
            // are needed.
            const int tabCount = 7;

            Tabs = new OpTab[tabCount];
            Tabs[0] = new OpTab(lizardCustomizerOI, "Main");
            Tabs[AbilitiesTab] = new OpTab(lizardCustomizerOI, "Abilities");
            Tabs[BodyTab] = new OpTab(lizardCustomizerOI, "Body");
            Tabs[AttackTab] = new OpTab(lizardCustomizerOI, "Attack");
            Tabs[MovementTab] = new OpTab(lizardCustomizerOI, "Movement");
            Tabs[CosmeticsTab] = new OpTab(lizardCustomizerOI, "Cosmetics");
            Tabs[RelationshipsTab] = new OpTab(lizardCustomizerOI, "Relationships");


            // Fills DataManager.lizardPacksList, which the pack combo box is built from further
            // down.
            DataManager.GetAllPacks();

            // Reset on every Initialize, so Update repeats its first-load sequence when the menu
            // is rebuilt.
            timer = 0;

            for (int i = 0; i < LizardCustomizer.addOns.Count; i++) {
                LizardCustomizer.addOns[i].InitializeAfterTabs();
            }


            //---------------------------Main Tab
            Vector2 pos = new(0, 0);

            // Positioned just under the title row. LoadToConfig shows or hides it depending on
            // whether the selected lizard is a new lizard.
            newLizardWarning = new OpLabel(1f, 548f, "Edits here will not apply to source file", bigText: false) { color = Color.yellow };
            Tabs[0].AddItems(newLizardWarning);
            
            Tabs[0].AddItems(new OpLabel(0, 575f, "Lizard Customizer", true));

            Tabs[0].AddItems(new OpLabel(175f, 575f, LizardCustomizer.version));
            Tabs[0].AddItems(new OpLabel(0, 562f, "by Mod Author & Co Author"));
            // The override check box gets its own Configurable. LoadToConfig overwrites its value
            // from the selected lizard, so the default true only shows before the first load.
            Configurable<bool> overrideLizardConfig = config.Bind<bool>(null, true, null);
            pos = new Vector2(0, 495f);
            overrideLizard = new OpCheckBox(overrideLizardConfig, pos) { colorEdge = Color.yellow };
            overrideLizardText = new OpLabel(pos.x + 30f, pos.y + 5f, "Use Customization Settings") { color = Color.yellow, description = "If unchecked, then the lizard will be default" };
            Tabs[0].AddItems(overrideLizard, 
                overrideLizardText);

            // Lizard selector listing DataManager.typeList. Update compares its value with
            // lastSelectedLizard to trigger the save-then-load swap in SelectedLizard.
            selectedLizard = new(config.Bind<string>(null, lastSelectedLizard, null), new Vector2(0, 525f), 200, DataManager.typeList);
            Tabs[0].AddItems(selectedLizard);

            Tabs[0].AddItems(new OpLabel(5f, 169f, "Pack Files", true));
            Tabs[0].AddItems(new OpRect(vector: new(0, 0), size: new(440f, 170f), alpha: 0.3f));
            Tabs[0].AddItems(new OpLabel(270, 142f, "File Name"));
            // Pack file name typed by the user. The value Default greys out Save in Update. It
            // also makes Load rebuild every lizard from its source files instead of reading a
            // pack.
            fileName = new(config.Bind<string>(null, "Default", null), new Vector2(325f, 138f), 110f);
            Tabs[0].AddItems(fileName);

            // Pack selector. LoadPackSelect copies a changed selection into fileName, and
            // SaveButton appends new names to its item list.
            selectedPacks = new OpComboBox(config.Bind<string>(null, "Default", null), new Vector2(325f, 108f), 110f, DataManager.lizardPacksList);
            Tabs[0].AddItems(selectedPacks);

            // Hold buttons act only when OnPressDone is raised after the hold completes. Load and
            // Save are handled by LoadButton and SaveButton.
            loadButton = new OpHoldButton(new Vector2(10, 15f), 70, "Load", 100);
            loadButton.OnPressDone += LoadButton;
            Tabs[0].AddItems(loadButton);


            saveButton = new OpHoldButton(new Vector2(160, 15f), 70, "Save", 100);
            saveButton.OnPressDone += SaveButton;
            Tabs[0].AddItems(saveButton);


            // The Main tab sliders stack downward from y 570 in 30-unit steps. Each label sits 260
            // units to the right of its 250-wide slider.
            pos = new Vector2(240, 570);
            toughness = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 250, 10);
            Tabs[0].AddItems(toughness,
                new OpLabel(pos.x + 260, pos.y + 5, "Toughness"));


            pos += new Vector2(0, -30);
            stunToughness = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 250, 10);
            Tabs[0].AddItems(stunToughness,
                new OpLabel(pos.x + 260, pos.y + 5, "Stun Toughness"));

            pos += new Vector2(0, -30);
            tamingDifficulty = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 250, 10);
            Tabs[0].AddItems(tamingDifficulty,
                new OpLabel(pos.x + 260, pos.y + 5, "Taming Difficulty"));


            //-----------------------Body Tab

            pos = new Vector2(0, 205);

            // Label y comes from the box origin: 205 + 280 - 1 + 95 gives 579. That puts the title
            // at the top edge of the 375-high box starting at y 205, which ends at 580.
            Tabs[BodyTab].AddItems(new OpLabel(pos.x + 5, pos.y + 280 - 1 + 95, "Body", true));
            Tabs[BodyTab].AddItems(new OpRect(pos, new Vector2(250f, 375f), 0.3f));

            // Sliders start 15 in and 5 up from the box corner and climb 30 units each, so the
            // first control sits at (15, 210).
            pos = pos + new Vector2(15, 5);
            bodyMass = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[BodyTab].AddItems(bodyMass,
                new OpLabel(pos.x + 110f, pos.y + 5, "Body Mass"));

            pos = pos + new Vector2(0, 30);
            bodySizeFac = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[BodyTab].AddItems(bodySizeFac,
                new OpLabel(pos.x + 110f, pos.y + 5, "Body Size Fac"));


            pos = pos + new Vector2(0, 30);
            floorLeverage = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[BodyTab].AddItems(floorLeverage,
                new OpLabel(pos.x + 110f, pos.y + 5, "Floor Leverage"));


            pos = pos + new Vector2(0, 30);
            maxMusclePower = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 5);
            Tabs[BodyTab].AddItems(maxMusclePower,
                new OpLabel(pos.x + 110f, pos.y + 5, "Max Muscle Power"));

            pos = pos + new Vector2(0, 30);
            wiggleSpeed = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[BodyTab].AddItems(wiggleSpeed,
                new OpLabel(pos.x + 110f, pos.y + 5, "Wiggle Speed"));

            pos = pos + new Vector2(0, 30);
            // Stored as an integer: SaveToConfigged rounds this slider with Mathf.RoundToInt, so
            // 2.6 is saved as 3. The same rounding applies to limbGripDelay, regainFootingCounter,
            // biteDelay, postLoungeStun, loungeDelay, both lounge frame counts, preLoungeCrouch
            // and framesBetweenLookFocusChange.
            wiggleDelay = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[BodyTab].AddItems(wiggleDelay,
                new OpLabel(pos.x + 110f, pos.y + 5, "Wiggle Delay"));

            pos = pos + new Vector2(0, 30);
            bodyStiffnes = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[BodyTab].AddItems(bodyStiffnes,
                new OpLabel(pos.x + 110f, pos.y + 5, "Body Stiffnes"));

            pos = pos + new Vector2(0, 30);
            swimSpeed = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[BodyTab].AddItems(swimSpeed,
                new OpLabel(pos.x + 110f, pos.y + 5, "Surface Swim Speed"));

            pos = pos + new Vector2(0, 30);
            waterFriction = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[BodyTab].AddItems(waterFriction,
                new OpLabel(pos.x + 110f, pos.y + 5, "Water Friction"));

            pos = pos + new Vector2(0, 35);
            // Integer draggers sit 35 rather than 30 above the previous slider. Their labels sit
            // 30 units to the right instead of the 110 used for sliders.
            meatPoints = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            Tabs[BodyTab].AddItems(meatPoints,
                new OpLabel(pos.x + 30f, pos.y + 5, "Meat Points"));

            pos = pos + new Vector2(0, 30);
            bodyRadFac = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 50);
            Tabs[BodyTab].AddItems(bodyRadFac,
                new OpLabel(pos.x + 110f, pos.y + 5, "Radius Factor"));

            pos = pos + new Vector2(0, 30);
            bodyLengthFac = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 25);
            Tabs[BodyTab].AddItems(bodyLengthFac,
                new OpLabel(pos.x + 110f, pos.y + 5, "Length Factor"));



            // The Head box sits below the Body box. Its title lands at 70 + 100 - 1 + 5 = 174,
            // just above the box top at 175.
            pos = new Vector2(0, 70);

            Tabs[BodyTab].AddItems(new OpLabel(pos.x + 5, pos.y + 100 - 1 + 5, "Head", true));
            Tabs[BodyTab].AddItems(new OpRect(pos, new Vector2(250f, 105f), 0.3f));

            pos = pos + new Vector2(15, 5);
            neckStiffness = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[BodyTab].AddItems(neckStiffness,
                new OpLabel(pos.x + 110f, pos.y + 5, "Neck Stiffness"));

            pos = pos + new Vector2(0, 30);
            headShieldAngle = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[BodyTab].AddItems(headShieldAngle,
                new OpLabel(pos.x + 110f, pos.y + 5, "Head Shield Angle"));

            pos = pos + new Vector2(0, 30);
            headSize = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 25);
            Tabs[BodyTab].AddItems(headSize,
                new OpLabel(pos.x + 110f, pos.y + 5, "Head Size"));






            pos = new Vector2(340, 152);

            // The Legs box occupies the right column from y 152 to 580. Its title y is 152 + 370 -
            // 1 + 58 = 579.
            Tabs[BodyTab].AddItems(new OpLabel(pos.x + 5, pos.y + 370 - 1 + 58, "Legs", true));
            Tabs[BodyTab].AddItems(new OpRect(pos, new Vector2(260f, 428f), 0.3f));

            pos = pos + new Vector2(15, 5);
            limbSize = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 25);
            Tabs[BodyTab].AddItems(limbSize,
                new OpLabel(pos.x + 110f, pos.y + 5, "Limb Size"));

            pos = pos + new Vector2(0, 30);
            limbThickness = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 25);
            Tabs[BodyTab].AddItems(limbThickness,
                new OpLabel(pos.x + 110f, pos.y + 5, "limb Thickness"));

            pos = pos + new Vector2(0, 30);
            stepLength = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[BodyTab].AddItems(stepLength,
                new OpLabel(pos.x + 110f, pos.y + 5, "Step Length"));

            pos = pos + new Vector2(0, 30);
            liftFeet = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[BodyTab].AddItems(liftFeet,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lift Feet"));

            pos = pos + new Vector2(0, 30);
            feetDown = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[BodyTab].AddItems(feetDown,
                new OpLabel(pos.x + 110f, pos.y + 5, "Feet Down"));

            pos = pos + new Vector2(0, 30);
            noGripSpeed = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 200);
            Tabs[BodyTab].AddItems(noGripSpeed,
                new OpLabel(pos.x + 110f, pos.y + 5, "No Grip Speed"));

            pos = pos + new Vector2(0, 30);
            limbSpeed = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[BodyTab].AddItems(limbSpeed,
                new OpLabel(pos.x + 110f, pos.y + 5, "Limb Speed"));

            pos = pos + new Vector2(0, 30);
            limbQuickness = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[BodyTab].AddItems(limbQuickness,
                new OpLabel(pos.x + 110f, pos.y + 5, "Limb Quickness"));

            pos = pos + new Vector2(0, 30);
            limbGripDelay = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[BodyTab].AddItems(limbGripDelay,
                new OpLabel(pos.x + 110f, pos.y + 5, "Limb Grip Delay"));

            pos = pos + new Vector2(0, 30);
            legPairDisplacement = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[BodyTab].AddItems(legPairDisplacement,
                new OpLabel(pos.x + 110f, pos.y + 5, "Leg Pair Displacement"));

            pos = pos + new Vector2(0, 30);
            regainFootingCounter= new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[BodyTab].AddItems(regainFootingCounter,
                new OpLabel(pos.x + 110f, pos.y + 5, "Regain Footing Counter"));

            pos = pos + new Vector2(0, 30);
            walkBob = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[BodyTab].AddItems(walkBob,
                new OpLabel(pos.x + 110f, pos.y + 5, "Walk Bob"));

            pos = pos + new Vector2(0, 30);
            // Bool settings are check boxes bound with a default of true, which LoadToConfig
            // replaces with the stored value.
            smoothenLegMovement = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[BodyTab].AddItems(smoothenLegMovement, 
                new OpLabel(pos.x + 30f, pos.y + 5, "Smoothen Leg Movement"));

            pos = pos + new Vector2(0, 30);
            // Leg count dragger. Update turns its text red when the selected template is EelLizard
            // or Salamander and the value exceeds 4.
            numberOfLegs = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            Tabs[BodyTab].AddItems(numberOfLegs,
                new OpLabel(pos.x + 30f, pos.y + 5, "Legs"));



            //-----------------------Attack Tab

            pos = new Vector2(0, 270);

            // Bite box title sits at 270 + 310 - 1 + 5 = 584, a few units above the 310-high box
            // that ends at 580.
            Tabs[AttackTab].AddItems(new OpLabel(pos.x + 5, pos.y + 310 - 1 + 5, "Bite", true));
            Tabs[AttackTab].AddItems(new OpRect(pos, new Vector2(250f, 310), 0.3f));

            pos = pos + new Vector2(15, 5);
            biteDamage = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[AttackTab].AddItems(biteDamage,
                new OpLabel(pos.x + 110f, pos.y + 5, "Damage"));

            pos = pos + new Vector2(0, 30);
            biteDamageChance = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AttackTab].AddItems(biteDamageChance,
                new OpLabel(pos.x + 110f, pos.y + 5, "Damage Chance"));

            pos = pos + new Vector2(0, 30);
            biteChance = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AttackTab].AddItems(biteChance,
                new OpLabel(pos.x + 110f, pos.y + 5, "Bite Chance"));

            pos = pos + new Vector2(0, 30);
            attemptBiteRadius = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0.5f);
            Tabs[AttackTab].AddItems(attemptBiteRadius,
                new OpLabel(pos.x + 110f, pos.y + 5, "Attempt Bite Radius"));

            pos = pos + new Vector2(0, 30);
            biteDelay = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[AttackTab].AddItems(biteDelay,
                new OpLabel(pos.x + 110f, pos.y + 5, "Bite Delay"));

            pos = pos + new Vector2(0, 30);
            biteInFront = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[AttackTab].AddItems(biteInFront,
                new OpLabel(pos.x + 110f, pos.y + 5, "In Front"));

            pos = pos + new Vector2(0, 30);
            biteRadBonus = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[AttackTab].AddItems(biteRadBonus,
                new OpLabel(pos.x + 110f, pos.y + 5, "Radius Bonus"));

            pos = pos + new Vector2(0, 30);
            biteHomingSpeed = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 20);
            Tabs[AttackTab].AddItems(biteHomingSpeed,
                new OpLabel(pos.x + 110f, pos.y + 5, "Homing Speed"));

            pos = pos + new Vector2(0, 30);
            getFreeBiteChance = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AttackTab].AddItems(getFreeBiteChance,
                new OpLabel(pos.x + 110f, pos.y + 5, "Get Free Chance"));

            pos = pos + new Vector2(0, 30);
            biteDominance = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AttackTab].AddItems(biteDominance,
                new OpLabel(pos.x + 110f, pos.y + 5, "Bite Dominance"));




            pos = new Vector2(300, 150);

            // Lounge box title sits at 150 + 430 - 1 - 25 = 554, inside the top of the 430-high
            // box. The lounge controls start at y 155 and climb in 30-unit steps.
            Tabs[AttackTab].AddItems(new OpLabel(pos.x + 5, pos.y + 430 - 1 + -25, "Lounge", true));
            Tabs[AttackTab].AddItems(new OpRect(pos, new Vector2(300f, 430), 0.3f));

            pos = pos + new Vector2(15, 5);
            loungeSpeed = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 20);
            Tabs[AttackTab].AddItems(loungeSpeed,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lounge Speed"));

            pos = pos + new Vector2(0, 30);
            loungeTendensy = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AttackTab].AddItems(loungeTendensy,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lounge Tendensy"));

            pos = pos + new Vector2(0, 30);
            loungeDistance = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0.25f);
            Tabs[AttackTab].AddItems(loungeDistance,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lounge Distance"));


            pos = pos + new Vector2(0, 30);
            postLoungeStun = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[AttackTab].AddItems(postLoungeStun,
                new OpLabel(pos.x + 110f, pos.y + 5, "Post Lounge Stun"));


            pos = pos + new Vector2(0, 30);
            riskOfDoubleLoungeDelay = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AttackTab].AddItems(riskOfDoubleLoungeDelay,
                new OpLabel(pos.x + 110f, pos.y + 5, "Risk Of Double Lounge Delay"));

            pos = pos + new Vector2(0, 30);
            loungeDelay = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0.1f);
            Tabs[AttackTab].AddItems(loungeDelay,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lounge Delay"));

            pos = pos + new Vector2(0, 30);
            loungeJumpyness = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 50);
            Tabs[AttackTab].AddItems(loungeJumpyness,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lounge Jumpyness"));

            pos = pos + new Vector2(0, 30);
            loungeMaximumFrames = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1f);
            Tabs[AttackTab].AddItems(loungeMaximumFrames,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lounge Maximum Frames"));

            pos = pos + new Vector2(0, 30);
            loungePropulsionFrames = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1f);
            Tabs[AttackTab].AddItems(loungePropulsionFrames,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lounge Propulsion Frames"));



            pos = pos + new Vector2(0, 30);
            // Unlike most sliders, this one is limited to the range -1 to 0 by setting min and max
            // directly after construction.
            preLoungeCrouchMovement = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0);
            preLoungeCrouchMovement.min = -1;
            preLoungeCrouchMovement.max = 0;
            Tabs[AttackTab].AddItems(preLoungeCrouchMovement,
                new OpLabel(pos.x + 110f, pos.y + 5, "Pre Lounge Crouch Movement"));

            pos = pos + new Vector2(0, 30);
            preLoungeCrouch = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 1);
            Tabs[AttackTab].AddItems(preLoungeCrouch,
                new OpLabel(pos.x + 110f, pos.y + 5, "Pre Lounge Crouch"));

            pos = pos + new Vector2(0, 30);
            findLoungeDirection = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AttackTab].AddItems(findLoungeDirection,
                new OpLabel(pos.x + 110f, pos.y + 5, "Find Lounge Direction"));



            // Both lounge check boxes move 5 units left of the slider column, to x 310.
            pos = pos + new Vector2(-5, 30);
            canExitLoungeWarmUp = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AttackTab].AddItems(canExitLoungeWarmUp,
                new OpLabel(pos.x + 30f, pos.y + 5, "Can Exit Lounge Warm Up"));

            pos = pos + new Vector2(0, 30);
            canExitLounge = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AttackTab].AddItems(canExitLounge,
                new OpLabel(pos.x + 30f, pos.y + 5, "Can Exit Lounge"));



            //-----------------------Abilities

            pos = new Vector2(0, 580);


            // Ability check boxes stack downward from y 580, the first one step below at 550. The
            // tongue combo box is placed at (0, 580) afterwards.
            pos = pos + new Vector2(0, -30);
            antennas = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AbilitiesTab].AddItems(antennas,
                new OpLabel(pos.x + 30f, pos.y + 5, "Antennas"));

            pos = pos + new Vector2(0, -30);
            camo = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AbilitiesTab].AddItems(camo,
                new OpLabel(pos.x + 30f, pos.y + 5, "Camo"));

            pos = pos + new Vector2(0, -30);
            leap = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AbilitiesTab].AddItems(leap,
                new OpLabel(pos.x + 30f, pos.y + 5, "Leap"));

            pos = pos + new Vector2(0, -30);
            spit = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AbilitiesTab].AddItems(spit,
                new OpLabel(pos.x + 30f, pos.y + 5, "Spit"));

            pos = pos + new Vector2(0, -30);
            swim = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AbilitiesTab].AddItems(swim,
                new OpLabel(pos.x + 30f, pos.y + 5, "Swim"));

            pos = pos + new Vector2(0, -30);
            hearing = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AbilitiesTab].AddItems(hearing,
                new OpLabel(pos.x + 30f, pos.y + 5, "Super Hearing"));

            pos = pos + new Vector2(0, -30);
            wormGrassImmune = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[AbilitiesTab].AddItems(wormGrassImmune,
                new OpLabel(pos.x + 30f, pos.y + 5, "Worm Grass Immune"));




            pos = pos + new Vector2(0, -30);

            // Tongue type combo box at the top of the Abilities tab. SaveToConfigged converts its
            // selected name to the list item value, and LoadToConfig converts it back.
            pos = new Vector2(0, 580);
            tongueType = new OpComboBox(config.Bind<string>(null, "NoTongue", null), pos, 200, DataManager.tongueTypeList);
            Tabs[AbilitiesTab].AddItems(tongueType);


            pos = new Vector2(250, 355);

            // Vision box on the right; its title sits at 355 + 225 - 1 = 579.
            Tabs[AbilitiesTab].AddItems(new OpLabel(pos.x + 5, pos.y + 225 - 1, "Vision", true));
            Tabs[AbilitiesTab].AddItems(new OpRect(pos, new Vector2(350f, 225f), 0.3f));

            pos = pos + new Vector2(15, 5);
            framesBetweenLookFocusChange = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0.1f);
            Tabs[AbilitiesTab].AddItems(framesBetweenLookFocusChange,
                new OpLabel(pos.x + 110f, pos.y + 5, "Frames Between Look Focus Change"));

            pos = pos + new Vector2(0, 30);
            movementBasedVision = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AbilitiesTab].AddItems(movementBasedVision,
                new OpLabel(pos.x + 110f, pos.y + 5, "Movement Based Vision"));

            pos = pos + new Vector2(0, 30);
            throughSurfaceVision = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AbilitiesTab].AddItems(throughSurfaceVision,
                new OpLabel(pos.x + 110f, pos.y + 5, "Through Surface Vision"));

            pos = pos + new Vector2(0, 30);
            waterVision = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 100);
            Tabs[AbilitiesTab].AddItems(waterVision,
                new OpLabel(pos.x + 110f, pos.y + 5, "Water Vision"));


            pos = pos + new Vector2(0, 30);
            // The two angle sliders are 200 wide and limited to -1 to 1 by setting min and max
            // directly. Their labels sit 210 units right to clear the wider slider.
            periferalVisionAngle = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 200, 0);
            periferalVisionAngle.min = -1;
            periferalVisionAngle.max = 1;
            Tabs[AbilitiesTab].AddItems(periferalVisionAngle,
                new OpLabel(pos.x + 210f, pos.y + 5, "Periferal Vision Angle"));

            pos = pos + new Vector2(0, 30);
            perfectVisionAngle = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 200, 0);
            perfectVisionAngle.min = -1;
            perfectVisionAngle.max = 1;
            Tabs[AbilitiesTab].AddItems(perfectVisionAngle,
                new OpLabel(pos.x + 210f, pos.y + 5, "Perfect Vision Angle"));

            pos = pos + new Vector2(0, 30);
            visualRadius = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 200, 0.05f);
            Tabs[AbilitiesTab].AddItems(visualRadius,
                new OpLabel(pos.x + 210f, pos.y + 5, "Visual Radius"));



            // Placed at an absolute position below the Vision box rather than continuing its
            // stack.
            pos = new Vector2(385, 315);
            hearingMultiplier = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 25);
            Tabs[AbilitiesTab].AddItems(hearingMultiplier,
                new OpLabel(pos.x + 110f, pos.y + 5, "Hearing Multiplier"));





            // Fresh default buffers for each of the six movement types, which LoadToConfig later
            // fills from the selected lizard.
            for (int i = 0; i < movementHolder.Length; i++)
            {
                movementHolder[i] = new();
            }


            //-------------------------Movement

            Tabs[MovementTab].AddItems(new OpRect(vector: new(0, 404), size: new(290f, 200f), alpha: 0.3f));

            // The Allow check box sits to the right of the movement combo box at the same height.
            // pos.x is then moved back to the left column for the sliders.
            pos = new Vector2(108, 580);
            allowMovement = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[MovementTab].AddItems(allowMovement,
                new OpLabel(pos.x + 30f, pos.y + 2, "Allow"));

            pos.x = 5;

            pos += new Vector2(10, -50);
            // Each of the four movement sliders is constructed with 0 as its last argument and
            // then given a max of 4 directly.
            movementSpeeds[0] = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 200, 0);
            movementSpeeds[0].max = 4;
            Tabs[MovementTab].AddItems(movementSpeeds[0],
                new OpLabel(pos.x + 210f, pos.y + 5, "Speed"));

            pos += new Vector2(0, -30);
            movementSpeeds[1] = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 200, 0);
            movementSpeeds[1].max = 4;
            Tabs[MovementTab].AddItems(movementSpeeds[1],
                new OpLabel(pos.x + 210f, pos.y + 5, "Horizontal"));

            pos += new Vector2(0, -30);
            movementSpeeds[2] = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 200, 0);
            movementSpeeds[2].max = 4;
            Tabs[MovementTab].AddItems(movementSpeeds[2],
                new OpLabel(pos.x + 210f, pos.y + 5, "Up"));

            pos += new Vector2(0, -30);
            movementSpeeds[3] = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 200, 0);
            movementSpeeds[3].max = 4;
            Tabs[MovementTab].AddItems(movementSpeeds[3],
                new OpLabel(pos.x + 210f, pos.y + 5, "Down"));

            // Can Drop check box. Update hides it for Wall, Ceiling and Sand movement and relabels
            // it Turn for Corridor.
            pos += new Vector2(0, -30);
            pos.x = 10;
            canDrop = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            canDropLabel = new OpLabel(pos.x + 30f, pos.y + 5, "Can Drop");
            Tabs[MovementTab].AddItems(canDrop, canDropLabel);


            pos = new Vector2(300, 570);
            baseSpeed = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 250, 10);
            Tabs[MovementTab].AddItems(baseSpeed,
                new OpLabel(pos.x + 260, pos.y + 5, "Speed"));

            // Set to the same value as the combo box default, so Update sees no movement switch
            // until the user picks another type.
            lastSelectedMovement = "Floor";
            selectedMovement = new OpComboBox(config.Bind<string>(null, "Floor", null), new Vector2(0, 580), 110, DataManager.movementTypeList);
            Tabs[MovementTab].AddItems(selectedMovement);

            pos = new Vector2(0, 370);
            // The dragger's upper limit is raised to 500.
            idleCounterSubtractWhenCloseToIdlePos = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            idleCounterSubtractWhenCloseToIdlePos.myMax = 500;
            Tabs[MovementTab].AddItems(idleCounterSubtractWhenCloseToIdlePos,
                new OpLabel(pos.x + 30f, pos.y + 5, "Idle Counter Subtract When Close To Idle Pos"));

            pos += new Vector2(0, -30);
            waterPathingResistance = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 10);
            Tabs[MovementTab].AddItems(waterPathingResistance,
                new OpLabel(pos.x + 110f, pos.y + 5, "Water Pathing Resistance"));


            //-------------------------RelationshipsTab

            OpScrollBox relationshipsScrollBox = new(new(0, 0), new(600, 600), StaticWorld.creatureTemplates.Length * 80 + 80, false, true);
            // Scroll content height is 80 per creature template plus 80, enough for one row per
            // template at 80-unit spacing.
            Tabs[RelationshipsTab].AddItems(relationshipsScrollBox);

            pos = new(10,0);
            relationships = new RelationshipData[StaticWorld.creatureTemplates.Length];
            // Rows are built from the last template back to the first while pos climbs 80 each
            // time, so template 0 ends up at the top. With three templates, index 2 sits at y 80,
            // index 1 at 160 and index 0 at 240.
            for (int i = relationships.Length - 1; i >= 0; i--) 
            {
                pos += new Vector2(0, 80);

                relationships[i] = new();
                relationshipsScrollBox.AddItems(new OpRect(pos, new(500, 75), 0.3f));
                // Every row label starts as Slugcat. LoadToConfig replaces it with the stored type
                // name for rows it finds in the lizard's relationship list, so unmatched rows keep
                // this text.
                relationships[i].withTypeLabel = new OpLabel(pos.x + 10f, pos.y + 25, $"Slugcat");
                relationshipsScrollBox.AddItems(relationships[i].withTypeLabel);
                relationshipsScrollBox.AddItems(new OpLabel(pos.x + 205, pos.y + 10f, "It To Me"));
                // Relationship combo boxes default to an empty string. SaveToConfigged maps the
                // selected name to a relationshipTypeList value and leaves the stored type
                // unchanged when no name matches.
                relationships[i].itToMeRel = new OpComboBox(config.Bind<string>(null, "", null), pos + new Vector2(260f, 10), 110, DataManager.relationshipTypeList);
                relationshipsScrollBox.AddItems(relationships[i].itToMeRel);

                // Intensity sliders are capped at 1, with Increment set to 1.
                relationships[i].itToMeIntensity = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos + new Vector2(385f, 6), 100, 0);
                relationships[i].itToMeIntensity.max = 1;
                relationships[i].itToMeIntensity.Increment = 1;
                relationshipsScrollBox.AddItems(relationships[i].itToMeIntensity);

                relationshipsScrollBox.AddItems(new OpLabel(pos.x + 205, pos.y + 40, "Me To It"));
                relationships[i].meToItRel = new OpComboBox(config.Bind<string>(null, "", null), pos + new Vector2(260f, 40), 110, DataManager.relationshipTypeList);
                relationshipsScrollBox.AddItems(relationships[i].meToItRel);

                relationships[i].meToItIntensity = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos + new Vector2(385f, 36), 100, 0);
                relationships[i].meToItIntensity.max = 1;
                relationships[i].meToItIntensity.Increment = 1;
                relationshipsScrollBox.AddItems(relationships[i].meToItIntensity);
            }

            //---------------------------Cosmetics Tab
            Tabs[CosmeticsTab].AddItems(new OpRect(vector: new(0, 424), size: new(110f, 180f), alpha: 0.3f));

            // All five head layers share one centered position and a 3.5x scale. Update swaps
            // their sprite elements, colors, mirroring and anchors each frame.
            pos = new Vector2(55, 532);
            for (int i = 0; i < headImage.Length; i++)
            {
                // Created with the pixel element, which Update replaces with the head sprites.
                headImage[i] = new(pos, "pixel");
                headImage[i].scale = new Vector2(3.5f, 3.5f);
                headImage[i].anchor = new Vector2(0.5f, 0.5f);

                Tabs[CosmeticsTab].AddItems(headImage[i]);
            }

            // Standard color picker. It also sets the Main tab's colorButton in Update and is the
            // preview base color when color variation is off.
            standardColor = new OpColorPicker(config.Bind<Color>(null, Color.white, null), new Vector2(225, 430));
            Tabs[CosmeticsTab].AddItems(standardColor, 
                new OpLabel(260, 580, "Standard Color"));


            pos = new Vector2(391, 557);
            allowColorVariation = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[CosmeticsTab].AddItems(allowColorVariation,
                new OpLabel(pos.x + 30f, pos.y + 5, "Allow Color Variation"));

            pos = pos + new Vector2(0, -30);
            hueBaseValue = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0);
            hueBaseValue.max = 1f;
            Tabs[CosmeticsTab].AddItems(hueBaseValue,
                new OpLabel(pos.x + 110f, pos.y + 5, "Hue Base"));


            pos = pos + new Vector2(0, -30);
            hueMaxDeviationValue = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0);
            hueMaxDeviationValue.max = 1f;
            Tabs[CosmeticsTab].AddItems(hueMaxDeviationValue,
                new OpLabel(pos.x + 110f, pos.y + 5, "Hue Max Deviation"));


            pos = pos + new Vector2(0, -30);
            lightnessBaseValue = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0);
            lightnessBaseValue.max = 1f;
            Tabs[CosmeticsTab].AddItems(lightnessBaseValue,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lightness Base"));


            pos = pos + new Vector2(0, -30);
            lightnessCurve = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 100, 0);
            lightnessCurve.max = 1f;
            Tabs[CosmeticsTab].AddItems(lightnessCurve,
                new OpLabel(pos.x + 110f, pos.y + 5, "Lightness Curve"));


            pos = new Vector2(115, 563);
            eyes = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            eyes.myMax = 3;
            Tabs[CosmeticsTab].AddItems(eyes,
                new OpLabel(pos.x + 30f, pos.y + 5, "Eyes"));

            pos = pos + new Vector2(0, -30);
            head = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            // The head dragger allows variants up to 7 when ModManager.MSC is set and up to 2
            // otherwise. The preview builds sprite names from this number.
            if (ModManager.MSC)
            {
                head.myMax = 7;
            }
            else
            {
                head.myMax = 2;
            }
            Tabs[CosmeticsTab].AddItems(head,
                new OpLabel(pos.x + 30f, pos.y + 5, "Head"));


            pos = pos + new Vector2(0, -30);
            upperTeeth = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            upperTeeth.myMax = 2;
            Tabs[CosmeticsTab].AddItems(upperTeeth,
                new OpLabel(pos.x + 30f, pos.y + 5, "Upper Teeth"));

            pos = pos + new Vector2(0, -30);
            lowerTeeth = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            lowerTeeth.myMax = 2;
            Tabs[CosmeticsTab].AddItems(lowerTeeth,
                new OpLabel(pos.x + 30f, pos.y + 5, "Lower Teeth"));

            pos = pos + new Vector2(0, -30);
            jaw = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            jaw.myMax = 2;
            Tabs[CosmeticsTab].AddItems(jaw,
                new OpLabel(pos.x + 30f, pos.y + 5, "Jaw"));

            Tabs[CosmeticsTab].AddItems(new OpLabel(pos.x + 5, 219, "Tail", true));
            Tabs[CosmeticsTab].AddItems(new OpRect(vector: new(0, 0), size: new(190f, 220f), alpha: 0.3f));

            pos = new Vector2(10, 185);
            geckoTail = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[CosmeticsTab].AddItems(geckoTail,
                new OpLabel(pos.x + 30f, pos.y + 5, "Gecko Tail"));


            pos = pos + new Vector2(0, -30);
            tailSegments = new OpHackedDragger(config.Bind<int>(null, 0, null), pos);
            // Tail segments have a lower limit of 1.
            tailSegments.myMin = 1;
            Tabs[CosmeticsTab].AddItems(tailSegments,
                new OpLabel(pos.x + 30f, pos.y + 5, "Segments"));

            pos = pos + new Vector2(5, 0);

            pos = pos + new Vector2(0, -30);
            // Tail and jaw sliders are narrow, 30 to 50 wide, and get their max and Increment set
            // after construction. Labels are offset by the slider width plus 10.
            tailLengthFactor = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 30, 0);
            tailLengthFactor.max = 3f;
            tailLengthFactor.Increment = 1;
            Tabs[CosmeticsTab].AddItems(tailLengthFactor,
                new OpLabel(pos.x + 40, pos.y + 5, "Length Factor"));

            pos = pos + new Vector2(0, -30);
            tailStiffness = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 50, 0.05f);
            Tabs[CosmeticsTab].AddItems(tailStiffness,
                new OpLabel(pos.x + 60, pos.y + 5, "Stiffness"));

            pos = pos + new Vector2(0, -30);
            tailStiffnessDecline = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 30, 0);
            tailStiffnessDecline.max = 1f;
            tailStiffnessDecline.Increment = 1;
            Tabs[CosmeticsTab].AddItems(tailStiffnessDecline,
                new OpLabel(pos.x + 40, pos.y + 5, "Stiffness Decline"));

            pos = pos + new Vector2(0, -30);
            tailColorationStart = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 30, 0);
            tailColorationStart.max = 1f;
            tailColorationStart.Increment = 1;
            Tabs[CosmeticsTab].AddItems(tailColorationStart,
                new OpLabel(pos.x + 40, pos.y + 5, "Coloration Start"));

            pos = pos + new Vector2(0, -30);
            tailColorationExponent = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 30, 0);
            tailColorationExponent.max = 5f;
            tailColorationExponent.Increment = 1;
            Tabs[CosmeticsTab].AddItems(tailColorationExponent,
                new OpLabel(pos.x + 40, pos.y + 5, "Coloration Exponent"));


            Tabs[CosmeticsTab].AddItems(new OpLabel(pos.x + 5, 344, "Jaw", true));
            Tabs[CosmeticsTab].AddItems(new OpRect(vector: new(0, 245), size: new(210, 100), alpha: 0.3f));

            pos = new Vector2(15, 310);
            jawOpenAngle = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 40, 0);
            jawOpenAngle.max = 200f;
            jawOpenAngle.Increment = 1;
            Tabs[CosmeticsTab].AddItems(jawOpenAngle,
                new OpLabel(pos.x + 50, pos.y + 5, "Open Angle"));

            pos = pos + new Vector2(0, -30);
            jawOpenLowerJawFac = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 40, 0);
            jawOpenLowerJawFac.max = 1f;
            jawOpenLowerJawFac.Increment = 1;
            Tabs[CosmeticsTab].AddItems(jawOpenLowerJawFac,
                new OpLabel(pos.x + 50, pos.y + 5, "Open Lower Jaw Fac"));

            pos = pos + new Vector2(0, -30);
            jawOpenMoveJawsApart = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos, 40, 0);
            jawOpenMoveJawsApart.max = 40.1f;
            jawOpenMoveJawsApart.Increment = 1;
            Tabs[CosmeticsTab].AddItems(jawOpenMoveJawsApart,
                new OpLabel(pos.x + 50, pos.y + 5, "Open Move Jaws Apart"));





            skinType = new OpComboBox(config.Bind<string>(null, "BlackSkin", null), new Vector2(0, 390), 110, DataManager.skinTypeList);
            Tabs[CosmeticsTab].AddItems(skinType);



            pos = new Vector2(220, 305);

            Tabs[CosmeticsTab].AddItems(new OpLabel(pos.x + 5, pos.y + 39, "Frills", true));
            Tabs[CosmeticsTab].AddItems(new OpRect(pos, new Vector2(390, 40), 0.3f));


            // Matches the combo box default, so the first gated Update does not see a cosmetic
            // switch.
            lastSelectedCosmetic = "AxolotlGills";
            selectedCosmetic = new OpComboBox(config.Bind<string>(null, "AxolotlGills", null), pos + new Vector2(5, 7), 150, DataManager.cosmeticsList);
            Tabs[CosmeticsTab].AddItems(selectedCosmetic);

            // A single Multi dragger and Chance slider serve every frill cosmetic, buffered per
            // cosmetic in cosmeticMultis and cosmeticChances.
            cosmeticMulti = new OpHackedDragger(config.Bind<int>(null, 0, null), pos + new Vector2(162, 8));
            Tabs[CosmeticsTab].AddItems(cosmeticMulti,
                new OpLabel(pos.x + 162 + 30f, pos.y + 11, "Multi"));

            cosmeticChance = new OpHackedFloatSlider(config.Bind<float>(null, 0f, null), pos + new Vector2(232, 4), 100, 100);
            Tabs[CosmeticsTab].AddItems(cosmeticChance,
                new OpLabel(pos.x + 232 + 110f, pos.y + 9, "Chance"));


            // Body (labelled Dark Color) and face color pickers sit side by side along the bottom.
            // Their Allow check boxes decide whether Update and the saved config use them.
            bodyColor = new OpColorPicker(config.Bind<Color>(null, Color.white, null), new Vector2(205, 000));
            Tabs[CosmeticsTab].AddItems(bodyColor, 
                new OpLabel(253f, 150, "Dark Color"));


            pos = new Vector2(205, 165);
            allowBodyColor = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[CosmeticsTab].AddItems(allowBodyColor,
                new OpLabel(pos.x + 30f, pos.y + 5, "Allow Dark Color"));

            faceColor = new OpColorPicker(config.Bind<Color>(null, Color.white, null), new Vector2(405, 000));
            Tabs[CosmeticsTab].AddItems(faceColor, 
                new OpLabel(453f, 150, "Face Color"));

            pos = new Vector2(405, 165);
            allowFaceColor = new OpCheckBox(config.Bind<bool>(null, true, null), pos);
            Tabs[CosmeticsTab].AddItems(allowFaceColor,
                new OpLabel(pos.x + 30f, pos.y + 5, "Allow Face Color"));


            Tabs[CosmeticsTab].AddItems(new OpLabel(370f, 240, "Voice"));
            // Voice and Frill Pattern choose from the lizard type list and are stored as the
            // selected name string. Tongue and skin types are stored as list item values instead.
            voice = new OpComboBox(config.Bind<string>(null, "PinkLizard", null), new Vector2(405, 235), 200, DataManager.typeList);
            Tabs[CosmeticsTab].AddItems(voice);


            Tabs[CosmeticsTab].AddItems(new OpLabel(335f, 280, "Frill Pattern"));
            frillPattern = new OpComboBox(config.Bind<string>(null, "PinkLizard", null), new Vector2(405, 275), 200, DataManager.typeList);
            Tabs[CosmeticsTab].AddItems(frillPattern);




            // The Reset hold button goes on the Main tab even though it is created after the
            // cosmetics widgets. It reloads only the selected lizard from disk.
            OpHoldButton reset = new OpHoldButton(new Vector2(455, 10), 70, "Reset Lizard", 50);
            reset.OnPressDone += ResetLizard;
            Tabs[0].AddItems(reset);

            // Runs with timer at 0, so it only notifies add-ons and rebreeds lizards, without
            // saving widget defaults over stored data.
            ConfigOnChange();








            pos = new Vector2(0, 0);

            // Add-ons get their last initialization pass after every built-in widget exists; the
            // count is read once before the loop.
            int addOnIndex = 0;
            int addOnCount = LizardCustomizer.addOns.Count;

            while (addOnIndex < addOnCount)
            {
                LizardCustomizer.addOns[addOnIndex].InitializeAfterOthers();
                addOnIndex++;
            }
        }

        /// <summary>
        /// Swaps the widgets to a different lizard. The save must target lastSelectedLizard, the
        /// lizard still shown, before LoadToConfig reads the new selection. In the reverse order,
        /// LoadToConfig would already have overwritten the widgets and lastSelectedLizard,
        /// discarding unsaved edits to the previous lizard.
        /// </summary>
        public void SelectedLizard()
        {
            SaveToConfigged(lastSelectedLizard);

            LoadToConfig();
        }

        /// <summary>
        /// Handler for OnConfigChanged, also called once at the end of Initialize. Add-ons are
        /// notified first. Once the timer passes 1, it copies the widgets into the selected
        /// lizard's configged entry and writes every lizard's config. Earlier calls skip that, so
        /// construction-time defaults are not saved. Lizards are rebred in every case.
        /// </summary>
        public void ConfigOnChange()
        {
            for (int i = 0; i < LizardCustomizer.addOns.Count; i++)
            {
                LizardCustomizer.addOns[i].ConfigOnChange();
            }

            if (timer > 1)
            {
                SaveToConfigged(selectedLizard.value);
                SaveConfig();
            }

            LizardCustomizer.RebreedLizards();
        }

        /// <summary>
        /// Per-frame driver. It runs the debug hotkeys, increments the counter, does the first load
        /// at timer 1 and detects lizard switches, then returns early while timer is 1 or less.
        /// Past that it handles movement, cosmetic and pack switches, the save button state and
        /// add-on updates. It then sets the override coloring and Movement tab visibility and
        /// animates the head preview.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (Input.GetKeyDown(KeyCode.I) && Input.GetKey(KeyCode.R) && Input.GetKey(KeyCode.P))
            {
                int i = DataManager.IndexOfString(selectedLizard.value);
                DataManager.PrintParams(DataManager.ParamsFromConfig(DataManager.configged[i], DataManager.templates[i]), DataManager.templates[i]);
            }

            // Pressing H logs each relationship of the selected lizard's creature template from
            // StaticWorld, pairing entry j with the j-th CreatureTemplate.Type name.
            if (Input.GetKeyDown(KeyCode.H))
            {
                Debug.Log("Print Relationships");
                int i = DataManager.IndexOfString(selectedLizard.value);
                CreatureTemplate template = StaticWorld.GetCreatureTemplate(DataManager.templates[i].type);
                for (int j = 0; j < template.relationships.Length; j++)
                {
                    Debug.Log($"{ExtEnum<CreatureTemplate.Type>.values.entries[j]} {template.relationships[j].type} {template.relationships[j].intensity}");
                }
            }

            // Set on every Update call, before the timer gate.
            config.pendingReset = true;

            // The increment comes before the checks, so the first call sees 1 and loads the
            // selected lizard, and from the second call on the rest of Update runs.
            timer++;
            if (timer == 1)
            {
                LoadToConfig();
            }

            // Checked even on the first frame. Right after the load above, lastSelectedLizard
            // equals the selection, so no swap happens then.
            if (lastSelectedLizard != selectedLizard.value)
            {
                SelectedLizard();
            }

            // Index into DataManager's per-lizard arrays for the current selection, used by the
            // preview below.
            int index = DataManager.IndexOfString(selectedLizard.value);
            // Until the second Update call nothing below runs, so switch handling, add-on updates
            // and the preview wait for the first load.
            if (timer <= 1)
            {
                return;
            }

            //--------------------------------------------------
            if (lastSelectedMovement != selectedMovement.value)
            {
                // Switch detection for the shared widgets: each Selected call stores the widgets
                // into the old type's buffer, then shows the new type's buffer.
                SelectedMovement();
            }
            if (lastSelectedCosmetic != selectedCosmetic.value)
            {
                SelectedCosmetic();
            }
            if (lastSelectedPacks != selectedPacks.value)
            {
                // A different pack selection overwrites the typed file name.
                LoadPackSelect();
            }

            // Saving under the name Default is blocked here and again inside SaveButton.
            saveButton.greyedOut = fileName.value == "Default";










            for (int i = 0; i < LizardCustomizer.addOns.Count; i++) 
            {
                // Add-ons update after the built-in switch handling and before the preview.
                LizardCustomizer.addOns[i].Update();
            }



            //--------------------------------------------------

            Color col = overrideLizard.GetValueBool() ? Color.green : Color.red;
            // Green when customization is in use for this lizard, red when it is not.
            overrideLizard.colorEdge = col;

            overrideLizardText.color = col;


            // Visibility only changes while the Movement tab is active.
            if (!Tabs[MovementTab].isInactive)
            {
                bool showCanDrop = true;
                // Can Drop is hidden for Wall, Ceiling and Sand and shown for every other movement
                // type.
                if (selectedMovement.value == "Wall" || selectedMovement.value == "Ceiling" || selectedMovement.value == "Sand")
                {
                    showCanDrop = false;
                }
                if (showCanDrop)
                {
                    canDropLabel.Show();
                    this.canDrop.Show();
                }
                else
                {
                    canDropLabel.Hide();
                    this.canDrop.Hide();
                }
                // For Corridor the same check box is relabelled Turn; it still writes the canDrop
                // value.
                canDropLabel.text = selectedMovement.value == "Corridor" ? "Turn" : "Can Drop";
            }


            //-------------------------------------------
            int blink = Mathf.RoundToInt(SinValue(timer * 0.1f) * 3);
            // SinValue(timer * 0.1) scaled by 3 and rounded gives a blink frame from 0 to 3,
            // cycling about every 63 calls (2π / 0.1). The flip toggles only on the frame where
            // blink first reaches 3. headImageFlip2 holds until blink leaves 3, so each peak
            // mirrors the preview once.
            if (blink == 3 && !headImageFlip2)
            {
                headImageFlip = !headImageFlip;
                headImageFlip2 = true;
            }
            if (blink != 3)
            {
                headImageFlip2 = false;
            }
            blink %= 4;
            // When the template has its own atlas, each layer first tries an element named LC plus
            // the template name, part and blink frame. If that is missing, it falls back to the
            // shared sprite with the chosen variant; for example, blink 2 with jaw variant 1 falls
            // back to LizardJaw2.1.
            if (DataManager.defaultConfig[index].hasAtlas)
            {
                string jawSprite = $"LC{DataManager.defaultConfig[index].templateName}Jaw{blink}";
                if (Futile.atlasManager.DoesContainElementWithName(jawSprite))
                    headImage[0].ChangeElement(jawSprite);
                else
                    headImage[0].ChangeElement($"LizardJaw{blink}.{this.jaw.GetValueInt()}");

                string lowerTeethSprite = $"LC{DataManager.defaultConfig[index].templateName}LowerTeeth{blink}";
                if (Futile.atlasManager.DoesContainElementWithName(lowerTeethSprite))
                    headImage[1].ChangeElement(lowerTeethSprite);
                else
                    headImage[1].ChangeElement($"LizardLowerTeeth{blink}.{this.lowerTeeth.GetValueInt()}");

                string upperTeethSprite = $"LC{DataManager.defaultConfig[index].templateName}UpperTeeth{blink}";
                if (Futile.atlasManager.DoesContainElementWithName(upperTeethSprite))
                    headImage[2].ChangeElement(upperTeethSprite);
                else
                    headImage[2].ChangeElement($"LizardUpperTeeth{blink}.{this.upperTeeth.GetValueInt()}");

                string headSprite = $"LC{DataManager.defaultConfig[index].templateName}Head{blink}";
                if (Futile.atlasManager.DoesContainElementWithName(headSprite))
                    headImage[3].ChangeElement(headSprite);
                else
                    headImage[3].ChangeElement($"LizardHead{blink}.{this.head.GetValueInt()}");

                string eyesSprite = $"LC{DataManager.defaultConfig[index].templateName}Eyes{blink}";
                if (Futile.atlasManager.DoesContainElementWithName(eyesSprite))
                    headImage[4].ChangeElement(eyesSprite);
                else
                    headImage[4].ChangeElement($"LizardEyes{blink}.{this.eyes.GetValueInt()}");


            }
            else
            {

                // Without an atlas, the shared sprites are used directly: part name, blink frame,
                // a dot, then the variant number from the dragger.
                headImage[0].ChangeElement($"LizardJaw{blink}.{jaw.GetValueInt()}");
                headImage[1].ChangeElement($"LizardLowerTeeth{blink}.{lowerTeeth.GetValueInt()}");
                headImage[2].ChangeElement($"LizardUpperTeeth{blink}.{upperTeeth.GetValueInt()}");
                headImage[3].ChangeElement($"LizardHead{blink}.{head.GetValueInt()}");
                headImage[4].ChangeElement($"LizardEyes{blink}.{eyes.GetValueInt()}");
            }


            // Near-black is used as the colour to darken toward, and as the default dark colour.
            Color nearBlack = new Color(0.01f, 0.01f, 0.01f);
            Color effectColor;


            // With variation on, hue and lightness each wobble slowly around their base values,
            // driven by two sines apiece at different rates, with saturation fixed at 1. Hue uses
            // k 0.6 and the max deviation slider. Lightness uses a fixed deviation of 0.15, with
            // the curve slider as k.
            if (allowColorVariation.GetValueBool()) 
            {
                effectColor = Custom.HSL2RGB(WrappedVariation(hueBaseValue.GetValueFloat(), hueMaxDeviationValue.GetValueFloat(), 0.6f, SinValue(timer * 0.01787f), SinValue(timer * 0.01212f)), 1f, WrappedVariation(lightnessBaseValue.GetValueFloat(), 0.15f, lightnessCurve.GetValueFloat(), SinValue(timer * 0.015537f), SinValue(timer * 0.017642f)));
            }
            else
            {
                // Without variation the preview uses the standard color picker value unchanged.
                effectColor = Custom.hexToColor(LizardCustomizerOI.lizardCustomizerOI.standardColor.value);
            }

            Tabs[0].colorButton = Custom.hexToColor(standardColor.value);


            // Exact black is swapped for near-black before blending.
            if (effectColor == Color.black) 
            {
                effectColor = nearBlack;
            }
            // Blends 85% toward near-black, so the preview shows a dark version of the color:
            // white (1, 1, 1) becomes 1 + (0.01 - 1) * 0.85 = 0.1585 per channel.
            effectColor = Color.Lerp(effectColor, nearBlack, 0.85f);

            // darkColor stays near-black unless Allow Dark Color is checked; faceTint follows
            // darkColor unless Allow Face Color is checked.
            Color darkColor = nearBlack;
            if (allowBodyColor.GetValueBool())
            {
                darkColor = Custom.hexToColor(bodyColor.value);
            }
            Color faceTint = darkColor;
            if (allowFaceColor.GetValueBool())
            {
                faceTint = Custom.hexToColor(faceColor.value);
            }

            // Layer coloring per skin type. LeapSkin colors jaw and head dark, and teeth and eyes
            // with the effect color. AxolotlSkin and every other skin color jaw and head with the
            // effect color, and teeth and eyes dark.
            if (skinType.value == "LeapSkin")
            {
                headImage[0].color = darkColor;
                headImage[1].color = effectColor;
                headImage[2].color = effectColor;
                headImage[3].color = darkColor;
                headImage[4].color = effectColor;
            }
            else if (skinType.value == "AxolotlSkin")
            {
                // Lerp with 0.06 keeps 94% of the pale color (0.9, 0.9, 0.95); an effect color of
                // 0 gives 0.846, 0.846, 0.893.
                effectColor = Color.Lerp(new Color(0.9f, 0.9f, 0.95f), effectColor, 0.06f);
                headImage[0].color = effectColor;
                headImage[1].color = darkColor;
                headImage[2].color = darkColor;
                headImage[3].color = effectColor;
                headImage[4].color = darkColor;
            }
            else
            {
                headImage[0].color = effectColor;
                headImage[1].color = darkColor;
                headImage[2].color = darkColor;
                headImage[3].color = effectColor;
                headImage[4].color = darkColor;
            }
            // When allowed, face color overrides the teeth and eyes layers for every skin type.
            if (allowFaceColor.GetValueBool())
            {
                headImage[1].color = faceTint;
                headImage[2].color = faceTint;
                headImage[4].color = faceTint;
            }

            // A negative x scale mirrors the layers. Anchor y is 0.55 for head variant 1 and 0.7
            // for others; eyes variant 3 is raised a further 0.05 below.
            for (int i = 0; i < headImage.Length; i++)
            {
                headImage[i].scale = new Vector2(3.5f * (headImageFlip ? -1 : 1), 3.5f);
                headImage[i].anchor = new Vector2(0.5f, this.head.GetValueInt() == 1 ? 0.55f : 0.7f);
            }
            if (eyes.GetValueInt() == 3)
            {
                headImage[4].anchor = new Vector2(0.5f, this.head.GetValueInt() == 1 ? 0.6f : 0.75f);
            }

            // Eyes are hidden by zero scale when the visual radius slider is 10 or less.
            if (visualRadius.GetValueFloat() <= 10f)
            {
                headImage[4].scale = Vector2.zero;
            }




            // Change is called on each image only after its element, color, scale and anchor are
            // all set for this frame.
            for (int i = 0; i < headImage.Length; i++)
            {
                headImage[i].Change();
            }



            // Leg count warning: the text turns red for EelLizard and Salamander templates above 4
            // legs, and medium grey otherwise.
            if ((DataManager.defaultConfig[index].templateName == "EelLizard" || DataManager.defaultConfig[index].templateName == "Salamander") && numberOfLegs.GetValueInt() > 4)
            {
                numberOfLegs.colorText = Color.red;
            }
            else
            {
                numberOfLegs.colorText = MenuColorEffect.rgbMediumGrey;
            }
        }
        /// <summary>
        /// Maps Mathf.Sin into 0 to 1: sin -1 gives 0, 0 gives 0.5 and 1 gives 1.
        /// </summary>
        public static float SinValue(float t)
		{
			return (Mathf.Sin(t) + 1f) * 0.5f;
		}
		/// <summary>
		/// Adds an offset of maxDeviation times RandomDeviation to baseValue and keeps only the
		/// fractional part, so the result stays in [0, 1) and wraps around. Example: base 0.9 with
		/// offset 0.2 gives 0.9 + 0.2 + 1 = 2.1, returned as 0.1; base 0.1 with offset -0.3 gives
		/// 0.8.
		/// </summary>
		public static float WrappedVariation(float baseValue, float maxDeviation, float k, float shift, float shift2)
		{
			float unwrapped = baseValue + RandomDeviation(k, shift, shift2) * maxDeviation + 1;
			return unwrapped - Mathf.Floor(unwrapped);
		}
		/// <summary>
		/// Passes shift halved into Custom.SCurve with k, doubles the result, and makes it negative
		/// when shift2 is 0.5 or more. Update passes sine values in 0 to 1, so the sign flips as
		/// the second sine crosses its midpoint.
		/// </summary>
		private static float RandomDeviation(float k, float shift, float shift2)
		{
			return Custom.SCurve(shift * 0.5f, k) * 2f * (shift2 >= 0.5f ? -1f : 1f);
		}



        /// <summary>
        /// Stores the shared movement widgets under the previous type before showing the new one.
        /// In the reverse order, LoadMovement would already have moved lastSelectedMovement and the
        /// widgets to the new type, losing the old type's edits.
        /// </summary>
        public void SelectedMovement()
        {
            SaveMovement();
            LoadMovement();
        }
        /// <summary>
        /// Looks up lastSelectedMovement in movementTypeList and uses the item value minus one as
        /// the buffer index. A name not in the list falls back to buffer 0. For example, an item
        /// with value 3 writes buffer 2.
        /// </summary>
        public void SaveMovement()
        {
            int index = 0;
            for (int i = 0; i < DataManager.movementTypeList.Count; i++)
            {
                if (lastSelectedMovement == DataManager.movementTypeList[i].name)
                {
                    index = DataManager.movementTypeList[i].value - 1;
                    break;
                }
            }

            movementHolder[index].allow = allowMovement.GetValueBool();
            movementHolder[index].speed = movementSpeeds[0].GetValueFloat();
            movementHolder[index].horizontal = movementSpeeds[1].GetValueFloat();
            movementHolder[index].up = movementSpeeds[2].GetValueFloat();
            movementHolder[index].down = movementSpeeds[3].GetValueFloat();

            movementHolder[index].canDrop = canDrop.GetValueBool();
        }
        /// <summary>
        /// Records the new selection first so the next SaveMovement targets it. It then copies that
        /// type's buffer into the widgets, using the same value-minus-one lookup with a fallback of
        /// 0.
        /// </summary>
        public void LoadMovement()
        {
            lastSelectedMovement = selectedMovement.value;

            int index = 0;
            for (int i = 0; i < DataManager.movementTypeList.Count; i++)
            {
                if (selectedMovement.value == DataManager.movementTypeList[i].name)
                {
                    index = DataManager.movementTypeList[i].value - 1;
                    break;
                }
            }



            allowMovement.SetValueBool(movementHolder[index].allow);
            movementSpeeds[0].SetValueFloat(movementHolder[index].speed);
            movementSpeeds[1].SetValueFloat(movementHolder[index].horizontal);
            movementSpeeds[2].SetValueFloat(movementHolder[index].up);
            movementSpeeds[3].SetValueFloat(movementHolder[index].down);

            canDrop.SetValueBool(movementHolder[index].canDrop);
        }




        /// <summary>
        /// Same save-then-load swap as SelectedMovement, for the frill chance and multiplier.
        /// </summary>
        public void SelectedCosmetic()
        {
            SaveCosmetic();
            LoadCosmetic();
        }
        /// <summary>
        /// Cosmetic buffers are indexed by position in cosmeticsList, not by item value; an unknown
        /// name falls back to position 0.
        /// </summary>
        public void SaveCosmetic()
        {
            int index = 0;
            for (int i = 0; i < DataManager.cosmeticsList.Count; i++)
            {
                if (lastSelectedCosmetic == DataManager.cosmeticsList[i].name)
                {
                    index = i;
                    break;
                }
            }

            cosmeticChances[index] = cosmeticChance.GetValueFloat();
            cosmeticMultis[index] = cosmeticMulti.GetValueInt();
        }
        /// <summary>
        /// Updates lastSelectedCosmetic before loading, then shows the stored chance and multiplier
        /// for the new cosmetic.
        /// </summary>
        public void LoadCosmetic()
        {
            lastSelectedCosmetic = selectedCosmetic.value;

            int index = 0;
            for (int i = 0; i < DataManager.cosmeticsList.Count; i++)
            {
                if (selectedCosmetic.value == DataManager.cosmeticsList[i].name)
                {
                    index = i;
                    break;
                }
            }



            cosmeticChance.SetValueFloat(cosmeticChances[index]);
            cosmeticMulti.SetValueInt(cosmeticMultis[index]);
        }
        /// <summary>
        /// Records the pack selection so Update stops treating it as changed, and copies it into
        /// the file name box.
        /// </summary>
        public void LoadPackSelect()
        {
            lastSelectedPacks = selectedPacks.value;
            fileName.value = selectedPacks.value;
        }




        /// <summary>
        /// Reloads only the selected lizard's configged entry from disk. A template name matching a
        /// new lizard reads from that lizard's own folder; otherwise it reads from
        /// LizardCustomizer/DefaultLizards under the game root. LoadToConfig(true) then shows the
        /// result without a second read.
        /// </summary>
        public void ResetLizard(UIfocusable trigger)
        {
            int index = DataManager.IndexOfString(selectedLizard.value);


            bool letInDefaultLizard = true;
            for (int i = 0; i < NewLizards.newLizards.Count; i++)
            {
                if (NewLizards.newLizards[i].name == DataManager.configged[index].templateName)
                {
                    DataManager.configged[index] = DataManager.LoadLizardConfig(NewLizards.newLizards[i].name, NewLizards.newLizards[i].filePath + "/");
                    letInDefaultLizard = false;
                    break;
                }
            }
            if (letInDefaultLizard)
            {
                DataManager.configged[index] = DataManager.LoadLizardConfig(DataManager.configged[index].templateName, Custom.RootFolderDirectory() + "/LizardCustomizer/DefaultLizards/");
            }
            LoadToConfig(true);
        }

        /// <summary>
        /// Saves the current pack under fileName unless it is Default. A name missing from the pack
        /// list is appended with a value equal to the item count, since newItemValue ends at the
        /// last index plus one: three items give 3, an empty list gives 0. The current widgets are
        /// committed to configged before DataManager.SavePack runs.
        /// </summary>
        public void SaveButton(UIfocusable trigger)
        {
            if (fileName.value != "Default")
            {
                bool has = false;
                int newItemValue = 0;
                for (int i = 0; i < selectedPacks.GetItemList().Length; i++)
                {
                    if (selectedPacks.GetItemList()[i].name == fileName.value)
                    {
                        has = true;
                        break;
                    }
                    newItemValue = i + 1;
                }
                if (!has)
                    selectedPacks.AddItems(false, new ListItem(fileName.value, newItemValue));

                SaveToConfigged(selectedLizard.value);

                DataManager.SavePack(fileName.value);
                // Pointing the pack selector at the saved name makes the next Update call
                // LoadPackSelect, which copies it back into fileName and records it.
                selectedPacks.value = fileName.value;
            }
        }

        /// <summary>
        /// Default rebuilds every lizard's configged entry from its source files: new lizards from
        /// their own folder, others from DefaultLizards. Any other name loads that pack through
        /// DataManager.LoadPack. Either way, each new lizard's resulting config is written back
        /// through SaveLizardConfig. LoadToConfig(true) then shows the loaded values without
        /// reloading new lizards from disk.
        /// </summary>
        public void LoadButton(UIfocusable trigger)
        {
            if (fileName.value == "Default")
            {
                for (int i = 0; i < DataManager.defaultConfig.Length; i++)
                {
                    bool letInDefaultLizard = true;
                    for (int newLizardIndex = 0; newLizardIndex < NewLizards.newLizards.Count; newLizardIndex++)
                    {
                        if (NewLizards.newLizards[newLizardIndex].name == DataManager.defaultConfig[i].templateName)
                        {
                            DataManager.configged[i] = DataManager.LoadLizardConfig(NewLizards.newLizards[newLizardIndex].name, NewLizards.newLizards[newLizardIndex].filePath + "/");
                            letInDefaultLizard = false;
                            break;
                        }
                    }
                    if (letInDefaultLizard)
                    {
                        DataManager.configged[i] = DataManager.LoadLizardConfig(DataManager.defaultConfig[i].templateName, Custom.RootFolderDirectory() + "/LizardCustomizer/DefaultLizards/");
                    }
                }
            }
            else
            {
                DataManager.LoadPack(fileName.value);
            }

            for (int i = 0; i < NewLizards.newLizards.Count; i++)
            {
                // IndexOfString maps each new lizard's name to its configged slot before the entry
                // is written.
                DataManager.SaveLizardConfig(NewLizards.newLizards[i].name, DataManager.configged[DataManager.IndexOfString(NewLizards.newLizards[i].name)], "", false);
            }
            LoadToConfig(true);
        }

        /// <summary>
        /// Writes one config per template, pairing templates[i] with configged[i], so the two
        /// arrays must share indexing.
        /// </summary>
        public void SaveConfig()
        {
            for (int i = 0; i < DataManager.templates.Length; i++)
            {
                DataManager.SaveLizardConfig(DataManager.templates[i].type.ToString(), DataManager.configged[i], "", false);
            }
        }

        /// <summary>
        /// Copies every widget into configged for the named lizard. The movement and cosmetic
        /// widgets are first flushed into their buffers, so the buffers hold the complete per-type
        /// data copied further down. Ends by letting each add-on save its own values for the same
        /// type.
        /// </summary>
        public void SaveToConfigged(string type)
        {
            SaveMovement();
            SaveCosmetic();

            UnityEngine.Debug.Log("SaveToConfigged " + type);

            int index = DataManager.IndexOfString(type);


            // New lizards keep the override state as overrideNewLizard, equal to the checked
            // state; other lizards keep it inverted as dontOverride.
            bool isNewLizard = false;
            for (int i = 0; i < NewLizards.newLizards.Count; i++)
            {
                if (DataManager.configged[index].templateName == NewLizards.newLizards[i].name)
                {
                    isNewLizard = true;
                    break;
                }
            }

            if (isNewLizard)
            {
                DataManager.configged[index].overrideNewLizard = overrideLizard.GetValueBool();
            }
            else
            {
                DataManager.configged[index].dontOverride = !overrideLizard.GetValueBool();
            }








            //Main Tab
            DataManager.configged[index].toughness = toughness.GetValueFloat();
            DataManager.configged[index].stunToughness = stunToughness.GetValueFloat();
            DataManager.configged[index].tamingDifficulty = tamingDifficulty.GetValueFloat();



            //Body Tab
            DataManager.configged[index].bodyMass = bodyMass.GetValueFloat();
            // Straight copies of slider values; the few integer fields are rounded with
            // Mathf.RoundToInt.
            DataManager.configged[index].bodySizeFac = bodySizeFac.GetValueFloat();
            DataManager.configged[index].floorLeverage = floorLeverage.GetValueFloat();
            DataManager.configged[index].maxMusclePower = maxMusclePower.GetValueFloat();
            DataManager.configged[index].wiggleSpeed = wiggleSpeed.GetValueFloat();
            DataManager.configged[index].wiggleDelay = Mathf.RoundToInt(wiggleDelay.GetValueFloat());
            DataManager.configged[index].bodyStiffnes = bodyStiffnes.GetValueFloat();
            DataManager.configged[index].swimSpeed = swimSpeed.GetValueFloat();
            DataManager.configged[index].waterFriction = waterFriction.GetValueFloat();
            DataManager.configged[index].meatPoints = meatPoints.GetValueInt();

            DataManager.configged[index].bodyRadFac = bodyRadFac.GetValueFloat();
            DataManager.configged[index].bodyLengthFac = bodyLengthFac.GetValueFloat();

            DataManager.configged[index].headSize = headSize.GetValueFloat();
            DataManager.configged[index].headShieldAngle = headShieldAngle.GetValueFloat();
            DataManager.configged[index].neckStiffness = neckStiffness.GetValueFloat();

            DataManager.configged[index].limbSize = limbSize.GetValueFloat();
            DataManager.configged[index].limbThickness = limbThickness.GetValueFloat();
            DataManager.configged[index].stepLength = stepLength.GetValueFloat();
            DataManager.configged[index].liftFeet = liftFeet.GetValueFloat();
            DataManager.configged[index].feetDown = feetDown.GetValueFloat();
            DataManager.configged[index].noGripSpeed = noGripSpeed.GetValueFloat();
            DataManager.configged[index].limbSpeed = limbSpeed.GetValueFloat();
            DataManager.configged[index].limbQuickness = limbQuickness.GetValueFloat();
            DataManager.configged[index].limbGripDelay = Mathf.RoundToInt(limbGripDelay.GetValueFloat());
            DataManager.configged[index].legPairDisplacement = legPairDisplacement.GetValueFloat();
            DataManager.configged[index].regainFootingCounter = Mathf.RoundToInt(regainFootingCounter.GetValueFloat());
            DataManager.configged[index].walkBob = walkBob.GetValueFloat();
            DataManager.configged[index].smoothenLegMovement = smoothenLegMovement.GetValueBool();
            DataManager.configged[index].legs = numberOfLegs.GetValueInt();



            //Attack Tab
            DataManager.configged[index].biteDamage = biteDamage.GetValueFloat();
            DataManager.configged[index].biteDamageChance = biteDamageChance.GetValueFloat();
            DataManager.configged[index].biteChance = biteChance.GetValueFloat();
            DataManager.configged[index].attemptBiteRadius = attemptBiteRadius.GetValueFloat();
            DataManager.configged[index].biteDelay = Mathf.RoundToInt(biteDelay.GetValueFloat());
            DataManager.configged[index].biteInFront = biteInFront.GetValueFloat();
            DataManager.configged[index].biteRadBonus = biteRadBonus.GetValueFloat();
            DataManager.configged[index].biteHomingSpeed = biteHomingSpeed.GetValueFloat();
            DataManager.configged[index].getFreeBiteChance = getFreeBiteChance.GetValueFloat();
            DataManager.configged[index].biteDominance = biteDominance.GetValueFloat();

            DataManager.configged[index].loungeSpeed = loungeSpeed.GetValueFloat();
            DataManager.configged[index].loungeTendensy = loungeTendensy.GetValueFloat();
            DataManager.configged[index].loungeDistance = loungeDistance.GetValueFloat();

            DataManager.configged[index].postLoungeStun = Mathf.RoundToInt(postLoungeStun.GetValueFloat());
            DataManager.configged[index].riskOfDoubleLoungeDelay = riskOfDoubleLoungeDelay.GetValueFloat();

            DataManager.configged[index].loungeDelay = Mathf.RoundToInt(loungeDelay.GetValueFloat());
            DataManager.configged[index].loungeJumpyness = loungeJumpyness.GetValueFloat();
            DataManager.configged[index].loungeMaximumFrames = Mathf.RoundToInt(loungeMaximumFrames.GetValueFloat());
            DataManager.configged[index].loungePropulsionFrames = Mathf.RoundToInt(loungePropulsionFrames.GetValueFloat());
            DataManager.configged[index].preLoungeCrouchMovement = preLoungeCrouchMovement.GetValueFloat();
            DataManager.configged[index].preLoungeCrouch = Mathf.RoundToInt(preLoungeCrouch.GetValueFloat());
            DataManager.configged[index].findLoungeDirection = findLoungeDirection.GetValueFloat();
            DataManager.configged[index].canExitLoungeWarmUp = canExitLoungeWarmUp.GetValueBool();
            DataManager.configged[index].canExitLounge = canExitLounge.GetValueBool();



            //Abilities Tab
            DataManager.configged[index].antennas = antennas.GetValueBool();
            DataManager.configged[index].camo = camo.GetValueBool();
            DataManager.configged[index].leap = leap.GetValueBool();
            DataManager.configged[index].spit = spit.GetValueBool();
            DataManager.configged[index].swim = swim.GetValueBool();
            DataManager.configged[index].hearing = hearing.GetValueBool();
            DataManager.configged[index].wormGrassImmune = wormGrassImmune.GetValueBool();

            // Tongue type is saved as the item value of the list entry whose name matches the
            // combo box. With no match, the stored value is left as it was.
            for (int i = 0; i < DataManager.tongueTypeList.Count; i++)
            {
                if (tongueType.value == DataManager.tongueTypeList[i].name)
                {
                    DataManager.configged[index].tongueType = DataManager.tongueTypeList[i].value;
                    break;
                }
            }

            DataManager.configged[index].perfectVisionAngle = perfectVisionAngle.GetValueFloat();
            DataManager.configged[index].periferalVisionAngle = periferalVisionAngle.GetValueFloat();
            DataManager.configged[index].visualRadius = visualRadius.GetValueFloat();
            DataManager.configged[index].waterVision = waterVision.GetValueFloat();
            DataManager.configged[index].throughSurfaceVision = throughSurfaceVision.GetValueFloat();
            DataManager.configged[index].movementBasedVision = movementBasedVision.GetValueFloat();
            DataManager.configged[index].framesBetweenLookFocusChange = Mathf.RoundToInt(framesBetweenLookFocusChange.GetValueFloat());
            DataManager.configged[index].hearingMultiplier = hearingMultiplier.GetValueFloat();


            //Cosmetics Tab
            Color standardCol = Custom.hexToColor(standardColor.value);
            // Each color is stored as separate r, g and b floats parsed from the picker's hex
            // string; alpha is not kept.
            DataManager.configged[index].standardColorR = standardCol.r;
            DataManager.configged[index].standardColorG = standardCol.g;
            DataManager.configged[index].standardColorB = standardCol.b;
            DataManager.configged[index].allowColorVariation = allowColorVariation.GetValueBool();


            Color bodyCol = Custom.hexToColor(bodyColor.value);
            DataManager.configged[index].bodyColorR = bodyCol.r;
            DataManager.configged[index].bodyColorG = bodyCol.g;
            DataManager.configged[index].bodyColorB = bodyCol.b;
            DataManager.configged[index].allowBodyColor = allowBodyColor.GetValueBool();


            Color faceCol = Custom.hexToColor(faceColor.value);
            DataManager.configged[index].faceColorR = faceCol.r;
            DataManager.configged[index].faceColorG = faceCol.g;
            DataManager.configged[index].faceColorB = faceCol.b;
            DataManager.configged[index].allowFaceColor = allowFaceColor.GetValueBool();

            DataManager.configged[index].geckoTail = geckoTail.GetValueBool();
            DataManager.configged[index].hueBaseValue = hueBaseValue.GetValueFloat();
            DataManager.configged[index].hueMaxDeviationValue = hueMaxDeviationValue.GetValueFloat();
            DataManager.configged[index].lightnessBaseValue = lightnessBaseValue.GetValueFloat();
            DataManager.configged[index].lightnessCurve = lightnessCurve.GetValueFloat();

            // headGraphics slots follow the preview layer order: jaw, lower teeth, upper teeth,
            // head, eyes.
            DataManager.configged[index].headGraphics[0] = jaw.GetValueInt();
            DataManager.configged[index].headGraphics[1] = lowerTeeth.GetValueInt();
            DataManager.configged[index].headGraphics[2] = upperTeeth.GetValueInt();
            DataManager.configged[index].headGraphics[3] = head.GetValueInt();
            DataManager.configged[index].headGraphics[4] = eyes.GetValueInt();



            for (int i = 0; i < DataManager.skinTypeList.Count; i++)
            {
                if (skinType.value == DataManager.skinTypeList[i].name)
                {
                    DataManager.configged[index].skinType = DataManager.skinTypeList[i].value;
                    break;
                }
            }

            DataManager.configged[index].tailSegments = tailSegments.GetValueInt();
            DataManager.configged[index].tailLengthFactor = tailLengthFactor.GetValueFloat();
            DataManager.configged[index].tailStiffness = tailStiffness.GetValueFloat();
            DataManager.configged[index].tailStiffnessDecline = tailStiffnessDecline.GetValueFloat();
            DataManager.configged[index].tailColorationStart = tailColorationStart.GetValueFloat();
            DataManager.configged[index].tailColorationExponent = tailColorationExponent.GetValueFloat();

            DataManager.configged[index].jawOpenAngle = jawOpenAngle.GetValueFloat();
            DataManager.configged[index].jawOpenLowerJawFac = jawOpenLowerJawFac.GetValueFloat();
            DataManager.configged[index].jawOpenMoveJawsApart = jawOpenMoveJawsApart.GetValueFloat();


            // Copies as many cosmetic entries as the configged array holds, taken from the
            // 13-entry buffers.
            for (int i = 0; i < DataManager.configged[index].cosmeticMulti.Length; i++)
            {
                DataManager.configged[index].cosmeticChance[i] = cosmeticChances[i];
                DataManager.configged[index].cosmeticMulti[i] = cosmeticMultis[i];
            }

            DataManager.configged[index].frillPattern = frillPattern.value;

            DataManager.configged[index].voice = voice.value;





            //Movement Tab
            for (int i = 0; i < 6; i++)
            {
                // Buffer i goes to terrain slot i + 1, except buffer 5, which goes to slot 9. The
                // loop stops at the first slot past the end of allowTerrainSpeeds, leaving any
                // later buffers unsaved.
                int movement = 1 + i;
                if (i == 5)
                {
                    movement = 9;
                }
                if (movement >= DataManager.configged[index].allowTerrainSpeeds.Length)
                {
                    break;
                }

                DataManager.configged[index].allowTerrainSpeeds[movement] = movementHolder[i].allow;
                DataManager.configged[index].terrainSpeedsSpeed[movement] = movementHolder[i].speed;
                DataManager.configged[index].terrainSpeedsHorizontal[movement] = movementHolder[i].horizontal;
                DataManager.configged[index].terrainSpeedsUp[movement] = movementHolder[i].up;
                DataManager.configged[index].terrainSpeedsDown[movement] = movementHolder[i].down;
                DataManager.configged[index].canDropFromTiles[movement] = movementHolder[i].canDrop;
            }

            DataManager.configged[index].baseSpeed = baseSpeed.GetValueFloat();

            DataManager.configged[index].idleCounterSubtractWhenCloseToIdlePos = idleCounterSubtractWhenCloseToIdlePos.GetValueInt();
            DataManager.configged[index].waterPathingResistance = waterPathingResistance.GetValueFloat();





            //Relationships Tab
            for (int i = 0; i < StaticWorld.creatureTemplates.Length; i++)
            {
                // For each creature template row, finds the lizard's relationship entry whose
                // target name equals the template type name. That row's types and intensities are
                // written into it.
                for (int relIndex = 0; relIndex < DataManager.configged[index].relationshipWithType.Length; relIndex++)
                {
                    if (StaticWorld.creatureTemplates[i].type.ToString() == DataManager.configged[index].relationshipWithType[relIndex])
                    {
                        for (int typeIndex = 0; typeIndex < DataManager.relationshipTypeList.Count; typeIndex++)
                        {
                            if (relationships[i].meToItRel.value == DataManager.relationshipTypeList[typeIndex].name)
                            {
                                DataManager.configged[index].relationshipMeToItType[relIndex] = DataManager.relationshipTypeList[typeIndex].value;
                                break;
                            }
                        }
                        DataManager.configged[index].relationshipMeToItIntensity[relIndex] = relationships[i].meToItIntensity.GetValueFloat();

                        for (int typeIndex = 0; typeIndex < DataManager.relationshipTypeList.Count; typeIndex++)
                        {
                            if (relationships[i].itToMeRel.value == DataManager.relationshipTypeList[typeIndex].name)
                            {
                                DataManager.configged[index].relationshipItToMeType[relIndex] = DataManager.relationshipTypeList[typeIndex].value;
                                break;
                            }
                        }
                        DataManager.configged[index].relationshipItToMeIntensity[relIndex] = relationships[i].itToMeIntensity.GetValueFloat();

                        // Mirrors the edit into the target's config when the target is also a
                        // lizard in configged. The target's entry pointing back at this lizard
                        // gets MeToIt from this lizard's ItToMe, and ItToMe from this lizard's
                        // MeToIt. Targets with no configged entry or no back entry are left alone.
                        for (int otherIndex = 0; otherIndex < DataManager.configged.Length; otherIndex++)
                        {
                            if (DataManager.configged[otherIndex].templateName == DataManager.configged[index].relationshipWithType[relIndex])
                            {
                                for (int otherRelIndex = 0; otherRelIndex < DataManager.configged[otherIndex].relationshipWithType.Length; otherRelIndex++)
                                {
                                    if (DataManager.configged[otherIndex].relationshipWithType[otherRelIndex] == DataManager.configged[index].templateName)
                                    {
                                        DataManager.configged[otherIndex].relationshipMeToItType[otherRelIndex] = DataManager.configged[index].relationshipItToMeType[relIndex];
                                        DataManager.configged[otherIndex].relationshipMeToItIntensity[otherRelIndex] = DataManager.configged[index].relationshipItToMeIntensity[relIndex];

                                        DataManager.configged[otherIndex].relationshipItToMeType[otherRelIndex] = DataManager.configged[index].relationshipMeToItType[relIndex];
                                        DataManager.configged[otherIndex].relationshipItToMeIntensity[otherRelIndex] = DataManager.configged[index].relationshipMeToItIntensity[relIndex];
                                        break;
                                    }
                                }
                                break;
                            }
                        }


                        break;
                    }
                }
            }





            // Add-ons save after all built-in fields.
            for (int i = 0; i < LizardCustomizer.addOns.Count; i++)
            {
                LizardCustomizer.addOns[i].SaveToConfigged(type);
            }
        }


        /// <summary>
        /// Fills every widget from the selected lizard's configged entry. Without letLoadNewLizard,
        /// a new lizard's entry is first reloaded from disk with an empty path, discarding
        /// in-memory changes. LoadButton and ResetLizard pass true to keep what they just loaded.
        /// Buffers are filled before LoadMovement and LoadCosmetic push them to the widgets at the
        /// end, and add-ons load last.
        /// </summary>
        public void LoadToConfig(bool letLoadNewLizard = false)
        {
            // Updated first, so the next lizard switch saves into this lizard.
            lastSelectedLizard = selectedLizard.value;


            int index = DataManager.IndexOfString(selectedLizard.value);
            bool isNewLizard = false;

            for (int i = 0; i < NewLizards.newLizards.Count; i++)
            {
                if (DataManager.configged[index].templateName == NewLizards.newLizards[i].name)
                {
                    isNewLizard = true;
                    if (!letLoadNewLizard)
                        DataManager.configged[index] = DataManager.LoadLizardConfig(NewLizards.newLizards[i].name, "");
                    break;
                }
            }

            if (isNewLizard)
            {
                newLizardWarning.Show();
            }
            else
            {
                newLizardWarning.Hide();
            }



            // The override check box shows overrideNewLizard for new lizards and the inverse of
            // dontOverride for the rest.
            if (isNewLizard)
            {
                overrideLizard.SetValueBool(DataManager.configged[index].overrideNewLizard);
            }
            else
            {
                overrideLizard.SetValueBool(!DataManager.configged[index].dontOverride);
            }


            //Main Tab
            toughness.SetValueFloat(DataManager.configged[index].toughness);
            stunToughness.SetValueFloat(DataManager.configged[index].stunToughness);
            tamingDifficulty.SetValueFloat(DataManager.configged[index].tamingDifficulty);



            //Body Tab
            bodyMass.SetValueFloat(DataManager.configged[index].bodyMass);
            bodySizeFac.SetValueFloat(DataManager.configged[index].bodySizeFac);
            floorLeverage.SetValueFloat(DataManager.configged[index].floorLeverage);
            maxMusclePower.SetValueFloat(DataManager.configged[index].maxMusclePower);
            wiggleSpeed.SetValueFloat(DataManager.configged[index].wiggleSpeed);
            wiggleDelay.SetValueFloat(DataManager.configged[index].wiggleDelay);
            bodyStiffnes.SetValueFloat(DataManager.configged[index].bodyStiffnes);
            swimSpeed.SetValueFloat(DataManager.configged[index].swimSpeed);
            waterFriction.SetValueFloat(DataManager.configged[index].waterFriction);
            meatPoints.SetValueInt(DataManager.configged[index].meatPoints);


            bodyRadFac.SetValueFloat(DataManager.configged[index].bodyRadFac);
            bodyLengthFac.SetValueFloat(DataManager.configged[index].bodyLengthFac);

            headSize.SetValueFloat(DataManager.configged[index].headSize);
            headShieldAngle.SetValueFloat(DataManager.configged[index].headShieldAngle);
            neckStiffness.SetValueFloat(DataManager.configged[index].neckStiffness);


            limbSize.SetValueFloat(DataManager.configged[index].limbSize);
            limbThickness.SetValueFloat(DataManager.configged[index].limbThickness);
            stepLength.SetValueFloat(DataManager.configged[index].stepLength);
            liftFeet.SetValueFloat(DataManager.configged[index].liftFeet);
            feetDown.SetValueFloat(DataManager.configged[index].feetDown);
            noGripSpeed.SetValueFloat(DataManager.configged[index].noGripSpeed);
            limbSpeed.SetValueFloat(DataManager.configged[index].limbSpeed);
            limbQuickness.SetValueFloat(DataManager.configged[index].limbQuickness);
            limbGripDelay.SetValueFloat(DataManager.configged[index].limbGripDelay);
            legPairDisplacement.SetValueFloat(DataManager.configged[index].legPairDisplacement);
            regainFootingCounter.SetValueFloat(DataManager.configged[index].regainFootingCounter);
            walkBob.SetValueFloat(DataManager.configged[index].walkBob);
            smoothenLegMovement.SetValueBool(DataManager.configged[index].smoothenLegMovement);
            numberOfLegs.SetValueInt(DataManager.configged[index].legs);


            antennas.SetValueBool(DataManager.configged[index].antennas);
            camo.SetValueBool(DataManager.configged[index].camo);
            leap.SetValueBool(DataManager.configged[index].leap);
            spit.SetValueBool(DataManager.configged[index].spit);
            swim.SetValueBool(DataManager.configged[index].swim);
            hearing.SetValueBool(DataManager.configged[index].hearing);
            wormGrassImmune.SetValueBool(DataManager.configged[index].wormGrassImmune);


            // The tongue and skin combo boxes are set from the list entry whose item value
            // matches; with no match, the combo keeps its previous name.
            for (int i = 0; i < DataManager.tongueTypeList.Count; i++)
            {
                if (DataManager.configged[index].tongueType == DataManager.tongueTypeList[i].value)
                {
                    tongueType.value = DataManager.tongueTypeList[i].name;
                    break;
                }
            }

            perfectVisionAngle.SetValueFloat(DataManager.configged[index].perfectVisionAngle);
            periferalVisionAngle.SetValueFloat(DataManager.configged[index].periferalVisionAngle);
            visualRadius.SetValueFloat(DataManager.configged[index].visualRadius);
            waterVision.SetValueFloat(DataManager.configged[index].waterVision);
            throughSurfaceVision.SetValueFloat(DataManager.configged[index].throughSurfaceVision);
            movementBasedVision.SetValueFloat(DataManager.configged[index].movementBasedVision);
            framesBetweenLookFocusChange.SetValueFloat(DataManager.configged[index].framesBetweenLookFocusChange);
            hearingMultiplier.SetValueFloat(DataManager.configged[index].hearingMultiplier);



            standardColor.value = Custom.colorToHex(new Color(DataManager.configged[index].standardColorR, DataManager.configged[index].standardColorG, DataManager.configged[index].standardColorB));
            allowColorVariation.SetValueBool(DataManager.configged[index].allowColorVariation);

            bodyColor.value = Custom.colorToHex(new Color(DataManager.configged[index].bodyColorR, DataManager.configged[index].bodyColorG, DataManager.configged[index].bodyColorB));
            allowBodyColor.SetValueBool(DataManager.configged[index].allowBodyColor);

            faceColor.value = Custom.colorToHex(new Color(DataManager.configged[index].faceColorR, DataManager.configged[index].faceColorG, DataManager.configged[index].faceColorB));
            allowFaceColor.SetValueBool(DataManager.configged[index].allowFaceColor);

            geckoTail.SetValueBool(DataManager.configged[index].geckoTail);
            hueBaseValue.SetValueFloat(DataManager.configged[index].hueBaseValue);
            hueMaxDeviationValue.SetValueFloat(DataManager.configged[index].hueMaxDeviationValue);
            lightnessBaseValue.SetValueFloat(DataManager.configged[index].lightnessBaseValue);
            lightnessCurve.SetValueFloat(DataManager.configged[index].lightnessCurve);

            jaw.SetValueInt(DataManager.configged[index].headGraphics[0]);
            lowerTeeth.SetValueInt(DataManager.configged[index].headGraphics[1]);
            upperTeeth.SetValueInt(DataManager.configged[index].headGraphics[2]);
            head.SetValueInt(DataManager.configged[index].headGraphics[3]);
            eyes.SetValueInt(DataManager.configged[index].headGraphics[4]);

            for (int i = 0; i < DataManager.skinTypeList.Count; i++)
            {
                if (DataManager.configged[index].skinType == DataManager.skinTypeList[i].value)
                {
                    skinType.value = DataManager.skinTypeList[i].name;
                    break;
                }
            }

            tailSegments.SetValueInt(DataManager.configged[index].tailSegments);
            tailLengthFactor.SetValueFloat(DataManager.configged[index].tailLengthFactor);
            tailStiffness.SetValueFloat(DataManager.configged[index].tailStiffness);
            tailStiffnessDecline.SetValueFloat(DataManager.configged[index].tailStiffnessDecline);
            tailColorationStart.SetValueFloat(DataManager.configged[index].tailColorationStart);
            tailColorationExponent.SetValueFloat(DataManager.configged[index].tailColorationExponent);

            jawOpenAngle.SetValueFloat(DataManager.configged[index].jawOpenAngle);
            jawOpenLowerJawFac.SetValueFloat(DataManager.configged[index].jawOpenLowerJawFac);
            jawOpenMoveJawsApart.SetValueFloat(DataManager.configged[index].jawOpenMoveJawsApart);

            // Only fills the buffers. LoadCosmetic near the end copies the AxolotlGills entry into
            // the visible widgets.
            for (int i = 0; i < DataManager.configged[index].cosmeticMulti.Length; i++)
            {
                cosmeticChances[i] = DataManager.configged[index].cosmeticChance[i];
                cosmeticMultis[i] = DataManager.configged[index].cosmeticMulti[i];
            }

            frillPattern.value = DataManager.configged[index].frillPattern;

            voice.value = DataManager.configged[index].voice;






            //Attack Tab
            biteDamage.SetValueFloat(DataManager.configged[index].biteDamage);
            biteDamageChance.SetValueFloat(DataManager.configged[index].biteDamageChance);
            biteChance.SetValueFloat(DataManager.configged[index].biteChance);
            attemptBiteRadius.SetValueFloat(DataManager.configged[index].attemptBiteRadius);
            biteDelay.SetValueFloat(DataManager.configged[index].biteDelay);
            biteInFront.SetValueFloat(DataManager.configged[index].biteInFront);
            biteRadBonus.SetValueFloat(DataManager.configged[index].biteRadBonus);
            biteHomingSpeed.SetValueFloat(DataManager.configged[index].biteHomingSpeed);
            getFreeBiteChance.SetValueFloat(DataManager.configged[index].getFreeBiteChance);
            biteDominance.SetValueFloat(DataManager.configged[index].biteDominance);

            loungeSpeed.SetValueFloat(DataManager.configged[index].loungeSpeed);
            loungeTendensy.SetValueFloat(DataManager.configged[index].loungeTendensy);
            loungeDistance.SetValueFloat(DataManager.configged[index].loungeDistance);

            postLoungeStun.SetValueFloat(DataManager.configged[index].postLoungeStun);
            riskOfDoubleLoungeDelay.SetValueFloat(DataManager.configged[index].riskOfDoubleLoungeDelay);

            loungeDelay.SetValueFloat(DataManager.configged[index].loungeDelay);
            loungeJumpyness.SetValueFloat(DataManager.configged[index].loungeJumpyness);
            loungeMaximumFrames.SetValueFloat(DataManager.configged[index].loungeMaximumFrames);
            loungePropulsionFrames.SetValueFloat(DataManager.configged[index].loungePropulsionFrames);
            preLoungeCrouchMovement.SetValueFloat(DataManager.configged[index].preLoungeCrouchMovement);
            preLoungeCrouch.SetValueFloat(DataManager.configged[index].preLoungeCrouch);
            findLoungeDirection.SetValueFloat(DataManager.configged[index].findLoungeDirection);
            canExitLoungeWarmUp.SetValueBool(DataManager.configged[index].canExitLoungeWarmUp);
            canExitLounge.SetValueBool(DataManager.configged[index].canExitLounge);






            //Movement Tab
            for (int i = 0; i < 6; i++)
            {
                // Same slot mapping as in SaveToConfigged: buffers 0 to 4 read slots 1 to 5 and
                // buffer 5 reads slot 9.
                int movement = 1 + i;
                if (i == 5)
                {
                    movement = 9;
                }
                if (movement >= DataManager.configged[index].allowTerrainSpeeds.Length)
                {
                    break;
                }

                movementHolder[i].allow = DataManager.configged[index].allowTerrainSpeeds[movement];
                movementHolder[i].speed = DataManager.configged[index].terrainSpeedsSpeed[movement];
                movementHolder[i].horizontal = DataManager.configged[index].terrainSpeedsHorizontal[movement];
                movementHolder[i].up = DataManager.configged[index].terrainSpeedsUp[movement];
                movementHolder[i].down = DataManager.configged[index].terrainSpeedsDown[movement];
                movementHolder[i].canDrop = DataManager.configged[index].canDropFromTiles[movement];
            }

            baseSpeed.SetValueFloat(DataManager.configged[index].baseSpeed);

            idleCounterSubtractWhenCloseToIdlePos.SetValueInt(DataManager.configged[index].idleCounterSubtractWhenCloseToIdlePos);
            waterPathingResistance.SetValueFloat(DataManager.configged[index].waterPathingResistance);



            // Both selectors are reset so that LoadMovement and LoadCosmetic below show the Floor
            // and AxolotlGills buffers.
            selectedMovement.value = "Floor";
            selectedCosmetic.value = "AxolotlGills";



            //Relationships Tab
            for (int i = 0; i < StaticWorld.creatureTemplates.Length; i++)
            {
                // Rows whose template name appears in the lizard's relationship list get their
                // label, types and intensities set. Other rows keep whatever they showed before.
                for (int relIndex = 0; relIndex < DataManager.configged[index].relationshipWithType.Length; relIndex++)
                {
                    if (StaticWorld.creatureTemplates[i].type.ToString() == DataManager.configged[index].relationshipWithType[relIndex])
                    {
                        relationships[i].withTypeLabel.text = DataManager.configged[index].relationshipWithType[relIndex];

                        for (int typeIndex = 0; typeIndex < DataManager.relationshipTypeList.Count; typeIndex++)
                        {
                            if (DataManager.configged[index].relationshipMeToItType[relIndex] == DataManager.relationshipTypeList[typeIndex].value)
                            {
                                relationships[i].meToItRel.value = DataManager.relationshipTypeList[typeIndex].name;
                                break;
                            }
                        }
                        relationships[i].meToItIntensity.SetValueFloat(DataManager.configged[index].relationshipMeToItIntensity[relIndex]);

                        for (int typeIndex = 0; typeIndex < DataManager.relationshipTypeList.Count; typeIndex++)
                        {
                            if (DataManager.configged[index].relationshipItToMeType[relIndex] == DataManager.relationshipTypeList[typeIndex].value)
                            {
                                relationships[i].itToMeRel.value = DataManager.relationshipTypeList[typeIndex].name;
                                break;
                            }
                        }
                        relationships[i].itToMeIntensity.SetValueFloat(DataManager.configged[index].relationshipItToMeIntensity[relIndex]);

                        break;
                    }
                }
            }



            // Syncs the pack selector to the file name. LoadPackSelect below copies it back and
            // records it, so Update sees no pack change.
            selectedPacks.value = fileName.value;

            LoadMovement();
            LoadCosmetic();
            LoadPackSelect();












            for (int i = 0; i < LizardCustomizer.addOns.Count; i++)
            {
                LizardCustomizer.addOns[i].LoadToConfig();
            }
        }



        /// <summary>
        /// Per-movement-type values, buffered between SaveMovement, LoadMovement and the configged
        /// terrain arrays.
        /// </summary>
        public struct MovementData
        {
            public bool allow;
            public float speed, horizontal, up, down;
            public bool canDrop;
        }

        /// <summary>
        /// Widgets of one row in the Relationships tab: the target's label plus a type combo box
        /// and intensity slider for each direction.
        /// </summary>
        public struct RelationshipData
        {
            public OpLabel withTypeLabel;
            public OpComboBox meToItRel;
            public OpHackedFloatSlider meToItIntensity;
            public OpComboBox itToMeRel;
            public OpHackedFloatSlider itToMeIntensity;
        }
    }
}
