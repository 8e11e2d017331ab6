// Stand-in for the game's mod-options framework (Menu.Remix.MixedUI): not the real framework.
// Widgets hold and return their values; the host sets the pointer state (held, MouseOver) and
// presses hold buttons; Apply calls _SaveConfigFile.
using System;
using System.Collections.Generic;
using System.Globalization;
using Menu.Remix.MixedUI;
using UnityEngine;

public class Configurable<T>
{
    public T defaultValue;
    public Configurable(T defaultValue) { this.defaultValue = defaultValue; }
}

public class ConfigHolder
{
    public readonly List<object> configurables = new List<object>();
    public bool pendingReset;

    // A null key binds a value that is shown but never saved.
    public Configurable<T> Bind<T>(string key, T defaultValue, object info)
    {
        Configurable<T> configurable = new Configurable<T>(defaultValue);
        if (key != null) configurables.Add(configurable);
        return configurable;
    }
}

public class OptionInterface
{
    public ConfigHolder config = new ConfigHolder();
    public OpTab[] Tabs;
    public event Action OnConfigChanged;

    public virtual void Initialize() { }
    public virtual void Update() { }
    public bool HasConfigurables() => config.configurables.Count > 0;

    // What the host calls on Apply: only saved values raise the change event.
    public void _SaveConfigFile() => On.OptionInterface._SaveConfigFileHooks.Chain(SaveConfigFileBody)(this);
    private static void SaveConfigFileBody(OptionInterface self)
    {
        if (self.HasConfigurables()) self.OnConfigChanged?.Invoke();
    }
}

namespace Menu.Remix
{
    public static class MachineConnector
    {
        public static readonly Dictionary<string, OptionInterface> registeredOIs = new Dictionary<string, OptionInterface>();
        public static void SetRegisteredOI(string modID, OptionInterface oi) => registeredOIs[modID] = oi;
    }
}

namespace Menu.Remix.MixedUI.ValueTypes
{
    // The plug-in names this namespace and uses nothing in it.
    internal static class Namespace { }
}

namespace Menu.Remix.MixedUI
{
    public struct ListItem
    {
        public string name;
        public int value;
        public ListItem(string name, int value) { this.name = name; this.value = value; }
    }

    public static class MenuColorEffect
    {
        public static readonly Color rgbMediumGrey = new Color(0.6f, 0.6f, 0.6f);
    }

    public class OpTab
    {
        public readonly List<UIelement> items = new List<UIelement>();
        public bool isInactive;
        public Color colorButton;
        public string name;
        public OpTab(OptionInterface owner, string name) { this.name = name; }
        public void AddItems(params UIelement[] elements) => items.AddRange(elements);
    }

    public class UIelement
    {
        /// <summary>The menu the options are shown in; the host sets it when it opens them.</summary>
        public static Menu Menu;
        public Vector2 pos;
        public string description = "";
        public bool isHidden;
        public bool IsInactive => isHidden;
        public UIelement(Vector2 pos) { this.pos = pos; }
        public void Show() => isHidden = false;
        public void Hide() => isHidden = true;
        public virtual void Update() { }
    }

    public delegate void OnSignalHandler(UIfocusable trigger);

    public class UIfocusable : UIelement
    {
        public bool greyedOut;
        public bool held;
        public bool MouseOver;
        public UIfocusable(Vector2 pos) : base(pos) { }
    }

    public class UIconfig : UIfocusable
    {
        private string _value;
        public UIconfig(Vector2 pos, string defaultValue) : base(pos) { _value = defaultValue; }
        public virtual string value { get => _value; set => _value = value; }
        public string Value => value;
        public bool GetValueBool() => value == "true";
        public void SetValueBool(bool v) => value = v ? "true" : "false";
        public int GetValueInt() => int.Parse(value, CultureInfo.InvariantCulture);
        public void SetValueInt(int v) => value = v.ToString(CultureInfo.InvariantCulture);
        public float GetValueFloat() => float.Parse(value, CultureInfo.InvariantCulture);
        public void SetValueFloat(float v) => value = v.ToString(CultureInfo.InvariantCulture);
    }

    public class OpLabel : UIelement
    {
        public string text;
        public Color color = MenuColorEffect.rgbMediumGrey;
        /// <summary>
        /// bigText is ignored here, whereas Remix uses it to draw the label in the larger font.
        /// </summary>
        public OpLabel(float posX, float posY, string text = "", bool bigText = false) : base(new Vector2(posX, posY)) { this.text = text; }
    }

