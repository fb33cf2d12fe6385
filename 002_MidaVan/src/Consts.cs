/*
 * Collects the shared defaults for the outbar control: scroll arrow sizes and timing, group and
 * item spacing, colors, delays, captions and a cursor. The const members are fixed at compile time
 * and copied into the code that uses them. The static fields are set once when the class is
 * initialized but can be reassigned at runtime, and any later reader then sees the new value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MidaVan
{
    public class Consts
    {
        /// <summary>
        /// Scroll arrow size 
        /// </summary>
        public const int DefaultScrollArrowSizeWidth = 7;
        /// <summary>
        /// This pairs with the width above to give the arrow size, so changing one alters the
        /// arrow's proportions.
        /// </summary>
        public const int DefaultScrollArrowSizeHeight = 4;
        public const int DefaultScrollButtonsDistanceX = 5;
        public const int DefaultScrollButtonsDistanceY = 5;
        /// <summary>
        /// Default step for scroll arrows dragging
        /// </summary>
        public const int DefaultScrollBarChange = 10;
        /// <summary>
        /// Ticks count for Timer
        /// </summary>
        public const int DefaultScrollCount = 30;
        /// <summary>
        /// Interval for Timer
        /// </summary>
        public const int DefaultScrollTime = 10;

        /// <summary>
        /// Groups spacings
        /// </summary>
        public const int DefaultGroupSpace = 1;
        /// <summary>
        /// These X and Y spacings are kept separate from the single DefaultGroupSpace value above,
        /// so horizontal and vertical gaps can differ.
        /// </summary>
        public const int DefaultGroupSpaceX = 12;
        public const int DefaultGroupSpaceY = 8;

        /// <summary>
        /// Items spacings
        /// </summary>
        public const int DefaultItemSpace = 5;
        public const int DefaultBorderSpace = 1;

        public const int LeftButton = 1;
        public const int CTLKey = 8;

        /// <summary>
        /// An enum value can be a const, unlike the Color and Cursor defaults below, which must be
        /// static fields.
        /// </summary>
        public const ItemStyle DefaultItemStyle = ItemStyle.LargeIconsText;

        /// <summary>
        /// Some default colors: caption color, item color...
        /// </summary>
        public static Color DefaultForeColor = Control.DefaultForeColor;
        public static Color DefaultItemsForeColor = Color.White;
        public static Color DefaultBackColor = Color.Transparent;
        public static Color DefaultHotTrackColor = Color.Navy;
        /// <summary>
        /// Equal red, green and blue values of 128 give a mid gray; FromArgb with three arguments
        /// sets alpha to 255, so the color is opaque.
        /// </summary>
        public static Color DefaultDisabledCaptionColor = Color.FromArgb(128, 128, 128);
        public static Color DefaultDragCaptionColor = Color.Black;
        public static Color DefaultDragCaptionFontColor = Color.White;
        public static Color DefaultDragPlaceColor = Color.Black;
        /// <summary>
        /// These header defaults come from the system color set rather than fixed RGB values.
        /// </summary>
        public static Color DefaultHeaderBackColor = SystemColors.Control;
        public static Color DefaultHeaderForeColor = SystemColors.ControlText;
        public static Color DefaultGradientBeginColor = Color.Blue;
        public static Color DefaultGradientEndColor = Color.Black;
        public static Color DefaultSelectionFontColor = Color.Black;
        /// <summary>
        /// The line, fill and pressed selection colors form one set, so changing one without the
        /// others breaks their visual match.
        /// </summary>
        public static Color DefaultSelectionLineColor = Color.FromArgb(48, 106, 197);
        public static Color DefaultSelectionColor = Color.FromArgb(193, 210, 238);
        public static Color DefaultSelectionPressedColor = Color.FromArgb(152, 181, 226);
        public static Color DefaultXPItemsForeColor = Color.FromArgb(66, 142, 255);
        public static Color DefaultXPHeaderForeColor = Color.FromArgb(33, 93, 198);
        public static Color BlueItemsAreaColor = Color.FromArgb(214, 223, 247);
        public static Color HomeSteadItemsAreaColor = Color.FromArgb(246, 246, 236);
        public static Color MetallicItemsAreaColor = Color.FromArgb(240, 241, 245);

        /// <summary>
        /// Default styles: delay, space between text and image...
        /// </summary>
        public static int DefaultButtonScrollDelay = 150;
        public static int DefaultDragXSpaceStart = 5;
        public static int DefaultDragYSpaceStart = 5;
        public static int DefaultDragScrollDelay = 150;
        public static int DefaultExpandGroupDelay = 500;
        public static int DefaultDragDelta = 4;
        public static int DefaultDragArrowSize = 5;
        public static int DefaultImageTextSize = 2;
        public static int DefaultEdgeMaxSize = 2;
        public static int DefaultBorderImageSpace = 2;
        public static int DefaultImageCaptionSpace = 2;
        public static int DefaultButtonArrowSpace = 3;
        public static int DefaultXPItemSpace = 1;
        public static int DefaultXPBorderSize = 3;

        /// <summary>
        /// Default captions
        /// </summary>
        public static string DefaultGroupCaption = "Group";
        public static string DefaultItemCaption = "Item";
        /// <summary>
        /// This is the cursor assigned by default to groups.
        /// </summary>
        public static Cursor DefaultGroupCursor = Cursors.Hand;

		public static string TrialWarning = "This application uses unregistered version of Brightfield Outbar.NET\n Please register. Visit http://www.brightfield.example for details.";
		public static string UnregisteredVersion = "Unregistered version";
    }
}
