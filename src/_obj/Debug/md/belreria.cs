#pragma warning disable 1591

namespace belreria
{
	/// <summary>
	/// A container for resource identifiers.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
			global::Gcm.Client.Resource.String.library_name = global::belreria.Resource.String.library_name;
			global::ZXing.Mobile.Resource.Id.contentFrame = global::belreria.Resource.Id.contentFrame;
			global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::belreria.Resource.Layout.zxingscanneractivitylayout;
			global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::belreria.Resource.Layout.zxingscannerfragmentlayout;
		}
		
		public class Animation
		{
			
			// aapt resource value: 0x7f040000
			public const int eyes = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int fade = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int hold = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int layout_bottom_to_top_slide = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int slide_right = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int zoom_enter = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int zoom_exit = 2130968582;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public class Array
		{
			
			// aapt resource value: 0x7f0c0000
			public const int sectorColors = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int strIndustry = 2131492865;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Boolean
		{
			
			// aapt resource value: 0x7f0a0009
			public const int V1 = 2131361801;
			
			// aapt resource value: 0x7f0a000c
			public const int bAvailable = 2131361804;
			
			// aapt resource value: 0x7f0a0005
			public const int bCallme = 2131361797;
			
			// aapt resource value: 0x7f0a0004
			public const int bCallus = 2131361796;
			
			// aapt resource value: 0x7f0a0014
			public const int bCitz = 2131361812;
			
			// aapt resource value: 0x7f0a000a
			public const int bDiag = 2131361802;
			
			// aapt resource value: 0x7f0a000e
			public const int bEmail = 2131361806;
			
			// aapt resource value: 0x7f0a0011
			public const int bExpenses = 2131361809;
			
			// aapt resource value: 0x7f0a0013
			public const int bExtra = 2131361811;
			
			// aapt resource value: 0x7f0a0017
			public const int bExtra2 = 2131361815;
			
			// aapt resource value: 0x7f0a001a
			public const int bFilters = 2131361818;
			
			// aapt resource value: 0x7f0a0012
			public const int bForceApply = 2131361810;
			
			// aapt resource value: 0x7f0a0000
			public const int bImages = 2131361792;
			
			// aapt resource value: 0x7f0a000d
			public const int bNeg = 2131361805;
			
			// aapt resource value: 0x7f0a0016
			public const int bNews = 2131361814;
			
			// aapt resource value: 0x7f0a0015
			public const int bNick = 2131361813;
			
			// aapt resource value: 0x7f0a0019
			public const int bPayslip = 2131361817;
			
			// aapt resource value: 0x7f0a0006
			public const int bRefer = 2131361798;
			
			// aapt resource value: 0x7f0a0018
			public const int bSalary = 2131361816;
			
			// aapt resource value: 0x7f0a0010
			public const int bSimilar = 2131361808;
			
			// aapt resource value: 0x7f0a000b
			public const int bSlider = 2131361803;
			
			// aapt resource value: 0x7f0a0001
			public const int bSocial = 2131361793;
			
			// aapt resource value: 0x7f0a0008
			public const int bTableViews = 2131361800;
			
			// aapt resource value: 0x7f0a0002
			public const int bTemp = 2131361794;
			
			// aapt resource value: 0x7f0a000f
			public const int bTweet = 2131361807;
			
			// aapt resource value: 0x7f0a0003
			public const int bTypes = 2131361795;
			
			// aapt resource value: 0x7f0a0007
			public const int bWebImages = 2131361799;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public class Color
		{
			
			// aapt resource value: 0x7f080053
			public const int DarkBrown = 2131230803;
			
			// aapt resource value: 0x7f080050
			public const int DarkRed = 2131230800;
			
			// aapt resource value: 0x7f080052
			public const int Gold = 2131230802;
			
			// aapt resource value: 0x7f080054
			public const int LightBrown = 2131230804;
			
			// aapt resource value: 0x7f08002b
			public const int actionBarBackground = 2131230763;
			
			// aapt resource value: 0x7f08002a
			public const int actionBarHighlight = 2131230762;
			
			// aapt resource value: 0x7f08002d
			public const int actionModeBackground = 2131230765;
			
			// aapt resource value: 0x7f08002c
			public const int actionModeHighlight = 2131230764;
			
			// aapt resource value: 0x7f080045
			public const int album_list_cover_image_frame = 2131230789;
			
			// aapt resource value: 0x7f080047
			public const int barDark = 2131230791;
			
			// aapt resource value: 0x7f080048
			public const int barDarkBorder = 2131230792;
			
			// aapt resource value: 0x7f080049
			public const int barLight = 2131230793;
			
			// aapt resource value: 0x7f08004a
			public const int barLightBorder = 2131230794;
			
			// aapt resource value: 0x7f08004c
			public const int black = 2131230796;
			
			// aapt resource value: 0x7f08002f
			public const int blackBackground = 2131230767;
			
			// aapt resource value: 0x7f080002
			public const int blue = 2131230722;
			
			// aapt resource value: 0x7f080004
			public const int blueBackground = 2131230724;
			
			// aapt resource value: 0x7f080006
			public const int buttonHighlight = 2131230726;
			
			// aapt resource value: 0x7f080055
			public const int creme = 2131230805;
			
			// aapt resource value: 0x7f08001f
			public const int darkBlueText = 2131230751;
			
			// aapt resource value: 0x7f08001c
			public const int darkButtonText = 2131230748;
			
			// aapt resource value: 0x7f080021
			public const int darkGrayText = 2131230753;
			
			// aapt resource value: 0x7f080005
			public const int dialogBoxTitleBackground = 2131230725;
			
			// aapt resource value: 0x7f080028
			public const int errorText = 2131230760;
			
			// aapt resource value: 0x7f080032
			public const int feature_popover_bg = 2131230770;
			
			// aapt resource value: 0x7f080031
			public const int feature_popover_border = 2131230769;
			
			// aapt resource value: 0x7f08000b
			public const int fileListMediumGrayText = 2131230731;
			
			// aapt resource value: 0x7f080008
			public const int filelistBackground = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int filelistItemFocused = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int filelistItemPressed = 2131230730;
			
			// aapt resource value: 0x7f080034
			public const int folderTitleBackground = 2131230772;
			
			// aapt resource value: 0x7f080035
			public const int folderTitleBackgroundBorder = 2131230773;
			
			// aapt resource value: 0x7f08000e
			public const int galleryChromeBackground = 2131230734;
			
			// aapt resource value: 0x7f080010
			public const int galleryChromeTransparencyBackgroundDark = 2131230736;
			
			// aapt resource value: 0x7f08000f
			public const int galleryChromeTransparencyBackgroundLight = 2131230735;
			
			// aapt resource value: 0x7f08000d
			public const int galleryItemSelectedOverlay = 2131230733;
			
			// aapt resource value: 0x7f080016
			public const int grayBlueishText = 2131230742;
			
			// aapt resource value: 0x7f08001b
			public const int grayButtonText = 2131230747;
			
			// aapt resource value: 0x7f080001
			public const int green = 2131230721;
			
			// aapt resource value: 0x7f080019
			public const int greenButtonText = 2131230745;
			
			// aapt resource value: 0x7f08004e
			public const int grey = 2131230798;
			
			// aapt resource value: 0x7f08001d
			public const int lightBlueBackground = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public const int lightBlueBackground2 = 2131230750;
			
			// aapt resource value: 0x7f08004d
			public const int lightgrey = 2131230797;
			
			// aapt resource value: 0x7f08000c
			public const int listEmptyText = 2131230732;
			
			// aapt resource value: 0x7f080051
			public const int listseparator = 2131230801;
			
			// aapt resource value: 0x7f080011
			public const int localFilelistBackground = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int localListEmptyText = 2131230738;
			
			// aapt resource value: 0x7f080018
			public const int loginButtonText = 2131230744;
			
			// aapt resource value: 0x7f080015
			public const int loginText = 2131230741;
			
			// aapt resource value: 0x7f080020
			public const int mediumGrayText = 2131230752;
			
			// aapt resource value: 0x7f080056
			public const int menufinderred = 2131230806;
			
			// aapt resource value: 0x7f080057
			public const int myColor = 2131230807;
			
			// aapt resource value: 0x7f080029
			public const int passcodeBackgroundOverride = 2131230761;
			
			// aapt resource value: 0x7f08003e
			public const int passwordStrength1 = 2131230782;
			
			// aapt resource value: 0x7f08003f
			public const int passwordStrength2 = 2131230783;
			
			// aapt resource value: 0x7f080040
			public const int passwordStrength3 = 2131230784;
			
			// aapt resource value: 0x7f080041
			public const int passwordStrength4 = 2131230785;
			
			// aapt resource value: 0x7f08003c
			public const int passwordStrengthMeterLit = 2131230780;
			
			// aapt resource value: 0x7f08003b
			public const int passwordStrengthMeterUnlit = 2131230779;
			
			// aapt resource value: 0x7f08003a
			public const int passwordStrengthText = 2131230778;
			
			// aapt resource value: 0x7f08003d
			public const int passwordStrengthUnlitPhone = 2131230781;
			
			// aapt resource value: 0x7f08002e
			public const int photoTabBackground = 2131230766;
			
			// aapt resource value: 0x7f080000
			public const int red = 2131230720;
			
			// aapt resource value: 0x7f08001a
			public const int redButtonText = 2131230746;
			
			// aapt resource value: 0x7f080017
			public const int ssLoginText = 2131230743;
			
			// aapt resource value: 0x7f080044
			public const int ss_passwordStrengthMeterLit = 2131230788;
			
			// aapt resource value: 0x7f080043
			public const int ss_passwordStrengthMeterUnlit = 2131230787;
			
			// aapt resource value: 0x7f080042
			public const int ss_passwordStrengthText = 2131230786;
			
			// aapt resource value: 0x7f080033
			public const int statusBarSeparator = 2131230771;
			
			// aapt resource value: 0x7f080014
			public const int text = 2131230740;
			
			// aapt resource value: 0x7f080007
			public const int textFieldStroke = 2131230727;
			
			// aapt resource value: 0x7f080013
			public const int textHighlight = 2131230739;
			
			// aapt resource value: 0x7f080026
			public const int titleBarText = 2131230758;
			
			// aapt resource value: 0x7f080027
			public const int titleBarTextWhite = 2131230759;
			
			// aapt resource value: 0x7f080025
			public const int tourBoxText = 2131230757;
			
			// aapt resource value: 0x7f080024
			public const int tourGrayBorder = 2131230756;
			
			// aapt resource value: 0x7f080022
			public const int tourText = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int tourTitleText = 2131230755;
			
			// aapt resource value: 0x7f080037
			public const int translucentBlackBackground = 2131230775;
			
			// aapt resource value: 0x7f080039
			public const int translucentFileListMediumGrayText = 2131230777;
			
			// aapt resource value: 0x7f080036
			public const int translucentWhiteBackground = 2131230774;
			
			// aapt resource value: 0x7f080038
			public const int translucentWhiteText = 2131230776;
			
			// aapt resource value: 0x7f08004b
			public const int transparent = 2131230795;
			
			// aapt resource value: 0x7f080046
			public const int videoIconDetailsBackground = 2131230790;
			
			// aapt resource value: 0x7f08004f
			public const int white = 2131230799;
			
			// aapt resource value: 0x7f080003
			public const int whiteBackground = 2131230723;
			
			// aapt resource value: 0x7f080030
			public const int whiteText = 2131230768;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public class Dimension
		{
			
			// aapt resource value: 0x7f06000f
			public const int appStoreInterstitialMargin = 2131099663;
			
			// aapt resource value: 0x7f06000e
			public const int buttonTextSize = 2131099662;
			
			// aapt resource value: 0x7f060000
			public const int dbx_action_bar_default_height = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int dbx_action_bar_icon_vertical_padding = 2131099649;
			
			// aapt resource value: 0x7f060005
			public const int dbx_action_bar_subtitle_bottom_margin = 2131099653;
			
			// aapt resource value: 0x7f060003
			public const int dbx_action_bar_subtitle_text_size = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int dbx_action_bar_subtitle_top_margin = 2131099652;
			
			// aapt resource value: 0x7f060002
			public const int dbx_action_bar_title_text_size = 2131099650;
			
			// aapt resource value: 0x7f060006
			public const int dbx_action_button_min_width = 2131099654;
			
			// aapt resource value: 0x7f06000c
			public const int dbx_dialog_min_width_major = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int dbx_dialog_min_width_minor = 2131099661;
			
			// aapt resource value: 0x7f060009
			public const int dbx_dropdownitem_icon_width = 2131099657;
			
			// aapt resource value: 0x7f060007
			public const int dbx_dropdownitem_text_padding_left = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int dbx_dropdownitem_text_padding_right = 2131099656;
			
			// aapt resource value: 0x7f06000b
			public const int dbx_search_view_preferred_width = 2131099659;
			
			// aapt resource value: 0x7f06000a
			public const int dbx_search_view_text_min_width = 2131099658;
			
			// aapt resource value: 0x7f060011
			public const int fileChooserButtonLeft = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int fileChooserButtonRight = 2131099666;
			
			// aapt resource value: 0x7f060010
			public const int fileChooserButtonsPadding = 2131099664;
			
			// aapt resource value: 0x7f060016
			public const int fileChooserPaddingBottom = 2131099670;
			
			// aapt resource value: 0x7f060014
			public const int fileChooserPaddingLeft = 2131099668;
			
			// aapt resource value: 0x7f060013
			public const int fileChooserPaddingRight = 2131099667;
			
			// aapt resource value: 0x7f060015
			public const int fileChooserPaddingTop = 2131099669;
			
			// aapt resource value: 0x7f060017
			public const int fileChooserTitleText = 2131099671;
			
			// aapt resource value: 0x7f060018
			public const int titleTextViewWidth = 2131099672;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int about = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int adddoc = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int aMarked0_0 = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int applications = 2130837507;
			
			// aapt resource value: 0x7f02008f
			public const int applied_icon = 2130837647;
			
			// aapt resource value: 0x7f020004
			public const int Apply = 2130837508;
			
			// aapt resource value: 0x7f020090
			public const int arrowright = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int biometric = 2130837649;
			
			// aapt resource value: 0x7f020005
			public const int borders = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int btEmail = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int btnCalculate = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int btnConfirm = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int btnDeleteAccessory = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int btNotes = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int btnProfile = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int btnReceiptsCamera = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int btnSettings = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int btPlusCats = 2130837518;
			
			// aapt resource value: 0x7f020092
			public const int calcdisabled = 2130837650;
			
			// aapt resource value: 0x7f02000f
			public const int calendar = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int Callme = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int Cancel = 2130837521;
			
			// aapt resource value: 0x7f020093
			public const int cancel2 = 2130837651;
			
			// aapt resource value: 0x7f020012
			public const int Cancelbig = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int Cancelled = 2130837523;
			
			// aapt resource value: 0x7f020094
			public const int cancelled2 = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int cog_icon = 2130837653;
			
			// aapt resource value: 0x7f020014
			public const int common_bar_light_gray_bottom = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int common_btn_green_disabled = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int common_btn_green_focused = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int common_btn_green_normal = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int common_btn_green_pressed = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int common_btn_light_gray_disabled = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int common_btn_light_gray_focused = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int common_btn_light_gray_normal = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int common_btn_light_gray_pressed = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int common_button_green = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int common_button_light_gray = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int current = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int datecell = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int datecell10 = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int datecell10x = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int datecell11 = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int datecell11x = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int datecell12 = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int datecell12x = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int datecell13 = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int datecell13x = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int datecell14 = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int datecell14x = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int datecell15 = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int datecell15x = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int datecell2 = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int datecell2x = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int datecell3 = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int datecell6 = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int datecell7 = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int datecell8 = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int datecell9 = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int datecellmarked = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int datecellselectedmarked = 2130837557;
			
			// aapt resource value: 0x7f020096
			public const int defaultcv = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int delete = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int delete3 = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int delete36 = 2130837657;
			
			// aapt resource value: 0x7f020036
			public const int dialog_disclosure = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int dialog_expander_ic_minimized = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int disclosureIndicator = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int Email = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int eMarked0_0 = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int empty = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int eyes_01 = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int eyes_02 = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int eyes_03 = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int eyes_04 = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int eyes_05 = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int eyes_06 = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int eyes_07 = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int favorited = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int favorited3 = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int favorites = 2130837573;
			
			// aapt resource value: 0x7f02009a
			public const int Favourite = 2130837658;
			
			// aapt resource value: 0x7f020046
			public const int file = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int filtericon = 2130837575;
			
			// aapt resource value: 0x7f02008d
			public const int focused = 2130837645;
			
			// aapt resource value: 0x7f020048
			public const int folder = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int green_minus = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int home = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int I0 = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int I1 = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int I2 = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int I3 = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int I4 = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int I5 = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int I6 = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int ic_launcher = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int Icon = 2130837587;
			
			// aapt resource value: 0x7f02009b
			public const int icon = 2130837659;
			
			// aapt resource value: 0x7f020054
			public const int Icon2 = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int icon_new = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int IconsApplications = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int IconsFavourite = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int IconsHome = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int IconsMessages = 2130837593;
			
			// aapt resource value: 0x7f02009c
			public const int id = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int img = 2130837661;
			
			// aapt resource value: 0x7f02005a
			public const int imgNew = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int imgOld = 2130837595;
			
			// aapt resource value: 0x7f02009e
			public const int info = 2130837662;
			
			// aapt resource value: 0x7f02005c
			public const int jobapp = 2130837596;
			
			// aapt resource value: 0x7f02009f
			public const int keys = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int letter = 2130837664;
			
			// aapt resource value: 0x7f02005d
			public const int LinkedIn = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int Login = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int LoginEmail = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int LoginLinkedIn = 2130837600;
			
			// aapt resource value: 0x7f0200a1
			public const int logo_belreria = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int logo_welvavik = 2130837666;
			
			// aapt resource value: 0x7f020061
			public const int logobutton = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int maps = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int Marked0_0 = 2130837603;
			
			// aapt resource value: 0x7f0200a3
			public const int medical = 2130837667;
			
			// aapt resource value: 0x7f020064
			public const int messages = 2130837604;
			
			// aapt resource value: 0x7f0200a4
			public const int n = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int n_i = 2130837669;
			
			// aapt resource value: 0x7f020065
			public const int news = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int newspec = 2130837606;
			
			// aapt resource value: 0x7f0200a6
			public const int next = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int next2 = 2130837671;
			
			// aapt resource value: 0x7f020067
			public const int orange_plus = 2130837607;
			
			// aapt resource value: 0x7f0200a8
			public const int p_a = 2130837672;
			
			// aapt resource value: 0x7f020068
			public const int Payslip = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int Payslipdisabled = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int profile = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int qrcode_img = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int QRicon = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int Refer = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int Referbig = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int referral = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int Register = 2130837616;
			
			// aapt resource value: 0x7f0200a9
			public const int right = 2130837673;
			
			// aapt resource value: 0x7f020071
			public const int roundrect = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int roundrect2 = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int search = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int select = 2130837620;
			
			// aapt resource value: 0x7f02008e
			public const int selected = 2130837646;
			
			// aapt resource value: 0x7f020075
			public const int Share = 2130837621;
			
			// aapt resource value: 0x7f0200aa
			public const int sign = 2130837674;
			
			// aapt resource value: 0x7f020076
			public const int Signout = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int splash = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int star_off = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int star_on = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int tab_dropbox = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int tab_dropbox_inactive = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int tableborder = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int tableborderbottom = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int tablebordertop = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int tablerow = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int testborder = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int tick = 2130837633;
			
			// aapt resource value: 0x7f0200ab
			public const int ticked = 2130837675;
			
			// aapt resource value: 0x7f020082
			public const int tigers = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int today = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int todaymarked = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int todaymarkednormal = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int topbar = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int Tweet = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int twitter = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int txtInputRate = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int txtInputRateYear = 2130837642;
			
			// aapt resource value: 0x7f0200ac
			public const int types = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int Unfavourite = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int unnread = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int unread = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int unread_icon = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int unticked = 2130837681;
			
			// aapt resource value: 0x7f02008b
			public const int Update = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int userguide = 2130837644;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f0b00b1
			public const int ApplicationRow = 2131427505;
			
			// aapt resource value: 0x7f0b00fb
			public const int AvailLabel = 2131427579;
			
			// aapt resource value: 0x7f0b00fa
			public const int AvailRow = 2131427578;
			
			// aapt resource value: 0x7f0b00fc
			public const int Availextra = 2131427580;
			
			// aapt resource value: 0x7f0b0029
			public const int C5 = 2131427369;
			
			// aapt resource value: 0x7f0b002d
			public const int C6 = 2131427373;
			
			// aapt resource value: 0x7f0b00e3
			public const int DateLabel = 2131427555;
			
			// aapt resource value: 0x7f0b00e2
			public const int DateRow = 2131427554;
			
			// aapt resource value: 0x7f0b00e4
			public const int Dateextra = 2131427556;
			
			// aapt resource value: 0x7f0b00a5
			public const int EditText = 2131427493;
			
			// aapt resource value: 0x7f0b00dd
			public const int GMC = 2131427549;
			
			// aapt resource value: 0x7f0b00dc
			public const int GMCLabel = 2131427548;
			
			// aapt resource value: 0x7f0b00db
			public const int GMCRow = 2131427547;
			
			// aapt resource value: 0x7f0b0125
			public const int ImageFavP = 2131427621;
			
			// aapt resource value: 0x7f0b0126
			public const int JobCategoryListLayout = 2131427622;
			
			// aapt resource value: 0x7f0b001d
			public const int L1 = 2131427357;
			
			// aapt resource value: 0x7f0b0020
			public const int L2 = 2131427360;
			
			// aapt resource value: 0x7f0b0023
			public const int L3 = 2131427363;
			
			// aapt resource value: 0x7f0b0026
			public const int L4 = 2131427366;
			
			// aapt resource value: 0x7f0b0028
			public const int L5 = 2131427368;
			
			// aapt resource value: 0x7f0b002c
			public const int L6 = 2131427372;
			
			// aapt resource value: 0x7f0b0074
			public const int LapplyButton = 2131427444;
			
			// aapt resource value: 0x7f0b0083
			public const int Layoutview2 = 2131427459;
			
			// aapt resource value: 0x7f0b0075
			public const int LcallmeButton = 2131427445;
			
			// aapt resource value: 0x7f0b0085
			public const int LimageButton1 = 2131427461;
			
			// aapt resource value: 0x7f0b008f
			public const int LimageButton10 = 2131427471;
			
			// aapt resource value: 0x7f0b0086
			public const int LimageButton2 = 2131427462;
			
			// aapt resource value: 0x7f0b005d
			public const int LimageButton3 = 2131427421;
			
			// aapt resource value: 0x7f0b0087
			public const int LimageButton4 = 2131427463;
			
			// aapt resource value: 0x7f0b0088
			public const int LimageButton5 = 2131427464;
			
			// aapt resource value: 0x7f0b0089
			public const int LimageButton6 = 2131427465;
			
			// aapt resource value: 0x7f0b008c
			public const int LimageButton7 = 2131427468;
			
			// aapt resource value: 0x7f0b008d
			public const int LimageButton8 = 2131427469;
			
			// aapt resource value: 0x7f0b008e
			public const int LimageButton9 = 2131427470;
			
			// aapt resource value: 0x7f0b0094
			public const int LimageButtont1 = 2131427476;
			
			// aapt resource value: 0x7f0b0095
			public const int LimageButtont2 = 2131427477;
			
			// aapt resource value: 0x7f0b0096
			public const int LimageButtont3 = 2131427478;
			
			// aapt resource value: 0x7f0b0097
			public const int LimageButtont4 = 2131427479;
			
			// aapt resource value: 0x7f0b0098
			public const int LimageButtont5 = 2131427480;
			
			// aapt resource value: 0x7f0b0099
			public const int LimageButtont6 = 2131427481;
			
			// aapt resource value: 0x7f0b0119
			public const int LimageEmail = 2131427609;
			
			// aapt resource value: 0x7f0b0117
			public const int LimageLinkedIn = 2131427607;
			
			// aapt resource value: 0x7f0b0084
			public const int LimageView1 = 2131427460;
			
			// aapt resource value: 0x7f0b0127
			public const int LinearLayoutG = 2131427623;
			
			// aapt resource value: 0x7f0b0081
			public const int LlogoButton = 2131427457;
			
			// aapt resource value: 0x7f0b00f7
			public const int LocLabel = 2131427575;
			
			// aapt resource value: 0x7f0b00f6
			public const int LocRow = 2131427574;
			
			// aapt resource value: 0x7f0b00eb
			public const int LocationLabel = 2131427563;
			
			// aapt resource value: 0x7f0b00ea
			public const int LocationRow = 2131427562;
			
			// aapt resource value: 0x7f0b00ec
			public const int Locationextra = 2131427564;
			
			// aapt resource value: 0x7f0b00f8
			public const int Locextra = 2131427576;
			
			// aapt resource value: 0x7f0b0079
			public const int LpayslipButton = 2131427449;
			
			// aapt resource value: 0x7f0b0076
			public const int LreferButton = 2131427446;
			
			// aapt resource value: 0x7f0b0078
			public const int LshareButton = 2131427448;
			
			// aapt resource value: 0x7f0b0077
			public const int LtweetButton = 2131427447;
			
			// aapt resource value: 0x7f0b0128
			public const int MyRecyclerView = 2131427624;
			
			// aapt resource value: 0x7f0b0100
			public const int PostCode = 2131427584;
			
			// aapt resource value: 0x7f0b00ff
			public const int PostCodeLabel = 2131427583;
			
			// aapt resource value: 0x7f0b00fe
			public const int PostCodeRow = 2131427582;
			
			// aapt resource value: 0x7f0b005c
			public const int Price = 2131427420;
			
			// aapt resource value: 0x7f0b00aa
			public const int ProfileRow = 2131427498;
			
			// aapt resource value: 0x7f0b005e
			public const int Qty = 2131427422;
			
			// aapt resource value: 0x7f0b001e
			public const int R1 = 2131427358;
			
			// aapt resource value: 0x7f0b0021
			public const int R2 = 2131427361;
			
			// aapt resource value: 0x7f0b0024
			public const int R3 = 2131427364;
			
			// aapt resource value: 0x7f0b002a
			public const int R5 = 2131427370;
			
			// aapt resource value: 0x7f0b002e
			public const int R6 = 2131427374;
			
			// aapt resource value: 0x7f0b0118
			public const int RowEmail = 2131427608;
			
			// aapt resource value: 0x7f0b0116
			public const int RowLinkedIn = 2131427606;
			
			// aapt resource value: 0x7f0b0053
			public const int SampleImageView = 2131427411;
			
			// aapt resource value: 0x7f0b0123
			public const int SampleVideoView = 2131427619;
			
			// aapt resource value: 0x7f0b00ef
			public const int SectorLabel = 2131427567;
			
			// aapt resource value: 0x7f0b00ee
			public const int SectorRow = 2131427566;
			
			// aapt resource value: 0x7f0b00f0
			public const int Sectorextra = 2131427568;
			
			// aapt resource value: 0x7f0b00f3
			public const int SpecLabel = 2131427571;
			
			// aapt resource value: 0x7f0b00f2
			public const int SpecRow = 2131427570;
			
			// aapt resource value: 0x7f0b00f4
			public const int Specextra = 2131427572;
			
			// aapt resource value: 0x7f0b006b
			public const int TextView01 = 2131427435;
			
			// aapt resource value: 0x7f0b006c
			public const int TextView02 = 2131427436;
			
			// aapt resource value: 0x7f0b0017
			public const int Time = 2131427351;
			
			// aapt resource value: 0x7f0b00d6
			public const int TitleLabel = 2131427542;
			
			// aapt resource value: 0x7f0b00d5
			public const int TitleRow = 2131427541;
			
			// aapt resource value: 0x7f0b00d7
			public const int Titleextra = 2131427543;
			
			// aapt resource value: 0x7f0b00e7
			public const int TypeLabel = 2131427559;
			
			// aapt resource value: 0x7f0b00e6
			public const int TypeRow = 2131427558;
			
			// aapt resource value: 0x7f0b00e8
			public const int Typeextra = 2131427560;
			
			// aapt resource value: 0x7f0b00ae
			public const int VacanciesRow = 2131427502;
			
			// aapt resource value: 0x7f0b0090
			public const int a1 = 2131427472;
			
			// aapt resource value: 0x7f0b0091
			public const int a2 = 2131427473;
			
			// aapt resource value: 0x7f0b0129
			public const int allButton = 2131427625;
			
			// aapt resource value: 0x7f0b012a
			public const int allButton2 = 2131427626;
			
			// aapt resource value: 0x7f0b006f
			public const int allFiltersDeselectButton = 2131427439;
			
			// aapt resource value: 0x7f0b006e
			public const int allFiltersSelectButton = 2131427438;
			
			// aapt resource value: 0x7f0b0033
			public const int applyForVacancy = 2131427379;
			
			// aapt resource value: 0x7f0b012b
			public const int asv = 2131427627;
			
			// aapt resource value: 0x7f0b0092
			public const int b1 = 2131427474;
			
			// aapt resource value: 0x7f0b0093
			public const int b2 = 2131427475;
			
			// aapt resource value: 0x7f0b012c
			public const int bRemove = 2131427628;
			
			// aapt resource value: 0x7f0b012d
			public const int bia = 2131427629;
			
			// aapt resource value: 0x7f0b012e
			public const int bib = 2131427630;
			
			// aapt resource value: 0x7f0b00a9
			public const int blockProfile = 2131427497;
			
			// aapt resource value: 0x7f0b0069
			public const int btnAdd = 2131427433;
			
			// aapt resource value: 0x7f0b00b2
			public const int btnApplications = 2131427506;
			
			// aapt resource value: 0x7f0b0012
			public const int btnCancel = 2131427346;
			
			// aapt resource value: 0x7f0b0011
			public const int btnClear = 2131427345;
			
			// aapt resource value: 0x7f0b0051
			public const int btnDelete = 2131427409;
			
			// aapt resource value: 0x7f0b0111
			public const int btnEdit = 2131427601;
			
			// aapt resource value: 0x7f0b00a6
			public const int btnEmail = 2131427494;
			
			// aapt resource value: 0x7f0b01b1
			public const int btnEnglish = 2131427761;
			
			// aapt resource value: 0x7f0b0072
			public const int btnFav = 2131427442;
			
			// aapt resource value: 0x7f0b0015
			public const int btnFilter = 2131427349;
			
			// aapt resource value: 0x7f0b012f
			public const int btnFilters = 2131427631;
			
			// aapt resource value: 0x7f0b001a
			public const int btnList = 2131427354;
			
			// aapt resource value: 0x7f0b0130
			public const int btnMain0 = 2131427632;
			
			// aapt resource value: 0x7f0b0131
			public const int btnMain1 = 2131427633;
			
			// aapt resource value: 0x7f0b0132
			public const int btnMain2 = 2131427634;
			
			// aapt resource value: 0x7f0b0133
			public const int btnMain3 = 2131427635;
			
			// aapt resource value: 0x7f0b0134
			public const int btnMain4 = 2131427636;
			
			// aapt resource value: 0x7f0b0135
			public const int btnMain5 = 2131427637;
			
			// aapt resource value: 0x7f0b0136
			public const int btnMain6 = 2131427638;
			
			// aapt resource value: 0x7f0b0137
			public const int btnMain7 = 2131427639;
			
			// aapt resource value: 0x7f0b0138
			public const int btnMain8 = 2131427640;
			
			// aapt resource value: 0x7f0b0139
			public const int btnMain9 = 2131427641;
			
			// aapt resource value: 0x7f0b0112
			public const int btnNewshift = 2131427602;
			
			// aapt resource value: 0x7f0b00ab
			public const int btnProfile = 2131427499;
			
			// aapt resource value: 0x7f0b013a
			public const int btnReset = 2131427642;
			
			// aapt resource value: 0x7f0b003c
			public const int btnSave = 2131427388;
			
			// aapt resource value: 0x7f0b013b
			public const int btnSearch = 2131427643;
			
			// aapt resource value: 0x7f0b0010
			public const int btnSend = 2131427344;
			
			// aapt resource value: 0x7f0b0067
			public const int btnSettings = 2131427431;
			
			// aapt resource value: 0x7f0b013c
			public const int btnTopAdd = 2131427644;
			
			// aapt resource value: 0x7f0b01b0
			public const int btnUnavailable = 2131427760;
			
			// aapt resource value: 0x7f0b0064
			public const int btnVat = 2131427428;
			
			// aapt resource value: 0x7f0b01b2
			public const int btnWelsh = 2131427762;
			
			// aapt resource value: 0x7f0b013d
			public const int btnixmeLia = 2131427645;
			
			// aapt resource value: 0x7f0b013e
			public const int btnserverSearch = 2131427646;
			
			// aapt resource value: 0x7f0b013f
			public const int button22 = 2131427647;
			
			// aapt resource value: 0x7f0b0140
			public const int buttonCancel = 2131427648;
			
			// aapt resource value: 0x7f0b0141
			public const int buttonDel = 2131427649;
			
			// aapt resource value: 0x7f0b0142
			public const int buttonOk = 2131427650;
			
			// aapt resource value: 0x7f0b0143
			public const int buttonSave = 2131427651;
			
			// aapt resource value: 0x7f0b0144
			public const int buttonlayout = 2131427652;
			
			// aapt resource value: 0x7f0b0014
			public const int buttonsLayout = 2131427348;
			
			// aapt resource value: 0x7f0b0145
			public const int buttonsettings_paye = 2131427653;
			
			// aapt resource value: 0x7f0b0146
			public const int buttonshift = 2131427654;
			
			// aapt resource value: 0x7f0b0147
			public const int calendarView1 = 2131427655;
			
			// aapt resource value: 0x7f0b000d
			public const int calendarView2 = 2131427341;
			
			// aapt resource value: 0x7f0b0148
			public const int calendar_month_view = 2131427656;
			
			// aapt resource value: 0x7f0b0149
			public const int calendarmonth = 2131427657;
			
			// aapt resource value: 0x7f0b0032
			public const int callMeBackButton = 2131427378;
			
			// aapt resource value: 0x7f0b0034
			public const int cancelApplication = 2131427380;
			
			// aapt resource value: 0x7f0b0038
			public const int categoryHasNewItems = 2131427384;
			
			// aapt resource value: 0x7f0b0039
			public const int categoryItemsState = 2131427385;
			
			// aapt resource value: 0x7f0b0018
			public const int categoryTitle = 2131427352;
			
			// aapt resource value: 0x7f0b00ce
			public const int citizenship = 2131427534;
			
			// aapt resource value: 0x7f0b00cd
			public const int citizenshipLabel = 2131427533;
			
			// aapt resource value: 0x7f0b00cc
			public const int citizenshipRow = 2131427532;
			
			// aapt resource value: 0x7f0b0061
			public const int claimAmount = 2131427425;
			
			// aapt resource value: 0x7f0b014a
			public const int contactList = 2131427658;
			
			// aapt resource value: 0x7f0b014b
			public const int contactSave = 2131427659;
			
			// aapt resource value: 0x7f0b0124
			public const int contentFrame = 2131427620;
			
			// aapt resource value: 0x7f0b003d
			public const int ctlClaim = 2131427389;
			
			// aapt resource value: 0x7f0b009f
			public const int ctlEdit = 2131427487;
			
			// aapt resource value: 0x7f0b0068
			public const int ctlExListBox = 2131427432;
			
			// aapt resource value: 0x7f0b0052
			public const int ctlList = 2131427410;
			
			// aapt resource value: 0x7f0b0066
			public const int ctlReceipts = 2131427430;
			
			// aapt resource value: 0x7f0b00d0
			public const int cvLabel = 2131427536;
			
			// aapt resource value: 0x7f0b00cf
			public const int cvRow = 2131427535;
			
			// aapt resource value: 0x7f0b002f
			public const int dbx_bottom_bar = 2131427375;
			
			// aapt resource value: 0x7f0b0030
			public const int dbx_bottom_bar_cancel_button = 2131427376;
			
			// aapt resource value: 0x7f0b0031
			public const int dbx_bottom_bar_ok_button = 2131427377;
			
			// aapt resource value: 0x7f0b0009
			public const int dbx_bottom_space = 2131427337;
			
			// aapt resource value: 0x7f0b0001
			public const int dbx_button_bar = 2131427329;
			
			// aapt resource value: 0x7f0b0000
			public const int dbx_button_container = 2131427328;
			
			// aapt resource value: 0x7f0b0006
			public const int dbx_icon = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int dbx_install_main = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int dbx_install_sub = 2131427336;
			
			// aapt resource value: 0x7f0b0003
			public const int dbx_install_title = 2131427331;
			
			// aapt resource value: 0x7f0b0002
			public const int dbx_main_container = 2131427330;
			
			// aapt resource value: 0x7f0b0004
			public const int dbx_separator = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int dbx_top_space = 2131427333;
			
			// aapt resource value: 0x7f0b0040
			public const int dialog_BoolField = 2131427392;
			
			// aapt resource value: 0x7f0b0043
			public const int dialog_Button = 2131427395;
			
			// aapt resource value: 0x7f0b004d
			public const int dialog_DisclosureField = 2131427405;
			
			// aapt resource value: 0x7f0b0045
			public const int dialog_ImageLeft = 2131427397;
			
			// aapt resource value: 0x7f0b0047
			public const int dialog_ImageRight = 2131427399;
			
			// aapt resource value: 0x7f0b0041
			public const int dialog_LabelField = 2131427393;
			
			// aapt resource value: 0x7f0b0042
			public const int dialog_LabelSubtextField = 2131427394;
			
			// aapt resource value: 0x7f0b004b
			public const int dialog_Panel = 2131427403;
			
			// aapt resource value: 0x7f0b004e
			public const int dialog_RadioButtonList = 2131427406;
			
			// aapt resource value: 0x7f0b0046
			public const int dialog_SliderField = 2131427398;
			
			// aapt resource value: 0x7f0b004f
			public const int dialog_Spinner = 2131427407;
			
			// aapt resource value: 0x7f0b0044
			public const int dialog_ValueField = 2131427396;
			
			// aapt resource value: 0x7f0b0048
			public const int dialog_date = 2131427400;
			
			// aapt resource value: 0x7f0b0050
			public const int dialog_image = 2131427408;
			
			// aapt resource value: 0x7f0b004c
			public const int dialog_progressbar = 2131427404;
			
			// aapt resource value: 0x7f0b0049
			public const int dialog_text = 2131427401;
			
			// aapt resource value: 0x7f0b004a
			public const int dialog_webview = 2131427402;
			
			// aapt resource value: 0x7f0b000c
			public const int divide = 2131427340;
			
			// aapt resource value: 0x7f0b00c0
			public const int divider1 = 2131427520;
			
			// aapt resource value: 0x7f0b00c3
			public const int divider2 = 2131427523;
			
			// aapt resource value: 0x7f0b00c7
			public const int divider3 = 2131427527;
			
			// aapt resource value: 0x7f0b00cb
			public const int divider4 = 2131427531;
			
			// aapt resource value: 0x7f0b00d1
			public const int divider7 = 2131427537;
			
			// aapt resource value: 0x7f0b010d
			public const int editCancelButton = 2131427597;
			
			// aapt resource value: 0x7f0b010c
			public const int editOKButton = 2131427596;
			
			// aapt resource value: 0x7f0b014c
			public const int editTextRate = 2131427660;
			
			// aapt resource value: 0x7f0b00b8
			public const int email = 2131427512;
			
			// aapt resource value: 0x7f0b00b7
			public const int emailLabel = 2131427511;
			
			// aapt resource value: 0x7f0b0106
			public const int empty = 2131427590;
			
			// aapt resource value: 0x7f0b00e1
			public const int empty2 = 2131427553;
			
			// aapt resource value: 0x7f0b0105
			public const int empty3 = 2131427589;
			
			// aapt resource value: 0x7f0b014d
			public const int expListView1 = 2131427661;
			
			// aapt resource value: 0x7f0b014e
			public const int expendable = 2131427662;
			
			// aapt resource value: 0x7f0b014f
			public const int expenses = 2131427663;
			
			// aapt resource value: 0x7f0b0103
			public const int extra = 2131427587;
			
			// aapt resource value: 0x7f0b0102
			public const int extraLabel = 2131427586;
			
			// aapt resource value: 0x7f0b0101
			public const int extraRow = 2131427585;
			
			// aapt resource value: 0x7f0b00a3
			public const int eyes = 2131427491;
			
			// aapt resource value: 0x7f0b006a
			public const int file_picker_image = 2131427434;
			
			// aapt resource value: 0x7f0b006d
			public const int filterButtonsView = 2131427437;
			
			// aapt resource value: 0x7f0b00bf
			public const int firstName = 2131427519;
			
			// aapt resource value: 0x7f0b00be
			public const int firstNameLabel = 2131427518;
			
			// aapt resource value: 0x7f0b00d9
			public const int firstNameRow = 2131427545;
			
			// aapt resource value: 0x7f0b00d4
			public const int forgotPasswordText = 2131427540;
			
			// aapt resource value: 0x7f0b0070
			public const int fpsimage = 2131427440;
			
			// aapt resource value: 0x7f0b010b
			public const int friendEmail = 2131427595;
			
			// aapt resource value: 0x7f0b0109
			public const int friendName = 2131427593;
			
			// aapt resource value: 0x7f0b0150
			public const int header = 2131427664;
			
			// aapt resource value: 0x7f0b00b6
			public const int header1 = 2131427510;
			
			// aapt resource value: 0x7f0b00bd
			public const int header2 = 2131427517;
			
			// aapt resource value: 0x7f0b000f
			public const int helloLabel = 2131427343;
			
			// aapt resource value: 0x7f0b0036
			public const int iAmInterestedButton = 2131427382;
			
			// aapt resource value: 0x7f0b0151
			public const int ilt = 2131427665;
			
			// aapt resource value: 0x7f0b0152
			public const int im = 2131427666;
			
			// aapt resource value: 0x7f0b0153
			public const int image = 2131427667;
			
			// aapt resource value: 0x7f0b0154
			public const int imageView = 2131427668;
			
			// aapt resource value: 0x7f0b0107
			public const int imageView1 = 2131427591;
			
			// aapt resource value: 0x7f0b0155
			public const int imageView2 = 2131427669;
			
			// aapt resource value: 0x7f0b0156
			public const int imageViewApps = 2131427670;
			
			// aapt resource value: 0x7f0b0157
			public const int imageViewCategories = 2131427671;
			
			// aapt resource value: 0x7f0b0158
			public const int imageViewProfile = 2131427672;
			
			// aapt resource value: 0x7f0b0159
			public const int imageViewRFA = 2131427673;
			
			// aapt resource value: 0x7f0b015a
			public const int imageadd = 2131427674;
			
			// aapt resource value: 0x7f0b015b
			public const int imageatt = 2131427675;
			
			// aapt resource value: 0x7f0b015c
			public const int imagecv = 2131427676;
			
			// aapt resource value: 0x7f0b015d
			public const int imgApply = 2131427677;
			
			// aapt resource value: 0x7f0b015e
			public const int imgLinked = 2131427678;
			
			// aapt resource value: 0x7f0b015f
			public const int imgReg = 2131427679;
			
			// aapt resource value: 0x7f0b0160
			public const int imgbtnedit = 2131427680;
			
			// aapt resource value: 0x7f0b0161
			public const int inBtns = 2131427681;
			
			// aapt resource value: 0x7f0b0162
			public const int includes = 2131427682;
			
			// aapt resource value: 0x7f0b0037
			public const int itemContentView = 2131427383;
			
			// aapt resource value: 0x7f0b0163
			public const int itemListView = 2131427683;
			
			// aapt resource value: 0x7f0b007a
			public const int jobBullet = 2131427450;
			
			// aapt resource value: 0x7f0b007b
			public const int jobDate = 2131427451;
			
			// aapt resource value: 0x7f0b0071
			public const int jobDiscloserImage = 2131427441;
			
			// aapt resource value: 0x7f0b0080
			public const int jobExtra = 2131427456;
			
			// aapt resource value: 0x7f0b007f
			public const int jobHeadline = 2131427455;
			
			// aapt resource value: 0x7f0b007c
			public const int jobLocation = 2131427452;
			
			// aapt resource value: 0x7f0b007d
			public const int jobSalary = 2131427453;
			
			// aapt resource value: 0x7f0b007e
			public const int jobTitle = 2131427454;
			
			// aapt resource value: 0x7f0b0073
			public const int jobbuttontable = 2131427443;
			
			// aapt resource value: 0x7f0b010a
			public const int labelFriendEmail = 2131427594;
			
			// aapt resource value: 0x7f0b0108
			public const int labelFriendName = 2131427592;
			
			// aapt resource value: 0x7f0b00c2
			public const int lastName = 2131427522;
			
			// aapt resource value: 0x7f0b00c1
			public const int lastNameLabel = 2131427521;
			
			// aapt resource value: 0x7f0b00da
			public const int lastNameRow = 2131427546;
			
			// aapt resource value: 0x7f0b00a0
			public const int layout = 2131427488;
			
			// aapt resource value: 0x7f0b000a
			public const int layoutCalendar = 2131427338;
			
			// aapt resource value: 0x7f0b0164
			public const int lblAgencyName_paye = 2131427684;
			
			// aapt resource value: 0x7f0b009a
			public const int linearLayout1 = 2131427482;
			
			// aapt resource value: 0x7f0b0165
			public const int linearlayout = 2131427685;
			
			// aapt resource value: 0x7f0b0166
			public const int list = 2131427686;
			
			// aapt resource value: 0x7f0b0167
			public const int listJobs = 2131427687;
			
			// aapt resource value: 0x7f0b003b
			public const int listView = 2131427387;
			
			// aapt resource value: 0x7f0b003f
			public const int listView1 = 2131427391;
			
			// aapt resource value: 0x7f0b0016
			public const int listView2 = 2131427350;
			
			// aapt resource value: 0x7f0b00e0
			public const int location = 2131427552;
			
			// aapt resource value: 0x7f0b00de
			public const int locationBlock = 2131427550;
			
			// aapt resource value: 0x7f0b00df
			public const int locationLabel = 2131427551;
			
			// aapt resource value: 0x7f0b0168
			public const int logo_paye = 2131427688;
			
			// aapt resource value: 0x7f0b0169
			public const int mainTable = 2131427689;
			
			// aapt resource value: 0x7f0b016a
			public const int mainsom = 2131427690;
			
			// aapt resource value: 0x7f0b016b
			public const int menu = 2131427691;
			
			// aapt resource value: 0x7f0b016c
			public const int never = 2131427692;
			
			// aapt resource value: 0x7f0b016d
			public const int newitem = 2131427693;
			
			// aapt resource value: 0x7f0b016e
			public const int news_date = 2131427694;
			
			// aapt resource value: 0x7f0b016f
			public const int news_title = 2131427695;
			
			// aapt resource value: 0x7f0b00ca
			public const int nickname = 2131427530;
			
			// aapt resource value: 0x7f0b00c8
			public const int nicknameBlock = 2131427528;
			
			// aapt resource value: 0x7f0b00c9
			public const int nicknameLabel = 2131427529;
			
			// aapt resource value: 0x7f0b0170
			public const int notbar = 2131427696;
			
			// aapt resource value: 0x7f0b0171
			public const int oText = 2131427697;
			
			// aapt resource value: 0x7f0b0172
			public const int oText1 = 2131427698;
			
			// aapt resource value: 0x7f0b0173
			public const int ok = 2131427699;
			
			// aapt resource value: 0x7f0b0174
			public const int page2_button2 = 2131427700;
			
			// aapt resource value: 0x7f0b0175
			public const int page2_button2p = 2131427701;
			
			// aapt resource value: 0x7f0b0176
			public const int page2_button3 = 2131427702;
			
			// aapt resource value: 0x7f0b0177
			public const int page2_button4 = 2131427703;
			
			// aapt resource value: 0x7f0b0178
			public const int page2_button5 = 2131427704;
			
			// aapt resource value: 0x7f0b0179
			public const int page2_button6 = 2131427705;
			
			// aapt resource value: 0x7f0b00ba
			public const int password = 2131427514;
			
			// aapt resource value: 0x7f0b00b9
			public const int passwordLabel = 2131427513;
			
			// aapt resource value: 0x7f0b00a2
			public const int perYear = 2131427490;
			
			// aapt resource value: 0x7f0b00c6
			public const int phoneNo = 2131427526;
			
			// aapt resource value: 0x7f0b00c5
			public const int phoneNoLabel = 2131427525;
			
			// aapt resource value: 0x7f0b00c4
			public const int phoneNumberBlock = 2131427524;
			
			// aapt resource value: 0x7f0b0019
			public const int proceedToItemImage = 2131427353;
			
			// aapt resource value: 0x7f0b00ad
			public const int proceedToItemImage1 = 2131427501;
			
			// aapt resource value: 0x7f0b00f1
			public const int proceedToItemImage10 = 2131427569;
			
			// aapt resource value: 0x7f0b00f5
			public const int proceedToItemImage11 = 2131427573;
			
			// aapt resource value: 0x7f0b00f9
			public const int proceedToItemImage12 = 2131427577;
			
			// aapt resource value: 0x7f0b00fd
			public const int proceedToItemImage13 = 2131427581;
			
			// aapt resource value: 0x7f0b00b0
			public const int proceedToItemImage2 = 2131427504;
			
			// aapt resource value: 0x7f0b00b4
			public const int proceedToItemImage3 = 2131427508;
			
			// aapt resource value: 0x7f0b0104
			public const int proceedToItemImage4 = 2131427588;
			
			// aapt resource value: 0x7f0b00ed
			public const int proceedToItemImage5 = 2131427565;
			
			// aapt resource value: 0x7f0b00e5
			public const int proceedToItemImage6 = 2131427557;
			
			// aapt resource value: 0x7f0b00d8
			public const int proceedToItemImage7 = 2131427544;
			
			// aapt resource value: 0x7f0b00e9
			public const int proceedToItemImage9 = 2131427561;
			
			// aapt resource value: 0x7f0b00b5
			public const int profileContainer = 2131427509;
			
			// aapt resource value: 0x7f0b00a7
			public const int profileItemEditText = 2131427495;
			
			// aapt resource value: 0x7f0b00a8
			public const int profileItemSpinner = 2131427496;
			
			// aapt resource value: 0x7f0b000e
			public const int profileTable2 = 2131427342;
			
			// aapt resource value: 0x7f0b0035
			public const int referAFriendButton = 2131427381;
			
			// aapt resource value: 0x7f0b00d2
			public const int registerWithAgencyButton = 2131427538;
			
			// aapt resource value: 0x7f0b011b
			public const int registerWithAgencyButton2 = 2131427611;
			
			// aapt resource value: 0x7f0b017a
			public const int relLay = 2131427706;
			
			// aapt resource value: 0x7f0b0113
			public const int rootView = 2131427603;
			
			// aapt resource value: 0x7f0b000b
			public const int screenTitle = 2131427339;
			
			// aapt resource value: 0x7f0b017b
			public const int scroller = 2131427707;
			
			// aapt resource value: 0x7f0b0082
			public const int scrollview = 2131427458;
			
			// aapt resource value: 0x7f0b0110
			public const int searchMethodButton = 2131427600;
			
			// aapt resource value: 0x7f0b010e
			public const int searchPropertiesLayout = 2131427598;
			
			// aapt resource value: 0x7f0b010f
			public const int searchTextField = 2131427599;
			
			// aapt resource value: 0x7f0b00a1
			public const int seekbar = 2131427489;
			
			// aapt resource value: 0x7f0b017c
			public const int selLang1 = 2131427708;
			
			// aapt resource value: 0x7f0b017d
			public const int selLang2 = 2131427709;
			
			// aapt resource value: 0x7f0b017e
			public const int selLang3 = 2131427710;
			
			// aapt resource value: 0x7f0b017f
			public const int selLang4 = 2131427711;
			
			// aapt resource value: 0x7f0b0056
			public const int shiftDescription = 2131427414;
			
			// aapt resource value: 0x7f0b0180
			public const int shiftbar = 2131427712;
			
			// aapt resource value: 0x7f0b00bb
			public const int signInButton = 2131427515;
			
			// aapt resource value: 0x7f0b00bc
			public const int signOutButton = 2131427516;
			
			// aapt resource value: 0x7f0b0181
			public const int signatureLayout = 2131427713;
			
			// aapt resource value: 0x7f0b0182
			public const int signaturePad = 2131427714;
			
			// aapt resource value: 0x7f0b0114
			public const int signatureView = 2131427604;
			
			// aapt resource value: 0x7f0b008b
			public const int table = 2131427467;
			
			// aapt resource value: 0x7f0b008a
			public const int table1 = 2131427466;
			
			// aapt resource value: 0x7f0b001b
			public const int tableLayout1 = 2131427355;
			
			// aapt resource value: 0x7f0b001c
			public const int tableRow1 = 2131427356;
			
			// aapt resource value: 0x7f0b001f
			public const int tableRow2 = 2131427359;
			
			// aapt resource value: 0x7f0b0022
			public const int tableRow3 = 2131427362;
			
			// aapt resource value: 0x7f0b0025
			public const int tableRow4 = 2131427365;
			
			// aapt resource value: 0x7f0b0027
			public const int tableRow5 = 2131427367;
			
			// aapt resource value: 0x7f0b002b
			public const int tableRow6 = 2131427371;
			
			// aapt resource value: 0x7f0b0183
			public const int tableRowCategories = 2131427715;
			
			// aapt resource value: 0x7f0b0184
			public const int tableRowLinked = 2131427716;
			
			// aapt resource value: 0x7f0b0185
			public const int tableRowProfile = 2131427717;
			
			// aapt resource value: 0x7f0b0186
			public const int tableRowRFA = 2131427718;
			
			// aapt resource value: 0x7f0b0187
			public const int tableRowReg = 2131427719;
			
			// aapt resource value: 0x7f0b00a4
			public const int tbl = 2131427492;
			
			// aapt resource value: 0x7f0b0054
			public const int tbl1 = 2131427412;
			
			// aapt resource value: 0x7f0b0057
			public const int tbl2 = 2131427415;
			
			// aapt resource value: 0x7f0b0065
			public const int tbl3 = 2131427429;
			
			// aapt resource value: 0x7f0b00b3
			public const int textApplications = 2131427507;
			
			// aapt resource value: 0x7f0b00ac
			public const int textProfile = 2131427500;
			
			// aapt resource value: 0x7f0b00af
			public const int textVacanciesSettings = 2131427503;
			
			// aapt resource value: 0x7f0b0188
			public const int textView = 2131427720;
			
			// aapt resource value: 0x7f0b0189
			public const int textView1 = 2131427721;
			
			// aapt resource value: 0x7f0b018a
			public const int textView2 = 2131427722;
			
			// aapt resource value: 0x7f0b018b
			public const int textView3 = 2131427723;
			
			// aapt resource value: 0x7f0b018c
			public const int textView4 = 2131427724;
			
			// aapt resource value: 0x7f0b018d
			public const int textViewCategories = 2131427725;
			
			// aapt resource value: 0x7f0b018e
			public const int textViewProfile = 2131427726;
			
			// aapt resource value: 0x7f0b018f
			public const int textViewRFA = 2131427727;
			
			// aapt resource value: 0x7f0b0190
			public const int textbanner = 2131427728;
			
			// aapt resource value: 0x7f0b0115
			public const int textmessage = 2131427605;
			
			// aapt resource value: 0x7f0b011a
			public const int textmessage2 = 2131427610;
			
			// aapt resource value: 0x7f0b0191
			public const int tinter = 2131427729;
			
			// aapt resource value: 0x7f0b0192
			public const int title1 = 2131427730;
			
			// aapt resource value: 0x7f0b0193
			public const int title2 = 2131427731;
			
			// aapt resource value: 0x7f0b011d
			public const int titleSalaryRow = 2131427613;
			
			// aapt resource value: 0x7f0b0194
			public const int title_rule = 2131427732;
			
			// aapt resource value: 0x7f0b0195
			public const int title_text = 2131427733;
			
			// aapt resource value: 0x7f0b0196
			public const int top_bit = 2131427734;
			
			// aapt resource value: 0x7f0b0197
			public const int txt1 = 2131427735;
			
			// aapt resource value: 0x7f0b0198
			public const int txt10 = 2131427736;
			
			// aapt resource value: 0x7f0b0199
			public const int txt11 = 2131427737;
			
			// aapt resource value: 0x7f0b019a
			public const int txt12 = 2131427738;
			
			// aapt resource value: 0x7f0b019b
			public const int txt2 = 2131427739;
			
			// aapt resource value: 0x7f0b019c
			public const int txt3 = 2131427740;
			
			// aapt resource value: 0x7f0b019d
			public const int txt4 = 2131427741;
			
			// aapt resource value: 0x7f0b019e
			public const int txt5 = 2131427742;
			
			// aapt resource value: 0x7f0b019f
			public const int txt6 = 2131427743;
			
			// aapt resource value: 0x7f0b01a0
			public const int txt7 = 2131427744;
			
			// aapt resource value: 0x7f0b01a1
			public const int txt8 = 2131427745;
			
			// aapt resource value: 0x7f0b01a2
			public const int txt9 = 2131427746;
			
			// aapt resource value: 0x7f0b0060
			public const int txtAmount = 2131427424;
			
			// aapt resource value: 0x7f0b01a3
			public const int txtBtn0 = 2131427747;
			
			// aapt resource value: 0x7f0b01a4
			public const int txtBtn1 = 2131427748;
			
			// aapt resource value: 0x7f0b01a5
			public const int txtBtn2 = 2131427749;
			
			// aapt resource value: 0x7f0b01a6
			public const int txtBtn3 = 2131427750;
			
			// aapt resource value: 0x7f0b01a7
			public const int txtBtn4 = 2131427751;
			
			// aapt resource value: 0x7f0b0058
			public const int txtDate = 2131427416;
			
			// aapt resource value: 0x7f0b0059
			public const int txtDateValue = 2131427417;
			
			// aapt resource value: 0x7f0b0055
			public const int txtDesc = 2131427413;
			
			// aapt resource value: 0x7f0b01a8
			public const int txtEmailAddress = 2131427752;
			
			// aapt resource value: 0x7f0b009d
			public const int txtLarge = 2131427485;
			
			// aapt resource value: 0x7f0b009e
			public const int txtLarge2 = 2131427486;
			
			// aapt resource value: 0x7f0b005b
			public const int txtPrice = 2131427419;
			
			// aapt resource value: 0x7f0b005a
			public const int txtRec = 2131427418;
			
			// aapt resource value: 0x7f0b01a9
			public const int txtSearch = 2131427753;
			
			// aapt resource value: 0x7f0b009b
			public const int txtSmall = 2131427483;
			
			// aapt resource value: 0x7f0b009c
			public const int txtSmall2 = 2131427484;
			
			// aapt resource value: 0x7f0b005f
			public const int txtTap = 2131427423;
			
			// aapt resource value: 0x7f0b01aa
			public const int txtTitle = 2131427754;
			
			// aapt resource value: 0x7f0b0062
			public const int txtVat = 2131427426;
			
			// aapt resource value: 0x7f0b01ab
			public const int txtlinkedTitle = 2131427755;
			
			// aapt resource value: 0x7f0b00d3
			public const int updatebutton = 2131427539;
			
			// aapt resource value: 0x7f0b0121
			public const int vacanciesListDate = 2131427617;
			
			// aapt resource value: 0x7f0b0122
			public const int vacanciesListDistance = 2131427618;
			
			// aapt resource value: 0x7f0b0120
			public const int vacanciesListHeadline = 2131427616;
			
			// aapt resource value: 0x7f0b011c
			public const int vacanciesListNewItem = 2131427612;
			
			// aapt resource value: 0x7f0b011f
			public const int vacanciesListSalary = 2131427615;
			
			// aapt resource value: 0x7f0b011e
			public const int vacanciesListTitle = 2131427614;
			
			// aapt resource value: 0x7f0b0063
			public const int vatAmount = 2131427427;
			
			// aapt resource value: 0x7f0b01ac
			public const int videoView1 = 2131427756;
			
			// aapt resource value: 0x7f0b01ad
			public const int webItem = 2131427757;
			
			// aapt resource value: 0x7f0b01ae
			public const int webView1 = 2131427758;
			
			// aapt resource value: 0x7f0b003a
			public const int widget28 = 2131427386;
			
			// aapt resource value: 0x7f0b0013
			public const int widget282 = 2131427347;
			
			// aapt resource value: 0x7f0b003e
			public const int widget29 = 2131427390;
			
			// aapt resource value: 0x7f0b01af
			public const int wine = 2131427759;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			// aapt resource value: 0x7f070000
			public const int dbx_max_action_buttons = 2131165184;
			
			// aapt resource value: 0x7f070003
			public const int maxRange = 2131165187;

			// aapt resource value: 0x7f070001
			public const int nAgency = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int nLayout = 2131165186;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030062
			public const int agencyjoblist = 2130903138;
			
			// aapt resource value: 0x7f030000
			public const int app_store_interstitial = 2130903040;
			
			// aapt resource value: 0x7f030063
			public const int attribute = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int auth = 2130903140;
			
			// aapt resource value: 0x7f030001
			public const int availability = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int BookingList = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int bookingrow = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int Bookings = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int bookingview = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int bottom_bar_light = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int bottom_buttons_light = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int button_plain_item = 2130903048;
			
			// aapt resource value: 0x7f030065
			public const int calendar = 2130903141;
			
			// aapt resource value: 0x7f030009
			public const int category_row = 2130903049;
			
			// aapt resource value: 0x7f030066
			public const int citizen = 2130903142;
			
			// aapt resource value: 0x7f03000a
			public const int citview = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int claimdetails = 2130903051;
			
			// aapt resource value: 0x7f030067
			public const int contactitem = 2130903143;
			
			// aapt resource value: 0x7f03000c
			public const int contactlist_row = 2130903052;
			
			// aapt resource value: 0x7f030068
			public const int contactview = 2130903144;
			
			// aapt resource value: 0x7f03000d
			public const int cv = 2130903053;
			
			// aapt resource value: 0x7f030069
			public const int cvlist = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int Daltetra = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int dialog = 2130903147;
			
			// aapt resource value: 0x7f03000e
			public const int dialog_boolfieldleft = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int dialog_boolfieldright = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int dialog_boolfieldsubleft = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int dialog_boolfieldsubright = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int dialog_button = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int dialog_datefield = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int dialog_fieldsetlabel = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int dialog_floatimage = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int dialog_labelfieldbelow = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int dialog_labelfieldright = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int dialog_newsitem = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int dialog_onofffieldright = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int dialog_panel = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int dialog_progressbar = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int dialog_root = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int dialog_selectfieldbelow = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int dialog_selectlist = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int dialog_selectlistfield = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int dialog_single = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int dialog_singleleftimage = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int dialog_textarea = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int dialog_textfieldbelow = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int dialog_textfieldrighlarge = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int dialog_textfieldright = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int DialogMain = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int DisplayImage = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int editexpense = 2130903080;
			
			// aapt resource value: 0x7f03006c
			public const int entry = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int expenseheader = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int expenseheaderrow = 2130903150;
			
			// aapt resource value: 0x7f030029
			public const int expenselist = 2130903081;
			
			// aapt resource value: 0x7f03006f
			public const int ExpenseList3 = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int expenserow = 2130903152;
			
			// aapt resource value: 0x7f03002a
			public const int expenses = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int FileLayout = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int filelist = 2130903084;
			
			// aapt resource value: 0x7f030071
			public const int fileliststyle = 2130903153;
			
			// aapt resource value: 0x7f03002d
			public const int filter_item = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int FPSLayout = 2130903086;
			
			// aapt resource value: 0x7f030072
			public const int huband = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int ImageIntent = 2130903155;
			
			// aapt resource value: 0x7f03002f
			public const int IndCatAt = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int Industry_row = 2130903088;
			
			// aapt resource value: 0x7f030074
			public const int Item = 2130903156;
			
			// aapt resource value: 0x7f030031
			public const int job_buttons = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int Job_item_row = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int Job_item_row2 = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int job_item_row3 = 2130903092;
			
			// aapt resource value: 0x7f030075
			public const int job_list = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int jobapps = 2130903158;
			
			// aapt resource value: 0x7f030035
			public const int jobbuttonslogo = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int joblist = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int joblist_item = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int jobnonstop = 2130903096;
			
			// aapt resource value: 0x7f030077
			public const int jobsfound = 2130903159;
			
			// aapt resource value: 0x7f030039
			public const int jobtype_row = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int Layout1 = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int Layout1Spencer = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int Layout2 = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int Layout3 = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int Layout4 = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int Layout4lab = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int Layout5 = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int Layout6 = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int Layout_single6_text = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int Layout_single_6 = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int linkedin_view = 2130903108;
			
			// aapt resource value: 0x7f030078
			public const int list = 2130903160;
			
			// aapt resource value: 0x7f030045
			public const int list_item = 2130903109;
			
			// aapt resource value: 0x7f030079
			public const int list_item_cat = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int list_item_contact = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int list_item_new = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int list_item_new2 = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int list_item_new3 = 2130903165;
			
			// aapt resource value: 0x7f030046
			public const int ListControl_ChildItem = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int ListControl_Group = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int ListControl_Group_Expense = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int ListControl_Item = 2130903113;
			
			// aapt resource value: 0x7f03007e
			public const int listLayoutIndustrytitle = 2130903166;
			
			// aapt resource value: 0x7f03009f
			public const int listreferrals = 2130903199;
			
			// aapt resource value: 0x7f03004a
			public const int Main = 2130903114;
			
			// aapt resource value: 0x7f03007f
			public const int main5 = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int main5A = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int main5B = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int main5C = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int main5D = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int main5E = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int main5F = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int main5G = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int main5Tab = 2130903175;
			
			// aapt resource value: 0x7f03004b
			public const int main_filter = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int MainA = 2130903116;
			
			// aapt resource value: 0x7f030088
			public const int MyEntryElement = 2130903176;
			
			// aapt resource value: 0x7f0300a0
			public const int NewAvailability = 2130903200;
			
			// aapt resource value: 0x7f03004d
			public const int newsabout_row = 2130903117;
			
			// aapt resource value: 0x7f0300a1
			public const int OppCalendar = 2130903201;
			
			// aapt resource value: 0x7f030089
			public const int Page2 = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int Page2a = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int Page2p = 2130903179;
			
			// aapt resource value: 0x7f03004e
			public const int paye = 2130903118;
			
			// aapt resource value: 0x7f03008c
			public const int payecalc = 2130903180;
			
			// aapt resource value: 0x7f03004f
			public const int plain_item = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int plain_item_Interest = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int profile_item_edit = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int profile_settings = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int profile_settings_rig = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int profilefranks = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int profilelayout1 = 2130903125;
			
			// aapt resource value: 0x7f03008d
			public const int profilesettings = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int profilesettingsnd = 2130903182;
			
			// aapt resource value: 0x7f030056
			public const int qrcode = 2130903126;
			
			// aapt resource value: 0x7f03008f
			public const int qrcodes = 2130903183;
			
			// aapt resource value: 0x7f030057
			public const int refer = 2130903127;
			
			// aapt resource value: 0x7f030090
			public const int relLay2 = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int relLay5 = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int search = 2130903186;
			
			// aapt resource value: 0x7f030058
			public const int search_item = 2130903128;
			
			// aapt resource value: 0x7f0300a2
			public const int SelectLang = 2130903202;
			
			// aapt resource value: 0x7f030093
			public const int shiftcal = 2130903187;
			
			// aapt resource value: 0x7f030059
			public const int shiftcalendar = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int showreceipt = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int sign = 2130903131;
			
			// aapt resource value: 0x7f030094
			public const int Signature = 2130903188;
			
			// aapt resource value: 0x7f03005c
			public const int social_login = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int speclayout = 2130903133;
			
			// aapt resource value: 0x7f030095
			public const int splash = 2130903189;
			
			// aapt resource value: 0x7f03005e
			public const int vacancies_list_row = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int Video = 2130903135;
			
			// aapt resource value: 0x7f030096
			public const int VideoImage = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int viewattribute = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int viewbookingcal = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int viewbookingdetails = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int viewcv = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int viewfilter = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int viewindustry = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int viewnews = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int webview = 2130903198;
			
			// aapt resource value: 0x7f030060
			public const int zxingscanneractivitylayout = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int zxingscannerfragmentlayout = 2130903137;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f0500b5
			public const int AppName = 2131034293;
			
			// aapt resource value: 0x7f05007f
			public const int Availability = 2131034239;
			
			// aapt resource value: 0x7f050066
			public const int Availability0 = 2131034214;
			
			// aapt resource value: 0x7f050067
			public const int Availability1 = 2131034215;
			
			// aapt resource value: 0x7f050068
			public const int Availability2 = 2131034216;
			
			// aapt resource value: 0x7f050091
			public const int Available = 2131034257;
			
			// aapt resource value: 0x7f0500b7
			public const int BELRERIATitle = 2131034295;
			
			// aapt resource value: 0x7f0500b8
			public const int BELRERIATitleTeacher = 2131034296;
			
			// aapt resource value: 0x7f0500b3
			public const int ButtonColor = 2131034291;
			
			// aapt resource value: 0x7f0500b9
			public const int CV = 2131034297;
			
			// aapt resource value: 0x7f050096
			public const int Categories = 2131034262;
			
			// aapt resource value: 0x7f05007c
			public const int Citizenship = 2131034236;
			
			// aapt resource value: 0x7f0500a6
			public const int Clear = 2131034278;
			
			// aapt resource value: 0x7f0500a7
			public const int Clear3 = 2131034279;
			
			// aapt resource value: 0x7f0500ba
			public const int Close = 2131034298;
			
			// aapt resource value: 0x7f050092
			public const int ConnexDate = 2131034258;
			
			// aapt resource value: 0x7f05008b
			public const int ConnexExtraDetails = 2131034251;
			
			// aapt resource value: 0x7f05008c
			public const int ConnexLocation = 2131034252;
			
			// aapt resource value: 0x7f050093
			public const int ConnexTitle = 2131034259;
			
			// aapt resource value: 0x7f050087
			public const int Coordinates = 2131034247;
			
			// aapt resource value: 0x7f050086
			public const int Country = 2131034246;
			
			// aapt resource value: 0x7f0500bb
			public const int Discard = 2131034299;
			
			// aapt resource value: 0x7f0500bc
			public const int DiscardEng = 2131034300;
			
			// aapt resource value: 0x7f05007b
			public const int EditProfile = 2131034235;
			
			// aapt resource value: 0x7f05007d
			public const int Email = 2131034237;
			
			// aapt resource value: 0x7f050088
			public const int ExtraDetails = 2131034248;
			
			// aapt resource value: 0x7f050075
			public const int FirstName = 2131034229;
			
			// aapt resource value: 0x7f050072
			public const int FriendEmail = 2131034226;
			
			// aapt resource value: 0x7f050074
			public const int FriendEmail3 = 2131034228;
			
			// aapt resource value: 0x7f050071
			public const int FriendName = 2131034225;
			
			// aapt resource value: 0x7f050073
			public const int FriendName3 = 2131034227;
			
			// aapt resource value: 0x7f0500a8
			public const int GMC = 2131034280;
			
			// aapt resource value: 0x7f0500b2
			public const int HeadlineColor = 2131034290;
			
			// aapt resource value: 0x7f050094
			public const int HideEmptyCategoriesJobs = 2131034260;
			
			// aapt resource value: 0x7f050095
			public const int HideEmptyCategoriesNews = 2131034261;
			
			// aapt resource value: 0x7f050080
			public const int HomeLocation = 2131034240;
			
			// aapt resource value: 0x7f050083
			public const int IHaveWorkPermit = 2131034243;
			
			// aapt resource value: 0x7f0500bd
			public const int IKIms = 2131034301;
			
			// aapt resource value: 0x7f050084
			public const int IRequireSponsorship = 2131034244;
			
			// aapt resource value: 0x7f050097
			public const int Industries = 2131034263;
			
			// aapt resource value: 0x7f050089
			public const int J4ExtraDetails = 2131034249;
			
			// aapt resource value: 0x7f050061
			public const int JobType = 2131034209;
			
			// aapt resource value: 0x7f050062
			public const int JobType1 = 2131034210;
			
			// aapt resource value: 0x7f050063
			public const int JobType2 = 2131034211;
			
			// aapt resource value: 0x7f050064
			public const int JobType4 = 2131034212;
			
			// aapt resource value: 0x7f050065
			public const int JobType8 = 2131034213;
			
			// aapt resource value: 0x7f05008e
			public const int JobTitle = 2131034254;
			
			// aapt resource value: 0x7f050076
			public const int LastName = 2131034230;
			
			// aapt resource value: 0x7f05009a
			public const int MaxDistance = 2131034266;
			
			// aapt resource value: 0x7f0500ae
			public const int MenuColor = 2131034286;
			
			// aapt resource value: 0x7f050098
			public const int MinSalary = 2131034264;
			
			// aapt resource value: 0x7f0500be
			public const int Msg041 = 2131034302;
			
			// aapt resource value: 0x7f0500bf
			public const int MyCats = 2131034303;
			
			// aapt resource value: 0x7f0500a9
			public const int NMC = 2131034281;
			
			// aapt resource value: 0x7f05007a
			public const int NewProfile = 2131034234;
			
			// aapt resource value: 0x7f050078
			public const int Nickname = 2131034232;
			
			// aapt resource value: 0x7f0500c0
			public const int No = 2131034304;
			
			// aapt resource value: 0x7f0500c1
			public const int OK = 2131034305;
			
			// aapt resource value: 0x7f0500c2
			public const int Ok = 2131034306;
			
			// aapt resource value: 0x7f0500c3
			public const int Okay = 2131034307;
			
			// aapt resource value: 0x7f05007e
			public const int Password = 2131034238;
			
			// aapt resource value: 0x7f050077
			public const int PhoneNo = 2131034231;
			
			// aapt resource value: 0x7f0500c4
			public const int Pick = 2131034308;
			
			// aapt resource value: 0x7f0500ab
			public const int Position = 2131034283;
			
			// aapt resource value: 0x7f050085
			public const int Postcode = 2131034245;
			
			// aapt resource value: 0x7f050079
			public const int ProfileLogin = 2131034233;
			
			// aapt resource value: 0x7f05008f
			public const int Sector = 2131034255;
			
			// aapt resource value: 0x7f05009d
			public const int SigninWith = 2131034269;
			
			// aapt resource value: 0x7f0500a3
			public const int SigninWith2 = 2131034275;
			
			// aapt resource value: 0x7f05009e
			public const int SigninWith3 = 2131034270;
			
			// aapt resource value: 0x7f05009c
			public const int Sounds = 2131034268;
			
			// aapt resource value: 0x7f050090
			public const int Speciality = 2131034256;
			
			// aapt resource value: 0x7f0500a4
			public const int Sync = 2131034276;
			
			// aapt resource value: 0x7f0500a5
			public const int Sync3 = 2131034277;
			
			// aapt resource value: 0x7f05008a
			public const int TDAExtraDetails = 2131034250;
			
			// aapt resource value: 0x7f05008d
			public const int TFSCounty = 2131034253;
			
			// aapt resource value: 0x7f0500c5
			public const int Take = 2131034309;
			
			// aapt resource value: 0x7f0500c6
			public const int Teacher = 2131034310;
			
			// aapt resource value: 0x7f0500b0
			public const int TextColor = 2131034288;
			
			// aapt resource value: 0x7f0500ac
			public const int TintColor = 2131034284;
			
			// aapt resource value: 0x7f0500b1
			public const int TitleColor = 2131034289;
			
			// aapt resource value: 0x7f0500c7
			public const int TryAgain = 2131034311;
			
			// aapt resource value: 0x7f0500c8
			public const int TryAgainEng = 2131034312;
			
			// aapt resource value: 0x7f0500c9
			public const int USCV = 2131034313;
			
			// aapt resource value: 0x7f0500ca
			public const int USMyCats = 2131034314;
			
			// aapt resource value: 0x7f050099
			public const int Unlimited = 2131034265;
			
			// aapt resource value: 0x7f05009b
			public const int UpdateInterval = 2131034267;
			
			// aapt resource value: 0x7f050069
			public const int UpdateInterval0 = 2131034217;
			
			// aapt resource value: 0x7f05006a
			public const int UpdateInterval1 = 2131034218;
			
			// aapt resource value: 0x7f05006b
			public const int UpdateInterval2 = 2131034219;
			
			// aapt resource value: 0x7f05006c
			public const int UpdateInterval3 = 2131034220;
			
			// aapt resource value: 0x7f05006d
			public const int UpdateInterval4 = 2131034221;
			
			// aapt resource value: 0x7f05006e
			public const int UpdateInterval5 = 2131034222;
			
			// aapt resource value: 0x7f05006f
			public const int UpdateInterval6 = 2131034223;
			
			// aapt resource value: 0x7f050070
			public const int UpdateInterval7 = 2131034224;
			
			// aapt resource value: 0x7f0500cb
			public const int Video = 2131034315;
			
			// aapt resource value: 0x7f0500af
			public const int WindowColor = 2131034287;
			
			// aapt resource value: 0x7f0500ad
			public const int WindowColorA = 2131034285;
			
			// aapt resource value: 0x7f0500cc
			public const int Yes = 2131034316;
			
			// aapt resource value: 0x7f050081
			public const int YourCVs = 2131034241;
			
			// aapt resource value: 0x7f050082
			public const int YourDocuments = 2131034242;
			
			// aapt resource value: 0x7f05000c
			public const int agencyJson = 2131034124;
			
			// aapt resource value: 0x7f0500b6
			public const int agencyguid = 2131034294;
			
			// aapt resource value: 0x7f050016
			public const int allWordsSearch = 2131034134;
			
			// aapt resource value: 0x7f050015
			public const int anyWordSearch = 2131034133;
			
			// aapt resource value: 0x7f0500cd
			public const int appUrl = 2131034317;
			
			// aapt resource value: 0x7f05000b
			public const int app_name = 2131034123;
			
			// aapt resource value: 0x7f0500ce
			public const int apply = 2131034318;
			
			// aapt resource value: 0x7f0500cf
			public const int apply_cy = 2131034319;
			
			// aapt resource value: 0x7f0500d0
			public const int bookingsUrl = 2131034320;
			
			// aapt resource value: 0x7f050023
			public const int btnAddCV = 2131034147;
			
			// aapt resource value: 0x7f050029
			public const int btnAddDocument = 2131034153;
			
			// aapt resource value: 0x7f050019
			public const int btnApplyForVacancy = 2131034137;
			
			// aapt resource value: 0x7f050018
			public const int btnCallMeBack = 2131034136;
			
			// aapt resource value: 0x7f050021
			public const int btnCancel = 2131034145;
			
			// aapt resource value: 0x7f05001a
			public const int btnCancelApplication = 2131034138;
			
			// aapt resource value: 0x7f050017
			public const int btnClose = 2131034135;
			
			// aapt resource value: 0x7f050022
			public const int btnGetHomeLocation = 2131034146;
			
			// aapt resource value: 0x7f05001c
			public const int btnIAmInterested = 2131034140;
			
			// aapt resource value: 0x7f050025
			public const int btnNo = 2131034149;
			
			// aapt resource value: 0x7f050020
			public const int btnOK = 2131034144;
			
			// aapt resource value: 0x7f050027
			public const int btnPick = 2131034151;
			
			// aapt resource value: 0x7f05001b
			public const int btnReferAFriend = 2131034139;
			
			// aapt resource value: 0x7f05002a
			public const int btnRegisterDocuments = 2131034154;
			
			// aapt resource value: 0x7f05001d
			public const int btnRegisterWithAgency = 2131034141;
			
			// aapt resource value: 0x7f05009f
			public const int btnRegisterWithAgencyWebSite = 2131034271;
			
			// aapt resource value: 0x7f05001e
			public const int btnSignIn = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int btnSignOut = 2131034143;
			
			// aapt resource value: 0x7f050026
			public const int btnTake = 2131034150;
			
			// aapt resource value: 0x7f05002b
			public const int btnUpdate = 2131034155;
			
			// aapt resource value: 0x7f050028
			public const int btnVideo = 2131034152;
			
			// aapt resource value: 0x7f050024
			public const int btnYes = 2131034148;
			
			// aapt resource value: 0x7f0500d1
			public const int button_ok = 2131034321;
			
			// aapt resource value: 0x7f0500d2
			public const int cancel = 2131034322;
			
			// aapt resource value: 0x7f0500d3
			public const int confirm = 2131034323;
			
			// aapt resource value: 0x7f0500a0
			public const int crashToastText = 2131034272;
			
			// aapt resource value: 0x7f050003
			public const int dbx_install = 2131034115;
			
			// aapt resource value: 0x7f050005
			public const int dbx_install_button_cancel = 2131034117;
			
			// aapt resource value: 0x7f050004
			public const int dbx_install_button_ok = 2131034116;
			
			// aapt resource value: 0x7f050001
			public const int dbx_install_main = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int dbx_install_sub = 2131034114;
			
			// aapt resource value: 0x7f050008
			public const int dbx_update = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int dbx_update_button_ok = 2131034121;
			
			// aapt resource value: 0x7f050006
			public const int dbx_update_main = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int dbx_update_sub = 2131034119;
			
			// aapt resource value: 0x7f050011
			public const int downloadAssetsUrl = 2131034129;
			
			// aapt resource value: 0x7f050014
			public const int downloadButton = 2131034132;
			
			// aapt resource value: 0x7f0500d4
			public const int dropFileUrl = 2131034324;
			
			// aapt resource value: 0x7f0500d5
			public const int dropUrl = 2131034325;
			
			// aapt resource value: 0x7f0500b4
			public const int dropboxAppKey = 2131034292;
			
			// aapt resource value: 0x7f050013
			public const int errorLoadingMessage = 2131034131;
			
			// aapt resource value: 0x7f0500d6
			public const int gcm_title = 2131034326;
			
			// aapt resource value: 0x7f0500d7
			public const int ixmeLia = 2131034327;
			
			// aapt resource value: 0x7f0500d8
			public const int ixmeLiaTitle = 2131034328;
			
			// aapt resource value: 0x7f050000
			public const int library_name = 2131034112;
			
			// aapt resource value: 0x7f050012
			public const int loadingMessage = 2131034130;
			
			// aapt resource value: 0x7f0500aa
			public const int location = 2131034282;
			
			// aapt resource value: 0x7f050044
			public const int msgApplyRegistrationRequired = 2131034180;
			
			// aapt resource value: 0x7f050048
			public const int msgApplyRegistrationRequired3 = 2131034184;
			
			// aapt resource value: 0x7f05003c
			public const int msgApplyingDialog = 2131034172;
			
			// aapt resource value: 0x7f050043
			public const int msgCallMeRegistrationRequired = 2131034179;
			
			// aapt resource value: 0x7f050047
			public const int msgCallMeRegistrationRequired3 = 2131034183;
			
			// aapt resource value: 0x7f050037
			public const int msgCallbackRequestOK = 2131034167;
			
			// aapt resource value: 0x7f05003d
			public const int msgCancellingApplicationDialog = 2131034173;
			
			// aapt resource value: 0x7f05002c
			public const int msgDeleteCVRegistrationRequired = 2131034156;
			
			// aapt resource value: 0x7f050040
			public const int msgDeletingCVDialog = 2131034176;
			
			// aapt resource value: 0x7f050042
			public const int msgDeletingDocumentDialog = 2131034178;
			
			// aapt resource value: 0x7f050036
			public const int msgErrorRequiredCitizenship = 2131034166;
			
			// aapt resource value: 0x7f050030
			public const int msgErrorRequiredEmail = 2131034160;
			
			// aapt resource value: 0x7f050032
			public const int msgErrorRequiredFirstName = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int msgErrorRequiredLastName = 2131034163;
			
			// aapt resource value: 0x7f050031
			public const int msgErrorRequiredName = 2131034161;
			
			// aapt resource value: 0x7f050034
			public const int msgErrorRequiredPassword = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int msgErrorRequiredPhone = 2131034165;
			
			// aapt resource value: 0x7f05002f
			public const int msgErrorSignInRequireEmailAndPassword = 2131034159;
			
			// aapt resource value: 0x7f05002e
			public const int msgForgotPassword = 2131034158;
			
			// aapt resource value: 0x7f05002d
			public const int msgForgotPasswordOkFMT = 2131034157;
			
			// aapt resource value: 0x7f050045
			public const int msgInterestedRegistrationRequired = 2131034181;
			
			// aapt resource value: 0x7f050049
			public const int msgInterestedRegistrationRequired3 = 2131034185;
			
			// aapt resource value: 0x7f050038
			public const int msgInterestedRequestOK = 2131034168;
			
			// aapt resource value: 0x7f050046
			public const int msgReferRegistrationRequired = 2131034182;
			
			// aapt resource value: 0x7f05004a
			public const int msgReferRegistrationRequired3 = 2131034186;
			
			// aapt resource value: 0x7f05003e
			public const int msgReferringDialog = 2131034174;
			
			// aapt resource value: 0x7f05003b
			public const int msgRegisteringDialog = 2131034171;
			
			// aapt resource value: 0x7f05004c
			public const int msgRegistrationRequiredGlobal = 2131034188;
			
			// aapt resource value: 0x7f05004b
			public const int msgRegistrationSuggested = 2131034187;
			
			// aapt resource value: 0x7f05003a
			public const int msgRetrievingPasswordDialog = 2131034170;
			
			// aapt resource value: 0x7f050039
			public const int msgSigningInDialog = 2131034169;
			
			// aapt resource value: 0x7f05003f
			public const int msgUploadingCVDialog = 2131034175;
			
			// aapt resource value: 0x7f050041
			public const int msgUploadingDocumentDialog = 2131034177;
			
			// aapt resource value: 0x7f0500d9
			public const int needregister = 2131034329;
			
			// aapt resource value: 0x7f0500da
			public const int needregister_cy = 2131034330;
			
			// aapt resource value: 0x7f05000e
			public const int newCategoryEntries = 2131034126;
			
			// aapt resource value: 0x7f0500db
			public const int no = 2131034331;
			
			// aapt resource value: 0x7f05000d
			public const int noCategoryEntries = 2131034125;
			
			// aapt resource value: 0x7f0500dc
			public const int ok = 2131034332;
			
			// aapt resource value: 0x7f05000f
			public const int oldCategoryEntries = 2131034127;
			
			// aapt resource value: 0x7f0500dd
			public const int referregister = 2131034333;
			
			// aapt resource value: 0x7f0500de
			public const int referregister_cy = 2131034334;
			
			// aapt resource value: 0x7f0500df
			public const int regular = 2131034335;
			
			// aapt resource value: 0x7f05000a
			public const int resourcePostfix = 2131034122;
			
			// aapt resource value: 0x7f050055
			public const int screenTitleAboutContacts = 2131034197;
			
			// aapt resource value: 0x7f05005c
			public const int screenTitleCVs = 2131034204;
			
			// aapt resource value: 0x7f05004f
			public const int screenTitleCurrentVacancies = 2131034191;
			
			// aapt resource value: 0x7f050056
			public const int screenTitleGeneralSettings = 2131034198;
			
			// aapt resource value: 0x7f050050
			public const int screenTitleJobApplications = 2131034192;
			
			// aapt resource value: 0x7f050060
			public const int screenTitleManageShifts = 2131034208;
			
			// aapt resource value: 0x7f05005a
			public const int screenTitleNewsEventsOffers = 2131034202;
			
			// aapt resource value: 0x7f050051
			public const int screenTitleProfileAndSettings = 2131034193;
			
			// aapt resource value: 0x7f05005b
			public const int screenTitleReferAFriend = 2131034203;
			
			// aapt resource value: 0x7f05005f
			public const int screenTitleSearchVacancies = 2131034207;
			
			// aapt resource value: 0x7f05005d
			public const int screenTitleSelectCV = 2131034205;
			
			// aapt resource value: 0x7f05005e
			public const int screenTitleSelectUserDocument = 2131034206;
			
			// aapt resource value: 0x7f050058
			public const int screenTitleVacancyFilters = 2131034200;
			
			// aapt resource value: 0x7f050059
			public const int screenTitleVacancyFilters3 = 2131034201;
			
			// aapt resource value: 0x7f050057
			public const int screenTitleVacancyFiltersRig = 2131034199;
			
			// aapt resource value: 0x7f050052
			public const int screenTitleYourProfile = 2131034194;
			
			// aapt resource value: 0x7f050053
			public const int screenTitleYourProfile3 = 2131034195;
			
			// aapt resource value: 0x7f050054
			public const int screenTitleYourProfileRig = 2131034196;
			
			// aapt resource value: 0x7f05004e
			public const int sectionFilters = 2131034190;
			
			// aapt resource value: 0x7f05004d
			public const int sectionSettings = 2131034189;
			
			// aapt resource value: 0x7f050010
			public const int serviceUrl = 2131034128;
			
			// aapt resource value: 0x7f0500a1
			public const int signincapt = 2131034273;
			
			// aapt resource value: 0x7f0500a2
			public const int signincapt3 = 2131034274;
			
			// aapt resource value: 0x7f0500e0
			public const int updateUrl = 2131034336;
			
			// aapt resource value: 0x7f0500e1
			public const int yes = 2131034337;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public class Style
		{
			
			// aapt resource value: 0x7f090000
			public const int AppBaseTheme = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int AppTheme = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int BottomBar = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int BottomBarContainer = 2131296259;
			
			// aapt resource value: 0x7f090005
			public const int CommonButtonGreen = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int CommonButtonLightGray = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int Theme_Splash = 2131296263;
			
			// aapt resource value: 0x7f090004
			public const int _CommonButtonBase = 2131296260;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
