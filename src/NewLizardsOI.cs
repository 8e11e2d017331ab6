using Menu.Remix.MixedUI;

namespace LizardCustomizer;

/// <summary>
/// Shows the value that a key step gives the hovered slider or dragger.
/// </summary>
public class NewLizardsOI
{
    public static NewLizardsOI OI = new NewLizardsOI();

    public GivenValueText givenValueText = new GivenValueText();

    public class GivenValueText : OpLabel
    {
        public GivenValueText() : base(0f, 0f, "") { }

        public void UpdateText(string value)
        {
            text = value;
        }
    }
}
