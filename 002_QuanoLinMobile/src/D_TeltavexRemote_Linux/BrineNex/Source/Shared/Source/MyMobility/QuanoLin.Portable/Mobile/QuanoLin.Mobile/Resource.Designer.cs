#pragma warning disable 1591

namespace QuanoLin.Mobile
{
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.font = global::QuanoLin.Mobile.Resource.Attribute.font;
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.fontProviderAuthority = global::QuanoLin.Mobile.Resource.Attribute.fontProviderAuthority;
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.fontProviderCerts = global::QuanoLin.Mobile.Resource.Attribute.fontProviderCerts;
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.fontProviderFetchStrategy = global::QuanoLin.Mobile.Resource.Attribute.fontProviderFetchStrategy;
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.fontProviderFetchTimeout = global::QuanoLin.Mobile.Resource.Attribute.fontProviderFetchTimeout;
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.fontProviderPackage = global::QuanoLin.Mobile.Resource.Attribute.fontProviderPackage;
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.fontProviderQuery = global::QuanoLin.Mobile.Resource.Attribute.fontProviderQuery;
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.fontStyle = global::QuanoLin.Mobile.Resource.Attribute.fontStyle;
			global::QuanoLin.Mobile.Bridge.Resource.Attribute.fontWeight = global::QuanoLin.Mobile.Resource.Attribute.fontWeight;
			global::QuanoLin.Mobile.Bridge.Resource.Color.browser_actions_bg_grey = global::QuanoLin.Mobile.Resource.Color.browser_actions_bg_grey;
			global::QuanoLin.Mobile.Bridge.Resource.Color.browser_actions_divider_color = global::QuanoLin.Mobile.Resource.Color.browser_actions_divider_color;
			global::QuanoLin.Mobile.Bridge.Resource.Color.browser_actions_text_color = global::QuanoLin.Mobile.Resource.Color.browser_actions_text_color;
			global::QuanoLin.Mobile.Bridge.Resource.Color.browser_actions_title_color = global::QuanoLin.Mobile.Resource.Color.browser_actions_title_color;
			global::QuanoLin.Mobile.Bridge.Resource.Color.notification_action_color_filter = global::QuanoLin.Mobile.Resource.Color.notification_action_color_filter;
			global::QuanoLin.Mobile.Bridge.Resource.Color.notification_icon_bg_color = global::QuanoLin.Mobile.Resource.Color.notification_icon_bg_color;
			global::QuanoLin.Mobile.Bridge.Resource.Color.ripple_material_light = global::QuanoLin.Mobile.Resource.Color.ripple_material_light;
			global::QuanoLin.Mobile.Bridge.Resource.Color.secondary_text_default_material_light = global::QuanoLin.Mobile.Resource.Color.secondary_text_default_material_light;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.browser_actions_context_menu_max_width = global::QuanoLin.Mobile.Resource.Dimension.browser_actions_context_menu_max_width;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.browser_actions_context_menu_min_padding = global::QuanoLin.Mobile.Resource.Dimension.browser_actions_context_menu_min_padding;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.compat_button_inset_horizontal_material = global::QuanoLin.Mobile.Resource.Dimension.compat_button_inset_horizontal_material;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.compat_button_inset_vertical_material = global::QuanoLin.Mobile.Resource.Dimension.compat_button_inset_vertical_material;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.compat_button_padding_horizontal_material = global::QuanoLin.Mobile.Resource.Dimension.compat_button_padding_horizontal_material;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.compat_button_padding_vertical_material = global::QuanoLin.Mobile.Resource.Dimension.compat_button_padding_vertical_material;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.compat_control_corner_material = global::QuanoLin.Mobile.Resource.Dimension.compat_control_corner_material;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_action_icon_size = global::QuanoLin.Mobile.Resource.Dimension.notification_action_icon_size;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_action_text_size = global::QuanoLin.Mobile.Resource.Dimension.notification_action_text_size;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_big_circle_margin = global::QuanoLin.Mobile.Resource.Dimension.notification_big_circle_margin;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_content_margin_start = global::QuanoLin.Mobile.Resource.Dimension.notification_content_margin_start;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_large_icon_height = global::QuanoLin.Mobile.Resource.Dimension.notification_large_icon_height;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_large_icon_width = global::QuanoLin.Mobile.Resource.Dimension.notification_large_icon_width;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_main_column_padding_top = global::QuanoLin.Mobile.Resource.Dimension.notification_main_column_padding_top;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_media_narrow_margin = global::QuanoLin.Mobile.Resource.Dimension.notification_media_narrow_margin;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_right_icon_size = global::QuanoLin.Mobile.Resource.Dimension.notification_right_icon_size;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_right_side_padding_top = global::QuanoLin.Mobile.Resource.Dimension.notification_right_side_padding_top;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_small_icon_background_padding = global::QuanoLin.Mobile.Resource.Dimension.notification_small_icon_background_padding;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_small_icon_size_as_large = global::QuanoLin.Mobile.Resource.Dimension.notification_small_icon_size_as_large;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_subtext_size = global::QuanoLin.Mobile.Resource.Dimension.notification_subtext_size;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_top_pad = global::QuanoLin.Mobile.Resource.Dimension.notification_top_pad;
			global::QuanoLin.Mobile.Bridge.Resource.Dimension.notification_top_pad_large_text = global::QuanoLin.Mobile.Resource.Dimension.notification_top_pad_large_text;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_action_background = global::QuanoLin.Mobile.Resource.Drawable.notification_action_background;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_bg = global::QuanoLin.Mobile.Resource.Drawable.notification_bg;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_bg_low = global::QuanoLin.Mobile.Resource.Drawable.notification_bg_low;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_bg_low_normal = global::QuanoLin.Mobile.Resource.Drawable.notification_bg_low_normal;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_bg_low_pressed = global::QuanoLin.Mobile.Resource.Drawable.notification_bg_low_pressed;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_bg_normal = global::QuanoLin.Mobile.Resource.Drawable.notification_bg_normal;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_bg_normal_pressed = global::QuanoLin.Mobile.Resource.Drawable.notification_bg_normal_pressed;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_icon_background = global::QuanoLin.Mobile.Resource.Drawable.notification_icon_background;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_template_icon_bg = global::QuanoLin.Mobile.Resource.Drawable.notification_template_icon_bg;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_template_icon_low_bg = global::QuanoLin.Mobile.Resource.Drawable.notification_template_icon_low_bg;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notification_tile_bg = global::QuanoLin.Mobile.Resource.Drawable.notification_tile_bg;
			global::QuanoLin.Mobile.Bridge.Resource.Drawable.notify_panel_notification_icon_bg = global::QuanoLin.Mobile.Resource.Drawable.notify_panel_notification_icon_bg;
			global::QuanoLin.Mobile.Bridge.Resource.Id.actions = global::QuanoLin.Mobile.Resource.Id.actions;
			global::QuanoLin.Mobile.Bridge.Resource.Id.action_container = global::QuanoLin.Mobile.Resource.Id.action_container;
			global::QuanoLin.Mobile.Bridge.Resource.Id.action_divider = global::QuanoLin.Mobile.Resource.Id.action_divider;
			global::QuanoLin.Mobile.Bridge.Resource.Id.action_image = global::QuanoLin.Mobile.Resource.Id.action_image;
			global::QuanoLin.Mobile.Bridge.Resource.Id.action_text = global::QuanoLin.Mobile.Resource.Id.action_text;
			global::QuanoLin.Mobile.Bridge.Resource.Id.async = global::QuanoLin.Mobile.Resource.Id.async;
			global::QuanoLin.Mobile.Bridge.Resource.Id.blocking = global::QuanoLin.Mobile.Resource.Id.blocking;
			global::QuanoLin.Mobile.Bridge.Resource.Id.browser_actions_header_text = global::QuanoLin.Mobile.Resource.Id.browser_actions_header_text;
			global::QuanoLin.Mobile.Bridge.Resource.Id.browser_actions_menu_items = global::QuanoLin.Mobile.Resource.Id.browser_actions_menu_items;
			global::QuanoLin.Mobile.Bridge.Resource.Id.browser_actions_menu_item_icon = global::QuanoLin.Mobile.Resource.Id.browser_actions_menu_item_icon;
			global::QuanoLin.Mobile.Bridge.Resource.Id.browser_actions_menu_item_text = global::QuanoLin.Mobile.Resource.Id.browser_actions_menu_item_text;
			global::QuanoLin.Mobile.Bridge.Resource.Id.browser_actions_menu_view = global::QuanoLin.Mobile.Resource.Id.browser_actions_menu_view;
			global::QuanoLin.Mobile.Bridge.Resource.Id.chronometer = global::QuanoLin.Mobile.Resource.Id.chronometer;
			global::QuanoLin.Mobile.Bridge.Resource.Id.forever = global::QuanoLin.Mobile.Resource.Id.forever;
			global::QuanoLin.Mobile.Bridge.Resource.Id.icon = global::QuanoLin.Mobile.Resource.Id.icon;
			global::QuanoLin.Mobile.Bridge.Resource.Id.icon_group = global::QuanoLin.Mobile.Resource.Id.icon_group;
			global::QuanoLin.Mobile.Bridge.Resource.Id.info = global::QuanoLin.Mobile.Resource.Id.info;
			global::QuanoLin.Mobile.Bridge.Resource.Id.italic = global::QuanoLin.Mobile.Resource.Id.italic;
			global::QuanoLin.Mobile.Bridge.Resource.Id.line1 = global::QuanoLin.Mobile.Resource.Id.line1;
			global::QuanoLin.Mobile.Bridge.Resource.Id.line3 = global::QuanoLin.Mobile.Resource.Id.line3;
			global::QuanoLin.Mobile.Bridge.Resource.Id.none = global::QuanoLin.Mobile.Resource.Id.none;
			global::QuanoLin.Mobile.Bridge.Resource.Id.normal = global::QuanoLin.Mobile.Resource.Id.normal;
			global::QuanoLin.Mobile.Bridge.Resource.Id.notification_background = global::QuanoLin.Mobile.Resource.Id.notification_background;
			global::QuanoLin.Mobile.Bridge.Resource.Id.notification_main_column = global::QuanoLin.Mobile.Resource.Id.notification_main_column;
			global::QuanoLin.Mobile.Bridge.Resource.Id.notification_main_column_container = global::QuanoLin.Mobile.Resource.Id.notification_main_column_container;
			global::QuanoLin.Mobile.Bridge.Resource.Id.right_icon = global::QuanoLin.Mobile.Resource.Id.right_icon;
			global::QuanoLin.Mobile.Bridge.Resource.Id.right_side = global::QuanoLin.Mobile.Resource.Id.right_side;
			global::QuanoLin.Mobile.Bridge.Resource.Id.text = global::QuanoLin.Mobile.Resource.Id.text;
			global::QuanoLin.Mobile.Bridge.Resource.Id.text2 = global::QuanoLin.Mobile.Resource.Id.text2;
			global::QuanoLin.Mobile.Bridge.Resource.Id.time = global::QuanoLin.Mobile.Resource.Id.time;
			global::QuanoLin.Mobile.Bridge.Resource.Id.title = global::QuanoLin.Mobile.Resource.Id.title;
			global::QuanoLin.Mobile.Bridge.Resource.Integer.status_bar_notification_info_maxnum = global::QuanoLin.Mobile.Resource.Integer.status_bar_notification_info_maxnum;
			global::QuanoLin.Mobile.Bridge.Resource.Layout.browser_actions_context_menu_page = global::QuanoLin.Mobile.Resource.Layout.browser_actions_context_menu_page;
			global::QuanoLin.Mobile.Bridge.Resource.Layout.browser_actions_context_menu_row = global::QuanoLin.Mobile.Resource.Layout.browser_actions_context_menu_row;
			global::QuanoLin.Mobile.Bridge.Resource.Layout.notification_action = global::QuanoLin.Mobile.Resource.Layout.notification_action;
			global::QuanoLin.Mobile.Bridge.Resource.Layout.notification_action_tombstone = global::QuanoLin.Mobile.Resource.Layout.notification_action_tombstone;
			global::QuanoLin.Mobile.Bridge.Resource.Layout.notification_template_custom_big = global::QuanoLin.Mobile.Resource.Layout.notification_template_custom_big;
			global::QuanoLin.Mobile.Bridge.Resource.Layout.notification_template_icon_group = global::QuanoLin.Mobile.Resource.Layout.notification_template_icon_group;
			global::QuanoLin.Mobile.Bridge.Resource.Layout.notification_template_part_chronometer = global::QuanoLin.Mobile.Resource.Layout.notification_template_part_chronometer;
			global::QuanoLin.Mobile.Bridge.Resource.Layout.notification_template_part_time = global::QuanoLin.Mobile.Resource.Layout.notification_template_part_time;
			global::QuanoLin.Mobile.Bridge.Resource.String.ApplicationName = global::QuanoLin.Mobile.Resource.String.ApplicationName;
			global::QuanoLin.Mobile.Bridge.Resource.String.Hello = global::QuanoLin.Mobile.Resource.String.Hello;
			global::QuanoLin.Mobile.Bridge.Resource.String.status_bar_notification_info_overflow = global::QuanoLin.Mobile.Resource.String.status_bar_notification_info_overflow;
			global::QuanoLin.Mobile.Bridge.Resource.Style.TextAppearance_Compat_Notification = global::QuanoLin.Mobile.Resource.Style.TextAppearance_Compat_Notification;
			global::QuanoLin.Mobile.Bridge.Resource.Style.TextAppearance_Compat_Notification_Info = global::QuanoLin.Mobile.Resource.Style.TextAppearance_Compat_Notification_Info;
			global::QuanoLin.Mobile.Bridge.Resource.Style.TextAppearance_Compat_Notification_Line2 = global::QuanoLin.Mobile.Resource.Style.TextAppearance_Compat_Notification_Line2;
			global::QuanoLin.Mobile.Bridge.Resource.Style.TextAppearance_Compat_Notification_Time = global::QuanoLin.Mobile.Resource.Style.TextAppearance_Compat_Notification_Time;
			global::QuanoLin.Mobile.Bridge.Resource.Style.TextAppearance_Compat_Notification_Title = global::QuanoLin.Mobile.Resource.Style.TextAppearance_Compat_Notification_Title;
			global::QuanoLin.Mobile.Bridge.Resource.Style.Widget_Compat_NotificationActionContainer = global::QuanoLin.Mobile.Resource.Style.Widget_Compat_NotificationActionContainer;
			global::QuanoLin.Mobile.Bridge.Resource.Style.Widget_Compat_NotificationActionText = global::QuanoLin.Mobile.Resource.Style.Widget_Compat_NotificationActionText;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamily = global::QuanoLin.Mobile.Resource.Styleable.FontFamily;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamilyFont = global::QuanoLin.Mobile.Resource.Styleable.FontFamilyFont;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamilyFont_font = global::QuanoLin.Mobile.Resource.Styleable.FontFamilyFont_font;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamilyFont_fontStyle = global::QuanoLin.Mobile.Resource.Styleable.FontFamilyFont_fontStyle;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamilyFont_fontWeight = global::QuanoLin.Mobile.Resource.Styleable.FontFamilyFont_fontWeight;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamily_fontProviderAuthority = global::QuanoLin.Mobile.Resource.Styleable.FontFamily_fontProviderAuthority;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamily_fontProviderCerts = global::QuanoLin.Mobile.Resource.Styleable.FontFamily_fontProviderCerts;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamily_fontProviderFetchStrategy = global::QuanoLin.Mobile.Resource.Styleable.FontFamily_fontProviderFetchStrategy;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamily_fontProviderFetchTimeout = global::QuanoLin.Mobile.Resource.Styleable.FontFamily_fontProviderFetchTimeout;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamily_fontProviderPackage = global::QuanoLin.Mobile.Resource.Styleable.FontFamily_fontProviderPackage;
			global::QuanoLin.Mobile.Bridge.Resource.Styleable.FontFamily_fontProviderQuery = global::QuanoLin.Mobile.Resource.Styleable.FontFamily_fontProviderQuery;
			global::QuanoLin.Mobile.Bridge.Resource.Xml.xamarin_essentials_fileprovider_file_paths = global::QuanoLin.Mobile.Resource.Xml.xamarin_essentials_fileprovider_file_paths;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.arcColor = global::QuanoLin.Mobile.Resource.Attribute.arcColor;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.arcWidth = global::QuanoLin.Mobile.Resource.Attribute.arcWidth;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.clockwise = global::QuanoLin.Mobile.Resource.Attribute.clockwise;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.max = global::QuanoLin.Mobile.Resource.Attribute.max;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.progress = global::QuanoLin.Mobile.Resource.Attribute.progress;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.progressColor = global::QuanoLin.Mobile.Resource.Attribute.progressColor;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.progressWidth = global::QuanoLin.Mobile.Resource.Attribute.progressWidth;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.rotation = global::QuanoLin.Mobile.Resource.Attribute.rotation;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.roundEdges = global::QuanoLin.Mobile.Resource.Attribute.roundEdges;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.seekArcStyle = global::QuanoLin.Mobile.Resource.Attribute.seekArcStyle;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.startAngle = global::QuanoLin.Mobile.Resource.Attribute.startAngle;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.sweepAngle = global::QuanoLin.Mobile.Resource.Attribute.sweepAngle;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.thumb = global::QuanoLin.Mobile.Resource.Attribute.thumb;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.thumbOffset = global::QuanoLin.Mobile.Resource.Attribute.thumbOffset;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Attribute.touchInside = global::QuanoLin.Mobile.Resource.Attribute.touchInside;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Color.progress_gray = global::QuanoLin.Mobile.Resource.Color.progress_gray;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Color.progress_gray_dark = global::QuanoLin.Mobile.Resource.Color.progress_gray_dark;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.goccia = global::QuanoLin.Mobile.Resource.Drawable.goccia;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.holo_enabled = global::QuanoLin.Mobile.Resource.Drawable.holo_enabled;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.holo_pressed = global::QuanoLin.Mobile.Resource.Drawable.holo_pressed;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.Icon = global::QuanoLin.Mobile.Resource.Drawable.Icon;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.scrubber_control_disabled_holo = global::QuanoLin.Mobile.Resource.Drawable.scrubber_control_disabled_holo;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.scrubber_control_focused_holo = global::QuanoLin.Mobile.Resource.Drawable.scrubber_control_focused_holo;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.scrubber_control_normal_holo = global::QuanoLin.Mobile.Resource.Drawable.scrubber_control_normal_holo;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.scrubber_control_pressed_holo = global::QuanoLin.Mobile.Resource.Drawable.scrubber_control_pressed_holo;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Drawable.seek_arc_control_selector = global::QuanoLin.Mobile.Resource.Drawable.seek_arc_control_selector;
			global::QuanoLin.Mobile.WidgetsLib.Resource.String.ApplicationName = global::QuanoLin.Mobile.Resource.String.ApplicationName;
			global::QuanoLin.Mobile.WidgetsLib.Resource.String.Hello = global::QuanoLin.Mobile.Resource.String.Hello;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Style.SeekArc = global::QuanoLin.Mobile.Resource.Style.SeekArc;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Style.SeekArcLight = global::QuanoLin.Mobile.Resource.Style.SeekArcLight;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc = global::QuanoLin.Mobile.Resource.Styleable.SeekArc;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArcTheme = global::QuanoLin.Mobile.Resource.Styleable.SeekArcTheme;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArcTheme_seekArcStyle = global::QuanoLin.Mobile.Resource.Styleable.SeekArcTheme_seekArcStyle;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_arcColor = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_arcColor;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_arcWidth = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_arcWidth;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_clockwise = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_clockwise;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_max = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_max;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_progress = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_progress;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_progressColor = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_progressColor;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_progressWidth = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_progressWidth;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_rotation = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_rotation;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_roundEdges = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_roundEdges;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_startAngle = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_startAngle;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_sweepAngle = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_sweepAngle;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_thumb = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_thumb;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_thumbOffset = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_thumbOffset;
			global::QuanoLin.Mobile.WidgetsLib.Resource.Styleable.SeekArc_touchInside = global::QuanoLin.Mobile.Resource.Styleable.SeekArc_touchInside;
			global::PCLCrypto.Resource.String.ApplicationName = global::QuanoLin.Mobile.Resource.String.ApplicationName;
			global::PCLCrypto.Resource.String.Hello = global::QuanoLin.Mobile.Resource.String.Hello;
		}
		
		public class Anim
		{
			
			public const int alpha_disapiring = 2130771984;
			
			public const int alpha_disapiring_reversed = 2130771985;
			
			static Anim()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Anim()
			{
			}
		}
		
		public class Animation
		{
			public const int fade_in = 2130771968;
			
			public const int fade_out = 2130771969;
			
			public const int progress_animation = 2130771970;
			
			public const int rotation_sync = 2130771971;
			
			public const int shower_animation = 2130771972;
			
			public const int slidein_from_left = 2130771973;
			
			public const int slidein_from_right = 2130771974;
			
			public const int slideout_to_left = 2130771975;
			
			public const int slideout_to_right = 2130771976;
			
			public const int alphaBarAnim = 2130771977;
			
			public const int clockwise = 2130771978;
			
			public const int rotateDocciaAnim = 2130771979;
			
			public const int slide_in_from_left = 2130771980;
			
			public const int slide_in_from_right = 2130771981;
			
			public const int slide_out_to_left = 2130771982;
			
			public const int slide_out_to_right = 2130771983;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public class Attribute
		{
			
			public const int ambientEnabled = 2130837504;
			
			public const int arcColor = 2130837505;
			
			public const int arcWidth = 2130837506;
			
			public const int buttonSize = 2130837507;
			
			public const int cameraBearing = 2130837508;
			
			public const int cameraMaxZoomPreference = 2130837509;
			
			public const int cameraMinZoomPreference = 2130837510;
			
			public const int cameraTargetLat = 2130837511;
			
			public const int cameraTargetLng = 2130837512;
			
			public const int cameraTilt = 2130837513;
			
			public const int cameraZoom = 2130837514;
			
			public const int circleCrop = 2130837515;
			
			public const int clockwise = 2130837516;
			
			public const int colorScheme = 2130837517;
			
			public const int font = 2130837518;
			
			public const int fontProviderAuthority = 2130837519;
			
			public const int fontProviderCerts = 2130837520;
			
			public const int fontProviderFetchStrategy = 2130837521;
			
			public const int fontProviderFetchTimeout = 2130837522;
			
			public const int fontProviderPackage = 2130837523;
			
			public const int fontProviderQuery = 2130837524;
			
			public const int fontStyle = 2130837525;
			
			public const int fontWeight = 2130837526;
			
			public const int imageAspectRatio = 2130837527;
			
			public const int imageAspectRatioAdjust = 2130837528;
			
			public const int latLngBoundsNorthEastLatitude = 2130837529;
			
			public const int latLngBoundsNorthEastLongitude = 2130837530;
			
			public const int latLngBoundsSouthWestLatitude = 2130837531;
			
			public const int latLngBoundsSouthWestLongitude = 2130837532;
			
			public const int liteMode = 2130837533;
			
			public const int mapType = 2130837534;
			
			public const int max = 2130837535;
			
			public const int progress = 2130837536;
			
			public const int progressColor = 2130837537;
			
			public const int progressWidth = 2130837538;
			
			public const int rotation = 2130837539;
			
			public const int roundEdges = 2130837540;
			
			public const int scopeUris = 2130837541;
			
			public const int seekArcStyle = 2130837542;
			
			public const int startAngle = 2130837543;
			
			public const int sweepAngle = 2130837544;
			
			public const int thumb = 2130837545;
			
			public const int thumbOffset = 2130837546;
			
			public const int touchInside = 2130837547;
			
			public const int uiCompass = 2130837548;
			
			public const int uiMapToolbar = 2130837549;
			
			public const int uiRotateGestures = 2130837550;
			
			public const int uiScrollGestures = 2130837551;
			
			public const int uiTiltGestures = 2130837552;
			
			public const int uiZoomControls = 2130837553;
			
			public const int uiZoomGestures = 2130837554;
			
			public const int useViewLifecycle = 2130837555;
			
			public const int zOrderOnTop = 2130837556;
			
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
			
			public const int abc_action_bar_embed_tabs = 2130903040;
			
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
			
			public const int backgroundDoubleButtonNewStyle = 2130968579;
			
			public const int background_app_color = 2130968580;
			
			public const int background_button_blue = 2130968581;
			
			public const int background_button_blue_pressed = 2130968582;
			
			public const int background_button_gray = 2130968583;
			
			public const int background_button_gray_pressed = 2130968584;
			
			public const int background_progbar_active = 2130968585;
			
			public const int background_progbar_not_active = 2130968586;
			
			public const int background_shower = 2130968587;
			
			public const int background_shower_box = 2130968588;
			
			public const int background_shower_pressed = 2130968589;
			
			public const int background_text_box = 2130968590;
			
			public const int back_shower = 2130968577;
			
			public const int back_shower_pressed = 2130968578;
			
			public const int BarColor = 2130968576;
			
			public const int black_overlay = 2130968591;
			
			public const int borderTransparentButton = 2130968592;
			
			public const int border_button = 2130968593;
			
			public const int browser_actions_bg_grey = 2130968594;
			
			public const int browser_actions_divider_color = 2130968595;
			
			public const int browser_actions_text_color = 2130968596;
			
			public const int browser_actions_title_color = 2130968597;
			
			public const int buttonPressedBlue = 2130968604;
			
			public const int buttonSelectedBlue = 2130968605;
			
			public const int but_full = 2130968598;
			
			public const int but_full_pressed = 2130968599;
			
			public const int but_half = 2130968600;
			
			public const int but_half_pressed = 2130968601;
			
			public const int but_red = 2130968602;
			
			public const int but_red_pressed = 2130968603;
			
			public const int chartColor = 2130968606;
			
			public const int common_google_signin_btn_text_dark = 2130968607;
			
			public const int common_google_signin_btn_text_dark_default = 2130968608;
			
			public const int common_google_signin_btn_text_dark_disabled = 2130968609;
			
			public const int common_google_signin_btn_text_dark_focused = 2130968610;
			
			public const int common_google_signin_btn_text_dark_pressed = 2130968611;
			
			public const int common_google_signin_btn_text_light = 2130968612;
			
			public const int common_google_signin_btn_text_light_default = 2130968613;
			
			public const int common_google_signin_btn_text_light_disabled = 2130968614;
			
			public const int common_google_signin_btn_text_light_focused = 2130968615;
			
			public const int common_google_signin_btn_text_light_pressed = 2130968616;
			
			public const int common_google_signin_btn_tint = 2130968617;
			
			public const int darkGrayNewStyle = 2130968618;
			
			public const int focus_cue = 2130968619;
			
			public const int header = 2130968620;
			
			public const int hourBarColor = 2130968621;
			
			public const int lightBlueNewStyle = 2130968622;
			
			public const int lightGrayDisabledNewStyle = 2130968623;
			
			public const int lightGrayNewStyle = 2130968624;
			
			public const int moreLightGrayNewStyle = 2130968625;
			
			public const int notification_action_color_filter = 2130968626;
			
			public const int notification_icon_bg_color = 2130968627;
			
			public const int notification_material_background_media_default_color = 2130968628;
			
			public const int on_off_button_active = 2130968629;
			
			public const int on_off_button_not_active = 2130968630;
			
			public const int place_autocomplete_prediction_primary_text = 2130968631;
			
			public const int place_autocomplete_prediction_primary_text_highlight = 2130968632;
			
			public const int place_autocomplete_prediction_secondary_text = 2130968633;
			
			public const int place_autocomplete_search_hint = 2130968634;
			
			public const int place_autocomplete_search_text = 2130968635;
			
			public const int place_autocomplete_separator = 2130968636;
			
			public const int primary_text_default_material_dark = 2130968637;
			
			public const int progress_gray = 2130968638;
			
			public const int progress_gray_dark = 2130968639;
			
			public const int quantum_grey300 = 2130968640;
			
			public const int reduced_temp = 2130968641;
			
			public const int ripple_material_light = 2130968642;
			
			public const int secondary_text_default_material_dark = 2130968643;
			
			public const int secondary_text_default_material_light = 2130968644;
			
			public const int text_gray_color = 2130968645;
			
			public const int text_transparent_button = 2130968646;
			
			public const int time_bar_active_color = 2130968647;
			
			public const int time_bar_not_active_color = 2130968648;
			
			public const int time_bar_separator = 2130968649;
			
			public const int transparent_color = 2130968650;
			
			public const int HeatingGreen = 2130968651;
			
			public const int HeatingGrey = 2130968652;
			
			public const int TouchDown = 2130968653;
			
			public const int TouchUp = 2130968654;
			
			public const int btnCyan = 2130968655;
			
			public const int color_text_form = 2130968656;
			
			public const int comfort = 2130968657;
			
			public const int dark_grey = 2130968658;
			
			public const int economy = 2130968659;
			
			public const int font = 2130968660;
			
			public const int gatewayIsOffline48H = 2130968661;
			
			public const int genericGray = 2130968662;
			
			public const int hoverCell = 2130968663;
			
			public const int info = 2130968664;
			
			public const int item_text_default_color = 2130968665;
			
			public const int normalCell = 2130968666;
			
			public const int syvono_electric_blue = 2130968667;
			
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
			
			public const int browser_actions_context_menu_max_width = 2131034112;
			
			public const int browser_actions_context_menu_min_padding = 2131034113;
			
			public const int compat_button_inset_horizontal_material = 2131034114;
			
			public const int compat_button_inset_vertical_material = 2131034115;
			
			public const int compat_button_padding_horizontal_material = 2131034116;
			
			public const int compat_button_padding_vertical_material = 2131034117;
			
			public const int compat_control_corner_material = 2131034118;
			
			public const int heightButton = 2131034119;
			
			public const int height_programming_bar = 2131034120;
			
			public const int lable_hour_timebar_size = 2131034121;
			
			public const int lable_hour_timebar_text_size = 2131034122;
			
			public const int marginShowerBar = 2131034123;
			
			public const int marginTopShowerButton = 2131034124;
			
			public const int min_view_height = 2131034125;
			
			public const int notification_action_icon_size = 2131034126;
			
			public const int notification_action_text_size = 2131034127;
			
			public const int notification_big_circle_margin = 2131034128;
			
			public const int notification_content_margin_start = 2131034129;
			
			public const int notification_large_icon_height = 2131034130;
			
			public const int notification_large_icon_width = 2131034131;
			
			public const int notification_main_column_padding_top = 2131034132;
			
			public const int notification_media_narrow_margin = 2131034133;
			
			public const int notification_right_icon_size = 2131034134;
			
			public const int notification_right_side_padding_top = 2131034135;
			
			public const int notification_small_icon_background_padding = 2131034136;
			
			public const int notification_small_icon_size_as_large = 2131034137;
			
			public const int notification_subtext_size = 2131034138;
			
			public const int notification_top_pad = 2131034139;
			
			public const int notification_top_pad_large_text = 2131034140;
			
			public const int place_autocomplete_button_padding = 2131034141;
			
			public const int place_autocomplete_powered_by_google_height = 2131034142;
			
			public const int place_autocomplete_powered_by_google_start = 2131034143;
			
			public const int place_autocomplete_prediction_height = 2131034144;
			
			public const int place_autocomplete_prediction_horizontal_margin = 2131034145;
			
			public const int place_autocomplete_prediction_primary_text = 2131034146;
			
			public const int place_autocomplete_prediction_secondary_text = 2131034147;
			
			public const int place_autocomplete_progress_horizontal_margin = 2131034148;
			
			public const int place_autocomplete_progress_size = 2131034149;
			
			public const int place_autocomplete_separator_start = 2131034150;
			
			public const int sizeSquareShowerButton = 2131034151;
			
			public const int sizeSquareShowerButtonDouble = 2131034152;
			
			public const int temp_indicator_small_textSize = 2131034153;
			
			public const int temp_indicator_textSize = 2131034154;
			
			public const int view_text_big = 2131034155;
			
			public const int view_text_medium = 2131034156;
			
			public const int view_text_size = 2131034157;
			
			public const int view_text_size_small = 2131034158;
			
			public const int width_programming_bar = 2131034159;
			
			public const int label_dayofweek_height = 2131034160;
			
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
			
			public const int andris_one_bucket_button = 2131099648;
			
			public const int andris_one_bucket_toogle_button_programming_popup = 2131099649;
			
			public const int andris_three_drop = 2131099650;
			
			public const int andris_tips_01 = 2131099651;
			
			public const int andris_tips_02 = 2131099652;
			
			public const int andris_tips_03 = 2131099653;
			
			public const int andris_tips_04 = 2131099654;
			
			public const int andris_tips_05 = 2131099655;
			
			public const int andris_tips_06 = 2131099656;
			
			public const int andris_tips_07 = 2131099657;
			
			public const int andris_tips_08 = 2131099658;
			
			public const int andris_two_bucket_button = 2131099659;
			
			public const int andris_two_bucket_toogle_button_programming_popup = 2131099660;
			
			public const int andris_two_persons_button = 2131099661;
			
			public const int andris_two_persons_toogle_button_programming_popup = 2131099662;
			
			public const int andris_two_showers = 2131099663;
			
			public const int antilegionella = 2131099664;
			
			public const int appicon = 2131099666;
			
			public const int ap_symbol = 2131099665;
			
			public const int background_app = 2131099667;
			
			public const int background_button_hollow_stretchable = 2131099668;
			
			public const int background_grey = 2131099669;
			
			public const int background_hint = 2131099670;
			
			public const int background_line_max_chart = 2131099671;
			
			public const int background_progress = 2131099672;
			
			public const int background_scenari_dialog = 2131099673;
			
			public const int baseline_arrow_back_24 = 2131099674;
			
			public const int baseline_arrow_back_black_24 = 2131099675;
			
			public const int baseline_close_black_24 = 2131099676;
			
			public const int baseline_search = 2131099677;
			
			public const int big_check = 2131099678;
			
			public const int block_error_button = 2131099679;
			
			public const int blue_rounded_button = 2131099680;
			
			public const int boost_dark = 2131099681;
			
			public const int boost_light = 2131099682;
			
			public const int boost_radio = 2131099683;
			
			public const int btn_back = 2131099684;
			
			public const int bubble_error = 2131099685;
			
			public const int bubble_impostazioni = 2131099686;
			
			public const int bubble_wifi_connected = 2131099687;
			
			public const int bubble_wifi_discconnected = 2131099688;
			
			public const int bubble_wifi_disconnected = 2131099689;
			
			public const int bullet_off = 2131099690;
			
			public const int bullet_on = 2131099691;
			
			public const int chart_switch_button = 2131099692;
			
			public const int checkbox_checked = 2131099693;
			
			public const int checkbox_unchecked = 2131099694;
			
			public const int color_text_button_chart = 2131099695;
			
			public const int common_full_open_on_phone = 2131099696;
			
			public const int common_google_signin_btn_icon_dark = 2131099697;
			
			public const int common_google_signin_btn_icon_dark_focused = 2131099698;
			
			public const int common_google_signin_btn_icon_dark_normal = 2131099699;
			
			public const int common_google_signin_btn_icon_dark_normal_background = 2131099700;
			
			public const int common_google_signin_btn_icon_disabled = 2131099701;
			
			public const int common_google_signin_btn_icon_light = 2131099702;
			
			public const int common_google_signin_btn_icon_light_focused = 2131099703;
			
			public const int common_google_signin_btn_icon_light_normal = 2131099704;
			
			public const int common_google_signin_btn_icon_light_normal_background = 2131099705;
			
			public const int common_google_signin_btn_text_dark = 2131099706;
			
			public const int common_google_signin_btn_text_dark_focused = 2131099707;
			
			public const int common_google_signin_btn_text_dark_normal = 2131099708;
			
			public const int common_google_signin_btn_text_dark_normal_background = 2131099709;
			
			public const int common_google_signin_btn_text_disabled = 2131099710;
			
			public const int common_google_signin_btn_text_light = 2131099711;
			
			public const int common_google_signin_btn_text_light_focused = 2131099712;
			
			public const int common_google_signin_btn_text_light_normal = 2131099713;
			
			public const int common_google_signin_btn_text_light_normal_background = 2131099714;
			
			public const int dark_blue_rounded_button = 2131099715;
			
			public const int dark_blue_rounded_button_arrow = 2131099716;
			
			public const int dark_gray_rounded_panel = 2131099717;
			
			public const int darkgray_rounded_panel = 2131099718;
			
			public const int darkgrayGRADIENT_rounded_panel = 2131099719;
			
			public const int day_week_circle_red = 2131099720;
			
			public const int day_week_circle_white = 2131099721;
			
			public const int day_week_circle_yellow = 2131099722;
			
			public const int delete_program = 2131099723;
			
			public const int eco_andris_off = 2131099724;
			
			public const int eco_andris_on = 2131099725;
			
			public const int eco_button = 2131099726;
			
			public const int five_drop_off = 2131099727;
			
			public const int five_drop_on = 2131099728;
			
			public const int goccia = 2131099729;
			
			public const int googleg_disabled_color_18 = 2131099730;
			
			public const int googleg_standard_color_18 = 2131099731;
			
			public const int gray_gradient = 2131099732;
			
			public const int gray_left_radio = 2131099733;
			
			public const int gray_right_radio = 2131099734;
			
			public const int gray_rounded_button = 2131099735;
			
			public const int gray_rounded_button_gray_text = 2131099736;
			
			public const int gray_rounded_button_light_gray_new_style = 2131099737;
			
			public const int gray_rounded_panel = 2131099738;
			
			public const int green_dark = 2131099739;
			
			public const int green_light = 2131099740;
			
			public const int green_radio = 2131099741;
			
			public const int heating_request = 2131099742;
			
			public const int ic_satellite_black_48dp = 2131099746;
			
			public const int holo_enabled = 2131099743;
			
			public const int holo_pressed = 2131099744;
			
			public const int home_button = 2131099745;
			
			public const int Icon = 2131099747;
			
			public const int icon_arrow_down = 2131099748;
			
			public const int icon_arrow_up = 2131099749;
			
			public const int icon_back = 2131099750;
			
			public const int icon_bullet_off = 2131099751;
			
			public const int icon_bullet_off_pressed = 2131099752;
			
			public const int icon_bullet_on = 2131099753;
			
			public const int icon_bullet_on_pressed = 2131099754;
			
			public const int icon_cell_arrow = 2131099755;
			
			public const int icon_cell_arrow_left = 2131099756;
			
			public const int icon_eco_off = 2131099757;
			
			public const int icon_eco_on = 2131099758;
			
			public const int icon_holiday_list = 2131099759;
			
			public const int icon_holiday_on = 2131099760;
			
			public const int icon_manu_off = 2131099761;
			
			public const int icon_manu_on = 2131099762;
			
			public const int icon_menu_back = 2131099763;
			
			public const int icon_menu_back_pressed = 2131099764;
			
			public const int icon_menu_conf_alert = 2131099765;
			
			public const int icon_menu_conf_alert_pressed = 2131099766;
			
			public const int icon_menu_conf_error = 2131099767;
			
			public const int icon_menu_conf_error_pressed = 2131099768;
			
			public const int icon_menu_home = 2131099769;
			
			public const int icon_menu_home_off = 2131099770;
			
			public const int icon_menu_home_pressed = 2131099771;
			
			public const int icon_menu_settings = 2131099772;
			
			public const int icon_menu_settings_pressed = 2131099773;
			
			public const int icon_menu_syncing_error = 2131099774;
			
			public const int icon_menu_syncing_error_pressed = 2131099775;
			
			public const int icon_menu_syncing_off = 2131099776;
			
			public const int icon_menu_syncing_off_pressed = 2131099777;
			
			public const int icon_menu_syncing_on = 2131099778;
			
			public const int icon_menu_syncing_on_pressed = 2131099779;
			
			public const int icon_next = 2131099780;
			
			public const int icon_night_off = 2131099781;
			
			public const int icon_night_on = 2131099782;
			
			public const int icon_notify_hint_complete = 2131099783;
			
			public const int icon_notify_maintenance = 2131099784;
			
			public const int icon_notify_maintenance_complete = 2131099785;
			
			public const int icon_notify_maintenance_header = 2131099786;
			
			public const int icon_power_off = 2131099787;
			
			public const int icon_power_on = 2131099788;
			
			public const int icon_progr_off = 2131099789;
			
			public const int icon_progr_on = 2131099790;
			
			public const int icon_program_add = 2131099791;
			
			public const int icon_program_add_pressed = 2131099792;
			
			public const int icon_program_copied = 2131099793;
			
			public const int icon_program_copy = 2131099794;
			
			public const int icon_program_copy_pressed = 2131099795;
			
			public const int icon_report_co2 = 2131099796;
			
			public const int icon_report_km = 2131099797;
			
			public const int icon_switch_holiday_off = 2131099798;
			
			public const int icon_switch_holiday_on = 2131099799;
			
			public const int icon_switch_power_off = 2131099800;
			
			public const int icon_switch_power_on = 2131099801;
			
			public const int icon_telephone = 2131099802;
			
			public const int icon_utente_profilo = 2131099803;
			
			public const int info_icon = 2131099804;
			
			public const int input_selected = 2131099805;
			
			public const int input_view = 2131099806;
			
			public const int input_view_gray = 2131099807;
			
			public const int input_wifi = 2131099808;
			
			public const int input_wifi_white = 2131099809;
			
			public const int input_wrong = 2131099810;
			
			public const int logo_syvono = 2131099811;
			
			public const int logo_e_testo = 2131099812;
			
			public const int manu_radio = 2131099813;
			
			public const int memory_dark = 2131099814;
			
			public const int memory_light = 2131099815;
			
			public const int memory_radio = 2131099816;
			
			public const int night_radio = 2131099817;
			
			public const int no_block_error_button = 2131099818;
			
			public const int notif_small_icon = 2131099819;
			
			public const int notification_action_background = 2131099820;
			
			public const int notification_bg = 2131099821;
			
			public const int notification_bg_low = 2131099822;
			
			public const int notification_bg_low_normal = 2131099823;
			
			public const int notification_bg_low_pressed = 2131099824;
			
			public const int notification_bg_normal = 2131099825;
			
			public const int notification_bg_normal_pressed = 2131099826;
			
			public const int notification_icon_background = 2131099827;
			
			public const int notification_template_icon_bg = 2131099828;
			
			public const int notification_template_icon_low_bg = 2131099829;
			
			public const int notification_tile_bg = 2131099830;
			
			public const int notify_panel_notification_icon_bg = 2131099831;
			
			public const int on_off_button = 2131099832;
			
			public const int one_bucket_off = 2131099833;
			
			public const int one_bucket_on = 2131099834;
			
			public const int one_bucket_program_modify_off = 2131099835;
			
			public const int one_bucket_program_modify_on = 2131099836;
			
			public const int operative_mode_comfort_off = 2131099837;
			
			public const int operative_mode_comfort_on = 2131099838;
			
			public const int operative_mode_fast_off = 2131099839;
			
			public const int operative_mode_fast_on = 2131099840;
			
			public const int operative_mode_green_off = 2131099841;
			
			public const int operative_mode_green_on = 2131099842;
			
			public const int operative_mode_hchp_off = 2131099843;
			
			public const int operative_mode_hchp_on = 2131099844;
			
			public const int operative_mode_imemory_off = 2131099845;
			
			public const int operative_mode_imemory_on = 2131099846;
			
			public const int operative_mode_memory_off = 2131099847;
			
			public const int operative_mode_memory_on = 2131099848;
			
			public const int person_button = 2131099849;
			
			public const int places_ic_clear = 2131099850;
			
			public const int places_ic_search = 2131099851;
			
			public const int places_powered_by_google_light = 2131099852;
			
			public const int popup_comfort_off = 2131099853;
			
			public const int popup_comfort_on = 2131099854;
			
			public const int popup_fast_off = 2131099855;
			
			public const int popup_fast_on = 2131099856;
			
			public const int popup_green_off = 2131099857;
			
			public const int popup_green_on = 2131099858;
			
			public const int popup_hchp_off = 2131099859;
			
			public const int popup_hchp_on = 2131099860;
			
			public const int popup_imemory_off = 2131099861;
			
			public const int popup_imemory_on = 2131099862;
			
			public const int powered_by_google_dark = 2131099866;
			
			public const int powered_by_google_light = 2131099867;
			
			public const int power_button = 2131099863;
			
			public const int power_off = 2131099864;
			
			public const int power_on = 2131099865;
			
			public const int program__half_shower_pressed = 2131099869;
			
			public const int prog_radio = 2131099868;
			
			public const int program_half_shower = 2131099870;
			
			public const int program_half_shower_pressed = 2131099871;
			
			public const int program_shower_1 = 2131099872;
			
			public const int program_shower_1_pressed = 2131099873;
			
			public const int program_shower_2 = 2131099874;
			
			public const int program_shower_2_pressed = 2131099875;
			
			public const int program_shower_3 = 2131099876;
			
			public const int program_shower_3_pressed = 2131099877;
			
			public const int program_shower_4 = 2131099878;
			
			public const int program_shower_4_pressed = 2131099879;
			
			public const int program_shower_5 = 2131099880;
			
			public const int program_shower_5_pressed = 2131099881;
			
			public const int progress_bar = 2131099882;
			
			public const int quantum_ic_clear_grey600_24 = 2131099883;
			
			public const int radio_button_text = 2131099884;
			
			public const int rb_graph_left = 2131099885;
			
			public const int rb_graph_left_bugfixed = 2131099886;
			
			public const int rb_graph_right = 2131099887;
			
			public const int rb_graph_right_bugfixed = 2131099888;
			
			public const int rb_holiday_button = 2131099889;
			
			public const int rb_op_mode_comfort_button = 2131099890;
			
			public const int rb_op_mode_comfort_button_g = 2131099891;
			
			public const int rb_op_mode_comfort_style = 2131099892;
			
			public const int rb_op_mode_fast_button = 2131099893;
			
			public const int rb_op_mode_fast_button_g = 2131099894;
			
			public const int rb_op_mode_fast_style = 2131099895;
			
			public const int rb_op_mode_green_button = 2131099896;
			
			public const int rb_op_mode_green_button_g = 2131099897;
			
			public const int rb_op_mode_green_style = 2131099898;
			
			public const int rb_op_mode_hchp_button = 2131099899;
			
			public const int rb_op_mode_hchp_button_g = 2131099900;
			
			public const int rb_op_mode_hchp_style = 2131099901;
			
			public const int rb_op_mode_memory_button = 2131099902;
			
			public const int rb_op_mode_memory_button_g = 2131099903;
			
			public const int rb_op_mode_memory_style = 2131099904;
			
			public const int red_rounded_button = 2131099905;
			
			public const int refresh_icon_small3 = 2131099906;
			
			public const int round_day_copy_programming_bar = 2131099907;
			
			public const int round_day_programming_bar = 2131099908;
			
			public const int round_done_button = 2131099909;
			
			public const int rounded_add_programming_bar = 2131099910;
			
			public const int rounded_all_top_corner = 2131099911;
			
			public const int rounded_bottom_right = 2131099912;
			
			public const int rounded_button_add_shower_programming = 2131099913;
			
			public const int rounded_checkbox = 2131099914;
			
			public const int rounded_left_bottom = 2131099915;
			
			public const int rounded_textbox = 2131099916;
			
			public const int rounded_textbox_wifi_checked = 2131099917;
			
			public const int rounderTransBackgroundTextDarkGray = 2131099918;
			
			public const int scrubber_control_disabled_holo = 2131099919;
			
			public const int scrubber_control_focused_holo = 2131099920;
			
			public const int scrubber_control_normal_holo = 2131099921;
			
			public const int scrubber_control_pressed_holo = 2131099922;
			
			public const int se_person_button = 2131099923;
			
			public const int se_shower = 2131099924;
			
			public const int seek_arc_control_selector = 2131099925;
			
			public const int selectedRowBackground = 2131099926;
			
			public const int settings_button = 2131099927;
			
			public const int shower = 2131099928;
			
			public const int shower_box = 2131099929;
			
			public const int shower_off = 2131099930;
			
			public const int shower_on = 2131099931;
			
			public const int splash = 2131099932;
			
			public const int sync_button_error = 2131099933;
			
			public const int sync_button_off = 2131099934;
			
			public const int sync_button_ok = 2131099935;
			
			public const int temp_week_prog_circle_dg = 2131099936;
			
			public const int temp_week_prog_circle_g = 2131099937;
			
			public const int temp_week_prog_circle_w = 2131099938;
			
			public const int temperature_indicator = 2131099939;
			
			public const int temperature_safe = 2131099940;
			
			public const int three_drop_off = 2131099941;
			
			public const int three_drop_on = 2131099942;
			
			public const int title_semi_rounded_panel = 2131099943;
			
			public const int toogle_button_programming_popup = 2131099944;
			
			public const int tooltip_arrow_small_up = 2131099945;
			
			public const int transparent_rounded_blue_button = 2131099946;
			
			public const int transparent_rounded_button = 2131099947;
			
			public const int transparent_rounded_button_arrow = 2131099948;
			
			public const int transparent_rounded_button_call = 2131099949;
			
			public const int transparent_rounded_white_button = 2131099950;
			
			public const int trash = 2131099951;
			
			public const int two_bucket_off = 2131099952;
			
			public const int two_bucket_on = 2131099953;
			
			public const int two_bucket_program_modify_off = 2131099954;
			
			public const int two_bucket_program_modify_on = 2131099955;
			
			public const int two_persons_off = 2131099956;
			
			public const int two_persons_on = 2131099957;
			
			public const int two_persons_program_modify_off = 2131099958;
			
			public const int two_persons_program_modify_on = 2131099959;
			
			public const int two_showers_off = 2131099960;
			
			public const int two_showers_on = 2131099961;
			
			public const int up = 2131099962;
			
			public const int user_off = 2131099963;
			
			public const int user_on = 2131099964;
			
			public const int user_program_modify_off = 2131099965;
			
			public const int user_program_modify_on = 2131099966;
			
			public const int v2_boost_radio = 2131099967;
			
			public const int v2_eco_radio = 2131099968;
			
			public const int v2_eco_radio_andris = 2131099969;
			
			public const int v2_manu_radio = 2131099970;
			
			public const int v2_prog_radio = 2131099971;
			
			public const int v3_prog_radio = 2131099972;
			
			public const int white_rounded_button = 2131099973;
			
			public const int white_rounded_text_edit = 2131099974;
			
			public const int wifi_rounded_button = 2131099975;
			
			public const int wifi_symbol = 2131099976;
			
			public const int wificfg_gateway_registration = 2131099977;
			
			public const int Delete = 2131099978;
			
			public const int Dot_indicator = 2131099979;
			
			public const int Dot_indicator_color = 2131099980;
			
			public const int Home_indicator = 2131099981;
			
			public const int Home_indicator_color = 2131099982;
			
			public const int alert_button = 2131099983;
			
			public const int app_logo = 2131099984;
			
			public const int background_label_dayofweek = 2131099985;
			
			public const int background_label_dayofweek_disable = 2131099986;
			
			public const int background_label_dayofweek_selected = 2131099987;
			
			public const int bkg_btn_not_selected = 2131099988;
			
			public const int bkg_btn_selected = 2131099989;
			
			public const int error_blocking = 2131099990;
			
			public const int error_not_blocking = 2131099991;
			
			public const int ic_action_restart = 2131099992;
			
			public const int ic_action_restart_error = 2131099993;
			
			public const int ic_action_restart_success = 2131099994;
			
			public const int ic_stat_name = 2131099995;
			
			public const int montegratis_button_auto = 2131099996;
			
			public const int montegratis_button_auto_off = 2131099997;
			
			public const int montegratis_button_comfort = 2131099998;
			
			public const int montegratis_button_comfort_off = 2131099999;
			
			public const int montegratis_button_fast = 2131100000;
			
			public const int montegratis_button_fast_off = 2131100001;
			
			public const int montegratis_button_green = 2131100002;
			
			public const int montegratis_button_green_off = 2131100003;
			
			public const int montegratis_button_hc_hp = 2131100004;
			
			public const int montegratis_button_hc_hp_off = 2131100005;
			
			public const int no_tabbar_indicator = 2131100006;
			
			public const int no_tabbar_indicator_rounded = 2131100007;
			
			public const int shower_0 = 2131100008;
			
			public const int shower_1 = 2131100009;
			
			public const int shower_2 = 2131100010;
			
			public const int shower_3 = 2131100011;
			
			public const int shower_4 = 2131100012;
			
			public const int shower_5 = 2131100013;
			
			public const int tabbar_indicator = 2131100014;
			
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
			
			public const int action0 = 2131165191;
			
			public const int actions = 2131165196;
			
			public const int action_container = 2131165192;
			
			public const int action_divider = 2131165193;
			
			public const int action_image = 2131165194;
			
			public const int action_text = 2131165195;
			
			public const int address2Text = 2131165202;
			
			public const int address3Text = 2131165203;
			
			public const int addressText = 2131165204;
			
			public const int adjust_height = 2131165205;
			
			public const int adjust_width = 2131165206;
			
			public const int ad_fifty_shower_box = 2131165197;
			
			public const int ad_first_shower_box = 2131165198;
			
			public const int ad_fourth_shower_box = 2131165199;
			
			public const int ad_second_shower_box = 2131165200;
			
			public const int ad_third_shower_box = 2131165201;
			
			public const int antilegionella_icon = 2131165207;
			
			public const int antilegionella_indicator = 2131165208;
			
			public const int arrow_down = 2131165209;
			
			public const int arrow_down_left = 2131165210;
			
			public const int arrow_down_right = 2131165211;
			
			public const int arrow_top = 2131165212;
			
			public const int arrow_top_left = 2131165213;
			
			public const int arrow_top_right = 2131165214;
			
			public const int async = 2131165215;
			
			public const int auto = 2131165216;
			
			public const int backButton = 2131165217;
			
			public const int backButtonHost = 2131165218;
			
			public const int backgrounddoublebutton = 2131165219;
			
			public const int bars = 2131165220;
			
			public const int blockErrorDescription = 2131165221;
			
			public const int blockErrorFaultCode = 2131165222;
			
			public const int blocking = 2131165223;
			
			public const int bottomButtons = 2131165224;
			
			public const int bottomFrame = 2131165225;
			
			public const int bottomLayout = 2131165226;
			
			public const int bottomPanel = 2131165227;
			
			public const int browser_actions_header_text = 2131165228;
			
			public const int browser_actions_menu_item_icon = 2131165229;
			
			public const int browser_actions_menu_item_text = 2131165230;
			
			public const int browser_actions_menu_items = 2131165231;
			
			public const int browser_actions_menu_view = 2131165232;
			
			public const int bt_refresh = 2131165233;
			
			public const int bt_settings = 2131165234;
			
			public const int btnAbort = 2131165235;
			
			public const int btnAccept = 2131165236;
			
			public const int btnAccess = 2131165237;
			
			public const int btnAdd = 2131165238;
			
			public const int btnAdvancedSettings = 2131165239;
			
			public const int btnAnnulla = 2131165240;
			
			public const int btnBack = 2131165241;
			
			public const int btnBarCopy = 2131165242;
			
			public const int btnBarCopyDone = 2131165243;
			
			public const int btnCancel = 2131165244;
			
			public const int btnCancelCopy = 2131165245;
			
			public const int btnCancelEdit = 2131165246;
			
			public const int btnCity = 2131165247;
			
			public const int btnConfigWifi = 2131165248;
			
			public const int btnConfigWifi2 = 2131165249;
			
			public const int btnContact = 2131165250;
			
			public const int btnContact2 = 2131165251;
			
			public const int btnCountry = 2131165252;
			
			public const int btnCurrencySettings = 2131165253;
			
			public const int btnDelete = 2131165254;
			
			public const int btnDeletePlant = 2131165255;
			
			public const int btnDemoButton = 2131165256;
			
			public const int btnEco = 2131165257;
			
			public const int btnEdit = 2131165258;
			
			public const int btnEditUserProfile = 2131165259;
			
			public const int btnEditVelis = 2131165260;
			
			public const int btnFirstAdminLevel = 2131165261;
			
			public const int btnFourthAdminLevel = 2131165262;
			
			public const int btnIgnore = 2131165263;
			
			public const int btnLogin = 2131165264;
			
			public const int btnLogout = 2131165265;
			
			public const int btnLostPass = 2131165266;
			
			public const int btnNext = 2131165267;
			
			public const int btnNotInList = 2131165268;
			
			public const int btnOk = 2131165269;
			
			public const int btnOnOff = 2131165270;
			
			public const int btnOperativeMode = 2131165271;
			
			public const int btnOperativeModeOff = 2131165272;
			
			public const int btnPower = 2131165273;
			
			public const int btnReconfig = 2131165274;
			
			public const int btnRefresh = 2131165275;
			
			public const int btnRefresh2 = 2131165276;
			
			public const int btnRegisterButton = 2131165277;
			
			public const int btnRemovePlant = 2131165278;
			
			public const int btnReset = 2131165279;
			
			public const int btnReset2 = 2131165280;
			
			public const int btnResetEco = 2131165281;
			
			public const int btnResetEnergyData = 2131165282;
			
			public const int btnResetMemory = 2131165283;
			
			public const int btnResetStats = 2131165284;
			
			public const int btnRetry = 2131165285;
			
			public const int btnSave = 2131165286;
			
			public const int btnSaveAsMy = 2131165287;
			
			public const int btnSaveCopy = 2131165288;
			
			public const int btnSaveEdit = 2131165289;
			
			public const int btnSaveTopBar = 2131165290;
			
			public const int btnScenari = 2131165291;
			
			public const int btnScenario = 2131165292;
			
			public const int btnsCopy = 2131165305;
			
			public const int btnSecondAdminLevel = 2131165293;
			
			public const int btnsEdit = 2131165306;
			
			public const int btnSendErrorReport = 2131165294;
			
			public const int btnSetLocation = 2131165295;
			
			public const int btnSettings = 2131165296;
			
			public const int btnShowerOne = 2131165298;
			
			public const int btnShowerTwo = 2131165299;
			
			public const int btnShowPassword = 2131165297;
			
			public const int btnThirdAdminLevel = 2131165300;
			
			public const int btnWithArrow = 2131165301;
			
			public const int btn_MultiPlantManagement = 2131165302;
			
			public const int btn_add = 2131165303;
			
			public const int btn_addVelis = 2131165304;
			
			public const int bullet0 = 2131165307;
			
			public const int bullet1 = 2131165308;
			
			public const int bullet2 = 2131165309;
			
			public const int bullet3 = 2131165310;
			
			public const int bullet4 = 2131165311;
			
			public const int button = 2131165312;
			
			public const int button1 = 2131165313;
			
			public const int button2 = 2131165314;
			
			public const int buttonAdd = 2131165315;
			
			public const int buttonContainer = 2131165316;
			
			public const int buttonMinus = 2131165317;
			
			public const int buttonMinusEndNight = 2131165318;
			
			public const int buttonMinusMaxTemp = 2131165319;
			
			public const int buttonMinusMinTemp = 2131165320;
			
			public const int buttonMinusStartNight = 2131165321;
			
			public const int buttonPlus = 2131165322;
			
			public const int buttonPlusEndNight = 2131165323;
			
			public const int buttonPlusMaxTemp = 2131165324;
			
			public const int buttonPlusMinTemp = 2131165325;
			
			public const int buttonPlusStartNight = 2131165326;
			
			public const int buttonSSID = 2131165327;
			
			public const int buttonScenario = 2131165328;
			
			public const int buttonsContainer = 2131165329;
			
			public const int buttonsGroup = 2131165330;
			
			public const int buttonsWrapper = 2131165331;
			
			public const int cancel_action = 2131165332;
			
			public const int cbAdmin1 = 2131165333;
			
			public const int cbAdmin2 = 2131165334;
			
			public const int cbCity = 2131165335;
			
			public const int cbCountry = 2131165336;
			
			public const int chart_day = 2131165337;
			
			public const int chart_month = 2131165338;
			
			public const int chart_week = 2131165339;
			
			public const int chart_year = 2131165340;
			
			public const int chkAntiCooling = 2131165341;
			
			public const int chkAntilegionella = 2131165342;
			
			public const int chkBoostPermanent = 2131165343;
			
			public const int chkDhcp = 2131165344;
			
			public const int chkNightMode = 2131165345;
			
			public const int chkNotifyOnError = 2131165346;
			
			public const int chkNotifyShowerReady = 2131165347;
			
			public const int chkNotifyTankWithCondense = 2131165348;
			
			public const int chkPreHeating = 2131165349;
			
			public const int chooseCurrencyLayout = 2131165350;
			
			public const int chronometer = 2131165351;
			
			public const int closeBtn = 2131165352;
			
			public const int cntButtonSSID = 2131165353;
			
			public const int cntCustomScenario = 2131165354;
			
			public const int cntScenarioButtons = 2131165355;
			
			public const int container = 2131165356;
			
			public const int containerBar = 2131165357;
			
			public const int containerButtons = 2131165358;
			
			public const int contentGroup = 2131165359;
			
			public const int coolingMinTemp = 2131165360;
			
			public const int cover1 = 2131165361;
			
			public const int cover2 = 2131165362;
			
			public const int dark = 2131165363;
			
			public const int Day = 2131165184;
			
			public const int day1 = 2131165364;
			
			public const int day1Label = 2131165365;
			
			public const int day2 = 2131165366;
			
			public const int day2Label = 2131165367;
			
			public const int day3 = 2131165368;
			
			public const int day3Label = 2131165369;
			
			public const int day4 = 2131165370;
			
			public const int day4Label = 2131165371;
			
			public const int day5 = 2131165372;
			
			public const int day5Label = 2131165373;
			
			public const int day6 = 2131165374;
			
			public const int day6Label = 2131165375;
			
			public const int day7 = 2131165376;
			
			public const int day7Label = 2131165377;
			
			public const int dayLabel = 2131165378;
			
			public const int dayWeek1 = 2131165379;
			
			public const int dayWeek2 = 2131165380;
			
			public const int dayWeek3 = 2131165381;
			
			public const int dayWeek4 = 2131165382;
			
			public const int dayWeek5 = 2131165383;
			
			public const int dayWeek6 = 2131165384;
			
			public const int dayWeek7 = 2131165385;
			
			public const int dayWeekLabel = 2131165386;
			
			public const int decrementTemperature = 2131165387;
			
			public const int defaultView = 2131165388;
			
			public const int deleteProgram = 2131165389;
			
			public const int derogaTempList = 2131165390;
			
			public const int derogaTemperature = 2131165391;
			
			public const int derogaTime = 2131165392;
			
			public const int derogaTimeList = 2131165393;
			
			public const int dhcpLayout = 2131165394;
			
			public const int doubleButton = 2131165395;
			
			public const int double_button_down_shower = 2131165396;
			
			public const int double_button_shower = 2131165397;
			
			public const int double_button_up_shower = 2131165398;
			
			public const int dynamicList = 2131165399;
			
			public const int electricCostUnit = 2131165400;
			
			public const int electricityCostLayout = 2131165401;
			
			public const int endNightMode = 2131165402;
			
			public const int end_padder = 2131165403;
			
			public const int end_time = 2131165404;
			
			public const int energytip = 2131165405;
			
			public const int errorBlock = 2131165406;
			
			public const int errorDisconnected = 2131165407;
			
			public const int errorMsgBoxTitle = 2131165408;
			
			public const int errorNoBlock = 2131165409;
			
			public const int error_icon = 2131165410;
			
			public const int fifty_person_shower = 2131165411;
			
			public const int fifty_shower = 2131165412;
			
			public const int firstMonthLabel = 2131165413;
			
			public const int firstNumDayMonthLabel = 2131165414;
			
			public const int first_person_shower = 2131165415;
			
			public const int first_progress_shower_disabled = 2131165416;
			
			public const int first_progress_shower_full = 2131165417;
			
			public const int first_progress_shower_in_progress = 2131165418;
			
			public const int first_shower = 2131165419;
			
			public const int footer = 2131165420;
			
			public const int forever = 2131165421;
			
			public const int fourth_person_shower = 2131165422;
			
			public const int fourth_progress_shower_disabled = 2131165423;
			
			public const int fourth_progress_shower_full = 2131165424;
			
			public const int fourth_progress_shower_in_progress = 2131165425;
			
			public const int fourth_shower = 2131165426;
			
			public const int frame1 = 2131165427;
			
			public const int frameLayout1 = 2131165428;
			
			public const int frameLayout2 = 2131165429;
			
			public const int frameLayout3 = 2131165430;
			
			public const int frameLayout4 = 2131165431;
			
			public const int frameLayout5 = 2131165432;
			
			public const int frameLayout6 = 2131165433;
			
			public const int frameLayout7 = 2131165434;
			
			public const int framesContainer = 2131165435;
			
			public const int googleThanks = 2131165436;
			
			public const int gwRegistrationFailLayout = 2131165437;
			
			public const int gwRegistrationLayout = 2131165438;
			
			public const int gwRegistrationSuccessLayout = 2131165439;
			
			public const int h_bar = 2131165440;
			
			public const int h_eighteen_nineteen = 2131165442;
			
			public const int h_eight_nine = 2131165441;
			
			public const int h_fourteen_fifteen = 2131165444;
			
			public const int h_four_five = 2131165443;
			
			public const int h_sixteen_seventeen = 2131165446;
			
			public const int h_six_seven = 2131165445;
			
			public const int h_ten_eleven = 2131165447;
			
			public const int h_twelve_thirteen = 2131165448;
			
			public const int h_twentyfour = 2131165450;
			
			public const int h_twentytwo_twentythree = 2131165451;
			
			public const int h_twenty_twentyone = 2131165449;
			
			public const int h_two_three = 2131165452;
			
			public const int h_zero_one = 2131165453;
			
			public const int headerGroup = 2131165454;
			
			public const int holiday_icon = 2131165455;
			
			public const int hour = 2131165456;
			
			public const int hour00 = 2131165457;
			
			public const int hour02 = 2131165458;
			
			public const int hour04 = 2131165459;
			
			public const int hour06 = 2131165460;
			
			public const int hour08 = 2131165461;
			
			public const int hour10 = 2131165462;
			
			public const int hour12 = 2131165463;
			
			public const int hour14 = 2131165464;
			
			public const int hour16 = 2131165465;
			
			public const int hour18 = 2131165466;
			
			public const int hour20 = 2131165467;
			
			public const int hour22 = 2131165468;
			
			public const int hours_popup = 2131165469;
			
			public const int hybrid = 2131165470;
			
			public const int icon = 2131165471;
			
			public const int icon_group = 2131165472;
			
			public const int icon_only = 2131165473;
			
			public const int imageView1 = 2131165474;
			
			public const int imgGwRegistration = 2131165475;
			
			public const int imgInfo = 2131165476;
			
			public const int incrementTemperature = 2131165477;
			
			public const int info = 2131165478;
			
			public const int insideEnergytip = 2131165479;
			
			public const int italic = 2131165480;
			
			public const int knobGroup = 2131165481;
			
			public const int labelPopup = 2131165482;
			
			public const int labelTemperature = 2131165483;
			
			public const int lastMonthLabel = 2131165484;
			
			public const int lastNumDayMonthLabel = 2131165485;
			
			public const int layout1 = 2131165486;
			
			public const int layoutButton = 2131165487;
			
			public const int layoutButtonSSID = 2131165488;
			
			public const int layoutForRadioButton = 2131165489;
			
			public const int layoutH00 = 2131165490;
			
			public const int layoutH03 = 2131165491;
			
			public const int layoutH06 = 2131165492;
			
			public const int layoutH09 = 2131165493;
			
			public const int layoutH12 = 2131165494;
			
			public const int layoutH15 = 2131165495;
			
			public const int layoutH18 = 2131165496;
			
			public const int layoutH21 = 2131165497;
			
			public const int lbAddress = 2131165498;
			
			public const int lbCap = 2131165499;
			
			public const int lbCheckInternetConnectionOffline48H = 2131165500;
			
			public const int lbCity = 2131165501;
			
			public const int lbCountry = 2131165502;
			
			public const int lbDevice = 2131165503;
			
			public const int lbHolidayUntil = 2131165504;
			
			public const int lbLoading = 2131165505;
			
			public const int lbNameScenario = 2131165506;
			
			public const int lbOffline = 2131165507;
			
			public const int lbOpenNetworkSettings = 2131165508;
			
			public const int lbPlease = 2131165509;
			
			public const int lbProvince = 2131165510;
			
			public const int lbRegion = 2131165511;
			
			public const int lbRemainingTime = 2131165512;
			
			public const int lbSerial = 2131165513;
			
			public const int lbWifiChange = 2131165514;
			
			public const int lbWifiChangeOffline48H = 2131165515;
			
			public const int lbWifiConfigured = 2131165516;
			
			public const int lb_chart_day = 2131165517;
			
			public const int lb_chart_month = 2131165518;
			
			public const int lb_chart_week = 2131165519;
			
			public const int lb_chart_year = 2131165520;
			
			public const int lb_day_chart_day = 2131165521;
			
			public const int lbisRetrievingInformationToOpenHomePage = 2131165522;
			
			public const int lblAccessPointNotFound = 2131165523;
			
			public const int lblChooseCurrency = 2131165524;
			
			public const int lblConfirmAssociation = 2131165525;
			
			public const int lblEmail = 2131165526;
			
			public const int lblInsertPlantData = 2131165527;
			
			public const int lblInsertWifiPassword = 2131165528;
			
			public const int lblInsertWifiPasswordLayout = 2131165529;
			
			public const int lblNameAndSurname = 2131165530;
			
			public const int lblRegistrationFail = 2131165531;
			
			public const int lblRegistrationSuccessful = 2131165532;
			
			public const int lblRequestWifiPermission = 2131165533;
			
			public const int lblSerialNumber = 2131165534;
			
			public const int lblSerialNumberWifi = 2131165535;
			
			public const int lblWaitingToDetectTheDevice = 2131165536;
			
			public const int light = 2131165537;
			
			public const int line = 2131165538;
			
			public const int line1 = 2131165539;
			
			public const int line3 = 2131165540;
			
			public const int linearLayout1 = 2131165541;
			
			public const int linearLayout11 = 2131165542;
			
			public const int linearLayout12 = 2131165543;
			
			public const int linearLayout13 = 2131165544;
			
			public const int linearLayout14 = 2131165545;
			
			public const int linearLayout2 = 2131165546;
			
			public const int linearLayout20 = 2131165547;
			
			public const int linearLayout29 = 2131165548;
			
			public const int linearLayout3 = 2131165549;
			
			public const int linearLayout30 = 2131165550;
			
			public const int linearLayout31 = 2131165551;
			
			public const int linearLayout32 = 2131165552;
			
			public const int linearLayout33 = 2131165553;
			
			public const int linearLayout4 = 2131165554;
			
			public const int linearLayout5 = 2131165555;
			
			public const int linearLayout6 = 2131165556;
			
			public const int linearLayout8 = 2131165557;
			
			public const int linearLayout9 = 2131165558;
			
			public const int linearLayoutSsids = 2131165559;
			
			public const int linearLayoutTop = 2131165560;
			
			public const int linearLayoutnotInList = 2131165561;
			
			public const int list = 2131165562;
			
			public const int loadingHomePageLayout = 2131165563;
			
			public const int mainLayout = 2131165564;
			
			public const int mainView = 2131165565;
			
			public const int main_box = 2131165566;
			
			public const int main_box_shower = 2131165567;
			
			public const int main_container = 2131165568;
			
			public const int main_view = 2131165569;
			
			public const int mapFrame = 2131165570;
			
			public const int mapWrapper = 2131165571;
			
			public const int mapsFragmentHost = 2131165572;
			
			public const int maxTemp = 2131165573;
			
			public const int media_actions = 2131165574;
			
			public const int minTemp = 2131165575;
			
			public const int minute_popup = 2131165576;
			
			public const int myViewPager1 = 2131165577;
			
			public const int my_tyme_bar = 2131165578;
			
			public const int nameTextEdit = 2131165579;
			
			public const int noBlockErrorDescription = 2131165580;
			
			public const int noBlockErrorFaultCode = 2131165581;
			
			public const int none = 2131165582;
			
			public const int normal = 2131165583;
			
			public const int notification_background = 2131165584;
			
			public const int notification_main_column = 2131165585;
			
			public const int notification_main_column_container = 2131165586;
			
			public const int offline48HLayout = 2131165587;
			
			public const int offlineLayout = 2131165588;
			
			public const int OkCancelButtons = 2131165185;
			
			public const int outerLinearLayout = 2131165589;
			
			public const int outerRelativeLayout = 2131165590;
			
			public const int pageIndicatorFrame = 2131165591;
			
			public const int parent_cnt1 = 2131165592;
			
			public const int place_autocomplete_clear_button = 2131165593;
			
			public const int place_autocomplete_powered_by_google = 2131165594;
			
			public const int place_autocomplete_prediction_primary_text = 2131165595;
			
			public const int place_autocomplete_prediction_secondary_text = 2131165596;
			
			public const int place_autocomplete_progress = 2131165597;
			
			public const int place_autocomplete_search_button = 2131165598;
			
			public const int place_autocomplete_search_input = 2131165599;
			
			public const int place_autocomplete_separator = 2131165600;
			
			public const int plantList = 2131165601;
			
			public const int plotViewDay = 2131165602;
			
			public const int plotViewDay_maxValue = 2131165603;
			
			public const int plotViewMonth = 2131165604;
			
			public const int plotViewMonth_maxValue = 2131165605;
			
			public const int plotViewWeek = 2131165606;
			
			public const int plotViewWeek_maxValue = 2131165607;
			
			public const int plotViewYear = 2131165608;
			
			public const int plotViewYear_maxValue = 2131165609;
			
			public const int popup_main = 2131165610;
			
			public const int powerButtonLayout = 2131165611;
			
			public const int ProgrammingtoogleFive = 2131165186;
			
			public const int ProgrammingtoogleFour = 2131165187;
			
			public const int ProgrammingtoogleOne = 2131165188;
			
			public const int ProgrammingtoogleThree = 2131165189;
			
			public const int ProgrammingtoogleTwo = 2131165190;
			
			public const int powerLayout = 2131165612;
			
			public const int progressBar = 2131165613;
			
			public const int progressBar1 = 2131165614;
			
			public const int progressBarLayout = 2131165615;
			
			public const int progress_loader = 2131165616;
			
			public const int radiusText = 2131165617;
			
			public const int rbAndrisEcoMode = 2131165618;
			
			public const int rbBoostMode = 2131165619;
			
			public const int rbDaily = 2131165620;
			
			public const int rbEcoMode = 2131165621;
			
			public const int rbEuro = 2131165622;
			
			public const int rbGreenMode = 2131165623;
			
			public const int rbGroupChartMode = 2131165624;
			
			public const int rbHolidayMode = 2131165625;
			
			public const int rbIMemoryMode = 2131165626;
			
			public const int rbKwh = 2131165627;
			
			public const int rbManu = 2131165628;
			
			public const int rbManualMode = 2131165629;
			
			public const int rbMonthly = 2131165630;
			
			public const int rbNight = 2131165631;
			
			public const int rbProg = 2131165632;
			
			public const int rbProgramMode = 2131165633;
			
			public const int rbSlpAutoOperativeMode = 2131165634;
			
			public const int rbSlpComfortOperativeMode = 2131165635;
			
			public const int rbSlpFastOperativeMode = 2131165636;
			
			public const int rbSlpGreenOperativeMode = 2131165637;
			
			public const int rbSlpHcHpOperativeMode = 2131165638;
			
			public const int rbVelisMode = 2131165639;
			
			public const int rbWeekly = 2131165640;
			
			public const int rbYearly = 2131165641;
			
			public const int relativeLayout1 = 2131165642;
			
			public const int relativeLayout2 = 2131165643;
			
			public const int relativeLayout5 = 2131165644;
			
			public const int relativeLayout6 = 2131165645;
			
			public const int relativeLayout7 = 2131165646;
			
			public const int relativeView1 = 2131165647;
			
			public const int resultsList = 2131165648;
			
			public const int right_icon = 2131165649;
			
			public const int right_side = 2131165650;
			
			public const int rootGroup = 2131165651;
			
			public const int satellite = 2131165652;
			
			public const int scenarioName = 2131165653;
			
			public const int scenario_name = 2131165654;
			
			public const int scenariosLayout = 2131165655;
			
			public const int scroll1 = 2131165656;
			
			public const int scrollView1 = 2131165657;
			
			public const int scrollViewContainer = 2131165658;
			
			public const int search_button = 2131165660;
			
			public const int searchWrapper = 2131165659;
			
			public const int second_person_shower = 2131165661;
			
			public const int second_progress_shower_disabled = 2131165662;
			
			public const int second_progress_shower_full = 2131165663;
			
			public const int second_progress_shower_in_progress = 2131165664;
			
			public const int second_shower = 2131165665;
			
			public const int seekArc = 2131165666;
			
			public const int seekBar = 2131165667;
			
			public const int seekBar1 = 2131165668;
			
			public const int seekBarWrapper = 2131165669;
			
			public const int serialNumber = 2131165670;
			
			public const int setHour = 2131165671;
			
			public const int setHourDown = 2131165672;
			
			public const int setHourUp = 2131165673;
			
			public const int setValue = 2131165674;
			
			public const int showersFrame = 2131165675;
			
			public const int showersGroup = 2131165676;
			
			public const int slpAutoOperativeMode = 2131165677;
			
			public const int slpComfortOperativeMode = 2131165678;
			
			public const int slpFastOperativeMode = 2131165679;
			
			public const int slpGreenOperativeMode = 2131165680;
			
			public const int slpHcHpOperativeMode = 2131165681;
			
			public const int spChooseCurrency = 2131165682;
			
			public const int spWepAuth = 2131165683;
			
			public const int spWifiAuth = 2131165684;
			
			public const int space = 2131165685;
			
			public const int spinnerSet = 2131165686;
			
			public const int spinnerlayout = 2131165687;
			
			public const int ssidAndSpinnerLayout = 2131165688;
			
			public const int standard = 2131165689;
			
			public const int startNightMode = 2131165690;
			
			public const int start_time = 2131165691;
			
			public const int status_bar_latest_event_content = 2131165692;
			
			public const int subHeader = 2131165693;
			
			public const int suggestionText = 2131165694;
			
			public const int tableRow1 = 2131165695;
			
			public const int tempLeft = 2131165696;
			
			public const int tempRight = 2131165697;
			
			public const int temperatureList = 2131165698;
			
			public const int temperature_indicator = 2131165699;
			
			public const int temperature_safe_indicator = 2131165700;
			
			public const int terrain = 2131165701;
			
			public const int text = 2131165702;
			
			public const int text2 = 2131165703;
			
			public const int textMessage = 2131165704;
			
			public const int textView1 = 2131165705;
			
			public const int textView111 = 2131165706;
			
			public const int textView2 = 2131165707;
			
			public const int textView3 = 2131165708;
			
			public const int textView4 = 2131165709;
			
			public const int textView5 = 2131165710;
			
			public const int textView6 = 2131165711;
			
			public const int textView7 = 2131165712;
			
			public const int textView8 = 2131165713;
			
			public const int textView9 = 2131165714;
			
			public const int third_person_shower = 2131165715;
			
			public const int third_progress_shower_disabled = 2131165716;
			
			public const int third_progress_shower_full = 2131165717;
			
			public const int third_progress_shower_in_progress = 2131165718;
			
			public const int third_shower = 2131165719;
			
			public const int time = 2131165720;
			
			public const int timeList = 2131165721;
			
			public const int time_bar_cnt1 = 2131165722;
			
			public const int time_bar_cnt2 = 2131165723;
			
			public const int time_bar_cnt3 = 2131165724;
			
			public const int time_bar_cnt4 = 2131165725;
			
			public const int time_bar_cnt5 = 2131165726;
			
			public const int time_bar_cnt6 = 2131165727;
			
			public const int time_bar_cnt7 = 2131165728;
			
			public const int title = 2131165729;
			
			public const int titleMessage = 2131165730;
			
			public const int topBar = 2131165731;
			
			public const int transparentLayer = 2131165732;
			
			public const int trash = 2131165733;
			
			public const int txtAddress = 2131165734;
			
			public const int txtAdmin1 = 2131165735;
			
			public const int txtAdmin2 = 2131165736;
			
			public const int txtCity = 2131165737;
			
			public const int txtContactUsForMoreOption = 2131165738;
			
			public const int txtContactUsToRegister = 2131165739;
			
			public const int txtContext = 2131165740;
			
			public const int txtCountry = 2131165741;
			
			public const int txtCurrencyTitle = 2131165742;
			
			public const int txtDns = 2131165743;
			
			public const int txtEditPlantTitle = 2131165744;
			
			public const int txtEditTemperatureTitle = 2131165745;
			
			public const int txtElectricCost = 2131165746;
			
			public const int txtGateway = 2131165747;
			
			public const int txtHiddenNetwork = 2131165748;
			
			public const int txtHolidayTitle = 2131165749;
			
			public const int txtKnowApplication = 2131165750;
			
			public const int txtMobilePhoneNumber = 2131165751;
			
			public const int txtMsg = 2131165752;
			
			public const int txtName = 2131165753;
			
			public const int txtNetworkMask = 2131165754;
			
			public const int txtNickname = 2131165755;
			
			public const int txtPhoneNumber = 2131165756;
			
			public const int txtPostalCode = 2131165757;
			
			public const int txtProductVideo = 2131165758;
			
			public const int txtPwd = 2131165759;
			
			public const int txtSaveScenarioTitle = 2131165760;
			
			public const int txtSecMail = 2131165761;
			
			public const int txtSerialNumber = 2131165762;
			
			public const int txtSettingsTitle = 2131165763;
			
			public const int txtSsid = 2131165764;
			
			public const int txtSurname = 2131165765;
			
			public const int txtTitle = 2131165766;
			
			public const int txtUserDisplayName = 2131165767;
			
			public const int txtUserMail = 2131165768;
			
			public const int txtUsr = 2131165769;
			
			public const int txtVideoTutorial = 2131165770;
			
			public const int txtWifiPassword = 2131165771;
			
			public const int upperLayout = 2131165772;
			
			public const int value_popup = 2131165773;
			
			public const int velisAddress = 2131165774;
			
			public const int velisName = 2131165775;
			
			public const int verticalBar = 2131165776;
			
			public const int view1 = 2131165777;
			
			public const int view2 = 2131165778;
			
			public const int view5 = 2131165779;
			
			public const int view6 = 2131165780;
			
			public const int warnMsgBoxTitle = 2131165781;
			
			public const int webView1 = 2131165782;
			
			public const int webViewHost = 2131165783;
			
			public const int wide = 2131165784;
			
			public const int widgetBar = 2131165785;
			
			public const int widgetSearchBar = 2131165786;
			
			public const int wifiSettings = 2131165787;
			
			public const int wizStepContainer = 2131165788;
			
			public const int ActionButtonContainerLayout = 2131165789;
			
			public const int AddButton = 2131165790;
			
			public const int AddHour_1 = 2131165791;
			
			public const int AddMinute_1 = 2131165792;
			
			public const int AddingNuovoVelisBtn = 2131165793;
			
			public const int AntiLegionellaIcon = 2131165794;
			
			public const int AntiLegionellaImage = 2131165795;
			
			public const int AvailableVersionTextView = 2131165796;
			
			public const int BoostModeButton = 2131165797;
			
			public const int Bt_Setting_Hour_First = 2131165798;
			
			public const int Bt_Setting_Hour_Five = 2131165799;
			
			public const int Bt_Setting_Hour_Four = 2131165800;
			
			public const int Bt_Setting_Hour_Second = 2131165801;
			
			public const int Bt_Setting_Hour_Three = 2131165802;
			
			public const int BtnWeekProgSaveAsMyScenario = 2131165803;
			
			public const int BtnWeekProgScenariosMenu = 2131165804;
			
			public const int BtnWorkbarButtonCancelEdit = 2131165805;
			
			public const int BtnWorkbarButtonSaveEdit = 2131165806;
			
			public const int ButtonShower1 = 2131165807;
			
			public const int ButtonShower2 = 2131165808;
			
			public const int CustomScenariosFragmentContainer = 2131165809;
			
			public const int DatePickerTxt = 2131165810;
			
			public const int DecrementButton = 2131165811;
			
			public const int DeleteButton = 2131165812;
			
			public const int EcoModeButton = 2131165813;
			
			public const int EcoModeButtonAqua = 2131165814;
			
			public const int EnergySaveButton = 2131165815;
			
			public const int FormatTemperature = 2131165816;
			
			public const int GreenModeButton = 2131165817;
			
			public const int HolidaysButton = 2131165818;
			
			public const int Hour_Setting_First_Setting = 2131165819;
			
			public const int Hour_Setting_Second_Setting = 2131165820;
			
			public const int ImemoryModeButton = 2131165821;
			
			public const int IncrementButton = 2131165822;
			
			public const int KnobButtonsContainer = 2131165823;
			
			public const int KnobGroup = 2131165824;
			
			public const int LayoutRoot = 2131165825;
			
			public const int LearningButton = 2131165826;
			
			public const int MBB_Context = 2131165827;
			
			public const int MBB_ErrorIcon = 2131165828;
			
			public const int MBB_InformationIcon = 2131165829;
			
			public const int MBB_PageIndicatorContainer = 2131165830;
			
			public const int MBB_RefreshIcon = 2131165831;
			
			public const int MBB_SettingsIcon = 2131165832;
			
			public const int ManualModeButton = 2131165833;
			
			public const int MapLayout = 2131165834;
			
			public const int MapsFragment_AddressLine1 = 2131165835;
			
			public const int MapsFragment_AddressLine2 = 2131165836;
			
			public const int MapsFragment_AddressLine3 = 2131165837;
			
			public const int MapsFragment_FragmentArea = 2131165838;
			
			public const int MapsFragment_RadiusSeekbar = 2131165839;
			
			public const int MapsFragment_RadiusSeekbarTexts = 2131165840;
			
			public const int MapsFragment_SatelliteButton = 2131165841;
			
			public const int MapsFragment_SearchWrapper = 2131165842;
			
			public const int MapsFragment_SeekBarWrapper = 2131165843;
			
			public const int MapsFragment_SubHeader = 2131165844;
			
			public const int MapsFragment_SuggestionTitle = 2131165845;
			
			public const int ModeButtonGroup = 2131165846;
			
			public const int NumShowersPannel = 2131165847;
			
			public const int OnOffToggleButton = 2131165848;
			
			public const int PageIndicator_Bullet1 = 2131165849;
			
			public const int PageIndicator_Bullet2 = 2131165850;
			
			public const int PageIndicator_Bullet3 = 2131165851;
			
			public const int PageIndicator_Bullet4 = 2131165852;
			
			public const int PageIndicator_Bullet5 = 2131165853;
			
			public const int PowerOption = 2131165854;
			
			public const int ProgramModeButton = 2131165855;
			
			public const int RLayoutWeekProg = 2131165856;
			
			public const int RLayoutWorkbar_EditTime = 2131165857;
			
			public const int RememberMeButton = 2131165858;
			
			public const int ResetButton = 2131165859;
			
			public const int SaveButton = 2131165860;
			
			public const int SaveScenarioButtonsLayout = 2131165861;
			
			public const int SaveScenarioLayout = 2131165862;
			
			public const int ScheduledShowersLayout = 2131165863;
			
			public const int SeAdvSettings_BtnBack = 2131165864;
			
			public const int SeAdvSettings_BtnRemovePlant = 2131165865;
			
			public const int SeAdvSettings_BtnResetMemory = 2131165866;
			
			public const int SeAdvSettings_BtnResetStats = 2131165867;
			
			public const int SeAdvSettings_BtnSave = 2131165868;
			
			public const int SeAdvSettings_ChkAntiCooling = 2131165869;
			
			public const int SeAdvSettings_ChkAntilegionella = 2131165870;
			
			public const int SeAdvSettings_ChkBoostPermanent = 2131165871;
			
			public const int SeAdvSettings_ChkNightMode = 2131165872;
			
			public const int SeAdvSettings_CoolingMinTemperatureUnit = 2131165873;
			
			public const int SeAdvSettings_EndNightModeUnit = 2131165874;
			
			public const int SeAdvSettings_MainView = 2131165875;
			
			public const int SeAdvSettings_StartNightModeUnit = 2131165876;
			
			public const int SeAdvSettings_TxtCoolingMinTemperature = 2131165877;
			
			public const int SeAdvSettings_TxtEndNightMode = 2131165878;
			
			public const int SeAdvSettings_TxtMaxTemp = 2131165879;
			
			public const int SeAdvSettings_TxtStartNightMode = 2131165880;
			
			public const int SeekBarKnob = 2131165881;
			
			public const int SeekBarPi = 2131165882;
			
			public const int Shower12Indicators = 2131165883;
			
			public const int Shower1Button = 2131165884;
			
			public const int Shower2Button = 2131165885;
			
			public const int SlpAdvSettingsActivity_BtnBack = 2131165886;
			
			public const int SlpAdvSettingsActivity_BtnRemovePlant = 2131165887;
			
			public const int SlpAdvSettingsActivity_BtnResetMemory = 2131165888;
			
			public const int SlpAdvSettingsActivity_BtnResetStats = 2131165889;
			
			public const int SlpAdvSettingsActivity_BtnSave = 2131165890;
			
			public const int SlpAdvSettingsActivity_ChkAntilegionella = 2131165891;
			
			public const int SlpAdvSettingsActivity_ChkPreHeating = 2131165892;
			
			public const int SlpAdvSettingsActivity_MainView = 2131165893;
			
			public const int SlpAdvSettingsActivity_PopupMaxTemp = 2131165894;
			
			public const int SlpAdvSettingsActivity_PopupMinTemp = 2131165895;
			
			public const int SubHour_1 = 2131165896;
			
			public const int SubMinute_1 = 2131165897;
			
			public const int TVScenarios = 2131165898;
			
			public const int TVWeekProg_SummerTemp = 2131165899;
			
			public const int TVWeekProg_WinterTemp = 2131165900;
			
			public const int Text = 2131165901;
			
			public const int TextLine = 2131165902;
			
			public const int Title = 2131165903;
			
			public const int ToggleOnOff = 2131165904;
			
			public const int TopLayout = 2131165905;
			
			public const int TpResetCounterButton = 2131165906;
			
			public const int WaitDialog_TextView = 2131165907;
			
			public const int WiFiCfgKeyboard = 2131165908;
			
			public const int Yes = 2131165909;
			
			public const int anti_legionella_icon = 2131165910;
			
			public const int bottomBarArea = 2131165911;
			
			public const int btNo = 2131165912;
			
			public const int btYes = 2131165913;
			
			public const int btnCloseActivity = 2131165914;
			
			public const int btnDaily = 2131165915;
			
			public const int btnDisconnect = 2131165916;
			
			public const int btnMan_1 = 2131165917;
			
			public const int btnMan_2 = 2131165918;
			
			public const int btnMan_3 = 2131165919;
			
			public const int btnMan_4 = 2131165920;
			
			public const int btnMinus_Grade = 2131165921;
			
			public const int btnNight = 2131165922;
			
			public const int btnOpenWiFiSettings = 2131165923;
			
			public const int btnPlaceholder = 2131165924;
			
			public const int btnPlus_Grade = 2131165925;
			
			public const int btnReportError = 2131165926;
			
			public const int btnShower_1 = 2131165927;
			
			public const int btnShower_2 = 2131165928;
			
			public const int btnShower_3 = 2131165929;
			
			public const int btnShower_4 = 2131165930;
			
			public const int btn_Login = 2131165931;
			
			public const int btn_LoginDemo = 2131165932;
			
			public const int btn_LostPwd = 2131165933;
			
			public const int btn_Register = 2131165934;
			
			public const int btn_back = 2131165935;
			
			public const int btn_blackArrow = 2131165936;
			
			public const int btn_edit_currency = 2131165937;
			
			public const int btn_edit_user_profile_save = 2131165938;
			
			public const int btn_edit_velis_name = 2131165939;
			
			public const int btn_help_center = 2131165940;
			
			public const int btn_multiplant_management = 2131165941;
			
			public const int btn_none_state_1 = 2131165942;
			
			public const int btn_none_state_2 = 2131165943;
			
			public const int btn_none_state_4 = 2131165944;
			
			public const int btn_product_help_center = 2131165945;
			
			public const int btn_product_information_admin_level_first = 2131165946;
			
			public const int btn_product_information_admin_level_second = 2131165947;
			
			public const int btn_product_information_city = 2131165948;
			
			public const int btn_product_information_country = 2131165949;
			
			public const int btn_product_information_save = 2131165950;
			
			public const int btn_save = 2131165951;
			
			public const int btn_set_Info = 2131165952;
			
			public const int btn_set_location = 2131165953;
			
			public const int btn_set_params = 2131165954;
			
			public const int btn_sub = 2131165955;
			
			public const int btnview_scenarios = 2131165956;
			
			public const int buttonCancel = 2131165957;
			
			public const int buttonOk = 2131165958;
			
			public const int button_clear = 2131165959;
			
			public const int button_copy_apply_copy = 2131165960;
			
			public const int button_day = 2131165961;
			
			public const int cancelBtn = 2131165962;
			
			public const int cancel_button = 2131165963;
			
			public const int centerArea = 2131165964;
			
			public const int chkEco = 2131165965;
			
			public const int chk_CondenseTank = 2131165966;
			
			public const int chk_OnError = 2131165967;
			
			public const int chk_ReadyShower = 2131165968;
			
			public const int choosePlantActivity_brandContainer = 2131165969;
			
			public const int choosePlantActivity_ivBack = 2131165970;
			
			public const int clearButton = 2131165971;
			
			public const int comfort_label = 2131165972;
			
			public const int communicationErrorActivity_btnConfig = 2131165973;
			
			public const int communicationErrorActivity_btnConfigSerial = 2131165974;
			
			public const int communicationErrorActivity_btnRefresh = 2131165975;
			
			public const int communicationErrorActivity_btnRefreshSerial = 2131165976;
			
			public const int communicationErrorActivity_gatewayOfflineVersion = 2131165977;
			
			public const int communicationErrorActivity_gatewayOfflineVersionSerial = 2131165978;
			
			public const int communicationErrorActivity_genericVersion = 2131165979;
			
			public const int communicationErrorActivity_menu = 2131165980;
			
			public const int communicationErrorActivity_tvSubtitle = 2131165981;
			
			public const int communicationErrorActivity_tvTitle = 2131165982;
			
			public const int containerShower1 = 2131165983;
			
			public const int containerShower2 = 2131165984;
			
			public const int containerShower3 = 2131165985;
			
			public const int containerShower4 = 2131165986;
			
			public const int containerShower5 = 2131165987;
			
			public const int containerShower_1 = 2131165988;
			
			public const int containerShower_2 = 2131165989;
			
			public const int containerShower_3 = 2131165990;
			
			public const int containerShower_4 = 2131165991;
			
			public const int content_wizard = 2131165992;
			
			public const int control = 2131165993;
			
			public const int ctrlPager = 2131165994;
			
			public const int currencySettingsAction_goBackImage = 2131165995;
			
			public const int day0_timebar_container = 2131165996;
			
			public const int day1_timebar_container = 2131165997;
			
			public const int day2_timebar_container = 2131165998;
			
			public const int day3_timebar_container = 2131165999;
			
			public const int day4_timebar_container = 2131166000;
			
			public const int day5_timebar_container = 2131166001;
			
			public const int day6_timebar_container = 2131166002;
			
			public const int dayChart = 2131166003;
			
			public const int dayLayout1 = 2131166004;
			
			public const int dayLayout2 = 2131166005;
			
			public const int dayLayout3 = 2131166006;
			
			public const int dayLayout4 = 2131166007;
			
			public const int dayLayout5 = 2131166008;
			
			public const int dayLayout6 = 2131166009;
			
			public const int dayLayout7 = 2131166010;
			
			public const int dayProg_addSliceButton = 2131166011;
			
			public const int dayProg_cancelButton = 2131166012;
			
			public const int dayProg_daySliceTable = 2131166013;
			
			public const int dayProg_saveButton = 2131166014;
			
			public const int dayProg_scenariosButton = 2131166015;
			
			public const int dayProg_titleText = 2131166016;
			
			public const int decrementButton = 2131166020;
			
			public const int deleteImageButton = 2131166021;
			
			public const int dhwtemp_list = 2131166022;
			
			public const int dialog_error_title = 2131166023;
			
			public const int dialog_root = 2131166024;
			
			public const int dialog_slps_title = 2131166025;
			
			public const int dialog_title = 2131166026;
			
			public const int dialog_warning_title = 2131166027;
			
			public const int doneBtn = 2131166028;
			
			public const int econ_label = 2131166029;
			
			public const int electricityCostUnit = 2131166030;
			
			public const int fragment = 2131166031;
			
			public const int fragmentSelectOperativeMode_relComfort = 2131166032;
			
			public const int fragmentSelectOperativeMode_relEco = 2131166033;
			
			public const int fragmentSelectOperativeMode_relInversion = 2131166034;
			
			public const int fragmentSelectOperativeMode_relPlus = 2131166035;
			
			public const int fragmentSelectOperativeMode_reliComfort = 2131166036;
			
			public const int gTop0 = 2131166037;
			
			public const int gTop1 = 2131166038;
			
			public const int gTop2 = 2131166039;
			
			public const int gTop3 = 2131166040;
			
			public const int gTop4 = 2131166041;
			
			public const int gTop5 = 2131166042;
			
			public const int gTop6 = 2131166043;
			
			public const int global_error_background = 2131166044;
			
			public const int global_error_icon = 2131166045;
			
			public const int hcl10_btn_arrow_down_hour = 2131166046;
			
			public const int hcl10_btn_arrow_down_minute = 2131166047;
			
			public const int hcl10_btn_arrow_up_hour = 2131166048;
			
			public const int hcl10_btn_arrow_up_minute = 2131166049;
			
			public const int hcl10_btn_delete = 2131166050;
			
			public const int hcl10_tb_shower_1 = 2131166051;
			
			public const int hcl10_tb_shower_2 = 2131166052;
			
			public const int hcl10_tb_shower_3 = 2131166053;
			
			public const int hcl10_tb_shower_4 = 2131166054;
			
			public const int hcl10_tv_hour = 2131166055;
			
			public const int hcl10_tv_minute = 2131166056;
			
			public const int holidayAction_goBackImage = 2131166057;
			
			public const int holidayListView = 2131166058;
			
			public const int holidayTitleTextView = 2131166059;
			
			public const int holiday_until = 2131166060;
			
			public const int hourSeparator = 2131166061;
			
			public const int imageLogin = 2131166062;
			
			public const int imageViewDeleteScenario = 2131166063;
			
			public const int imgBarAnim_1 = 2131166064;
			
			public const int imgBarAnim_2 = 2131166065;
			
			public const int imgBarAnim_3 = 2131166066;
			
			public const int imgBarAnim_4 = 2131166067;
			
			public const int imgBarOff_1 = 2131166068;
			
			public const int imgBarOff_2 = 2131166069;
			
			public const int imgBarOff_3 = 2131166070;
			
			public const int imgBarOff_4 = 2131166071;
			
			public const int imgBarOn_1 = 2131166072;
			
			public const int imgBarOn_2 = 2131166073;
			
			public const int imgBarOn_3 = 2131166074;
			
			public const int imgBarOn_4 = 2131166075;
			
			public const int imgMan1 = 2131166076;
			
			public const int imgMan2 = 2131166077;
			
			public const int imgMan3 = 2131166078;
			
			public const int imgMan4 = 2131166079;
			
			public const int imgMan5 = 2131166080;
			
			public const int imgShower1 = 2131166081;
			
			public const int imgShower2 = 2131166082;
			
			public const int imgShower3 = 2131166083;
			
			public const int imgShower4 = 2131166084;
			
			public const int imgShower5 = 2131166085;
			
			public const int incrementButton = 2131166086;
			
			public const int item_endTimeText = 2131166087;
			
			public const int item_startTimeText = 2131166088;
			
			public const int ivBack = 2131166089;
			
			public const int iv_Grade = 2131166090;
			
			public const int knobButtonsContainer = 2131166091;
			
			public const int knobSeekArc = 2131166092;
			
			public const int lab_none_state_2_error_part1 = 2131166093;
			
			public const int lab_none_state_2_error_part2 = 2131166094;
			
			public const int lab_none_state_3_error_part1 = 2131166095;
			
			public const int lab_none_state_3_error_part2 = 2131166096;
			
			public const int layout_none_state_one = 2131166097;
			
			public const int layout_none_state_tree = 2131166098;
			
			public const int layout_none_state_two = 2131166099;
			
			public const int lbTemperature = 2131166100;
			
			public const int lin_main = 2131166101;
			
			public const int linearLayout00 = 2131166102;
			
			public const int linearLayout02 = 2131166103;
			
			public const int linearLayout04 = 2131166104;
			
			public const int linearLayout06 = 2131166105;
			
			public const int linearLayout08 = 2131166106;
			
			public const int linearLayout10 = 2131166107;
			
			public const int linearLayout16 = 2131166108;
			
			public const int linearLayout18 = 2131166109;
			
			public const int linearLayout22 = 2131166110;
			
			public const int linearLayout24 = 2131166111;
			
			public const int linkSkipWiFiConfig = 2131166112;
			
			public const int llPlant = 2131166113;
			
			public const int llValues = 2131166114;
			
			public const int ll_main = 2131166115;
			
			public const int mainContainer = 2131166116;
			
			public const int mainGrid = 2131166117;
			
			public const int mainlayout = 2131166118;
			
			public const int minusAmico = 2131166119;
			
			public const int montegratis_knob_group = 2131166120;
			
			public const int monthChart = 2131166121;
			
			public const int navIcon = 2131166122;
			
			public const int noDhcpLayout = 2131166123;
			
			public const int notInListButton = 2131166124;
			
			public const int on_off_button = 2131166125;
			
			public const int oneWeekProgMainView_day0_container = 2131166126;
			
			public const int oneWeekProgMainView_day0_label = 2131166127;
			
			public const int oneWeekProgMainView_day1_container = 2131166128;
			
			public const int oneWeekProgMainView_day1_label = 2131166129;
			
			public const int oneWeekProgMainView_day2_container = 2131166130;
			
			public const int oneWeekProgMainView_day2_label = 2131166131;
			
			public const int oneWeekProgMainView_day3_container = 2131166132;
			
			public const int oneWeekProgMainView_day3_label = 2131166133;
			
			public const int oneWeekProgMainView_day4_container = 2131166134;
			
			public const int oneWeekProgMainView_day4_label = 2131166135;
			
			public const int oneWeekProgMainView_day5_container = 2131166136;
			
			public const int oneWeekProgMainView_day5_label = 2131166137;
			
			public const int oneWeekProgMainView_day6_container = 2131166138;
			
			public const int oneWeekProgMainView_day6_label = 2131166139;
			
			public const int operation_modifier_boost = 2131166140;
			
			public const int operation_modifier_holidaycountdown = 2131166141;
			
			public const int operation_modifier_modemanual = 2131166142;
			
			public const int operation_modifier_modeprog = 2131166143;
			
			public const int operation_modifier_opmode = 2131166144;
			
			public const int operation_modifier_opmode_off = 2131166145;
			
			public const int p10_btn_copy = 2131166146;
			
			public const int p10_btn_copy_me = 2131166147;
			
			public const int p10_btn_day_week = 2131166148;
			
			public const int p10_btn_paste = 2131166149;
			
			public const int p10_rtl_top = 2131166150;
			
			public const int p110_btn_cancel = 2131166151;
			
			public const int p110_btn_ok = 2131166152;
			
			public const int p110_ll_hour1 = 2131166153;
			
			public const int p110_ll_hour2 = 2131166154;
			
			public const int p110_tv_day_of_week = 2131166155;
			
			public const int plotView_dayChart = 2131166156;
			
			public const int plotView_monthChart = 2131166157;
			
			public const int plotView_weekChart = 2131166158;
			
			public const int plotView_yearChart = 2131166159;
			
			public const int plusAmico = 2131166160;
			
			public const int pnlapply = 2131166161;
			
			public const int pnlapply_copy = 2131166162;
			
			public const int programmingHour = 2131166163;
			
			public const int programmingMinutes = 2131166164;
			
			public const int progress_bar = 2131166165;
			
			public const int rbCurrency = 2131166166;
			
			public const int rbPollGrop = 2131166167;
			
			public const int resultList = 2131166168;
			
			public const int rootLayout = 2131166169;
			
			public const int rtr110_main = 2131166170;
			
			public const int safeTemperatureIndicatorIcon = 2131166171;
			
			public const int saveScenarioView = 2131166172;
			
			public const int saveScenarioView_nameEdit = 2131166173;
			
			public const int saveScenarioView_saveButton = 2131166174;
			
			public const int searchInput = 2131166175;
			
			public const int segment_0 = 2131166176;
			
			public const int segment_1 = 2131166177;
			
			public const int segment_2 = 2131166178;
			
			public const int segment_3 = 2131166179;
			
			public const int segment_4 = 2131166180;
			
			public const int segment_5 = 2131166181;
			
			public const int segment_6 = 2131166182;
			
			public const int segment_7 = 2131166183;
			
			public const int settings = 2131166184;
			
			public const int settings_ll = 2131166185;
			
			public const int showersFrag = 2131166186;
			
			public const int site_address_editText = 2131166187;
			
			public const int site_admin1_spinner = 2131166188;
			
			public const int site_admin2_spinner = 2131166189;
			
			public const int site_admin3_spinner = 2131166190;
			
			public const int site_city_spinner = 2131166191;
			
			public const int site_country_spinner = 2131166192;
			
			public const int site_geonameId_spinner = 2131166193;
			
			public const int site_nickname_editText = 2131166194;
			
			public const int slpsScenariosContainer = 2131166195;
			
			public const int storefrontLink = 2131166196;
			
			public const int temp_View = 2131166197;
			
			public const int temperatureListDialog_container = 2131166198;
			
			public const int temperatureListDialog_titleText = 2131166199;
			
			public const int textEnergyTipLink = 2131166200;
			
			public const int textEnergyTipLink1 = 2131166201;
			
			public const int textEnergyTipLink2 = 2131166202;
			
			public const int textEnergyTipText = 2131166203;
			
			public const int textEnergyTipText2 = 2131166204;
			
			public const int textPwdLogin = 2131166205;
			
			public const int textUsrLogin = 2131166206;
			
			public const int textView_maxValueDay = 2131166207;
			
			public const int textView_maxValueMonth = 2131166208;
			
			public const int textView_maxValueWeek = 2131166209;
			
			public const int textView_maxValueYear = 2131166210;
			
			public const int textView_todayDate = 2131166211;
			
			public const int textview00 = 2131166212;
			
			public const int timeProgrammingLayout = 2131166213;
			
			public const int time_selector_list = 2131166214;
			
			public const int title_back_btn = 2131166215;
			
			public const int toggleButtonLastDay = 2131166216;
			
			public const int toggleButtonLastMonth = 2131166217;
			
			public const int toggleButtonLastWeek = 2131166218;
			
			public const int toggleButtonLastYear = 2131166219;
			
			public const int toggleButtonScenarioFragment = 2131166220;
			
			public const int topSaveNewScenarioButton = 2131166221;
			
			public const int topbar_backArrow = 2131166222;
			
			public const int tvAlert = 2131166223;
			
			public const int tvMessage = 2131166224;
			
			public const int tv_pumpModeTitle_ut = 2131166225;
			
			public const int txbElectricityCost = 2131166226;
			
			public const int txtCAP = 2131166227;
			
			public const int txtChartBottom0 = 2131166228;
			
			public const int txtChartBottom1 = 2131166229;
			
			public const int txtChartBottom10 = 2131166230;
			
			public const int txtChartBottom11 = 2131166231;
			
			public const int txtChartBottom2 = 2131166232;
			
			public const int txtChartBottom3 = 2131166233;
			
			public const int txtChartBottom4 = 2131166234;
			
			public const int txtChartBottom5 = 2131166235;
			
			public const int txtChartBottom6 = 2131166236;
			
			public const int txtChartBottom7 = 2131166237;
			
			public const int txtChartBottom8 = 2131166238;
			
			public const int txtChartBottom9 = 2131166239;
			
			public const int txtEditPlantNameValue = 2131166240;
			
			public const int txtGatewaySerial = 2131166241;
			
			public const int txtHeader = 2131166242;
			
			public const int txtProvince = 2131166243;
			
			public const int txtRegion = 2131166244;
			
			public const int txt_edit_user_profile_mail = 2131166245;
			
			public const int txt_edit_user_profile_mobile = 2131166246;
			
			public const int txt_edit_user_profile_name = 2131166247;
			
			public const int txt_edit_user_profile_number = 2131166248;
			
			public const int txt_edit_user_profile_senmail = 2131166249;
			
			public const int txt_edit_user_profile_surname = 2131166250;
			
			public const int txt_product_information_address = 2131166251;
			
			public const int txt_product_information_nickname = 2131166252;
			
			public const int value = 2131166253;
			
			public const int webview1 = 2131166254;
			
			public const int weekChart = 2131166255;
			
			public const int weekDayText = 2131166256;
			
			public const int weekprog_list_title = 2131166257;
			
			public const int wizContentLayout = 2131166258;
			
			public const int wprog_cancel = 2131166259;
			
			public const int wprog_save_edit = 2131166260;
			
			public const int yearChart = 2131166261;
			
			public const int MedAdvSettings_BtnBack = 2131166262;
			
			public const int MedAdvSettings_BtnSave = 2131166263;
			
			public const int MedAdvSettings_ChkAntilegionella = 2131166264;
			
			public const int MedAdvSettings_MainView = 2131166265;
			
			public const int MedAdvSettings_TxtMaxTemp = 2131166266;
			
			public const int btnHoursAdd = 2131166267;
			
			public const int btnHoursSub = 2131166268;
			
			public const int btnMinutesAdd = 2131166269;
			
			public const int btnMinutesSub = 2131166270;
			
			public const int hoursValue = 2131166271;
			
			public const int minutesValue = 2131166272;
			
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
			
			public const int cancel_button_image_alpha = 2131230720;
			
			public const int google_play_services_version = 2131230721;
			
			public const int slide_anim_duration = 2131230722;
			
			public const int status_bar_notification_info_maxnum = 2131230723;
			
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
			
			public const int adv_settings_activity = 2131296256;
			
			public const int andris_energy_tips_fragment = 2131296257;
			
			public const int andris_programming_popup = 2131296258;
			
			public const int andris_programming_sethour = 2131296259;
			
			public const int andris_showers_fragment = 2131296260;
			
			public const int AppLauncherActivity = 2131296261;
			
			public const int browser_actions_context_menu_page = 2131296262;
			
			public const int browser_actions_context_menu_row = 2131296263;
			
			public const int button_with_arrow_fragment = 2131296264;
			
			public const int charts = 2131296265;
			
			public const int ChoosePlant = 2131296266;
			
			public const int communication_error_activity = 2131296267;
			
			public const int CurrencySettings = 2131296268;
			
			public const int custom_scenario_button_fragment = 2131296269;
			
			public const int day_prog = 2131296270;
			
			public const int DerogaTempList = 2131296271;
			
			public const int DerogaTempRow = 2131296272;
			
			public const int DerogaTimeList = 2131296273;
			
			public const int DerogaTimeRow = 2131296274;
			
			public const int double_button = 2131296275;
			
			public const int edit_plant_activity = 2131296276;
			
			public const int edit_plant_location_activity = 2131296277;
			
			public const int edit_user_profile_activity = 2131296278;
			
			public const int edit_velis_activity = 2131296279;
			
			public const int empty = 2131296280;
			
			public const int energy_tips_fragment = 2131296281;
			
			public const int error_activity = 2131296282;
			
			public const int Holiday = 2131296283;
			
			public const int holidayRow = 2131296284;
			
			public const int home_med_fragment = 2131296285;
			
			public const int home_power_russia_fragment = 2131296286;
			
			public const int home_se_fragment = 2131296287;
			
			public const int home_slp_fragment = 2131296288;
			
			public const int home_velis_fragment = 2131296289;
			
			public const int hour_bar = 2131296290;
			
			public const int hour_item = 2131296291;
			
			public const int ListTime = 2131296292;
			
			public const int login_activity = 2131296293;
			
			public const int Main = 2131296294;
			
			public const int MainBottomBar = 2131296295;
			
			public const int maps_fragment = 2131296296;
			
			public const int med_adv_settings = 2131296297;
			
			public const int med_energy_tips_fragment = 2131296298;
			
			public const int MessageBox = 2131296299;
			
			public const int my_alert_dialog = 2131296300;
			
			public const int my_tyme_bar = 2131296301;
			
			public const int notification_action = 2131296302;
			
			public const int notification_action_tombstone = 2131296303;
			
			public const int notification_media_action = 2131296304;
			
			public const int notification_media_cancel_action = 2131296305;
			
			public const int notification_template_big_media = 2131296306;
			
			public const int notification_template_big_media_custom = 2131296307;
			
			public const int notification_template_big_media_narrow = 2131296308;
			
			public const int notification_template_big_media_narrow_custom = 2131296309;
			
			public const int notification_template_custom_big = 2131296310;
			
			public const int notification_template_icon_group = 2131296311;
			
			public const int notification_template_lines_media = 2131296312;
			
			public const int notification_template_media = 2131296313;
			
			public const int notification_template_media_custom = 2131296314;
			
			public const int notification_template_part_chronometer = 2131296315;
			
			public const int notification_template_part_time = 2131296316;
			
			public const int numeric_up_down_popup = 2131296317;
			
			public const int PageIndicator = 2131296318;
			
			public const int place_autocomplete_fragment = 2131296319;
			
			public const int place_autocomplete_item_powered_by_google = 2131296320;
			
			public const int place_autocomplete_item_prediction = 2131296321;
			
			public const int place_autocomplete_progress = 2131296322;
			
			public const int places_search_activity = 2131296323;
			
			public const int product_information_activity = 2131296324;
			
			public const int programming_bar = 2131296325;
			
			public const int programming_fragment = 2131296326;
			
			public const int programming_popup = 2131296327;
			
			public const int programming_sethour = 2131296328;
			
			public const int save_scenario = 2131296329;
			
			public const int save_scenario_activity = 2131296330;
			
			public const int scenario_button_view = 2131296331;
			
			public const int scenarios_activity = 2131296332;
			
			public const int scenarios_layout = 2131296333;
			
			public const int se_adv_settings = 2131296334;
			
			public const int se_energy_tips_fragment = 2131296335;
			
			public const int se_programming_popup = 2131296336;
			
			public const int se_programming_sethour = 2131296337;
			
			public const int se_settings_popup = 2131296338;
			
			public const int se_settings_sethour = 2131296339;
			
			public const int se_settings_setvalue = 2131296340;
			
			public const int se_showers_fragment = 2131296341;
			
			public const int SelectSlpOperativeMode = 2131296342;
			
			public const int settings_activity = 2131296343;
			
			public const int slp_adv_settings = 2131296344;
			
			public const int spinner_layout = 2131296345;
			
			public const int terms_and_conds_ask_of_gdpr = 2131296346;
			
			public const int time_popup = 2131296347;
			
			public const int time_range_manager = 2131296348;
			
			public const int TimeProgrammingTemp = 2131296349;
			
			public const int Wait = 2131296350;
			
			public const int WeekProgFragment2 = 2131296352;
			
			public const int web_view_activity = 2131296351;
			
			public const int wificfg_ask_wifi_scan_runtime_permissions_step_fragment = 2131296353;
			
			public const int wificfg_button_ssid_fragment = 2131296354;
			
			public const int wificfg_choose_wifi_network_step_fragment = 2131296355;
			
			public const int wificfg_configure_wifi_network_step_fragment = 2131296356;
			
			public const int wificfg_confirm_association_between_final_user_and_gateway_step_fragment = 2131296357;
			
			public const int wificfg_confirm_plant_gpscoords_step_fragment = 2131296358;
			
			public const int wificfg_connect_android_phone_to_wifi_access_point_step_fragment = 2131296359;
			
			public const int wificfg_difer_association_between_final_user_and_gateway_step = 2131296360;
			
			public const int wificfg_enter_plant_data_step_fragment = 2131296361;
			
			public const int wificfg_enter_plant_gpscoords_step_fragment = 2131296362;
			
			public const int wificfg_gateway_registration_step_fragment = 2131296363;
			
			public const int wificfg_not_in_list_step_fragment = 2131296364;
			
			public const int wificfg_search_wifi_access_point_step_fragment = 2131296365;
			
			public const int wificfg_wifi_configuration_wizard = 2131296366;
			
			public const int AcceptTermsAndCondsOfGdpr = 2131296367;
			
			public const int Activity_CurrencySettings = 2131296368;
			
			public const int Activity_Holiday = 2131296369;
			
			public const int AdvSettings = 2131296370;
			
			public const int AppLauncher = 2131296371;
			
			public const int Blank = 2131296372;
			
			public const int ButtonSsid = 2131296373;
			
			public const int ButtonWithArrowFragment = 2131296374;
			
			public const int ChartsPage = 2131296375;
			
			public const int ChooseWifiNetwork_Step = 2131296376;
			
			public const int ConfigurationNewEnterPlantDataStep = 2131296377;
			
			public const int ConfirmBoxLayout = 2131296378;
			
			public const int CustomScenarioButton = 2131296379;
			
			public const int CustomSpinnerItem = 2131296380;
			
			public const int DatePickerPeriodsItemView = 2131296381;
			
			public const int EditGmapsLocation = 2131296382;
			
			public const int EnergyTipsIndiaMediaFragmentLayout = 2131296383;
			
			public const int EnergyTipsMediaFragmentLayout = 2131296384;
			
			public const int EnergyTipsMediaFragmentLayout_se = 2131296385;
			
			public const int EnergyTipsPage = 2131296386;
			
			public const int EnergyTipsSpainPage = 2131296387;
			
			public const int FragmentGatewayRegistrationStep = 2131296388;
			
			public const int FragmentNotInListStep = 2131296389;
			
			public const int FragmentSearchForWiFiAccessPointStep = 2131296390;
			
			public const int LoginLayout = 2131296391;
			
			public const int MainActivity = 2131296392;
			
			public const int MapsFragment = 2131296393;
			
			public const int NewWiFiCfg_FragmentConfirmAssociationBetweenFinalUserAndGateway = 2131296394;
			
			public const int NewWiFiCfg_FragmentConnectAndroidPhoneToWifiAccessPoint = 2131296395;
			
			public const int NewWiFiCfg_FragmentDiferAssociationBetweenFinalUserAndGateway = 2131296396;
			
			public const int NewWiFiConfigurationConfigureWiFiNetworkLayout = 2131296397;
			
			public const int NumericUpDownPopupLayout = 2131296398;
			
			public const int Page_Interni = 2131296399;
			
			public const int PlacesSearch = 2131296400;
			
			public const int ProgrammingPopup = 2131296401;
			
			public const int SaveProgrammingScenario = 2131296402;
			
			public const int SaveProgrammingScenario_Element = 2131296403;
			
			public const int ScenariosActivity = 2131296404;
			
			public const int SeAdvSettings = 2131296405;
			
			public const int SeHomePage = 2131296406;
			
			public const int SettingsLayout = 2131296407;
			
			public const int ShowersViewApp4 = 2131296408;
			
			public const int ShowersViewForIndiaApp3 = 2131296409;
			
			public const int SingleTempListItem = 2131296410;
			
			public const int SlpAdvSettingsActivity = 2131296411;
			
			public const int SlpHomeFragment = 2131296412;
			
			public const int SlpScenariosDialog = 2131296413;
			
			public const int SpinnerItem = 2131296414;
			
			public const int TimeProgramming_Day_and_SetHour = 2131296415;
			
			public const int TimeProgramming_Day_and_SetHourOriginal = 2131296416;
			
			public const int WaitDialog_Layout = 2131296417;
			
			public const int WizShellSpinnerItemLayout = 2131296418;
			
			public const int activity_medHome = 2131296419;
			
			public const int activity_medHome_temp = 2131296420;
			
			public const int activity_wifi_config = 2131296421;
			
			public const int choose_plant_activity = 2131296422;
			
			public const int day_prog_day_slice_table_row = 2131296423;
			
			public const int dhw_temp_list_fragment = 2131296424;
			
			public const int dialog = 2131296425;
			
			public const int edit_geonames_location_layout = 2131296426;
			
			public const int fragment_week_program_slp = 2131296427;
			
			public const int layout_edit_user_profile = 2131296428;
			
			public const int layout_none_state = 2131296429;
			
			public const int layout_product_information = 2131296430;
			
			public const int myAlertDialog = 2131296431;
			
			public const int plant_settings_layout = 2131296432;
			
			public const int slp_feature_statusbar_select_mode_dialog = 2131296433;
			
			public const int spinner_item = 2131296434;
			
			public const int temperature_list_dialog_custom_title = 2131296435;
			
			public const int time_list = 2131296436;
			
			public const int time_list_item = 2131296437;
			
			public const int timebar = 2131296438;
			
			public const int webview_layout = 2131296439;
			
			public const int weekprog_list_view = 2131296440;
			
			public const int MedAdvSettings = 2131296441;
			
			public const int TimePopupLayout = 2131296442;
			
			public const int NewWiFiCfg_FragmentAskWiFiScanRuntimePermissions = 2131296443;
			
			public const int NewWiFiCfg_FragmentConfirmPlantGpsCoords = 2131296444;
			
			public const int NewWiFiCfg_FragmentEnterPlantGpsCoords = 2131296445;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Mipmap
		{
			
			public const int ic_launcher = 2131361792;
			
			public const int ic_launcher_background = 2131361793;
			
			public const int ic_launcher_foreground = 2131361794;
			
			public const int ic_launcher_round = 2131361795;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public class String
		{
			
			public const int acceptAndContinue = 2131427343;
			
			public const int accessToYourProfileDocuments = 2131427344;
			
			public const int add = 2131427345;
			
			public const int AddressHint = 2131427328;
			
			public const int add_scenario = 2131427346;
			
			public const int advancedSettings = 2131427355;
			
			public const int advTip1 = 2131427347;
			
			public const int advTip2 = 2131427348;
			
			public const int advTip3 = 2131427349;
			
			public const int advTip4 = 2131427350;
			
			public const int advTip5 = 2131427351;
			
			public const int advTip6 = 2131427352;
			
			public const int advTip7 = 2131427353;
			
			public const int advTip8 = 2131427354;
			
			public const int alwaysOnScenario = 2131427356;
			
			public const int andrisMeteringDisclaimer = 2131427357;
			
			public const int andrisTip1 = 2131427358;
			
			public const int andrisTip2 = 2131427359;
			
			public const int andrisTip3 = 2131427360;
			
			public const int andrisTip4 = 2131427361;
			
			public const int andrisTip5 = 2131427362;
			
			public const int andrisTip6 = 2131427363;
			
			public const int andrisTip7 = 2131427364;
			
			public const int andrisTip8 = 2131427365;
			
			public const int annullaButton = 2131427366;
			
			public const int antilegionella = 2131427367;
			
			public const int ApplicationName = 2131427329;
			
			public const int apply = 2131427369;
			
			public const int app_name = 2131427368;
			
			public const int AskLocationPermissionsToInternetConnection = 2131427330;
			
			public const int assistanceCenterWarned = 2131427370;
			
			public const int associateTheProductToUser = 2131427371;
			
			public const int atMomentOffLine = 2131427372;
			
			public const int backUpper = 2131427373;
			
			public const int boilerInBlock = 2131427374;
			
			public const int btnConfigureAtLatherTime = 2131427375;
			
			public const int btnCountry = 2131427376;
			
			public const int btnLogout = 2131427377;
			
			public const int btnStartFirstRegistration = 2131427378;
			
			public const int btnUserProfile = 2131427379;
			
			public const int btn_FAdminLevel = 2131427380;
			
			public const int btn_MultiPlantManagement = 2131427381;
			
			public const int btn_SAdminLevel = 2131427382;
			
			public const int btn_address = 2131427384;
			
			public const int btn_addVelis = 2131427383;
			
			public const int btn_city = 2131427385;
			
			public const int btn_contact = 2131427386;
			
			public const int btn_deleteAccount = 2131427387;
			
			public const int btn_deleteVelis = 2131427388;
			
			public const int btn_editUserProfile = 2131427389;
			
			public const int btn_editVelis = 2131427390;
			
			public const int btn_reconfig = 2131427391;
			
			public const int btn_resetData = 2131427392;
			
			public const int btn_resetError = 2131427393;
			
			public const int btn_resetVelis = 2131427394;
			
			public const int buttonSwitchDailyReport = 2131427395;
			
			public const int buttonSwitchMonthlyReport = 2131427396;
			
			public const int buttonSwitchWeeklyReport = 2131427397;
			
			public const int buttonSwitchYearlyReport = 2131427398;
			
			public const int cancel = 2131427399;
			
			public const int cannotChangeTelemanagementState = 2131427400;
			
			public const int centerTextProductRegistration = 2131427401;
			
			public const int chkbox1_settings = 2131427402;
			
			public const int chkbox2_settings = 2131427403;
			
			public const int chooseALocation = 2131427404;
			
			public const int chooseDivision = 2131427405;
			
			public const int chooseTheCurrency = 2131427406;
			
			public const int clear = 2131427407;
			
			public const int close = 2131427408;
			
			public const int comfortEndTime = 2131427409;
			
			public const int comfortOperativeMode = 2131427410;
			
			public const int comfortStartTime = 2131427411;
			
			public const int common_google_play_services_enable_button = 2131427412;
			
			public const int common_google_play_services_enable_text = 2131427413;
			
			public const int common_google_play_services_enable_title = 2131427414;
			
			public const int common_google_play_services_install_button = 2131427415;
			
			public const int common_google_play_services_install_text = 2131427416;
			
			public const int common_google_play_services_install_title = 2131427417;
			
			public const int common_google_play_services_notification_ticker = 2131427418;
			
			public const int common_google_play_services_unknown_issue = 2131427419;
			
			public const int common_google_play_services_unsupported_text = 2131427420;
			
			public const int common_google_play_services_update_button = 2131427421;
			
			public const int common_google_play_services_update_text = 2131427422;
			
			public const int common_google_play_services_update_title = 2131427423;
			
			public const int common_google_play_services_updating_text = 2131427424;
			
			public const int common_google_play_services_wear_update_text = 2131427425;
			
			public const int common_open_on_phone = 2131427426;
			
			public const int common_signin_button_text = 2131427427;
			
			public const int common_signin_button_text_long = 2131427428;
			
			public const int comunicationErrorTitle = 2131427429;
			
			public const int configureWifi = 2131427430;
			
			public const int confirmMemoryMode = 2131427431;
			
			public const int confirmMsgBoxTitle = 2131427432;
			
			public const int confirmResetMemory = 2131427433;
			
			public const int confirmResetStats = 2131427434;
			
			public const int confirmTurnOff = 2131427435;
			
			public const int connect = 2131427436;
			
			public const int connecting = 2131427437;
			
			public const int contactUsEmail = 2131427438;
			
			public const int contactUsMoreOptionLink = 2131427439;
			
			public const int contactUsRegisterLink = 2131427440;
			
			public const int contactUsTel = 2131427441;
			
			public const int contactUsUpper = 2131427442;
			
			public const int cooling = 2131427443;
			
			public const int currencyArgentinePeso = 2131427444;
			
			public const int currencyBelarusianRuble = 2131427445;
			
			public const int currencyBritishPound = 2131427446;
			
			public const int currencyChineseYuan = 2131427447;
			
			public const int currencyCroatianKuna = 2131427448;
			
			public const int currencyCzechKoruna = 2131427449;
			
			public const int currencyDanishKrone = 2131427450;
			
			public const int currencyEuro = 2131427451;
			
			public const int currencyHongKongDollar = 2131427452;
			
			public const int currencyHungarianForint = 2131427453;
			
			public const int currencyIranianRial = 2131427454;
			
			public const int currencyKazakhstaniTenge = 2131427455;
			
			public const int currencyMacanesePataca = 2131427456;
			
			public const int currencyPolishZwoty = 2131427457;
			
			public const int currencyRomanianLeu = 2131427458;
			
			public const int currencyRussianRuble = 2131427459;
			
			public const int currencySettingsTitle = 2131427460;
			
			public const int currencySwissFranc = 2131427461;
			
			public const int currencyTurkishLira = 2131427462;
			
			public const int currencyUkrainianHryvnia = 2131427463;
			
			public const int currencyUnitedStatesDollar = 2131427464;
			
			public const int dailyScenario = 2131427465;
			
			public const int default_web_client_id = 2131427466;
			
			public const int demo = 2131427467;
			
			public const int demoError = 2131427468;
			
			public const int dhcpLabel = 2131427469;
			
			public const int dns = 2131427470;
			
			public const int doneButtonCaption = 2131427471;
			
			public const int doneRegistration = 2131427472;
			
			public const int downloadingFile = 2131427473;
			
			public const int edit = 2131427474;
			
			public const int editDhwComfortTemperatureTitle = 2131427475;
			
			public const int editDhwEconomyTemperatureTitle = 2131427476;
			
			public const int editPlantLocationTitle = 2131427477;
			
			public const int electricCost = 2131427478;
			
			public const int endOfWifiConfigProcedureSerialNumberIs = 2131427479;
			
			public const int energyTipsTitle = 2131427480;
			
			public const int errorCodePrompt = 2131427481;
			
			public const int errorDescPrompt = 2131427482;
			
			public const int errorMsgBoxTitle = 2131427483;
			
			public const int exitButtonCaption = 2131427484;
			
			public const int exitLable = 2131427485;
			
			public const int familyScenario = 2131427486;
			
			public const int fastOperativeMode = 2131427487;
			
			public const int fcm_fallback_notification_channel_label = 2131427488;
			
			public const int firebase_database_url = 2131427489;
			
			public const int first_default_scenario_name = 2131427490;
			
			public const int fvrIIlable0 = 2131427495;
			
			public const int fvrIIlable1 = 2131427496;
			
			public const int fvrIIlable3 = 2131427497;
			
			public const int fvrIIlable4 = 2131427498;
			
			public const int fvrIIIlable2 = 2131427491;
			
			public const int fvrIIIlable3 = 2131427492;
			
			public const int fvrIIIlable4 = 2131427493;
			
			public const int fvrIIIlable5 = 2131427494;
			
			public const int fvrIlable0 = 2131427499;
			
			public const int fvrIlable1 = 2131427500;
			
			public const int fvrIlable2 = 2131427501;
			
			public const int fvrIlable3 = 2131427502;
			
			public const int fvrIlable4 = 2131427503;
			
			public const int fvrIlable5 = 2131427504;
			
			public const int fvrIlable6 = 2131427505;
			
			public const int gateway = 2131427506;
			
			public const int GatewayIsOfflinePushNotification = 2131427331;
			
			public const int GatewayIsOfflinePushNotificationTitle = 2131427332;
			
			public const int gcm_defaultSenderId = 2131427507;
			
			public const int gdprPrivacyPolicy = 2131427508;
			
			public const int gdprTermsAndConditions = 2131427509;
			
			public const int gdprText1 = 2131427510;
			
			public const int gdprText2 = 2131427511;
			
			public const int gdprText3 = 2131427512;
			
			public const int gdprText4 = 2131427513;
			
			public const int gdprText5 = 2131427514;
			
			public const int google_api_key = 2131427515;
			
			public const int google_app_id = 2131427516;
			
			public const int google_crash_reporting_api_key = 2131427517;
			
			public const int google_storage_bucket = 2131427518;
			
			public const int greenOperativeMode = 2131427519;
			
			public const int haveGoodShower = 2131427520;
			
			public const int hchpOperativeMode = 2131427521;
			
			public const int Hello = 2131427333;
			
			public const int hiddenNetworkClickHere = 2131427522;
			
			public const int holidayDescr = 2131427523;
			
			public const int holidayTitle = 2131427524;
			
			public const int holidayUntil = 2131427525;
			
			public const int homeButtonCaption = 2131427526;
			
			public const int homeShowerAvaiable = 2131427527;
			
			public const int homeShowersAvaiable = 2131427528;
			
			public const int howFindSerialNumber = 2131427529;
			
			public const int iDontAgree = 2131427530;
			
			public const int iMemoryOperativeMode = 2131427531;
			
			public const int ifWifiConfigurationPropertyChanged = 2131427532;
			
			public const int ignoreUpper = 2131427533;
			
			public const int IndicatesTheLocationOfThePlantOrDragsThePlaceholderOnTheMap = 2131427334;
			
			public const int infoMsgBoxTitle = 2131427534;
			
			public const int insertPlantData = 2131427535;
			
			public const int insertWifiPassword = 2131427536;
			
			public const int isRetrievingInformationToOpenHomePage = 2131427537;
			
			public const int knowMelsavikApplicationLink = 2131427538;
			
			public const int knowYourProductUpper = 2131427539;
			
			public const int labelDailyReport = 2131427540;
			
			public const int labelMonthlyReport = 2131427541;
			
			public const int labelWeeklyReport = 2131427542;
			
			public const int labelYearlyReport = 2131427543;
			
			public const int lableStep = 2131427544;
			
			public const int lableStepOf = 2131427545;
			
			public const int lastMonthChartTitle = 2131427546;
			
			public const int lastTwelveMonthChartTitle = 2131427547;
			
			public const int lbGatewayOffline48H = 2131427548;
			
			public const int lbGatewayOffline48HCheckInternetConnection = 2131427549;
			
			public const int lbProblemTitle = 2131427550;
			
			public const int loading = 2131427551;
			
			public const int loadingHomePageTitle = 2131427552;
			
			public const int login = 2131427553;
			
			public const int loginTitle = 2131427554;
			
			public const int lostPass = 2131427555;
			
			public const int lowerTextProductRegistration = 2131427556;
			
			public const int maxTemperature = 2131427557;
			
			public const int medAdvTip1 = 2131427558;
			
			public const int medAdvTip2 = 2131427559;
			
			public const int medAdvTip3 = 2131427560;
			
			public const int medAdvTip4 = 2131427561;
			
			public const int middayScenario = 2131427562;
			
			public const int minTemperature = 2131427563;
			
			public const int msgAccessPointNotFound = 2131427564;
			
			public const int msgAddressIsMandatory = 2131427565;
			
			public const int msgAdmin1IsMandatory = 2131427566;
			
			public const int msgAdmin2IsMandatory = 2131427567;
			
			public const int msgAnotherOperationIsPending = 2131427568;
			
			public const int msgAnySetPointTooCloseTogether = 2131427569;
			
			public const int msgAnySliceTooCloseTogetherPreHeatingOff = 2131427570;
			
			public const int msgAnySliceTooCloseTogetherPreHeatingOn = 2131427571;
			
			public const int msgAppRequireInternetConnectivity = 2131427572;
			
			public const int msgAppRequiresUpgrade = 2131427573;
			
			public const int msgAppVersion = 2131427574;
			
			public const int msgAuthFailed = 2131427575;
			
			public const int msgBoostModeActivated = 2131427576;
			
			public const int msgBoostModeDeactivated = 2131427577;
			
			public const int msgCallNotAllowed = 2131427578;
			
			public const int msgCannotApplyChangesInPresenceOfBlockingErrors = 2131427579;
			
			public const int msgCannotRetrieveWiFiConfigFromVelisDevice = 2131427580;
			
			public const int msgCityIsMandatory = 2131427581;
			
			public const int msgComfirmAutoOperativeMode = 2131427582;
			
			public const int msgComfortModeActivated = 2131427583;
			
			public const int msgCommTimeout = 2131427584;
			
			public const int msgConfirmAbortProductConfiguration = 2131427585;
			
			public const int msgConfirmDeleteScenario = 2131427586;
			
			public const int msgConfirmDeleteSlice = 2131427587;
			
			public const int msgConfirmDiscardChanges = 2131427588;
			
			public const int msgConfirmEcoMode = 2131427589;
			
			public const int msgConfirmManualMode = 2131427590;
			
			public const int msgConfirmOffMode = 2131427591;
			
			public const int msgConfirmPlantRemoval = 2131427592;
			
			public const int msgConfirmResetEco = 2131427593;
			
			public const int msgConfirmResetError = 2131427594;
			
			public const int msgConfirmScheduledMode = 2131427595;
			
			public const int msgConfirmServiceCall = 2131427596;
			
			public const int msgConfirmSwitchOff = 2131427597;
			
			public const int msgCopyStarted = 2131427598;
			
			public const int msgCountryIsMandatory = 2131427599;
			
			public const int msgCountryNotSupported = 2131427600;
			
			public const int msgDisconnectedFromRemoteGwThermoAccessPoint = 2131427601;
			
			public const int msgDnsIsInvalid = 2131427602;
			
			public const int msgDnsIsMandatory = 2131427603;
			
			public const int msgDragIconOnHomeOrHoldAPointOnTheMap = 2131427604;
			
			public const int msgEcoActivationMessage = 2131427605;
			
			public const int msgElectricCostMustBeADecimalNumber = 2131427606;
			
			public const int msgElectricCostMustBeAPositiveNumber = 2131427607;
			
			public const int msgElectricCostMustBeFilled = 2131427608;
			
			public const int msgEnergyCostDisclaimer = 2131427609;
			
			public const int msgEnergyCostNotFilled = 2131427610;
			
			public const int msgFastModeActivated = 2131427611;
			
			public const int msgFirstNameIsMandatory = 2131427612;
			
			public const int msgGatewayIsInvalid = 2131427613;
			
			public const int msgGatewayIsMandatory = 2131427614;
			
			public const int msgGatewayRegisteredSuccessfully = 2131427615;
			
			public const int msgGatewayRegistrationFailed = 2131427616;
			
			public const int msgGatewaySerialIsInvalid = 2131427617;
			
			public const int msgGreenModeActivated = 2131427618;
			
			public const int msgHcHpModeActivated = 2131427619;
			
			public const int msgHolidayActivatedAfterBoost = 2131427620;
			
			public const int msgHolidayWillBeActivatedAfterBoost = 2131427621;
			
			public const int msgIMemoryModeActivated = 2131427622;
			
			public const int msgInBoostModeCannotChangeOperativeMode = 2131427623;
			
			public const int msgInHolidayModeCannotChangeOperativeMode = 2131427624;
			
			public const int msgInternetUnreachable = 2131427625;
			
			public const int msgInvalidConfiguration = 2131427626;
			
			public const int msgInvalidField = 2131427627;
			
			public const int MsgInvalidLatitude = 2131427335;
			
			public const int MsgInvalidLongitude = 2131427336;
			
			public const int msgInvalidPwd = 2131427628;
			
			public const int msgInvalidSerialNumber = 2131427629;
			
			public const int msgInvalidUser = 2131427630;
			
			public const int msgInvalidWiFiPassword = 2131427631;
			
			public const int msgIpAddressIsInvalid = 2131427632;
			
			public const int msgLastNameIsMandatory = 2131427633;
			
			public const int msgLogFilesUploadFailed = 2131427634;
			
			public const int msgMandatoryField = 2131427635;
			
			public const int msgManualModeActivated = 2131427636;
			
			public const int msgMaxSlicesReached = 2131427637;
			
			public const int msgMeteringDisclaimer = 2131427638;
			
			public const int msgMissingPlant = 2131427639;
			
			public const int msgMobilePhoneIsInvalid = 2131427640;
			
			public const int msgMulticastDnsServiceNotFound = 2131427641;
			
			public const int msgNetworkMaskIsInvalid = 2131427642;
			
			public const int msgNetworkMaskIsMandatory = 2131427643;
			
			public const int msgNicknameIsMandatory = 2131427644;
			
			public const int msgNoPlants = 2131427645;
			
			public const int msgNotImplemented = 2131427646;
			
			public const int msgNotImplementedManAtWork = 2131427647;
			
			public const int msgOperationAborted = 2131427648;
			
			public const int msgPasswordsMismatch = 2131427650;
			
			public const int msgPasswordTooShort = 2131427649;
			
			public const int msgPhoneIsInvalid = 2131427651;
			
			public const int msgPowerOptionActivated = 2131427652;
			
			public const int msgPowerOptionDeactivated = 2131427653;
			
			public const int msgProgramModeActivated = 2131427654;
			
			public const int msgReadAccessOnly = 2131427655;
			
			public const int msgResetErrorFailed = 2131427656;
			
			public const int msgResetStatisticsFailed = 2131427657;
			
			public const int msgSaving = 2131427658;
			
			public const int msgSecondaryEmailIsInvalid = 2131427659;
			
			public const int msgServerError = 2131427660;
			
			public const int msgSetTheSetPoints = 2131427661;
			
			public const int msgSystemCompatibilityError = 2131427662;
			
			public const int msgTempSetpointMustBeChangedInTimeProgPage = 2131427663;
			
			public const int msgTempWillBeApplyed = 2131427664;
			
			public const int msgTemperatureCannotBeGreaterThanFormatted = 2131427665;
			
			public const int msgTemperatureCannotBeLessThanFormatted = 2131427666;
			
			public const int MsgUnexpectedErrorOccurred = 2131427337;
			
			public const int msgUploadingLogFiles = 2131427667;
			
			public const int msgWiFiConfigDeliveryFailed = 2131427668;
			
			public const int msgWiFiExternalAccessoryNotConfigured = 2131427669;
			
			public const int msgWiFiExternalAccessoryNotFound = 2131427670;
			
			public const int msgWiFiPasswordIsMandatory = 2131427671;
			
			public const int msgWiFiPasswordMustBeAtLeastEightCharacters = 2131427672;
			
			public const int msgWifiNetworkNameIsMandatory = 2131427673;
			
			public const int msgWifiNetworkNameIsTooLong = 2131427674;
			
			public const int msgYourChangesHaveBeenSaved = 2131427675;
			
			public const int nearTheDeviceToTheWifiRouter = 2131427676;
			
			public const int neverShowThisMessage = 2131427677;
			
			public const int nextLable = 2131427678;
			
			public const int nextUpper = 2131427679;
			
			public const int nickname = 2131427680;
			
			public const int night = 2131427681;
			
			public const int nightEnd = 2131427682;
			
			public const int nightScenario = 2131427683;
			
			public const int nightStart = 2131427684;
			
			public const int no = 2131427685;
			
			public const int noLunchScenario = 2131427686;
			
			public const int noShowerReady = 2131427687;
			
			public const int notifyTankWithCondensation = 2131427688;
			
			public const int notifyWhenHotWaterIsReady = 2131427689;
			
			public const int NSLocationAlwaysUsageDescription = 2131427338;
			
			public const int offUpper = 2131427690;
			
			public const int ok = 2131427691;
			
			public const int oneShowerIsReady = 2131427692;
			
			public const int onlyRead = 2131427693;
			
			public const int OperativeMode = 2131427339;
			
			public const int optionManagement = 2131427694;
			
			public const int passwordHint = 2131427695;
			
			public const int permanentBoost = 2131427696;
			
			public const int place_autocomplete_clear_button = 2131427697;
			
			public const int place_autocomplete_search_hint = 2131427698;
			
			public const int plantRegistrationInProgress = 2131427699;
			
			public const int plantRegistrationTitle = 2131427700;
			
			public const int pleaseMakeSureYourVelisIsConnectedToWiFiNetwork = 2131427701;
			
			public const int PostalCode = 2131427340;
			
			public const int powerTip = 2131427702;
			
			public const int preHeatingAvailableInProgrammedMode = 2131427703;
			
			public const int PrivacyPolicyTitle = 2131427341;
			
			public const int productHasNotBlockingError = 2131427704;
			
			public const int productIsConnectedToInternetCheckLedWeb = 2131427705;
			
			public const int productVideoLink = 2131427706;
			
			public const int programming = 2131427707;
			
			public const int readAndWrite = 2131427708;
			
			public const int readyFrom23 = 2131427709;
			
			public const int register = 2131427710;
			
			public const int registrationFailed = 2131427711;
			
			public const int registrationSuccessfully = 2131427712;
			
			public const int remainingTime = 2131427713;
			
			public const int rememberLogin = 2131427714;
			
			public const int reminderRegistration = 2131427715;
			
			public const int report = 2131427716;
			
			public const int requestWifiPermissions = 2131427717;
			
			public const int resetEcoUpper = 2131427718;
			
			public const int resetMemory = 2131427719;
			
			public const int retry = 2131427720;
			
			public const int save = 2131427721;
			
			public const int saveAs = 2131427722;
			
			public const int saveButtonCaption = 2131427723;
			
			public const int saveScenarioDescription = 2131427724;
			
			public const int saveScenarioMainTitle = 2131427725;
			
			public const int save_as = 2131427726;
			
			public const int scenarios = 2131427727;
			
			public const int scheduling = 2131427728;
			
			public const int seAdvTip1 = 2131427729;
			
			public const int seAdvTip2 = 2131427730;
			
			public const int seAdvTip3 = 2131427731;
			
			public const int seAdvTip4 = 2131427732;
			
			public const int Search = 2131427342;
			
			public const int second_default_scenario_name = 2131427733;
			
			public const int selectANetworkFromAvailableNetworks = 2131427734;
			
			public const int selectAdmin1Hint = 2131427735;
			
			public const int selectAdmin2Hint = 2131427736;
			
			public const int selectCityHint = 2131427737;
			
			public const int selectCountryHint = 2131427738;
			
			public const int selectMultiPlantTitle = 2131427739;
			
			public const int selectRemoteGatewayThermo = 2131427740;
			
			public const int sendErrorReport = 2131427741;
			
			public const int serialNumber = 2131427742;
			
			public const int serialNumberRegistration = 2131427743;
			
			public const int set = 2131427744;
			
			public const int setLocation = 2131427745;
			
			public const int settingsTitle = 2131427746;
			
			public const int showersAreReady = 2131427747;
			
			public const int showersReadyNotificationTitle = 2131427748;
			
			public const int skipWifiConfiguration = 2131427749;
			
			public const int solarprod = 2131427750;
			
			public const int startWifiConfigurationOnTheProduct = 2131427751;
			
			public const int startWifiConfigurationOnTheProductAndConnectToRemoteThermo = 2131427752;
			
			public const int staticIP = 2131427753;
			
			public const int status_bar_notification_info_overflow = 2131427754;
			
			public const int submit = 2131427755;
			
			public const int subnetMask = 2131427756;
			
			public const int sureProductConnectLabel = 2131427757;
			
			public const int sutitlCatProfile = 2131427758;
			
			public const int textBottomWiFiImageRegistration = 2131427759;
			
			public const int textOnTopWiFiImageRegistration = 2131427760;
			
			public const int theProduct = 2131427761;
			
			public const int theSerialNumberWifiOfProductIs = 2131427762;
			
			public const int titleScenarioDay = 2131427763;
			
			public const int titleScenarioWeek = 2131427764;
			
			public const int title_choose_plant_activity = 2131427765;
			
			public const int title_editUser = 2131427766;
			
			public const int title_edit_velis_activity = 2131427767;
			
			public const int title_prod_inform_activity = 2131427768;
			
			public const int tryEnergyTip = 2131427769;
			
			public const int tstEcoModeActivated = 2131427770;
			
			public const int tstGreenModeActivated = 2131427771;
			
			public const int tstImemoryModeActivated = 2131427772;
			
			public const int tstInvalidNightEndFormatted = 2131427773;
			
			public const int tstInvalidNightStartFormatted = 2131427774;
			
			public const int tstManualModeActivated = 2131427775;
			
			public const int tstNightModeActivated = 2131427776;
			
			public const int tstPermanentBoostModeActivated = 2131427777;
			
			public const int tstPleaseGoToProgramScreen = 2131427778;
			
			public const int tstProgramModeActivated = 2131427779;
			
			public const int tstTemperatureMustBeChangedInTimeProgScreen = 2131427780;
			
			public const int tstTemporaryBoostModeActivated = 2131427781;
			
			public const int txt_confirmPassword = 2131427782;
			
			public const int txt_errorBlock = 2131427783;
			
			public const int txt_errorDisconnected = 2131427784;
			
			public const int txt_errorNoBlock = 2131427785;
			
			public const int txt_mobilePhone = 2131427786;
			
			public const int txt_name = 2131427787;
			
			public const int txt_oldPassword = 2131427788;
			
			public const int txt_phone = 2131427789;
			
			public const int txt_secMail = 2131427790;
			
			public const int txt_surname = 2131427791;
			
			public const int unitOfMeasure = 2131427792;
			
			public const int updateUpper = 2131427793;
			
			public const int upperTextProductRegistration = 2131427794;
			
			public const int userNameHint = 2131427795;
			
			public const int userProfileMainTitle = 2131427796;
			
			public const int velisSerialNumber = 2131427797;
			
			public const int videoTutorialLink = 2131427798;
			
			public const int wait = 2131427799;
			
			public const int waitDownloadWifiNetworkList = 2131427800;
			
			public const int waitingToDetectTheDevice = 2131427801;
			
			public const int wantAssociateLabel = 2131427802;
			
			public const int warnMsgBoxTitle = 2131427803;
			
			public const int weekly_preset = 2131427804;
			
			public const int wepAuthKind = 2131427805;
			
			public const int wepAuthOpen = 2131427806;
			
			public const int wepAuthSharedKey = 2131427807;
			
			public const int wifiConfigurationTitle = 2131427808;
			
			public const int wifiConnectionErrorTitle = 2131427809;
			
			public const int wifiSettingsUpper = 2131427810;
			
			public const int yes = 2131427811;
			
			public const int yourHome = 2131427812;
			
			public const int AccessPointNotFound = 2131427813;
			
			public const int AddressInfoMessage = 2131427814;
			
			public const int AddressIsMandatory = 2131427815;
			
			public const int AddressSubheaderInfoText = 2131427816;
			
			public const int Admin1NameIsMandatory = 2131427817;
			
			public const int Admin2NameIsMandatory = 2131427818;
			
			public const int AppVersionNumber = 2131427819;
			
			public const int App_AnUnexpectedErrorOccurred = 2131427820;
			
			public const int AreYouSureWheInEco = 2131427821;
			
			public const int AreYouSureWheOff = 2131427822;
			
			public const int AskForAborting = 2131427823;
			
			public const int AuthenticatingWelcome = 2131427824;
			
			public const int BuildNumber = 2131427825;
			
			public const int CITY = 2131427826;
			
			public const int CONFIRM_ABORT_OPERATION = 2131427827;
			
			public const int COUNTRY = 2131427828;
			
			public const int CannotRetrieveWiFiConfigFromGateway = 2131427829;
			
			public const int CityIsMandatory = 2131427830;
			
			public const int ConfirmPlantDelete = 2131427831;
			
			public const int ConnectionProblems = 2131427832;
			
			public const int CopyStarted = 2131427833;
			
			public const int CountryNameIsMandatory = 2131427834;
			
			public const int CountryNotSupported = 2131427835;
			
			public const int DOWNLOADSTARTED = 2131427836;
			
			public const int DiscardChangesMessage = 2131427837;
			
			public const int DisconnectedFromRemoteGwThermoAccessPoint = 2131427838;
			
			public const int DnsIsInvalid = 2131427839;
			
			public const int DnsIsMandatory = 2131427840;
			
			public const int ErrorCannotResetEnergyData = 2131427841;
			
			public const int ErrorCountryNonAmmesso = 2131427842;
			
			public const int ErrorEnterStreet = 2131427843;
			
			public const int ErrorNoLatitude = 2131427844;
			
			public const int ErrorNoLongitude = 2131427845;
			
			public const int ErrorOperationNotPossibile = 2131427846;
			
			public const int GatewayIsInvalid = 2131427847;
			
			public const int GatewayIsMandatory = 2131427848;
			
			public const int GatewayRegisteredSuccessfully = 2131427849;
			
			public const int GatewayRegistrationFailed = 2131427850;
			
			public const int GatewaySerialIsInvalid = 2131427851;
			
			public const int GmapUpdateFailed = 2131427852;
			
			public const int GmapsMoveMarkerInstructions = 2131427853;
			
			public const int HomePage = 2131427854;
			
			public const int INTERNETUNREACHABLE = 2131427855;
			
			public const int INVALIDADDRESS = 2131427856;
			
			public const int InternetUnreachableError = 2131427857;
			
			public const int InvalidTimeTableDetailed = 2131427858;
			
			public const int InvalidTimeTableDetailed_SlpSmartStart = 2131427859;
			
			public const int IpAddressIsInvalid = 2131427860;
			
			public const int Label_Offline = 2131427861;
			
			public const int Label_Saving = 2131427862;
			
			public const int LatitudeIsInvalid = 2131427863;
			
			public const int LoginResult_UserNotConfirmed = 2131427864;
			
			public const int LoginResult_UserNotFound = 2131427865;
			
			public const int LongitudeIsInvalid = 2131427866;
			
			public const int MENSAJE_0011 = 2131427867;
			
			public const int MSG_IMEMORY_MODE_POPUP_TITLE = 2131427868;
			
			public const int MSG_YOUR_PLANT_IS_MISSING = 2131427869;
			
			public const int MainActivity_ConfirmRemovePlant = 2131427870;
			
			public const int MainActivity_ConfirmResetMemory = 2131427871;
			
			public const int MainActivity_ConfirmResetStats = 2131427872;
			
			public const int MainActivity_ErrorResetStats = 2131427873;
			
			public const int MainActivity_InternetStatusAbsent = 2131427874;
			
			public const int MainActivity_MsgPlantRemovalFailed = 2131427875;
			
			public const int MainActivity_OperationCancelled = 2131427876;
			
			public const int MainActivity_SettingsMaxTemperatureMenu = 2131427877;
			
			public const int MainActivity_SettingsMinTemperatureMenu = 2131427878;
			
			public const int MissingPassword = 2131427879;
			
			public const int MissingUsername = 2131427880;
			
			public const int MsgAborted = 2131427881;
			
			public const int MsgConfirmAutoMode = 2131427882;
			
			public const int MsgConfirmTurnOff = 2131427883;
			
			public const int MsgElectricCostMustBeADecimalNumber = 2131427884;
			
			public const int MsgElectricCostMustBeAPositiveNumber = 2131427885;
			
			public const int MsgElectricCostMustBeFilled = 2131427886;
			
			public const int MsgErrInternetUnreachable = 2131427887;
			
			public const int MsgErrServerError = 2131427888;
			
			public const int MsgGatewayNotInList = 2131427889;
			
			public const int MulticastDnsServiceNotFound = 2131427890;
			
			public const int NEIGHBOURHOOD = 2131427891;
			
			public const int NetworkMaskIsInvalid = 2131427892;
			
			public const int NetworkMaskIsMandatory = 2131427893;
			
			public const int NicknameIsMandatory = 2131427894;
			
			public const int NoAccessToServicePleaseContactYourInstaller = 2131427895;
			
			public const int NoInternetConnection = 2131427896;
			
			public const int NoInternetConnectivityMessage = 2131427897;
			
			public const int NotProtected = 2131427898;
			
			public const int NotifyShowerReadyComfort = 2131427899;
			
			public const int ON_OFF_TOOGLE_POPUP_TITLE = 2131427900;
			
			public const int OPERATIONCANCELLED = 2131427901;
			
			public const int OperationCancelled = 2131427902;
			
			public const int PLANTRENAMED = 2131427903;
			
			public const int PendingChangesNo = 2131427904;
			
			public const int PendingChangesTitle = 2131427905;
			
			public const int PendingChangesYes = 2131427906;
			
			public const int PlantDeleted = 2131427907;
			
			public const int PlantModeManualToast = 2131427908;
			
			public const int PlantModeNightToast = 2131427909;
			
			public const int PlantModeTimeProgramToast = 2131427910;
			
			public const int PleaseWait = 2131427911;
			
			public const int PrivacyPolicy = 2131427912;
			
			public const int ProcessCancelled = 2131427913;
			
			public const int QuestionErer = 2131427914;
			
			public const int QuestionPowerOff = 2131427915;
			
			public const int ReadAndAcceptTermAndCondsOfGdpr = 2131427916;
			
			public const int SQLSERVERERROR = 2131427917;
			
			public const int STATEPROVINCE = 2131427918;
			
			public const int SaveAsMyScenario = 2131427919;
			
			public const int SendingErrorReport = 2131427920;
			
			public const int SendingErrorReportFailure = 2131427921;
			
			public const int ServerError = 2131427922;
			
			public const int SettingsActionError = 2131427923;
			
			public const int SlpDaily = 2131427924;
			
			public const int SlpHomeFragmentTitle = 2131427925;
			
			public const int SlpNight = 2131427926;
			
			public const int TermAndCondsOfGdpr = 2131427927;
			
			public const int TermsAndConds = 2131427928;
			
			public const int TermsAndCondsUrl = 2131427929;
			
			public const int TitleHome = 2131427930;
			
			public const int ToastAttendere2Minuti = 2131427931;
			
			public const int TxtAfrica = 2131427932;
			
			public const int TxtAsia = 2131427933;
			
			public const int TxtDinar = 2131427934;
			
			public const int TxtEuro = 2131427935;
			
			public const int TxtEuro10 = 2131427936;
			
			public const int TxtEuro15 = 2131427937;
			
			public const int TxtEuro20 = 2131427938;
			
			public const int TxtEuro25 = 2131427939;
			
			public const int TxtEuro30 = 2131427940;
			
			public const int TxtEuro5 = 2131427941;
			
			public const int TxtForint = 2131427942;
			
			public const int TxtImp = 2131427943;
			
			public const int TxtKorona = 2131427944;
			
			public const int TxtKuna = 2131427945;
			
			public const int TxtLeu = 2131427946;
			
			public const int TxtLev = 2131427947;
			
			public const int TxtRouble = 2131427948;
			
			public const int TxtSearchAddress = 2131427949;
			
			public const int TxtUKPound = 2131427950;
			
			public const int TxtUSEuro = 2131427951;
			
			public const int TxtZloty = 2131427952;
			
			public const int WEP = 2131427953;
			
			public const int WeekProgTitle = 2131427954;
			
			public const int WeekProg_Cancel = 2131427955;
			
			public const int WeekProg_DefaultProg = 2131427956;
			
			public const int WeekProg_Disinfect = 2131427957;
			
			public const int WeekProg_OK = 2131427958;
			
			public const int WeekProg_Title = 2131427959;
			
			public const int WeekProg_TooCloseWarning = 2131427960;
			
			public const int WeekProg_WarningTitle = 2131427961;
			
			public const int WiFiExternalAccessoryNotConfigured = 2131427962;
			
			public const int WiFiExternalAccessoryNotFound = 2131427963;
			
			public const int WiFiNetworkNameIsMandatory = 2131427964;
			
			public const int WiFiNetworkNameIsTooLong = 2131427965;
			
			public const int WiFiPasswordIsInvalid = 2131427966;
			
			public const int WiFiPasswordIsMandatory = 2131427967;
			
			public const int WiFiPasswordMustBeAtLeastEightCharacters = 2131427968;
			
			public const int YourHomeTitle = 2131427969;
			
			public const int _are_you_sure_you_want_remove_programming_slice = 2131427970;
			
			public const int _one_week_prog_max_slice_reached = 2131427971;
			
			public const int _prog_timeprog_temperature_comfort = 2131427972;
			
			public const int _prog_timeprog_temperature_economy = 2131427973;
			
			public const int blockingErrorsPopupTitle = 2131427974;
			
			public const int choosePlantActivity_formAuthenticator_loginCanceled = 2131427975;
			
			public const int commonstring_error_internet_unreachable = 2131427976;
			
			public const int communicationErrorActivity_communicationError = 2131427977;
			
			public const int communicationErrorActivity_plantOffline = 2131427978;
			
			public const int configHiddenNetwork_formattedStr = 2131427979;
			
			public const int error_501 = 2131427980;
			
			public const int fgd_message_confirm_deletion_of_custom_scenario = 2131427981;
			
			public const int gatewayIsOffline48H = 2131427982;
			
			public const int gatewayIsOffline48ModalMessage = 2131427983;
			
			public const int generic_error_message = 2131427984;
			
			public const int generic_message_error = 2131427985;
			
			public const int global_str_communication_error = 2131427986;
			
			public const int global_str_swipe_copy = 2131427987;
			
			public const int hCerrarNew = 2131427988;
			
			public const int hConfigWiFi = 2131427989;
			
			public const int home_page_title = 2131427990;
			
			public const int hts_shwd_n = 2131427991;
			
			public const int hts_shwd_night = 2131427992;
			
			public const int hts_shwd_none = 2131427993;
			
			public const int hts_shwd_off = 2131427994;
			
			public const int hts_shwd_one = 2131427995;
			
			public const int hts_shwd_remaining_minimum = 2131427996;
			
			public const int message_call_cat_service = 2131427997;
			
			public const int message_firstname_empty_error = 2131427998;
			
			public const int message_mobile_phone_format_error = 2131427999;
			
			public const int message_no_phone_supported = 2131428000;
			
			public const int message_no_tkhi = 2131428001;
			
			public const int message_phone_number_format_error = 2131428002;
			
			public const int message_premail_format_error = 2131428003;
			
			public const int message_reset_bus_error = 2131428004;
			
			public const int message_reset_error_error = 2131428005;
			
			public const int message_surname_empty_error = 2131428006;
			
			public const int message_update_profile_error_error = 2131428007;
			
			public const int msgWaterTempMissingDevice = 2131428008;
			
			public const int nonBlockingFaultIssuedNotificationText = 2131428009;
			
			public const int operationCanceled_message = 2131428010;
			
			public const int plantSettingsTitle = 2131428011;
			
			public const int readySanitaryHotWaterMessage = 2131428012;
			
			public const int screenTitle_myHome = 2131428013;
			
			public const int seAdvSettings_cleanCapital = 2131428014;
			
			public const int seAdvSettings_lblCoolingMinTemperature_Label = 2131428015;
			
			public const int seAdvSettings_lblEndNightMode_Label = 2131428016;
			
			public const int seAdvSettings_lblMaxTemperature_Label = 2131428017;
			
			public const int seAdvSettings_lblStartNightMode_Label = 2131428018;
			
			public const int seAdvSettings_removePlantQuestion = 2131428019;
			
			public const int seAdvSettings_stopCapital = 2131428020;
			
			public const int shs_msg_canceled = 2131428021;
			
			public const int shs_msg_internalError = 2131428022;
			
			public const int shs_msg_noInternetAccess = 2131428023;
			
			public const int skiplink = 2131428024;
			
			public const int sn_msg_nicknameRequired = 2131428025;
			
			public const int sn_msg_nullAddress = 2131428026;
			
			public const int sn_msg_nullAdmin1 = 2131428027;
			
			public const int sn_msg_nullAdmin2 = 2131428028;
			
			public const int sn_msg_nullCity = 2131428029;
			
			public const int sn_msg_nullCountry = 2131428030;
			
			public const int sn_prompt_country = 2131428031;
			
			public const int sn_prompt_county = 2131428032;
			
			public const int sn_prompt_locality = 2131428033;
			
			public const int sn_prompt_stateProvince = 2131428034;
			
			public const int status_message_request_canceled_msg = 2131428035;
			
			public const int status_message_user_driven_error_part1 = 2131428036;
			
			public const int status_message_user_driven_error_part2 = 2131428037;
			
			public const int time_picker_from_title = 2131428038;
			
			public const int time_picker_to_title = 2131428039;
			
			public const int title_energyTips = 2131428040;
			
			public const int unreachableNet_message = 2131428041;
			
			public const int uom = 2131428042;
			
			public const int virtualExpert_chart_info_currency = 2131428043;
			
			public const int virtualExpert_chart_info_kWh = 2131428044;
			
			public const int virtualExpert_costOfPowerNotSet_message = 2131428045;
			
			public const int virtualExpert_menu_charts = 2131428046;
			
			public const int virtualExpert_menu_energyTips = 2131428047;
			
			public const int wizard_generic_action_continue_msg = 2131428048;
			
			public const int WiFiCfgCounterBalance_WhatAreYouDoing_HtmlText_Fmt = 2131428049;
			
			public const int energyTips_contactUs = 2131428050;
			
			public const int energyTips_knowApplication = 2131428051;
			
			public const int energyTips_productVideo = 2131428052;
			
			public const int energyTips_register = 2131428053;
			
			public const int energyTips_tutorialVideo = 2131428054;
			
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
			
			public const int andris_one_bucket_button = 2131492887;
			
			public const int andris_three_drop = 2131492888;
			
			public const int andris_two_bucket_button = 2131492889;
			
			public const int andris_two_persons_button = 2131492890;
			
			public const int andris_two_showers = 2131492891;
			
			public const int blue_rounded_button = 2131492892;
			
			public const int btnBack = 2131492893;
			
			public const int button_base = 2131492894;
			
			public const int chart_switch_button = 2131492895;
			
			public const int dark_blue_rounded_button = 2131492896;
			
			public const int dark_blue_rounded_button_arrow = 2131492897;
			
			public const int eco_button = 2131492898;
			
			public const int gray_left_radio = 2131492899;
			
			public const int gray_right_radio = 2131492900;
			
			public const int gray_rounded_button = 2131492901;
			
			public const int gray_rounded_button_gray_text = 2131492902;
			
			public const int header_textbox = 2131492903;
			
			public const int hour_bar_font = 2131492904;
			
			public const int manu_radio = 2131492905;
			
			public const int myProgressBar = 2131492906;
			
			public const int night_radio = 2131492907;
			
			public const int on_off_button = 2131492908;
			
			public const int operative_mode_button = 2131492909;
			
			public const int person_button = 2131492910;
			
			public const int PlacesSearchTheme = 2131492864;
			
			public const int plus_minus_style = 2131492911;
			
			public const int power_button = 2131492912;
			
			public const int prog_radio = 2131492913;
			
			public const int programmig_font = 2131492914;
			
			public const int programming_popup_font = 2131492915;
			
			public const int programming_popup_font_button = 2131492916;
			
			public const int programming_popup_temperature_font = 2131492917;
			
			public const int programming_popup_title_font = 2131492918;
			
			public const int progress_bar_disabled = 2131492919;
			
			public const int progress_bar_full = 2131492920;
			
			public const int progress_bar_in_progress = 2131492921;
			
			public const int radio_base = 2131492922;
			
			public const int rbHoliday_button = 2131492923;
			
			public const int rb_graph_left = 2131492924;
			
			public const int rb_graph_right = 2131492925;
			
			public const int rb_op_mode_comfort_style = 2131492926;
			
			public const int rb_op_mode_fast_style = 2131492927;
			
			public const int rb_op_mode_green_style = 2131492928;
			
			public const int rb_op_mode_hchp_style = 2131492929;
			
			public const int rb_op_mode_memory_style = 2131492930;
			
			public const int red_rounded_button = 2131492931;
			
			public const int rounded_checkbox = 2131492932;
			
			public const int rounded_textbox = 2131492933;
			
			public const int rounded_textbox_serial_number = 2131492934;
			
			public const int rounded_textbox_transparent = 2131492935;
			
			public const int rounded_textbox_wifi_checked = 2131492936;
			
			public const int SeekArc = 2131492865;
			
			public const int SeekArcLight = 2131492866;
			
			public const int se_person_button = 2131492937;
			
			public const int se_shower = 2131492938;
			
			public const int se_shower_box = 2131492939;
			
			public const int settings_popup_title_font = 2131492940;
			
			public const int shower = 2131492941;
			
			public const int shower_box = 2131492942;
			
			public const int spinner_gray_back = 2131492943;
			
			public const int spinner_gray_back2 = 2131492944;
			
			public const int spinner_gray_back3 = 2131492945;
			
			public const int spinner_gray_back_2 = 2131492946;
			
			public const int tab_button_base = 2131492947;
			
			public const int tempNotSelected = 2131492948;
			
			public const int tempSelected = 2131492949;
			
			public const int temperature_indicator = 2131492950;
			
			public const int TextAppearance_Compat_Notification = 2131492867;
			
			public const int TextAppearance_Compat_Notification_Info = 2131492868;
			
			public const int TextAppearance_Compat_Notification_Info_Media = 2131492869;
			
			public const int TextAppearance_Compat_Notification_Line2 = 2131492870;
			
			public const int TextAppearance_Compat_Notification_Line2_Media = 2131492871;
			
			public const int TextAppearance_Compat_Notification_Media = 2131492872;
			
			public const int TextAppearance_Compat_Notification_Time = 2131492873;
			
			public const int TextAppearance_Compat_Notification_Time_Media = 2131492874;
			
			public const int TextAppearance_Compat_Notification_Title = 2131492875;
			
			public const int TextAppearance_Compat_Notification_Title_Media = 2131492876;
			
			public const int Theme_Default = 2131492877;
			
			public const int Theme_DefaultHolo = 2131492878;
			
			public const int Theme_DefaultWithoutSplash = 2131492879;
			
			public const int Theme_Splash = 2131492880;
			
			public const int Theme_ThemeDialogCustom = 2131492881;
			
			public const int Theme_ThemeDialogCustomHolo = 2131492882;
			
			public const int Theme_Transparent = 2131492883;
			
			public const int Theme_TransparentHolo = 2131492884;
			
			public const int transparent_rounded_blue_button = 2131492951;
			
			public const int transparent_rounded_button = 2131492952;
			
			public const int transparent_rounded_button_arrow = 2131492953;
			
			public const int transparent_rounded_button_arrow_big = 2131492954;
			
			public const int transparent_rounded_button_call = 2131492955;
			
			public const int v2_boost_radio = 2131492956;
			
			public const int v2_eco_radio = 2131492957;
			
			public const int v2_eco_radio_andris = 2131492958;
			
			public const int v2_green_radio = 2131492959;
			
			public const int v2_manu_radio = 2131492960;
			
			public const int v2_memory_radio = 2131492961;
			
			public const int v2_prog_radio = 2131492962;
			
			public const int v3_boost_radio = 2131492963;
			
			public const int v3_prog_radio = 2131492964;
			
			public const int white_rounded_button = 2131492965;
			
			public const int wifi_rounded_button = 2131492966;
			
			public const int Widget_Compat_NotificationActionContainer = 2131492885;
			
			public const int Widget_Compat_NotificationActionText = 2131492886;
			
			public const int ActionSheetStyle = 2131492967;
			
			public const int GrayTheme = 2131492968;
			
			public const int WaitDialog = 2131492969;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Styleable
		{
			
			public static int[] FontFamily = new int[] {
					2130837519,
					2130837520,
					2130837521,
					2130837522,
					2130837523,
					2130837524};
			
			public static int[] FontFamilyFont = new int[] {
					2130837518,
					2130837525,
					2130837526};
			
			// aapt resource value: 0
			public const int FontFamilyFont_font = 0;
			
			// aapt resource value: 1
			public const int FontFamilyFont_fontStyle = 1;
			
			// aapt resource value: 2
			public const int FontFamilyFont_fontWeight = 2;
			
			// aapt resource value: 0
			public const int FontFamily_fontProviderAuthority = 0;
			
			// aapt resource value: 1
			public const int FontFamily_fontProviderCerts = 1;
			
			// aapt resource value: 2
			public const int FontFamily_fontProviderFetchStrategy = 2;
			
			// aapt resource value: 3
			public const int FontFamily_fontProviderFetchTimeout = 3;
			
			// aapt resource value: 4
			public const int FontFamily_fontProviderPackage = 4;
			
			// aapt resource value: 5
			public const int FontFamily_fontProviderQuery = 5;
			
			public static int[] LoadingImageView = new int[] {
					2130837515,
					2130837527,
					2130837528};
			
			// aapt resource value: 0
			public const int LoadingImageView_circleCrop = 0;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 2
			public const int LoadingImageView_imageAspectRatioAdjust = 2;
			
			public static int[] MapAttrs = new int[] {
					2130837504,
					2130837508,
					2130837509,
					2130837510,
					2130837511,
					2130837512,
					2130837513,
					2130837514,
					2130837529,
					2130837530,
					2130837531,
					2130837532,
					2130837533,
					2130837534,
					2130837548,
					2130837549,
					2130837550,
					2130837551,
					2130837552,
					2130837553,
					2130837554,
					2130837555,
					2130837556};
			
			// aapt resource value: 0
			public const int MapAttrs_ambientEnabled = 0;
			
			// aapt resource value: 1
			public const int MapAttrs_cameraBearing = 1;
			
			// aapt resource value: 2
			public const int MapAttrs_cameraMaxZoomPreference = 2;
			
			// aapt resource value: 3
			public const int MapAttrs_cameraMinZoomPreference = 3;
			
			// aapt resource value: 4
			public const int MapAttrs_cameraTargetLat = 4;
			
			// aapt resource value: 5
			public const int MapAttrs_cameraTargetLng = 5;
			
			// aapt resource value: 6
			public const int MapAttrs_cameraTilt = 6;
			
			// aapt resource value: 7
			public const int MapAttrs_cameraZoom = 7;
			
			// aapt resource value: 8
			public const int MapAttrs_latLngBoundsNorthEastLatitude = 8;
			
			// aapt resource value: 9
			public const int MapAttrs_latLngBoundsNorthEastLongitude = 9;
			
			// aapt resource value: 10
			public const int MapAttrs_latLngBoundsSouthWestLatitude = 10;
			
			// aapt resource value: 11
			public const int MapAttrs_latLngBoundsSouthWestLongitude = 11;
			
			// aapt resource value: 12
			public const int MapAttrs_liteMode = 12;
			
			// aapt resource value: 13
			public const int MapAttrs_mapType = 13;
			
			// aapt resource value: 14
			public const int MapAttrs_uiCompass = 14;
			
			// aapt resource value: 15
			public const int MapAttrs_uiMapToolbar = 15;
			
			// aapt resource value: 16
			public const int MapAttrs_uiRotateGestures = 16;
			
			// aapt resource value: 17
			public const int MapAttrs_uiScrollGestures = 17;
			
			// aapt resource value: 18
			public const int MapAttrs_uiTiltGestures = 18;
			
			// aapt resource value: 19
			public const int MapAttrs_uiZoomControls = 19;
			
			// aapt resource value: 20
			public const int MapAttrs_uiZoomGestures = 20;
			
			// aapt resource value: 21
			public const int MapAttrs_useViewLifecycle = 21;
			
			// aapt resource value: 22
			public const int MapAttrs_zOrderOnTop = 22;
			
			public static int[] SeekArc = new int[] {
					2130837505,
					2130837506,
					2130837516,
					2130837535,
					2130837536,
					2130837537,
					2130837538,
					2130837539,
					2130837540,
					2130837543,
					2130837544,
					2130837545,
					2130837546,
					2130837547};
			
			public static int[] SeekArcTheme = new int[] {
					2130837542};
			
			// aapt resource value: 0
			public const int SeekArcTheme_seekArcStyle = 0;
			
			// aapt resource value: 0
			public const int SeekArc_arcColor = 0;
			
			// aapt resource value: 1
			public const int SeekArc_arcWidth = 1;
			
			// aapt resource value: 2
			public const int SeekArc_clockwise = 2;
			
			// aapt resource value: 3
			public const int SeekArc_max = 3;
			
			// aapt resource value: 4
			public const int SeekArc_progress = 4;
			
			// aapt resource value: 5
			public const int SeekArc_progressColor = 5;
			
			// aapt resource value: 6
			public const int SeekArc_progressWidth = 6;
			
			// aapt resource value: 7
			public const int SeekArc_rotation = 7;
			
			// aapt resource value: 8
			public const int SeekArc_roundEdges = 8;
			
			// aapt resource value: 9
			public const int SeekArc_startAngle = 9;
			
			// aapt resource value: 10
			public const int SeekArc_sweepAngle = 10;
			
			// aapt resource value: 11
			public const int SeekArc_thumb = 11;
			
			// aapt resource value: 12
			public const int SeekArc_thumbOffset = 12;
			
			// aapt resource value: 13
			public const int SeekArc_touchInside = 13;
			
			public static int[] SignInButton = new int[] {
					2130837507,
					2130837517,
					2130837541};
			
			// aapt resource value: 0
			public const int SignInButton_buttonSize = 0;
			
			// aapt resource value: 1
			public const int SignInButton_colorScheme = 1;
			
			// aapt resource value: 2
			public const int SignInButton_scopeUris = 2;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
		
		public class Xml
		{
			
			public const int xamarin_essentials_fileprovider_file_paths = 2131623936;
			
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
