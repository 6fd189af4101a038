// The Resource class that the Android build (aapt) generates from Resources/ and
// Properties/AndroidManifest.xml, with the ids the code uses and the values aapt gives them.
namespace Alteza.Mobile.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            // aapt resource value: 0x7F020000
            public const int close_dark = 2130837504;
            // aapt resource value: 0x7F020001
            public const int ic_checked = 2130837505;
            // aapt resource value: 0x7F020002
            public const int ic_radio_checked = 2130837506;
            // aapt resource value: 0x7F020003
            public const int ic_radio_unchecked = 2130837507;
            // aapt resource value: 0x7F020004
            public const int ic_unchecked = 2130837508;
            // aapt resource value: 0x7F020005
            public const int splash = 2130837509;
        }

        public partial class Id
        {
            // aapt resource value: 0x7F050001
            public const int Tint_Password_TextInputLayout = 2131034113;
            // aapt resource value: 0x7F050000
            public const int Tint_TextInputLayout = 2131034112;
        }

        public partial class Layout
        {
            // aapt resource value: 0x7F030000
            public const int Entry_Layout = 2130903040;
            // aapt resource value: 0x7F030001
            public const int Entry_Password_Layout = 2130903041;
            // aapt resource value: 0x7F030002
            public const int Tabbar = 2130903042;
            // aapt resource value: 0x7F030003
            public const int Toolbar = 2130903043;
        }
    }
}
