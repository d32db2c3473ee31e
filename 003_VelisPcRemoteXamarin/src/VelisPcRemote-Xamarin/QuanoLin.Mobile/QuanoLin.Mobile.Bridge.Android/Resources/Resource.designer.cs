#pragma warning disable 1591

// The bridge library's (part 003) generated Android resource class: the ids its resources had in the library build;
// the app's Resource.UpdateIdValues copies the app's values into it.

namespace QuanoLin.Mobile.Bridge {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public Resource() {
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f02000e
			public static int font = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public static int fontProviderAuthority = 2130837519;
			
			// aapt resource value: 0x7f020010
			public static int fontProviderCerts = 2130837520;
			
			// aapt resource value: 0x7f020011
			public static int fontProviderFetchStrategy = 2130837521;
			
			// aapt resource value: 0x7f020012
			public static int fontProviderFetchTimeout = 2130837522;
			
			// aapt resource value: 0x7f020013
			public static int fontProviderPackage = 2130837523;
			
			// aapt resource value: 0x7f020014
			public static int fontProviderQuery = 2130837524;
			
			// aapt resource value: 0x7f020015
			public static int fontStyle = 2130837525;
			
			// aapt resource value: 0x7f020016
			public static int fontWeight = 2130837526;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f040012
			public static int browser_actions_bg_grey = 2130968594;
			
			// aapt resource value: 0x7f040013
			public static int browser_actions_divider_color = 2130968595;
			
			// aapt resource value: 0x7f040014
			public static int browser_actions_text_color = 2130968596;
			
			// aapt resource value: 0x7f040015
			public static int browser_actions_title_color = 2130968597;
			
			// aapt resource value: 0x7f040032
			public static int notification_action_color_filter = 2130968626;
			
			// aapt resource value: 0x7f040033
			public static int notification_icon_bg_color = 2130968627;
			
			// aapt resource value: 0x7f040042
			public static int ripple_material_light = 2130968642;
			
			// aapt resource value: 0x7f040044
			public static int secondary_text_default_material_light = 2130968644;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f050000
			public static int browser_actions_context_menu_max_width = 2131034112;
			
			// aapt resource value: 0x7f050001
			public static int browser_actions_context_menu_min_padding = 2131034113;
			
			// aapt resource value: 0x7f050002
			public static int compat_button_inset_horizontal_material = 2131034114;
			
			// aapt resource value: 0x7f050003
			public static int compat_button_inset_vertical_material = 2131034115;
			
			// aapt resource value: 0x7f050004
			public static int compat_button_padding_horizontal_material = 2131034116;
			
			// aapt resource value: 0x7f050005
			public static int compat_button_padding_vertical_material = 2131034117;
			
			// aapt resource value: 0x7f050006
			public static int compat_control_corner_material = 2131034118;
			
			// aapt resource value: 0x7f05000e
			public static int notification_action_icon_size = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public static int notification_action_text_size = 2131034127;
			
			// aapt resource value: 0x7f050010
			public static int notification_big_circle_margin = 2131034128;
			
			// aapt resource value: 0x7f050011
			public static int notification_content_margin_start = 2131034129;
			
			// aapt resource value: 0x7f050012
			public static int notification_large_icon_height = 2131034130;
			
			// aapt resource value: 0x7f050013
			public static int notification_large_icon_width = 2131034131;
			
			// aapt resource value: 0x7f050014
			public static int notification_main_column_padding_top = 2131034132;
			
			// aapt resource value: 0x7f050015
			public static int notification_media_narrow_margin = 2131034133;
			
			// aapt resource value: 0x7f050016
			public static int notification_right_icon_size = 2131034134;
			
			// aapt resource value: 0x7f050017
			public static int notification_right_side_padding_top = 2131034135;
			
			// aapt resource value: 0x7f050018
			public static int notification_small_icon_background_padding = 2131034136;
			
			// aapt resource value: 0x7f050019
			public static int notification_small_icon_size_as_large = 2131034137;
			
			// aapt resource value: 0x7f05001a
			public static int notification_subtext_size = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public static int notification_top_pad = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public static int notification_top_pad_large_text = 2131034140;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f0600ac
			public static int notification_action_background = 2131099820;
			
			// aapt resource value: 0x7f0600ad
			public static int notification_bg = 2131099821;
			
			// aapt resource value: 0x7f0600ae
			public static int notification_bg_low = 2131099822;
			
			// aapt resource value: 0x7f0600af
			public static int notification_bg_low_normal = 2131099823;
			
			// aapt resource value: 0x7f0600b0
			public static int notification_bg_low_pressed = 2131099824;
			
			// aapt resource value: 0x7f0600b1
			public static int notification_bg_normal = 2131099825;
			
			// aapt resource value: 0x7f0600b2
			public static int notification_bg_normal_pressed = 2131099826;
			
			// aapt resource value: 0x7f0600b3
			public static int notification_icon_background = 2131099827;
			
			// aapt resource value: 0x7f0600b4
			public static int notification_template_icon_bg = 2131099828;
			
			// aapt resource value: 0x7f0600b5
			public static int notification_template_icon_low_bg = 2131099829;
			
			// aapt resource value: 0x7f0600b6
			public static int notification_tile_bg = 2131099830;
			
			// aapt resource value: 0x7f0600b7
			public static int notify_panel_notification_icon_bg = 2131099831;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f070008
			public static int action_container = 2131165192;
			
			// aapt resource value: 0x7f070009
			public static int action_divider = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public static int action_image = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public static int action_text = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public static int actions = 2131165196;
			
