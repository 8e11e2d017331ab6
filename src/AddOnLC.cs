/*
 * Base class for the options interface's add-ons. Every hook is an empty virtual method for a
 * subclass to override. SetDefaults hands back the value it was given unchanged, and owner reads
 * the interface's static instance each time it is used.
 */
using static LizardCustomizer.DataManager;
using fUI = Menu.Remix.MixedUI;

namespace LizardCustomizer;

public class AddOnLC
{
    public virtual void Initialize() { }
    public virtual void InitializeAfterTabs() { }
    public virtual void InitializeAfterOthers() { }
    public virtual void ConfigOnChange() { }
    public virtual void Update() { }
    public virtual void Signal(fUI.UIfocusable trigger, string signal) { }
    public virtual void SaveToConfigged(string type) { }
    public virtual void LoadToConfig() { }
    public virtual void SetOtherDefaults(LizardConfig config) { }
    public virtual string SetDefaults(int liz, string name, string value) { return value; }
    public LizardCustomizerOI owner => LizardCustomizerOI.lizardCustomizerOI;
}
