// Stand-in for the MetroFramework UI library (not the library itself): the enums the updater uses.
namespace MetroFramework
{
    public enum MetroColorStyle { Black, White, Silver, Blue, Green, Lime, Teal, Orange, Brown, Pink, Magenta, Purple, Red, Yellow }

    public enum MetroThemeStyle { Light, Dark }

    public enum MetroLabelSize { Small, Medium, Tall }

    public enum MetroLabelWeight { Light, Regular, Bold }

    public enum MetroProgressBarWeight { Light, Regular, Bold }

    public enum MetroTextBoxWeight { Light, Regular, Bold }
}

namespace MetroFramework.Forms
{
    public enum MetroFormShadowType { None, Flat, DropShadow, SystemShadow, AeroShadow }
}
