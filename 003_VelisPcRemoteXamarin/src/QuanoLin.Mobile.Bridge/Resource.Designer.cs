#pragma warning disable 1591

// The Android resource class of the bridge library (part 003), as its build generates it: the ids its resources use;
// the app's Resource.UpdateIdValues copies the app's values into it.

namespace QuanoLin.Mobile.Bridge
{
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Attribute
		{
			
			public static int font = 2130837518;
			
			public static int fontProviderAuthority = 2130837519;
			
			public static int fontProviderCerts = 2130837520;
			
			public static int fontProviderFetchStrategy = 2130837521;
			
			public static int fontProviderFetchTimeout = 2130837522;
			
			public static int fontProviderPackage = 2130837523;
			
			public static int fontProviderQuery = 2130837524;
			
			public static int fontStyle = 2130837525;
			
			public static int fontWeight = 2130837526;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Color
		{
			
			public static int browser_actions_bg_grey = 2130968594;
			
			public static int browser_actions_divider_color = 2130968595;
			
			public static int browser_actions_text_color = 2130968596;
			
			public static int browser_actions_title_color = 2130968597;
			
			public static int notification_action_color_filter = 2130968626;
			
			public static int notification_icon_bg_color = 2130968627;
			
			public static int ripple_material_light = 2130968642;
			
			public static int secondary_text_default_material_light = 2130968644;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			
			public static int browser_actions_context_menu_max_width = 2131034112;
			
			public static int browser_actions_context_menu_min_padding = 2131034113;
			
			public static int compat_button_inset_horizontal_material = 2131034114;
			
			public static int compat_button_inset_vertical_material = 2131034115;
			
			public static int compat_button_padding_horizontal_material = 2131034116;
			
			public static int compat_button_padding_vertical_material = 2131034117;
			
			public static int compat_control_corner_material = 2131034118;
			
			public static int notification_action_icon_size = 2131034126;
			
			public static int notification_action_text_size = 2131034127;
			
			public static int notification_big_circle_margin = 2131034128;
			
			public static int notification_content_margin_start = 2131034129;
			
			public static int notification_large_icon_height = 2131034130;
			
			public static int notification_large_icon_width = 2131034131;
			
			public static int notification_main_column_padding_top = 2131034132;
			
			public static int notification_media_narrow_margin = 2131034133;
			
			public static int notification_right_icon_size = 2131034134;
			
			public static int notification_right_side_padding_top = 2131034135;
			
			public static int notification_small_icon_background_padding = 2131034136;
			
			public static int notification_small_icon_size_as_large = 2131034137;
			
			public static int notification_subtext_size = 2131034138;
			
			public static int notification_top_pad = 2131034139;
			
			public static int notification_top_pad_large_text = 2131034140;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			
			public static int notification_action_background = 2131099820;
			
			public static int notification_bg = 2131099821;
			
			public static int notification_bg_low = 2131099822;
			
			public static int notification_bg_low_normal = 2131099823;
			
			public static int notification_bg_low_pressed = 2131099824;
			
			public static int notification_bg_normal = 2131099825;
			
			public static int notification_bg_normal_pressed = 2131099826;
			
			public static int notification_icon_background = 2131099827;
			
			public static int notification_template_icon_bg = 2131099828;
			
			public static int notification_template_icon_low_bg = 2131099829;
			
			public static int notification_tile_bg = 2131099830;
			
			public static int notify_panel_notification_icon_bg = 2131099831;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			public static int action_container = 2131165192;
			
			public static int action_divider = 2131165193;
			
			public static int action_image = 2131165194;
			
			public static int action_text = 2131165195;
			
			public static int actions = 2131165196;
			
			public static int async = 2131165215;
			
			public static int blocking = 2131165223;
			
			public static int browser_actions_header_text = 2131165228;
			
			public static int browser_actions_menu_item_icon = 2131165229;
			
			public static int browser_actions_menu_item_text = 2131165230;
			
			public static int browser_actions_menu_items = 2131165231;
			
			public static int browser_actions_menu_view = 2131165232;
			
			public static int chronometer = 2131165351;
			
			public static int forever = 2131165421;
			
			public static int icon = 2131165471;
			
			public static int icon_group = 2131165472;
			
			public static int info = 2131165478;
			
			public static int italic = 2131165480;
			
			public static int line1 = 2131165539;
			
			public static int line3 = 2131165540;
			
			public static int none = 2131165582;
			
			public static int normal = 2131165583;
			
			public static int notification_background = 2131165584;
			
			public static int notification_main_column = 2131165585;
			
			public static int notification_main_column_container = 2131165586;
			
			public static int right_icon = 2131165649;
			
			public static int right_side = 2131165650;
			
			public static int text = 2131165702;
			
			public static int text2 = 2131165703;
			
			public static int time = 2131165720;
			
			public static int title = 2131165729;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			public static int status_bar_notification_info_maxnum = 2131230723;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			
			public static int browser_actions_context_menu_page = 2131296262;
			
			public static int browser_actions_context_menu_row = 2131296263;
			
			public static int notification_action = 2131296302;
			
			public static int notification_action_tombstone = 2131296303;
			
			public static int notification_template_custom_big = 2131296310;
			
			public static int notification_template_icon_group = 2131296311;
			
			public static int notification_template_part_chronometer = 2131296315;
			
			public static int notification_template_part_time = 2131296316;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			public static int ApplicationName = 2131427329;
			
			public static int Hello = 2131427333;
			
			public static int status_bar_notification_info_overflow = 2131427754;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			public static int TextAppearance_Compat_Notification = 2131492867;
			
			public static int TextAppearance_Compat_Notification_Info = 2131492868;
			
			public static int TextAppearance_Compat_Notification_Line2 = 2131492870;
			
			public static int TextAppearance_Compat_Notification_Time = 2131492873;
			
			public static int TextAppearance_Compat_Notification_Title = 2131492875;
			
			public static int Widget_Compat_NotificationActionContainer = 2131492885;
			
			public static int Widget_Compat_NotificationActionText = 2131492886;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			
			public static int[] FontFamily = new int[] {
					2130837519,
					2130837520,
					2130837521,
					2130837522,
					2130837523,
					2130837524};
			
			public static int FontFamily_fontProviderAuthority = 0;
			
			public static int FontFamily_fontProviderCerts = 1;
			
			public static int FontFamily_fontProviderFetchStrategy = 2;
			
			public static int FontFamily_fontProviderFetchTimeout = 3;
			
			public static int FontFamily_fontProviderPackage = 4;
			
			public static int FontFamily_fontProviderQuery = 5;
			
			public static int[] FontFamilyFont = new int[] {
					2130837518,
					2130837525,
					2130837526};
			
			public static int FontFamilyFont_font = 0;
			
			public static int FontFamilyFont_fontStyle = 1;
			
			public static int FontFamilyFont_fontWeight = 2;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
		
		public partial class Xml
		{
			
			public static int xamarin_essentials_fileprovider_file_paths = 2131623936;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
		
	}
}
#pragma warning restore 1591