			// aapt resource value: 0x7f07001f
			public static int async = 2131165215;
			
			// aapt resource value: 0x7f070027
			public static int blocking = 2131165223;
			
			// aapt resource value: 0x7f07002c
			public static int browser_actions_header_text = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public static int browser_actions_menu_item_icon = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public static int browser_actions_menu_item_text = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public static int browser_actions_menu_items = 2131165231;
			
			// aapt resource value: 0x7f070030
			public static int browser_actions_menu_view = 2131165232;
			
			// aapt resource value: 0x7f0700a7
			public static int chronometer = 2131165351;
			
			// aapt resource value: 0x7f0700ed
			public static int forever = 2131165421;
			
			// aapt resource value: 0x7f07011f
			public static int icon = 2131165471;
			
			// aapt resource value: 0x7f070120
			public static int icon_group = 2131165472;
			
			// aapt resource value: 0x7f070126
			public static int info = 2131165478;
			
			// aapt resource value: 0x7f070128
			public static int italic = 2131165480;
			
			// aapt resource value: 0x7f070163
			public static int line1 = 2131165539;
			
			// aapt resource value: 0x7f070164
			public static int line3 = 2131165540;
			
			// aapt resource value: 0x7f07018e
			public static int none = 2131165582;
			
			// aapt resource value: 0x7f07018f
			public static int normal = 2131165583;
			
			// aapt resource value: 0x7f070190
			public static int notification_background = 2131165584;
			
			// aapt resource value: 0x7f070191
			public static int notification_main_column = 2131165585;
			
			// aapt resource value: 0x7f070192
			public static int notification_main_column_container = 2131165586;
			
			// aapt resource value: 0x7f0701d1
			public static int right_icon = 2131165649;
			
			// aapt resource value: 0x7f0701d2
			public static int right_side = 2131165650;
			
			// aapt resource value: 0x7f070206
			public static int text = 2131165702;
			
			// aapt resource value: 0x7f070207
			public static int text2 = 2131165703;
			
			// aapt resource value: 0x7f070218
			public static int time = 2131165720;
			
			// aapt resource value: 0x7f070221
			public static int title = 2131165729;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f080003
			public static int status_bar_notification_info_maxnum = 2131230723;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f090006
			public static int browser_actions_context_menu_page = 2131296262;
			
			// aapt resource value: 0x7f090007
			public static int browser_actions_context_menu_row = 2131296263;
			
			// aapt resource value: 0x7f09002e
			public static int notification_action = 2131296302;
			
			// aapt resource value: 0x7f09002f
			public static int notification_action_tombstone = 2131296303;
			
			// aapt resource value: 0x7f090036
			public static int notification_template_custom_big = 2131296310;
			
			// aapt resource value: 0x7f090037
			public static int notification_template_icon_group = 2131296311;
			
			// aapt resource value: 0x7f09003b
			public static int notification_template_part_chronometer = 2131296315;
			
			// aapt resource value: 0x7f09003c
			public static int notification_template_part_time = 2131296316;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f0b0001
			public static int ApplicationName = 2131427329;
			
			// aapt resource value: 0x7f0b0005
			public static int Hello = 2131427333;
			
			// aapt resource value: 0x7f0b01aa
			public static int status_bar_notification_info_overflow = 2131427754;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f0c0003
			public static int TextAppearance_Compat_Notification = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public static int TextAppearance_Compat_Notification_Info = 2131492868;
			
			// aapt resource value: 0x7f0c0006
			public static int TextAppearance_Compat_Notification_Line2 = 2131492870;
			
			// aapt resource value: 0x7f0c0009
			public static int TextAppearance_Compat_Notification_Time = 2131492873;
			
			// aapt resource value: 0x7f0c000b
			public static int TextAppearance_Compat_Notification_Title = 2131492875;
			
			// aapt resource value: 0x7f0c0015
			public static int Widget_Compat_NotificationActionContainer = 2131492885;
			
			// aapt resource value: 0x7f0c0016
			public static int Widget_Compat_NotificationActionText = 2131492886;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			// aapt resource value: { 0x7f02000f,0x7f020010,0x7f020011,0x7f020012,0x7f020013,0x7f020014 }
			public static int[] FontFamily = new int[] {
					2130837519,
					2130837520,
					2130837521,
					2130837522,
					2130837523,
					2130837524};
			
			// aapt resource value: { 0x7f02000e,0x7f020015,0x7f020016 }
			public static int[] FontFamilyFont = new int[] {
					2130837518,
					2130837525,
					2130837526};
			
			// aapt resource value: 0
			public static int FontFamilyFont_font = 0;
			
			// aapt resource value: 1
			public static int FontFamilyFont_fontStyle = 1;
			
			// aapt resource value: 2
			public static int FontFamilyFont_fontWeight = 2;
			
			// aapt resource value: 0
			public static int FontFamily_fontProviderAuthority = 0;
			
			// aapt resource value: 1
			public static int FontFamily_fontProviderCerts = 1;
			
			// aapt resource value: 2
			public static int FontFamily_fontProviderFetchStrategy = 2;
			
			// aapt resource value: 3
			public static int FontFamily_fontProviderFetchTimeout = 3;
			
			// aapt resource value: 4
			public static int FontFamily_fontProviderPackage = 4;
			
			// aapt resource value: 5
			public static int FontFamily_fontProviderQuery = 5;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
		
		public class Xml {
			
			// aapt resource value: 0x7f0e0000
			public static int xamarin_essentials_fileprovider_file_paths = 2131623936;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