    public class OpRect : UIelement
    {
        public Vector2 size;
        public OpRect(Vector2 vector, Vector2 size, float alpha = 0.3f) : base(vector) { this.size = size; }
    }

    public class OpImage : UIelement
    {
        public string element;
        public Vector2 scale = new Vector2(1f, 1f), anchor = new Vector2(0.5f, 0.5f);
        public Color color = Color.white;
        public OpImage(Vector2 pos, string element) : base(pos) { this.element = element; }
        public void ChangeElement(string newElement) => element = Futile.atlasManager.GetElementWithName(newElement).name;
        /// <summary>
        /// Change has an empty body in this stub; in Remix it refreshes the element's drawing after
        /// its fields change.
        /// </summary>
        public void Change() { }
    }

    public class OpScrollBox : UIelement
    {
        public readonly List<UIelement> items = new List<UIelement>();
        public OpScrollBox(Vector2 pos, Vector2 size, float contentSize, bool horizontal = false, bool hasBack = true) : base(pos) { }
        public void AddItems(params UIelement[] elements) => items.AddRange(elements);
        public override void Update() { foreach (UIelement item in items) item.Update(); }
    }

    public class OpHoldButton : UIfocusable
    {
        public string text;
        public event OnSignalHandler OnPressDone;
        /// <summary>
        /// fillTime is ignored, and Press raises OnPressDone at once; in Remix the button must be
        /// held for the fill time before the event is raised.
        /// </summary>
        public OpHoldButton(Vector2 pos, float sizeX, string displayText, float fillTime = 80f) : base(pos) { text = displayText; }
        /// <summary>The host's press held to the end.</summary>
        public void Press() { if (!greyedOut) OnPressDone?.Invoke(this); }
    }

    public class OpCheckBox : UIconfig
    {
        public Color colorEdge = MenuColorEffect.rgbMediumGrey;
        public OpCheckBox(Configurable<bool> config, Vector2 pos) : base(pos, config.defaultValue ? "true" : "false") { }
    }

    public class OpTextBox : UIconfig
    {
        public OpTextBox(Configurable<string> config, Vector2 pos, float sizeX) : base(pos, config.defaultValue) { }
    }

    public class OpComboBox : UIconfig
    {
        private readonly List<ListItem> itemList;
        public OpComboBox(Configurable<string> config, Vector2 pos, float width, List<ListItem> list) : base(pos, config.defaultValue) { itemList = new List<ListItem>(list); }
        public ListItem[] GetItemList() => itemList.ToArray();
        /// <summary>
        /// sort is ignored and the new items are appended in the order given; Remix's AddItems
        /// sorts the list when sort is true.
        /// </summary>
        public void AddItems(bool sort, params ListItem[] newItems) => itemList.AddRange(newItems);
    }

    public class OpColorPicker : UIconfig
    {
        public OpColorPicker(Configurable<Color> config, Vector2 pos) : base(pos, RWCustom.Custom.colorToHex(config.defaultValue)) { }
    }

    public class OpDragger : UIconfig
    {
        public Color colorText = MenuColorEffect.rgbMediumGrey;
        public OpDragger(Configurable<int> config, Vector2 pos) : base(pos, config.defaultValue.ToString(CultureInfo.InvariantCulture)) { }
    }

    public class OpFloatSlider : UIconfig
    {
        public float min = 0f, max = 1f;
        public int Increment = 1;
        public byte _dNum;

        public OpFloatSlider(Configurable<float> config, Vector2 pos, int length, byte decimalNum = 1, bool vertical = false) : base(pos, config.defaultValue.ToString(CultureInfo.InvariantCulture))
        {
            _dNum = decimalNum;
        }

        // Every value set goes through ClampValue, which keeps it within min and max.
        public override string value
        {
            get => base.value;
            set => base.value = ClampValue(float.Parse(value, CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
        }

        public float ClampValue(float v) => On.Menu.Remix.MixedUI.OpFloatSlider.ClampValueHooks.Chain(ClampValueBody)(this, v);
        private static float ClampValueBody(OpFloatSlider self, float v) => Mathf.Clamp(v, self.min, self.max);
    }
}
