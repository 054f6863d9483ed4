#pragma warning disable 1591

namespace nl.velnonix.kidsgeldwijs {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040000
			public const int bottom_to_top = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int card_flip_left_in = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int card_flip_left_out = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int card_flip_right_in = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int card_flip_right_out = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int cycle = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int footer_bar_to_bottom = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int footer_bar_to_top = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int left_to_right = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int left_to_right_listview = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int pin_error = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int right_bar_left_to_right = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int right_bar_right_to_left = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int right_to_left = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int right_to_left_listview = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int rotate = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int top_to_bottom = 2130968592;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Array {
			
			// aapt resource value: 0x7f0c0000
			public const int array_frequency_weekly_values = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int goal_reached_radomtexts = 2131492865;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int adSize = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int adSizes = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int adUnitId = 2130771970;
			
			// aapt resource value: 0x7f010005
			public const int circleCrop = 2130771973;
			
			// aapt resource value: 0x7f010004
			public const int imageAspectRatio = 2130771972;
			
			// aapt resource value: 0x7f010003
			public const int imageAspectRatioAdjust = 2130771971;
			
			// aapt resource value: 0x7f010006
			public const int type = 2130771974;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f09000b
			public const int black = 2131296267;
			
			// aapt resource value: 0x7f090009
			public const int common_action_bar_splitter = 2131296265;
			
			// aapt resource value: 0x7f090000
			public const int common_signin_btn_dark_text_default = 2131296256;
			
			// aapt resource value: 0x7f090002
			public const int common_signin_btn_dark_text_disabled = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int common_signin_btn_dark_text_focused = 2131296259;
			
			// aapt resource value: 0x7f090001
			public const int common_signin_btn_dark_text_pressed = 2131296257;
			
			// aapt resource value: 0x7f090008
			public const int common_signin_btn_default_background = 2131296264;
			
			// aapt resource value: 0x7f090004
			public const int common_signin_btn_light_text_default = 2131296260;
			
			// aapt resource value: 0x7f090006
			public const int common_signin_btn_light_text_disabled = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int common_signin_btn_light_text_focused = 2131296263;
			
			// aapt resource value: 0x7f090005
			public const int common_signin_btn_light_text_pressed = 2131296261;
			
			// aapt resource value: 0x7f090016
			public const int common_signin_btn_text_dark = 2131296278;
			
			// aapt resource value: 0x7f090017
			public const int common_signin_btn_text_light = 2131296279;
			
			// aapt resource value: 0x7f090012
			public const int correct_digit_color = 2131296274;
			
			// aapt resource value: 0x7f09000c
			public const int grey_text_color = 2131296268;
			
			// aapt resource value: 0x7f090013
			public const int incorrect_digit_color = 2131296275;
			
			// aapt resource value: 0x7f090011
			public const int normal_digit_color = 2131296273;
			
			// aapt resource value: 0x7f090014
			public const int normal_glow = 2131296276;
			
			// aapt resource value: 0x7f09000e
			public const int elvevia_blue = 2131296270;
			
			// aapt resource value: 0x7f09000f
			public const int elvevia_green = 2131296271;
			
			// aapt resource value: 0x7f09000d
			public const int elvevia_orange = 2131296269;
			
			// aapt resource value: 0x7f090015
			public const int selected_glow = 2131296277;
			
			// aapt resource value: 0x7f090010
			public const int text_color = 2131296272;
			
			// aapt resource value: 0x7f09000a
			public const int white = 2131296266;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f0b0000
			public const int activity_horizontal_margin = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int activity_vertical_margin = 2131427329;
			
			// aapt resource value: 0x7f0b000d
			public const int bill_padding = 2131427341;
			
			// aapt resource value: 0x7f0b000b
			public const int billcheck_overlay_height = 2131427339;
			
			// aapt resource value: 0x7f0b000a
			public const int billcheck_overlay_width = 2131427338;
			
			// aapt resource value: 0x7f0b000c
			public const int billcheck_thumb_height = 2131427340;
			
			// aapt resource value: 0x7f0b0009
			public const int explanation_overlay_height = 2131427337;
			
			// aapt resource value: 0x7f0b0008
			public const int explanation_overlay_width = 2131427336;
			
			// aapt resource value: 0x7f0b0002
			public const int header_text_size = 2131427330;
			
			// aapt resource value: 0x7f0b000e
			public const int maak_kluis_header_text_size = 2131427342;
			
			// aapt resource value: 0x7f0b0003
			public const int maak_kluis_text_size = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int text_size_big = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int text_size_small = 2131427333;
			
			// aapt resource value: 0x7f0b0007
			public const int transaction_overlay_height = 2131427335;
			
			// aapt resource value: 0x7f0b0006
			public const int transaction_overlay_width = 2131427334;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int aanpassen = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int aanpassenonclick = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int about_button = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int avatar1 = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int avatar2 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int avatar3 = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int avatar4 = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int avatar5 = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int avatar6 = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int avatar7 = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int avatar8 = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int background_klusjes = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int background_klusjes1 = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int background_klusjes2 = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int bestaand_glow = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int bestaand_glow_selected = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int bg = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int biljetcheck = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int biljetcheck_active = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int biljetcheck_onclick = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int bill_button_active = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int bill_button_down = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int bill_button_inactive = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int bill_popup = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int border_bottom = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int btn_bekijkanderekant = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int button_aanpassen = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int button_aanpassen_click = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int button_add_item = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int button_change = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int button_clear = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int button_delete = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int button_game = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int button_gaverder = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int button_info = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int button_info_active = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int button_info_click = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int button_klus = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int button_klus_active = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int button_klus_click = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int button_logout = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int button_messages = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int button_messages_active = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int button_messages_click = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int button_messages_normal = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int button_mijnklusjes = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int button_parent_klusjes = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int button_parent_spaardoelen = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int button_parent_transaction = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int button_spaardoel = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int button_spaardoel_active = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int button_spaardoel_click = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int button_spel = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int button_spel_active = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int button_spel_click = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int button_uitleg = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int button_uitloggen = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int button_uitloggen_click = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int button_veranderen = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int button_volgende = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int button_waarikvoorspaar = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int categorie1 = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int categorie2 = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int categorie3 = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int categorie4 = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int categorie5 = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int categorie6 = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int categorie6_large = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int categorie7 = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int categorie8 = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int checkbox = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int checkbox_blue = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int chore1 = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int chore2 = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int chore3 = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int chore4 = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int chore5 = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int chore6 = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int chore7 = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int chore8 = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int combination_dial_button = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int common_full_open_on_phone = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int common_ic_googleplayservices = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int dial_0 = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int dial_1 = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int dial_2 = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int dial_3 = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int dial_4 = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int dial_5 = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int dial_6 = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int dial_7 = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int dial_8 = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int dial_9 = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int dial_button = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int dial_pressed = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int dial_transparent = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int draaisloticoon = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int eenmalig = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int eenmalig_normal = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int eenmalig_selected = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int effect_button = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int euro_bold = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int euro_normal = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int gedaan = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int geld_10cent = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int geld_10euro = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int geld_1euro = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int geld_20cent = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int geld_20euro = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int geld_2euro = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int geld_50cent = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int geld_50euro = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int geld_5cent = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int geld_5euro = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int geld_badge = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int geld_wrapper_background = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int geldbadge = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int glow = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int green_glow = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int green_glow_big = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int grijze_munt = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int groenlint = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int handtekening_bg = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int hond = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int hoofdscherm = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int ic_launcher = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int Icon = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int icon_uitlegpagina = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int image_picker_gallery = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int image_picker_photo = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int info_geld = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int info_message = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int info_storten = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int infoactive = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int infoButton = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int infoidle = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int infoonclick = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int invoerveld = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int keuzeklusje = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int kidsgeldwijsicoon = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int kleinermaken = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int kleinermaken_disabled = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int kleinermaken_enabled = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int kluis_midden = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int kluislinks = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int kluismidden = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int kluisrechts = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int klusactive = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int klusidle = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int klusjesactive = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int klusjesidle = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int klusonclick = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int knoppenicoon = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int kopen = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int kruisje = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int kruisjeaanpassen = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int leegvinkje = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int legenidle = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int legenonclick = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int lintgroen = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int list_divider = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int maakouderprofiel = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int make_photo_button = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int message_counter = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int munt = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int nieuwklusje = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int nieuwprofiel = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int ninepatch_background_spaarleft = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int ninepatch_spaardoel = 2130837672;
			
			// aapt resource value: 0x7f0200a9
			public const int opslaan = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int ouderminus_checked = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int ouderminus_idle = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int ouderplus_checked = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int ouderplus_idle = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int overlay_daldator = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int periodic_deposit_enabled = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int periodiek = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int periodiek_normal = 2130837681;
			
			// aapt resource value: 0x7f0200b2
			public const int periodiek_selected = 2130837682;
			
			// aapt resource value: 0x7f0200b3
			public const int piekenpijp = 2130837683;
			
			// aapt resource value: 0x7f0200b4
			public const int pinachtergrond = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int pindraaiachtergrond = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int pindraaiknop = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int pindraaiknop_pressed = 2130837687;
			
			// aapt resource value: 0x7f0200b8
			public const int pindraaischijf = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int pindraaischijfbg = 2130837689;
			
			// aapt resource value: 0x7f0200ba
			public const int plusidle = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int plusonclick = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int popup_tutorial = 2130837692;
			
			// aapt resource value: 0x7f0200bd
			public const int popupkruisje = 2130837693;
			
			// aapt resource value: 0x7f0200be
			public const int popuprand = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int popupvinkje = 2130837695;
			
			// aapt resource value: 0x7f0200c0
			public const int popupvinkjechecked = 2130837696;
			
			// aapt resource value: 0x7f0200c1
			public const int popupyvette = 2130837697;
			
			// aapt resource value: 0x7f0200c2
			public const int profile_avatar_glow = 2130837698;
			
			// aapt resource value: 0x7f0200c3
			public const int radiobutton_parent_minus = 2130837699;
			
			// aapt resource value: 0x7f0200c4
			public const int radiobutton_parent_plus = 2130837700;
			
			// aapt resource value: 0x7f0200c5
			public const int roundedsquare_yvette = 2130837701;
			
			// aapt resource value: 0x7f0200c6
			public const int shape_footer = 2130837702;
			
			// aapt resource value: 0x7f0200c7
			public const int spaardoel = 2130837703;
			
			// aapt resource value: 0x7f0200c8
			public const int spaardoel_bereikt = 2130837704;
			
			// aapt resource value: 0x7f0200c9
			public const int spaardoelactive = 2130837705;
			
			// aapt resource value: 0x7f0200ca
			public const int spaardoelenactive = 2130837706;
			
			// aapt resource value: 0x7f0200cb
			public const int spaardoelenidle = 2130837707;
			
			// aapt resource value: 0x7f0200cc
			public const int spaardoelonclick = 2130837708;
			
			// aapt resource value: 0x7f0200cd
			public const int spaardoelvak = 2130837709;
			
			// aapt resource value: 0x7f0200ce
			public const int splash = 2130837710;
			
			// aapt resource value: 0x7f0200cf
			public const int status_error = 2130837711;
			
			// aapt resource value: 0x7f0200d0
			public const int terug = 2130837712;
			
			// aapt resource value: 0x7f0200d1
			public const int texterror = 2130837713;
			
			// aapt resource value: 0x7f0200d2
			public const int toggle_camera_button = 2130837714;
			
			// aapt resource value: 0x7f0200d3
			public const int transactiesactive = 2130837715;
			
			// aapt resource value: 0x7f0200d4
			public const int transactiesidle = 2130837716;
			
			// aapt resource value: 0x7f0200d5
			public const int transparent_selector = 2130837717;
			
			// aapt resource value: 0x7f0200d6
			public const int tutorial_shape = 2130837718;
			
			// aapt resource value: 0x7f0200d7
			public const int vak_left = 2130837719;
			
			// aapt resource value: 0x7f0200d8
			public const int vak_normal = 2130837720;
			
			// aapt resource value: 0x7f0200d9
			public const int vak_normal_right = 2130837721;
			
			// aapt resource value: 0x7f0200da
			public const int vak_right = 2130837722;
			
			// aapt resource value: 0x7f0200db
			public const int veranderidle = 2130837723;
			
			// aapt resource value: 0x7f0200dc
			public const int veranderonclick = 2130837724;
			
			// aapt resource value: 0x7f0200dd
			public const int verder = 2130837725;
			
			// aapt resource value: 0x7f0200de
			public const int verwijderen = 2130837726;
			
			// aapt resource value: 0x7f0200df
			public const int verwijderidle = 2130837727;
			
			// aapt resource value: 0x7f0200e0
			public const int verwijderonclick = 2130837728;
			
			// aapt resource value: 0x7f0200e1
			public const int vinkje = 2130837729;
			
			// aapt resource value: 0x7f0200e2
			public const int vinkjeaan = 2130837730;
			
			// aapt resource value: 0x7f0200e3
			public const int voetbal = 2130837731;
			
			// aapt resource value: 0x7f0200e4
			public const int yvette = 2130837732;
			
			// aapt resource value: 0x7f0200e5
			public const int yvette_glow = 2130837733;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f08002d
			public const int Autograph1 = 2131230765;
			
			// aapt resource value: 0x7f08002c
			public const int Autograph2 = 2131230764;
			
			// aapt resource value: 0x7f08007f
			public const int ButtonLogout = 2131230847;
			
			// aapt resource value: 0x7f080011
			public const int Flipview = 2131230737;
			
			// aapt resource value: 0x7f08012e
			public const int GeenTipsWrapper = 2131231022;
			
			// aapt resource value: 0x7f0800f7
			public const int ImageViewSpaardoelBereikt = 2131230967;
			
			// aapt resource value: 0x7f0800f5
			public const int SaveForImage = 2131230965;
			
			// aapt resource value: 0x7f0800f6
			public const int SaveForText = 2131230966;
			
			// aapt resource value: 0x7f0800f3
			public const int SaveForTitel = 2131230963;
			
			// aapt resource value: 0x7f0800f9
			public const int SaveGoalHowMuch_input1 = 2131230969;
			
			// aapt resource value: 0x7f0800fa
			public const int SaveGoalHowMuch_input2 = 2131230970;
			
			// aapt resource value: 0x7f0800be
			public const int Tablelayout = 2131230910;
			
			// aapt resource value: 0x7f080059
			public const int aanpassen = 2131230809;
			
			// aapt resource value: 0x7f080012
			public const int aboutButton = 2131230738;
			
			// aapt resource value: 0x7f080002
			public const int adjust_height = 2131230722;
			
			// aapt resource value: 0x7f080001
			public const int adjust_width = 2131230721;
			
			// aapt resource value: 0x7f080030
			public const int backButton = 2131230768;
			
			// aapt resource value: 0x7f0800dd
			public const int bedragTextView = 2131230941;
			
			// aapt resource value: 0x7f08008c
			public const int berichtenCounter = 2131230860;
			
			// aapt resource value: 0x7f08008d
			public const int berichtenCounterImage = 2131230861;
			
			// aapt resource value: 0x7f08008e
			public const int berichtenCounterText = 2131230862;
			
			// aapt resource value: 0x7f080021
			public const int bill_intro_text = 2131230753;
			
			// aapt resource value: 0x7f08001e
			public const int bill_preview = 2131230750;
			
			// aapt resource value: 0x7f08001d
			public const int bill_title = 2131230749;
			
			// aapt resource value: 0x7f080004
			public const int briefje = 2131230724;
			
			// aapt resource value: 0x7f080114
			public const int button10Cent = 2131230996;
			
			// aapt resource value: 0x7f08011d
			public const int button10Euro = 2131231005;
			
			// aapt resource value: 0x7f080118
			public const int button1Euro = 2131231000;
			
			// aapt resource value: 0x7f080115
			public const int button20Cent = 2131230997;
			
			// aapt resource value: 0x7f08011f
			public const int button20Euro = 2131231007;
			
			// aapt resource value: 0x7f080119
			public const int button2Euro = 2131231001;
			
			// aapt resource value: 0x7f080117
			public const int button50Cent = 2131230999;
			
			// aapt resource value: 0x7f080121
			public const int button50Euro = 2131231009;
			
			// aapt resource value: 0x7f080113
			public const int button5Cent = 2131230995;
			
			// aapt resource value: 0x7f08011b
			public const int button5Euro = 2131231003;
			
			// aapt resource value: 0x7f080091
			public const int buttonAbout = 2131230865;
			
			// aapt resource value: 0x7f0800f0
			public const int buttonAddItem = 2131230960;
			
			// aapt resource value: 0x7f08008b
			public const int buttonBerichten = 2131230859;
			
			// aapt resource value: 0x7f080085
			public const int buttonBiljetcheck = 2131230853;
			
			// aapt resource value: 0x7f080103
			public const int buttonChange = 2131230979;
			
			// aapt resource value: 0x7f080102
			public const int buttonChangeWrapper = 2131230978;
			
			// aapt resource value: 0x7f0800fc
			public const int buttonClear = 2131230972;
			
			// aapt resource value: 0x7f0800fb
			public const int buttonClearWrapper = 2131230971;
			
			// aapt resource value: 0x7f080079
			public const int buttonConfirm = 2131230841;
			
			// aapt resource value: 0x7f0800ea
			public const int buttonDelete = 2131230954;
			
			// aapt resource value: 0x7f0800e8
			public const int buttonDeleteWrapper = 2131230952;
			
			// aapt resource value: 0x7f080093
			public const int buttonGame = 2131230867;
			
			// aapt resource value: 0x7f08010f
			public const int buttonKleinerMaken = 2131230991;
			
			// aapt resource value: 0x7f080089
			public const int buttonKlusjes = 2131230857;
			
			// aapt resource value: 0x7f0800ff
			public const int buttonTerug = 2131230975;
			
			// aapt resource value: 0x7f080083
			public const int buttonUitleg = 2131230851;
			
			// aapt resource value: 0x7f080100
			public const int buttonVerder = 2131230976;
			
			// aapt resource value: 0x7f080087
			public const int buttonWaarikVoorSpaar = 2131230855;
			
			// aapt resource value: 0x7f080122
			public const int centerLineCenter = 2131231010;
			
			// aapt resource value: 0x7f080111
			public const int centerLineLeft = 2131230993;
			
			// aapt resource value: 0x7f080125
			public const int centerLineRight = 2131231013;
			
			// aapt resource value: 0x7f08007b
			public const int center_point = 2131230843;
			
			// aapt resource value: 0x7f08005b
			public const int checkboxOuder = 2131230811;
			
			// aapt resource value: 0x7f08005c
			public const int checkboxYvette = 2131230812;
			
			// aapt resource value: 0x7f08005a
			public const int checkboxes = 2131230810;
			
			// aapt resource value: 0x7f0800e0
			public const int childInformationListContainer = 2131230944;
			
			// aapt resource value: 0x7f0800d9
			public const int childList = 2131230937;
			
			// aapt resource value: 0x7f080034
			public const int choreHeaderText = 2131230772;
			
			// aapt resource value: 0x7f080053
			public const int choreNotDone = 2131230803;
			
			// aapt resource value: 0x7f080028
			public const int chores_autograph = 2131230760;
			
			// aapt resource value: 0x7f080038
			public const int chores_finished = 2131230776;
			
			// aapt resource value: 0x7f080035
			public const int clearSignature1 = 2131230773;
			
			// aapt resource value: 0x7f080036
			public const int clearSignature2 = 2131230774;
			
			// aapt resource value: 0x7f0800d0
			public const int closeLayout = 2131230928;
			
			// aapt resource value: 0x7f080026
			public const int closePopupLayout = 2131230758;
			
			// aapt resource value: 0x7f0800cf
			public const int content = 2131230927;
			
			// aapt resource value: 0x7f08003b
			public const int continuButton = 2131230779;
			
			// aapt resource value: 0x7f08003a
			public const int continuText = 2131230778;
			
			// aapt resource value: 0x7f08003d
			public const int create_vault = 2131230781;
			
			// aapt resource value: 0x7f08006c
			public const int deleteVaultHeader = 2131230828;
			
			// aapt resource value: 0x7f08006d
			public const int deleteVaultText = 2131230829;
			
			// aapt resource value: 0x7f08006e
			public const int deleteVaultText2 = 2131230830;
			
			// aapt resource value: 0x7f08006b
			public const int delete_vault = 2131230827;
			
			// aapt resource value: 0x7f08006f
			public const int deposit_money = 2131230831;
			
			// aapt resource value: 0x7f080023
			public const int detail_info_popup = 2131230755;
			
			// aapt resource value: 0x7f080025
			public const int detail_info_popup_description = 2131230757;
			
			// aapt resource value: 0x7f080024
			public const int detail_info_popup_title = 2131230756;
			
			// aapt resource value: 0x7f08007d
			public const int editProfileButton = 2131230845;
			
			// aapt resource value: 0x7f0800f2
			public const int editSaveGoal = 2131230962;
			
			// aapt resource value: 0x7f080077
			public const int editTextDepositAmountCents = 2131230839;
			
			// aapt resource value: 0x7f080076
			public const int editTextDepositAmountEuros = 2131230838;
			
			// aapt resource value: 0x7f080078
			public const int editTextDepositMessage = 2131230840;
			
			// aapt resource value: 0x7f0800e6
			public const int eenmalig = 2131230950;
			
			// aapt resource value: 0x7f0800e2
			public const int eenmaligTextView = 2131230946;
			
			// aapt resource value: 0x7f080007
			public const int explanationHeader = 2131230727;
			
			// aapt resource value: 0x7f08000b
			public const int explanationText = 2131230731;
			
			// aapt resource value: 0x7f080005
			public const int explanation_app = 2131230725;
			
			// aapt resource value: 0x7f080022
			public const int flip_bill_button = 2131230754;
			
			// aapt resource value: 0x7f08001b
			public const int footerLayout = 2131230747;
			
			// aapt resource value: 0x7f0800ac
			public const int foto_gallery = 2131230892;
			
			// aapt resource value: 0x7f0800ad
			public const int foto_image_gallery = 2131230893;
			
			// aapt resource value: 0x7f08003e
			public const int fragmentContainer = 2131230782;
			
			// aapt resource value: 0x7f08000c
			public const int fragmentContentContainer = 2131230732;
			
			// aapt resource value: 0x7f080015
			public const int fragmentProfileList = 2131230741;
			
			// aapt resource value: 0x7f0800ae
			public const int gallery_text = 2131230894;
			
			// aapt resource value: 0x7f080065
			public const int geboortedatum_input = 2131230821;
			
			// aapt resource value: 0x7f080112
			public const int geldRegel1 = 2131230994;
			
			// aapt resource value: 0x7f080116
			public const int geldRegel2 = 2131230998;
			
			// aapt resource value: 0x7f08011a
			public const int geldRegel3 = 2131231002;
			
			// aapt resource value: 0x7f08011c
			public const int geldRegel4 = 2131231004;
			
			// aapt resource value: 0x7f08011e
			public const int geldRegel5 = 2131231006;
			
			// aapt resource value: 0x7f080120
			public const int geldRegel6 = 2131231008;
			
			// aapt resource value: 0x7f08009b
			public const int gridview = 2131230875;
			
			// aapt resource value: 0x7f080040
			public const int header_text = 2131230784;
			
			// aapt resource value: 0x7f080129
			public const int hmm = 2131231017;
			
			// aapt resource value: 0x7f0800d7
			public const int hoeveel = 2131230935;
			
			// aapt resource value: 0x7f080058
			public const int icon = 2131230808;
			
			// aapt resource value: 0x7f08012d
			public const int imageButton1 = 2131231021;
			
			// aapt resource value: 0x7f080016
			public const int imageButton2 = 2131230742;
			
			// aapt resource value: 0x7f0800c5
			public const int imageButton3 = 2131230917;
			
			// aapt resource value: 0x7f080104
			public const int imageButtonContinue = 2131230980;
			
			// aapt resource value: 0x7f0800fe
			public const int imageButtonSave = 2131230974;
			
			// aapt resource value: 0x7f0800c3
			public const int imageView1 = 2131230915;
			
			// aapt resource value: 0x7f08012b
			public const int imageView2 = 2131231019;
			
			// aapt resource value: 0x7f080071
			public const int imageViewAvatar = 2131230833;
			
			// aapt resource value: 0x7f080098
			public const int image_crop_button = 2131230872;
			
			// aapt resource value: 0x7f080096
			public const int image_crop_header = 2131230870;
			
			// aapt resource value: 0x7f080097
			public const int image_crop_view = 2131230871;
			
			// aapt resource value: 0x7f080099
			public const int image_default = 2131230873;
			
			// aapt resource value: 0x7f08009a
			public const int image_default_header = 2131230874;
			
			// aapt resource value: 0x7f08009c
			public const int image_gallery = 2131230876;
			
			// aapt resource value: 0x7f080095
			public const int image_gallery_crop = 2131230869;
			
			// aapt resource value: 0x7f08009d
			public const int image_gallery_header = 2131230877;
			
			// aapt resource value: 0x7f08009e
			public const int image_gallery_no_items = 2131230878;
			
			// aapt resource value: 0x7f08009f
			public const int image_photo = 2131230879;
			
			// aapt resource value: 0x7f0800a2
			public const int image_photo_header = 2131230882;
			
			// aapt resource value: 0x7f08003f
			public const int images = 2131230783;
			
			// aapt resource value: 0x7f080044
			public const int input = 2131230788;
			
			// aapt resource value: 0x7f0800bc
			public const int key0ImageButton = 2131230908;
			
			// aapt resource value: 0x7f0800b2
			public const int key1Button = 2131230898;
			
			// aapt resource value: 0x7f0800bf
			public const int key1ImageButton = 2131230911;
			
			// aapt resource value: 0x7f0800b3
			public const int key2Button = 2131230899;
			
			// aapt resource value: 0x7f0800c0
			public const int key2ImageButton = 2131230912;
			
			// aapt resource value: 0x7f0800b4
			public const int key3Button = 2131230900;
			
			// aapt resource value: 0x7f0800c1
			public const int key3ImageButton = 2131230913;
			
			// aapt resource value: 0x7f0800b5
			public const int key4ImageButton = 2131230901;
			
			// aapt resource value: 0x7f0800b6
			public const int key5ImageButton = 2131230902;
			
			// aapt resource value: 0x7f0800b7
			public const int key6ImageButton = 2131230903;
			
			// aapt resource value: 0x7f0800b8
			public const int key7ImageButton = 2131230904;
			
			// aapt resource value: 0x7f0800b9
			public const int key8ImageButton = 2131230905;
			
			// aapt resource value: 0x7f0800ba
			public const int key9ImageButton = 2131230906;
			
			// aapt resource value: 0x7f0800bd
			public const int keyConfirmImageButton = 2131230909;
			
			// aapt resource value: 0x7f0800bb
			public const int keyDeleteImageButton = 2131230907;
			
			// aapt resource value: 0x7f0800a8
			public const int kies_foto = 2131230888;
			
			// aapt resource value: 0x7f0800a9
			public const int kies_foto_image = 2131230889;
			
			// aapt resource value: 0x7f0800aa
			public const int kies_plaatje_text = 2131230890;
			
			// aapt resource value: 0x7f0800de
			public const int kluisCodeTextView = 2131230942;
			
			// aapt resource value: 0x7f080067
			public const int kluisCode_input_1 = 2131230823;
			
			// aapt resource value: 0x7f080068
			public const int kluisCode_input_2 = 2131230824;
			
			// aapt resource value: 0x7f080069
			public const int kluisCode_input_3 = 2131230825;
			
			// aapt resource value: 0x7f08006a
			public const int kluisCode_input_4 = 2131230826;
			
			// aapt resource value: 0x7f080051
			public const int kluis_header_text = 2131230801;
			
			// aapt resource value: 0x7f080066
			public const int kluiscode = 2131230822;
			
			// aapt resource value: 0x7f080064
			public const int kluisgeboortedatum = 2131230820;
			
			// aapt resource value: 0x7f080062
			public const int kluisnaam = 2131230818;
			
			// aapt resource value: 0x7f080063
			public const int kluisnaam_input = 2131230819;
			
			// aapt resource value: 0x7f080123
			public const int klus1 = 2131231011;
			
			// aapt resource value: 0x7f080124
			public const int klus2 = 2131231012;
			
			// aapt resource value: 0x7f080126
			public const int klus3 = 2131231014;
			
			// aapt resource value: 0x7f080127
			public const int klus4 = 2131231015;
			
			// aapt resource value: 0x7f080029
			public const int klus_signature_header_text = 2131230761;
			
			// aapt resource value: 0x7f08003c
			public const int klusje_done_text = 2131230780;
			
			// aapt resource value: 0x7f080049
			public const int klusje_forWho = 2131230793;
			
			// aapt resource value: 0x7f08004a
			public const int klusje_forWho_input = 2131230794;
			
			// aapt resource value: 0x7f0800af
			public const int klusje_header_text = 2131230895;
			
			// aapt resource value: 0x7f08004b
			public const int klusje_howMuch = 2131230795;
			
			// aapt resource value: 0x7f08004c
			public const int klusje_howMuch_input1 = 2131230796;
			
			// aapt resource value: 0x7f08004e
			public const int klusje_howMuch_input2 = 2131230798;
			
			// aapt resource value: 0x7f080033
			public const int klusje_text = 2131230771;
			
			// aapt resource value: 0x7f080047
			public const int klusje_whatKind = 2131230791;
			
			// aapt resource value: 0x7f080048
			public const int klusje_whatKind_input = 2131230792;
			
			// aapt resource value: 0x7f0800d5
			public const int klusjes = 2131230933;
			
			// aapt resource value: 0x7f08004d
			public const int komma = 2131230797;
			
			// aapt resource value: 0x7f0800d1
			public const int kruisje = 2131230929;
			
			// aapt resource value: 0x7f0800eb
			public const int layoutPincode = 2131230955;
			
			// aapt resource value: 0x7f08012a
			public const int layoutWrapper = 2131231018;
			
			// aapt resource value: 0x7f08005f
			public const int leegvink_Yvette = 2131230815;
			
			// aapt resource value: 0x7f08005e
			public const int leegvink_ouders = 2131230814;
			
			// aapt resource value: 0x7f08007c
			public const int left_layout = 2131230844;
			
			// aapt resource value: 0x7f08000d
			public const int linearLayout1 = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int linearLayout2 = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int linearLayout3 = 2131230735;
			
			// aapt resource value: 0x7f080052
			public const int listChores = 2131230802;
			
			// aapt resource value: 0x7f080013
			public const int listViewLayout = 2131230739;
			
			// aapt resource value: 0x7f0800a5
			public const int maak_foto = 2131230885;
			
			// aapt resource value: 0x7f0800a6
			public const int maak_foto_image = 2131230886;
			
			// aapt resource value: 0x7f0800a7
			public const int maak_foto_text = 2131230887;
			
			// aapt resource value: 0x7f080009
			public const int makeParent = 2131230729;
			
			// aapt resource value: 0x7f0800a3
			public const int make_photo_button = 2131230883;
			
			// aapt resource value: 0x7f0800cc
			public const int message = 2131230924;
			
			// aapt resource value: 0x7f0800c9
			public const int messages = 2131230921;
			
			// aapt resource value: 0x7f0800ca
			public const int messages_header_text = 2131230922;
			
			// aapt resource value: 0x7f0800cb
			public const int messages_list_view = 2131230923;
			
			// aapt resource value: 0x7f080003
			public const int munt = 2131230723;
			
			// aapt resource value: 0x7f0800c8
			public const int myButton = 2131230920;
			
			// aapt resource value: 0x7f080050
			public const int newChoresButton = 2131230800;
			
			// aapt resource value: 0x7f080014
			public const int newProfile = 2131230740;
			
			// aapt resource value: 0x7f08001f
			public const int new_bill_row = 2131230751;
			
			// aapt resource value: 0x7f080000
			public const int none = 2131230720;
			
			// aapt resource value: 0x7f080061
			public const int of1 = 2131230817;
			
			// aapt resource value: 0x7f0800ab
			public const int of2 = 2131230891;
			
			// aapt resource value: 0x7f080020
			public const int old_bill_row = 2131230752;
			
			// aapt resource value: 0x7f08002a
			public const int opslaan = 2131230762;
			
			// aapt resource value: 0x7f08005d
			public const int ouder_text = 2131230813;
			
			// aapt resource value: 0x7f0800ce
			public const int overlay = 2131230926;
			
			// aapt resource value: 0x7f08001c
			public const int overlayContainer = 2131230748;
			
			// aapt resource value: 0x7f08001a
			public const int overlayTutorial = 2131230746;
			
			// aapt resource value: 0x7f0800db
			public const int overviewHeaderlayout = 2131230939;
			
			// aapt resource value: 0x7f0800da
			public const int overviewLayout = 2131230938;
			
			// aapt resource value: 0x7f0800e4
			public const int periodiek = 2131230948;
			
			// aapt resource value: 0x7f0800e5
			public const int periodiekActiefImage = 2131230949;
			
			// aapt resource value: 0x7f0800e3
			public const int periodiekTextView = 2131230947;
			
			// aapt resource value: 0x7f080032
			public const int picture = 2131230770;
			
			// aapt resource value: 0x7f080010
			public const int pinDisplay = 2131230736;
			
			// aapt resource value: 0x7f0800ec
			public const int pincodeTextview1 = 2131230956;
			
			// aapt resource value: 0x7f0800ed
			public const int pincodeTextview2 = 2131230957;
			
			// aapt resource value: 0x7f0800ee
			public const int pincodeTextview3 = 2131230958;
			
			// aapt resource value: 0x7f0800ef
			public const int pincodeTextview4 = 2131230959;
			
			// aapt resource value: 0x7f0800b0
			public const int pincodeView = 2131230896;
			
			// aapt resource value: 0x7f080027
			public const int popup_kruisje = 2131230759;
			
			// aapt resource value: 0x7f080043
			public const int potlood = 2131230787;
			
			// aapt resource value: 0x7f080039
			public const int profileImageView = 2131230777;
			
			// aapt resource value: 0x7f080075
			public const int radioButtonMinus = 2131230837;
			
			// aapt resource value: 0x7f080074
			public const int radioButtonPlus = 2131230836;
			
			// aapt resource value: 0x7f080073
			public const int radioGroupPlusMinus = 2131230835;
			
			// aapt resource value: 0x7f08004f
			public const int relativeLayout1 = 2131230799;
			
			// aapt resource value: 0x7f080054
			public const int relativeLayout2 = 2131230804;
			
			// aapt resource value: 0x7f080105
			public const int relativeLayout3 = 2131230981;
			
			// aapt resource value: 0x7f080107
			public const int relativeLayout4 = 2131230983;
			
			// aapt resource value: 0x7f08010a
			public const int relativeLayout5 = 2131230986;
			
			// aapt resource value: 0x7f08010c
			public const int relativeLayout6 = 2131230988;
			
			// aapt resource value: 0x7f0800c2
			public const int relativeLayoutDraaischijf = 2131230914;
			
			// aapt resource value: 0x7f080017
			public const int relativeLayoutGroenlint = 2131230743;
			
			// aapt resource value: 0x7f0800c4
			public const int relativeLayoutKnop = 2131230916;
			
			// aapt resource value: 0x7f08012f
			public const int relativeLayoutTop = 2131231023;
			
			// aapt resource value: 0x7f080082
			public const int right_layout = 2131230850;
			
			// aapt resource value: 0x7f0800f1
			public const int saveForTopElement = 2131230961;
			
			// aapt resource value: 0x7f0800f8
			public const int saveGoal = 2131230968;
			
			// aapt resource value: 0x7f0800f4
			public const int savedBarWrapper = 2131230964;
			
			// aapt resource value: 0x7f080008
			public const int scrollView1 = 2131230728;
			
			// aapt resource value: 0x7f080041
			public const int selected_image_button = 2131230785;
			
			// aapt resource value: 0x7f080042
			public const int selected_image_text = 2131230786;
			
			// aapt resource value: 0x7f08002e
			public const int signature1_Text = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public const int signature2_Text = 2131230767;
			
			// aapt resource value: 0x7f08002b
			public const int signatures = 2131230763;
			
			// aapt resource value: 0x7f080037
			public const int signaturesText = 2131230775;
			
			// aapt resource value: 0x7f0800d4
			public const int spaardoelen = 2131230932;
			
			// aapt resource value: 0x7f0800dc
			public const int spaargeldTextView = 2131230940;
			
			// aapt resource value: 0x7f0800e7
			public const int spinnerWeekday = 2131230951;
			
			// aapt resource value: 0x7f0800a1
			public const int surface_view = 2131230881;
			
			// aapt resource value: 0x7f0800a0
			public const int surface_view_placeholder = 2131230880;
			
			// aapt resource value: 0x7f0800df
			public const int tabLayout = 2131230943;
			
			// aapt resource value: 0x7f0800d6
			public const int tabList = 2131230934;
			
			// aapt resource value: 0x7f080072
			public const int tableFrom = 2131230834;
			
			// aapt resource value: 0x7f0800b1
			public const int tablelayout = 2131230897;
			
			// aapt resource value: 0x7f0800d2
			public const int tabs = 2131230930;
			
			// aapt resource value: 0x7f080031
			public const int terugText = 2131230769;
			
			// aapt resource value: 0x7f080070
			public const int textHeaderDeposit = 2131230832;
			
			// aapt resource value: 0x7f0800c6
			public const int textView1 = 2131230918;
			
			// aapt resource value: 0x7f08007e
			public const int textView2 = 2131230846;
			
			// aapt resource value: 0x7f0800e9
			public const int textView4 = 2131230953;
			
			// aapt resource value: 0x7f0800fd
			public const int textView5 = 2131230973;
			
			// aapt resource value: 0x7f08008f
			public const int textViewBerichten = 2131230863;
			
			// aapt resource value: 0x7f080086
			public const int textViewBiljetcheck = 2131230854;
			
			// aapt resource value: 0x7f080094
			public const int textViewGame = 2131230868;
			
			// aapt resource value: 0x7f080101
			public const int textViewGenoegGespaard = 2131230977;
			
			// aapt resource value: 0x7f080106
			public const int textViewIs = 2131230982;
			
			// aapt resource value: 0x7f080110
			public const int textViewKleinMaken = 2131230992;
			
			// aapt resource value: 0x7f08008a
			public const int textViewKlusjes = 2131230858;
			
			// aapt resource value: 0x7f080090
			public const int textViewNaam = 2131230864;
			
			// aapt resource value: 0x7f0800c7
			public const int textViewName = 2131230919;
			
			// aapt resource value: 0x7f08010b
			public const int textViewPlus = 2131230987;
			
			// aapt resource value: 0x7f080081
			public const int textViewProfileNaam = 2131230849;
			
			// aapt resource value: 0x7f080109
			public const int textViewSavingsValue = 2131230985;
			
			// aapt resource value: 0x7f08012c
			public const int textViewTitle = 2131231020;
			
			// aapt resource value: 0x7f080084
			public const int textViewUitleg = 2131230852;
			
			// aapt resource value: 0x7f080092
			public const int textViewUitlegOuders = 2131230866;
			
			// aapt resource value: 0x7f080080
			public const int textViewUitloggen = 2131230848;
			
			// aapt resource value: 0x7f080088
			public const int textViewWaarikVoorSpaar = 2131230856;
			
			// aapt resource value: 0x7f080018
			public const int textiewKluisVan = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int textiewKluisVanNaam = 2131230745;
			
			// aapt resource value: 0x7f080055
			public const int textviewInMySafe = 2131230805;
			
			// aapt resource value: 0x7f080056
			public const int textviewInMySaveValue = 2131230806;
			
			// aapt resource value: 0x7f080108
			public const int textviewLosSpaargeld = 2131230984;
			
			// aapt resource value: 0x7f08010d
			public const int textviewSavedMoney = 2131230989;
			
			// aapt resource value: 0x7f08010e
			public const int textviewSavedMoneyValue = 2131230990;
			
			// aapt resource value: 0x7f080128
			public const int textviewVersion = 2131231016;
			
			// aapt resource value: 0x7f0800d8
			public const int timeStamp = 2131230936;
			
			// aapt resource value: 0x7f0800cd
			public const int time_passed = 2131230925;
			
			// aapt resource value: 0x7f0800a4
			public const int toggle_camera_button = 2131230884;
			
			// aapt resource value: 0x7f08007a
			public const int top = 2131230842;
			
			// aapt resource value: 0x7f0800d3
			public const int transactions = 2131230931;
			
			// aapt resource value: 0x7f0800e1
			public const int transactionsLayout = 2131230945;
			
			// aapt resource value: 0x7f080130
			public const int tutorialShape = 2131231024;
			
			// aapt resource value: 0x7f080045
			public const int verder = 2131230789;
			
			// aapt resource value: 0x7f080046
			public const int verderText = 2131230790;
			
			// aapt resource value: 0x7f08000a
			public const int versionText = 2131230730;
			
			// aapt resource value: 0x7f080057
			public const int wat = 2131230807;
			
			// aapt resource value: 0x7f080006
			public const int yvetteImage = 2131230726;
			
			// aapt resource value: 0x7f080060
			public const int yvette_text = 2131230816;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f0a0000
			public const int google_play_services_version = 2131361792;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int about_fragment = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int activity_main = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int billcheck_fragment = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int choose_image_default = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int chore = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int chore_header = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int chores_autograph = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int chores_chore = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int chores_finished = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int chores_new_chore = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int chores_overview = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int chores_rowlayout = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int create_vault = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int delete_vault = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int deposit_money = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int explanation_child = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int explanation_parent = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int footer_fragment = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int footer_fragment_tutorial = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int footer_tutorial = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int image_crop = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int image_default = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int image_gallery = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int image_photo = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int include_image_type_selection = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int include_imageselection = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int keypad_back = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int keypad_buttons = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int keypad_front = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int kluis_cell = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int kluis_cell_parent = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int Main = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int messages_fragment = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int messages_row_layout = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int overlay = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int parent_childinformation_list = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int parent_ListRowLayout = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int parent_overview = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int periodic_money_deposit = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int pin_display = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int profile_list_fragment = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int safe_for = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int save_for_item = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int save_for_new = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int save_goal_delete_confirmation = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int save_goal_reached = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int spaar_fragment = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int splash = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int testlogin = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int tip = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int tutorial_overlay = 2130903090;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f050000
			public const int back = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int camera = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int coindrop3 = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int coindrop4 = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int doorclose = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int dooropen = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int gtm_analytics = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int open = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int paperdrop = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int paperpick = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int pin = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int sig = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int signature = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int spaardoelgehaald = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int toggle_pin = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int wissel = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int wrong = 2131034128;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f07007a
			public const int Title1van7 = 2131165306;
			
			// aapt resource value: 0x7f07007b
			public const int Title2van7 = 2131165307;
			
			// aapt resource value: 0x7f07007c
			public const int Title3van7 = 2131165308;
			
			// aapt resource value: 0x7f07007d
			public const int Title4van7 = 2131165309;
			
			// aapt resource value: 0x7f07007e
			public const int Title5van7 = 2131165310;
			
			// aapt resource value: 0x7f07007f
			public const int Title6van7 = 2131165311;
			
			// aapt resource value: 0x7f070080
			public const int Title7van7 = 2131165312;
			
			// aapt resource value: 0x7f070045
			public const int Voor_hoeveel_klusje = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int Voor_hoeveel_klusje_hint1 = 2131165254;
			
			// aapt resource value: 0x7f070047
			public const int Voor_hoeveel_klusje_hint2 = 2131165255;
			
			// aapt resource value: 0x7f070043
			public const int Voor_wie_klusje = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int Voor_wie_klusje_hint = 2131165252;
			
			// aapt resource value: 0x7f070002
			public const int accept = 2131165186;
			
			// aapt resource value: 0x7f070028
			public const int action_settings = 2131165224;
			
			// aapt resource value: 0x7f070027
			public const int app_name = 2131165223;
			
			// aapt resource value: 0x7f070007
			public const int auth_google_play_services_client_facebook_display_name = 2131165191;
			
			// aapt resource value: 0x7f070006
			public const int auth_google_play_services_client_google_display_name = 2131165190;
			
			// aapt resource value: 0x7f070079
			public const int beginnen = 2131165305;
			
			// aapt resource value: 0x7f070084
			public const int berichten = 2131165316;
			
			// aapt resource value: 0x7f0700a5
			public const int bijvoorbeeld_boek = 2131165349;
			
			// aapt resource value: 0x7f0700a6
			public const int bijvoorbeeld_cadeau = 2131165350;
			
			// aapt resource value: 0x7f0700a7
			public const int bijvoorbeeld_hobby = 2131165351;
			
			// aapt resource value: 0x7f0700a9
			public const int bijvoorbeeld_muziek = 2131165353;
			
			// aapt resource value: 0x7f0700a8
			public const int bijvoorbeeld_schoen = 2131165352;
			
			// aapt resource value: 0x7f0700aa
			public const int bijvoorbeeld_snoep = 2131165354;
			
			// aapt resource value: 0x7f0700ab
			public const int bijvoorbeeld_spel = 2131165355;
			
			// aapt resource value: 0x7f0700ac
			public const int bijvoorbeeld_sport = 2131165356;
			
			// aapt resource value: 0x7f070082
			public const int biljetten_check = 2131165314;
			
			// aapt resource value: 0x7f0700f5
			public const int bill_check_intro_description = 2131165429;
			
			// aapt resource value: 0x7f0700f4
			public const int bill_check_intro_title = 2131165428;
			
			// aapt resource value: 0x7f0700f3
			public const int bill_check_title_prefix = 2131165427;
			
			// aapt resource value: 0x7f07008c
			public const int buttonGame = 2131165324;
			
			// aapt resource value: 0x7f070091
			public const int category_boeken = 2131165329;
			
			// aapt resource value: 0x7f070092
			public const int category_cadeaus = 2131165330;
			
			// aapt resource value: 0x7f070093
			public const int category_hobby = 2131165331;
			
			// aapt resource value: 0x7f070094
			public const int category_mode = 2131165332;
			
			// aapt resource value: 0x7f070095
			public const int category_muziek = 2131165333;
			
			// aapt resource value: 0x7f070096
			public const int category_snoep = 2131165334;
			
			// aapt resource value: 0x7f070097
			public const int category_spelletjes = 2131165335;
			
			// aapt resource value: 0x7f070098
			public const int category_sport = 2131165336;
			
			// aapt resource value: 0x7f0700d5
			public const int change = 2131165397;
			
			// aapt resource value: 0x7f0700e6
			public const int change_category = 2131165414;
			
			// aapt resource value: 0x7f0700d0
			public const int change_profile = 2131165392;
			
			// aapt resource value: 0x7f0700bd
			public const int change_savegoal = 2131165373;
			
			// aapt resource value: 0x7f070086
			public const int choose_new_image = 2131165318;
			
			// aapt resource value: 0x7f07009e
			public const int chore_afwas = 2131165342;
			
			// aapt resource value: 0x7f07009f
			public const int chore_auto = 2131165343;
			
			// aapt resource value: 0x7f070099
			public const int chore_boodschappen = 2131165337;
			
			// aapt resource value: 0x7f0700c0
			public const int chore_completed_message = 2131165376;
			
			// aapt resource value: 0x7f070058
			public const int chore_contract_text = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int chore_finished_text = 2131165273;
			
			// aapt resource value: 0x7f07009b
			public const int chore_hond = 2131165339;
			
			// aapt resource value: 0x7f07009c
			public const int chore_koken = 2131165340;
			
			// aapt resource value: 0x7f0700c1
			public const int chore_new_message = 2131165377;
			
			// aapt resource value: 0x7f07009d
			public const int chore_schoonmaken = 2131165341;
			
			// aapt resource value: 0x7f07009a
			public const int chore_tuin = 2131165338;
			
			// aapt resource value: 0x7f0700a0
			public const int chore_vuilnis = 2131165344;
			
			// aapt resource value: 0x7f07000a
			public const int common_android_wear_notification_needs_update_text = 2131165194;
			
			// aapt resource value: 0x7f070017
			public const int common_android_wear_update_text = 2131165207;
			
			// aapt resource value: 0x7f070015
			public const int common_android_wear_update_title = 2131165205;
			
			// aapt resource value: 0x7f070023
			public const int common_google_play_services_api_unavailable_text = 2131165219;
			
			// aapt resource value: 0x7f070013
			public const int common_google_play_services_enable_button = 2131165203;
			
			// aapt resource value: 0x7f070012
			public const int common_google_play_services_enable_text = 2131165202;
			
			// aapt resource value: 0x7f070011
			public const int common_google_play_services_enable_title = 2131165201;
			
			// aapt resource value: 0x7f07000c
			public const int common_google_play_services_error_notification_requested_by_msg = 2131165196;
			
			// aapt resource value: 0x7f070010
			public const int common_google_play_services_install_button = 2131165200;
			
			// aapt resource value: 0x7f07000e
			public const int common_google_play_services_install_text_phone = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int common_google_play_services_install_text_tablet = 2131165199;
			
			// aapt resource value: 0x7f07000d
			public const int common_google_play_services_install_title = 2131165197;
			
			// aapt resource value: 0x7f07001d
			public const int common_google_play_services_invalid_account_text = 2131165213;
			
			// aapt resource value: 0x7f07001c
			public const int common_google_play_services_invalid_account_title = 2131165212;
			
			// aapt resource value: 0x7f07000b
			public const int common_google_play_services_needs_enabling_title = 2131165195;
			
			// aapt resource value: 0x7f07001b
			public const int common_google_play_services_network_error_text = 2131165211;
			
			// aapt resource value: 0x7f07001a
			public const int common_google_play_services_network_error_title = 2131165210;
			
			// aapt resource value: 0x7f070009
			public const int common_google_play_services_notification_needs_update_title = 2131165193;
			
			// aapt resource value: 0x7f070008
			public const int common_google_play_services_notification_ticker = 2131165192;
			
			// aapt resource value: 0x7f070025
			public const int common_google_play_services_sign_in_failed_text = 2131165221;
			
			// aapt resource value: 0x7f070024
			public const int common_google_play_services_sign_in_failed_title = 2131165220;
			
			// aapt resource value: 0x7f07001e
			public const int common_google_play_services_unknown_issue = 2131165214;
			
			// aapt resource value: 0x7f070020
			public const int common_google_play_services_unsupported_text = 2131165216;
			
			// aapt resource value: 0x7f07001f
			public const int common_google_play_services_unsupported_title = 2131165215;
			
			// aapt resource value: 0x7f070021
			public const int common_google_play_services_update_button = 2131165217;
			
			// aapt resource value: 0x7f070016
			public const int common_google_play_services_update_text = 2131165206;
			
			// aapt resource value: 0x7f070014
			public const int common_google_play_services_update_title = 2131165204;
			
			// aapt resource value: 0x7f070019
			public const int common_google_play_services_updating_text = 2131165209;
			
			// aapt resource value: 0x7f070018
			public const int common_google_play_services_updating_title = 2131165208;
			
			// aapt resource value: 0x7f070022
			public const int common_open_on_phone = 2131165218;
			
			// aapt resource value: 0x7f0700a2
			public const int content_delete_save_goal = 2131165346;
			
			// aapt resource value: 0x7f070005
			public const int create_calendar_message = 2131165189;
			
			// aapt resource value: 0x7f070004
			public const int create_calendar_title = 2131165188;
			
			// aapt resource value: 0x7f070003
			public const int decline = 2131165187;
			
			// aapt resource value: 0x7f070038
			public const int delete_kluis_header = 2131165240;
			
			// aapt resource value: 0x7f07003d
			public const int delete_text_child_one = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public const int delete_text_child_two = 2131165246;
			
			// aapt resource value: 0x7f07003b
			public const int delete_text_parent_one = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int delete_text_parent_two = 2131165244;
			
			// aapt resource value: 0x7f0700b4
			public const int depositMinus = 2131165364;
			
			// aapt resource value: 0x7f0700b3
			public const int depositPlus = 2131165363;
			
			// aapt resource value: 0x7f0700c3
			public const int deposit_message = 2131165379;
			
			// aapt resource value: 0x7f0700ba
			public const int eenmalig = 2131165370;
			
			// aapt resource value: 0x7f0700c5
			public const int empty_chores = 2131165381;
			
			// aapt resource value: 0x7f0700c6
			public const int empty_savings = 2131165382;
			
			// aapt resource value: 0x7f0700c4
			public const int empty_transactions = 2131165380;
			
			// aapt resource value: 0x7f070049
			public const int euro = 2131165257;
			
			// aapt resource value: 0x7f0700b8
			public const int euro_bedrag = 2131165368;
			
			// aapt resource value: 0x7f0700b7
			public const int euro_teken = 2131165367;
			
			// aapt resource value: 0x7f07004d
			public const int finished_terug = 2131165261;
			
			// aapt resource value: 0x7f07004b
			public const int finished_verder = 2131165259;
			
			// aapt resource value: 0x7f0700d3
			public const int free_savings = 2131165395;
			
			// aapt resource value: 0x7f070055
			public const int gedaan = 2131165269;
			
			// aapt resource value: 0x7f070053
			public const int geen_klusje_afgesproken = 2131165267;
			
			// aapt resource value: 0x7f07005a
			public const int geen_tips_meer = 2131165274;
			
			// aapt resource value: 0x7f0700ad
			public const int genoeg_gespaard = 2131165357;
			
			// aapt resource value: 0x7f0700e5
			public const int goal_reached_text = 2131165413;
			
			// aapt resource value: 0x7f070056
			public const int handtekening_van = 2131165270;
			
			// aapt resource value: 0x7f0700e8
			public const int help_child_about_this_app = 2131165416;
			
			// aapt resource value: 0x7f0700e7
			public const int help_child_about_this_app_title = 2131165415;
			
			// aapt resource value: 0x7f0700f6
			public const int help_child_check_bills = 2131165430;
			
			// aapt resource value: 0x7f0700ec
			public const int help_child_money = 2131165420;
			
			// aapt resource value: 0x7f0700eb
			public const int help_child_save_goal = 2131165419;
			
			// aapt resource value: 0x7f0700ea
			public const int help_child_what_to_do = 2131165418;
			
			// aapt resource value: 0x7f0700e9
			public const int help_child_what_to_do_title = 2131165417;
			
			// aapt resource value: 0x7f0700ee
			public const int help_parent_about_this_app = 2131165422;
			
			// aapt resource value: 0x7f0700ed
			public const int help_parent_about_this_app_title = 2131165421;
			
			// aapt resource value: 0x7f0700f2
			public const int help_parent_message = 2131165426;
			
			// aapt resource value: 0x7f0700f1
			public const int help_parent_money = 2131165425;
			
			// aapt resource value: 0x7f0700f0
			public const int help_parent_what_to_do = 2131165424;
			
			// aapt resource value: 0x7f0700ef
			public const int help_parent_what_to_do_title = 2131165423;
			
			// aapt resource value: 0x7f07008f
			public const int het_kost = 2131165327;
			
			// aapt resource value: 0x7f07008e
			public const int ik_spaar_voor = 2131165326;
			
			// aapt resource value: 0x7f07008a
			public const int image_crop_header = 2131165322;
			
			// aapt resource value: 0x7f070088
			public const int image_default_header = 2131165320;
			
			// aapt resource value: 0x7f070089
			public const int image_gallery_header = 2131165321;
			
			// aapt resource value: 0x7f070036
			public const int image_gallery_no_items = 2131165238;
			
			// aapt resource value: 0x7f070087
			public const int image_photo_header = 2131165319;
			
			// aapt resource value: 0x7f070057
			public const int in_mijn_kluis = 2131165271;
			
			// aapt resource value: 0x7f0700d2
			public const int in_my_safe = 2131165394;
			
			// aapt resource value: 0x7f0700a4
			public const int ja_verwijder = 2131165348;
			
			// aapt resource value: 0x7f070090
			public const int kies_categorie = 2131165328;
			
			// aapt resource value: 0x7f070035
			public const int kies_foto_gallerij = 2131165237;
			
			// aapt resource value: 0x7f070040
			public const int kies_klusje = 2131165248;
			
			// aapt resource value: 0x7f07003f
			public const int kies_klusje_foto = 2131165247;
			
			// aapt resource value: 0x7f070034
			public const int kies_plaatje = 2131165236;
			
			// aapt resource value: 0x7f070077
			public const int kluis_van = 2131165303;
			
			// aapt resource value: 0x7f070030
			public const int kluiscode = 2131165232;
			
			// aapt resource value: 0x7f07002f
			public const int kluisgeboortedatum = 2131165231;
			
			// aapt resource value: 0x7f07002e
			public const int kluisnaam = 2131165230;
			
			// aapt resource value: 0x7f070052
			public const int klusje_finished_header = 2131165266;
			
			// aapt resource value: 0x7f070051
			public const int klusje_header = 2131165265;
			
			// aapt resource value: 0x7f070050
			public const int klusje_signature_header = 2131165264;
			
			// aapt resource value: 0x7f070048
			public const int komma = 2131165256;
			
			// aapt resource value: 0x7f0700b0
			public const int label_amount = 2131165360;
			
			// aapt resource value: 0x7f0700af
			public const int label_gekregen_van = 2131165359;
			
			// aapt resource value: 0x7f0700b1
			public const int label_message = 2131165361;
			
			// aapt resource value: 0x7f0700b2
			public const int label_reminder = 2131165362;
			
			// aapt resource value: 0x7f0700cb
			public const int label_zakgeld_frequentie = 2131165387;
			
			// aapt resource value: 0x7f0700cc
			public const int label_zakgeld_hour = 2131165388;
			
			// aapt resource value: 0x7f07004f
			public const int leegmaken = 2131165263;
			
			// aapt resource value: 0x7f070026
			public const int library_name = 2131165222;
			
			// aapt resource value: 0x7f0700d1
			public const int logout_profile = 2131165393;
			
			// aapt resource value: 0x7f070033
			public const int maak_foto = 2131165235;
			
			// aapt resource value: 0x7f07002c
			public const int maak_kluis_header = 2131165228;
			
			// aapt resource value: 0x7f07006f
			public const int meldingGeenGeld = 2131165295;
			
			// aapt resource value: 0x7f07006e
			public const int meldingOverschotGeld = 2131165294;
			
			// aapt resource value: 0x7f0700db
			public const int message_child_deposit_made = 2131165403;
			
			// aapt resource value: 0x7f0700df
			public const int message_child_parent_account_created = 2131165407;
			
			// aapt resource value: 0x7f0700da
			public const int message_child_parent_account_made = 2131165402;
			
			// aapt resource value: 0x7f0700de
			public const int message_child_periodic_deposit_enabled = 2131165406;
			
			// aapt resource value: 0x7f0700dd
			public const int message_child_periodic_deposit_made = 2131165405;
			
			// aapt resource value: 0x7f0700d9
			public const int message_child_welcome = 2131165401;
			
			// aapt resource value: 0x7f0700dc
			public const int message_child_withdrawal_made = 2131165404;
			
			// aapt resource value: 0x7f0700e1
			public const int message_parent_chore_created = 2131165409;
			
			// aapt resource value: 0x7f0700e2
			public const int message_parent_chore_finished = 2131165410;
			
			// aapt resource value: 0x7f0700e3
			public const int message_parent_savings_created = 2131165411;
			
			// aapt resource value: 0x7f0700e4
			public const int message_parent_savings_finished = 2131165412;
			
			// aapt resource value: 0x7f0700e0
			public const int message_parent_welcome = 2131165408;
			
			// aapt resource value: 0x7f07008b
			public const int messages_header = 2131165323;
			
			// aapt resource value: 0x7f07002d
			public const int mijn_kluis_header = 2131165229;
			
			// aapt resource value: 0x7f070085
			public const int mijn_klusjes = 2131165317;
			
			// aapt resource value: 0x7f070054
			public const int moet_nog_gebeuren = 2131165268;
			
			// aapt resource value: 0x7f0700d7
			public const int my_candy_jar = 2131165399;
			
			// aapt resource value: 0x7f0700a3
			public const int nee_terug = 2131165347;
			
			// aapt resource value: 0x7f0700bf
			public const int new_savegoal = 2131165375;
			
			// aapt resource value: 0x7f07003a
			public const int no_back = 2131165242;
			
			// aapt resource value: 0x7f070037
			public const int of = 2131165239;
			
			// aapt resource value: 0x7f070031
			public const int ouder = 2131165233;
			
			// aapt resource value: 0x7f0700b5
			public const int ouderOverzicht_header = 2131165365;
			
			// aapt resource value: 0x7f0700b9
			public const int periodiek = 2131165369;
			
			// aapt resource value: 0x7f0700c2
			public const int pocketmoney_message = 2131165378;
			
			// aapt resource value: 0x7f0700f7
			public const int popup_no_parent_account_made = 2131165431;
			
			// aapt resource value: 0x7f070029
			public const int reason = 2131165225;
			
			// aapt resource value: 0x7f0700d6
			public const int save_for_something_new = 2131165398;
			
			// aapt resource value: 0x7f0700d4
			public const int saved_money = 2131165396;
			
			// aapt resource value: 0x7f0700be
			public const int savegoal_achieved = 2131165374;
			
			// aapt resource value: 0x7f0700b6
			public const int spaargeld_van = 2131165366;
			
			// aapt resource value: 0x7f070001
			public const int store_picture_message = 2131165185;
			
			// aapt resource value: 0x7f070000
			public const int store_picture_title = 2131165184;
			
			// aapt resource value: 0x7f0700ae
			public const int storting_of_opname_header = 2131165358;
			
			// aapt resource value: 0x7f07004c
			public const int terug = 2131165260;
			
			// aapt resource value: 0x7f07002a
			public const int testKeypad = 2131165226;
			
			// aapt resource value: 0x7f070032
			public const int tipsYvette = 2131165234;
			
			// aapt resource value: 0x7f0700bc
			public const int titel_genoeg_gespaard = 2131165372;
			
			// aapt resource value: 0x7f0700a1
			public const int title_delete_save_goal = 2131165345;
			
			// aapt resource value: 0x7f07008d
			public const int title_voorsparen = 2131165325;
			
			// aapt resource value: 0x7f07002b
			public const int tutorial1 = 2131165227;
			
			// aapt resource value: 0x7f07005f
			public const int tutorialKluisSlot = 2131165279;
			
			// aapt resource value: 0x7f070062
			public const int tutorialKluisSlotNieuweAccount = 2131165282;
			
			// aapt resource value: 0x7f070060
			public const int tutorialKluisSlotParent = 2131165280;
			
			// aapt resource value: 0x7f07006a
			public const int tutorialKlusjeDoen = 2131165290;
			
			// aapt resource value: 0x7f07006b
			public const int tutorialMaxBereiktKlusjeDoen = 2131165291;
			
			// aapt resource value: 0x7f07005e
			public const int tutorialMenu = 2131165278;
			
			// aapt resource value: 0x7f070061
			public const int tutorialOuderGeenKinderen = 2131165281;
			
			// aapt resource value: 0x7f07005b
			public const int tutorialSpaardoelGeld = 2131165275;
			
			// aapt resource value: 0x7f07005c
			public const int tutorialSpaardoelSpaardoel = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public const int tutorialSpaardoelTotaalGeld = 2131165277;
			
			// aapt resource value: 0x7f070070
			public const int tutorial_stap1 = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int tutorial_stap2 = 2131165297;
			
			// aapt resource value: 0x7f070072
			public const int tutorial_stap3 = 2131165298;
			
			// aapt resource value: 0x7f070073
			public const int tutorial_stap4 = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int tutorial_stap5 = 2131165300;
			
			// aapt resource value: 0x7f070075
			public const int tutorial_stap6 = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int tutorial_stap7 = 2131165302;
			
			// aapt resource value: 0x7f0700d8
			public const int uitleg = 2131165400;
			
			// aapt resource value: 0x7f070081
			public const int uitleg_app = 2131165313;
			
			// aapt resource value: 0x7f070078
			public const int uitleg_ouders = 2131165304;
			
			// aapt resource value: 0x7f070068
			public const int validatieKlusHoeveel1 = 2131165288;
			
			// aapt resource value: 0x7f070069
			public const int validatieKlusHoeveel2 = 2131165289;
			
			// aapt resource value: 0x7f070066
			public const int validatieKlusWat = 2131165286;
			
			// aapt resource value: 0x7f070067
			public const int validatieKlusWie = 2131165287;
			
			// aapt resource value: 0x7f070064
			public const int validatieProfielGeboorteDatum = 2131165284;
			
			// aapt resource value: 0x7f070063
			public const int validatieProfielNaam = 2131165283;
			
			// aapt resource value: 0x7f070065
			public const int validatieProfielPin = 2131165285;
			
			// aapt resource value: 0x7f07006d
			public const int validatieSpaardoelHoeveel = 2131165293;
			
			// aapt resource value: 0x7f07006c
			public const int validatieSpaardoelWat = 2131165292;
			
			// aapt resource value: 0x7f0700cd
			public const int validatie_bedrag = 2131165389;
			
			// aapt resource value: 0x7f0700ce
			public const int validatie_bericht = 2131165390;
			
			// aapt resource value: 0x7f07004a
			public const int verder = 2131165258;
			
			// aapt resource value: 0x7f0700cf
			public const int version = 2131165391;
			
			// aapt resource value: 0x7f07004e
			public const int verwijderen = 2131165262;
			
			// aapt resource value: 0x7f070083
			public const int waar_ik_voor_spaar = 2131165315;
			
			// aapt resource value: 0x7f070041
			public const int wat_voor_klusje = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int wat_voor_klusje_hint = 2131165250;
			
			// aapt resource value: 0x7f0700bb
			public const int wisselgeld = 2131165371;
			
			// aapt resource value: 0x7f070039
			public const int yes_delete = 2131165241;
			
			// aapt resource value: 0x7f0700c7
			public const int zakgeld_header = 2131165383;
			
			// aapt resource value: 0x7f0700ca
			public const int zakgeld_is_ingesteld = 2131165386;
			
			// aapt resource value: 0x7f0700c9
			public const int zakgeld_is_stopgezet = 2131165385;
			
			// aapt resource value: 0x7f0700c8
			public const int zakgeld_stopzetten = 2131165384;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f06000a
			public const int AppBaseTheme = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int AppTheme = 2131099659;
			
			// aapt resource value: 0x7f060008
			public const int BoldText = 2131099656;
			
			// aapt resource value: 0x7f06000c
			public const int DatepickerTheme = 2131099660;
			
			// aapt resource value: 0x7f060002
			public const int EditText = 2131099650;
			
			// aapt resource value: 0x7f060004
			public const int HeaderText = 2131099652;
			
			// aapt resource value: 0x7f060001
			public const int KeyPadButton = 2131099649;
			
			// aapt resource value: 0x7f060005
			public const int LabelOrDefaultText = 2131099653;
			
			// aapt resource value: 0x7f060003
			public const int ListView = 2131099651;
			
			// aapt resource value: 0x7f060009
			public const int ElveviaNoTitlebarTheme = 2131099657;
			
			// aapt resource value: 0x7f060007
			public const int SmallTextNextToButton = 2131099655;
			
			// aapt resource value: 0x7f060006
			public const int TextNextToButton = 2131099654;
			
			// aapt resource value: 0x7f060000
			public const int Theme_IAPTheme = 2131099648;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Styleable {
			
			public static int[] AdsAttrs = new int[] {
                    2130771968,
                    2130771969,
                    2130771970};
			
			// aapt resource value: 0
			public const int AdsAttrs_adSize = 0;
			
			// aapt resource value: 1
			public const int AdsAttrs_adSizes = 1;
			
			// aapt resource value: 2
			public const int AdsAttrs_adUnitId = 2;
			
			public static int[] LoadingImageView = new int[] {
                    2130771971,
                    2130771972,
                    2130771973};
			
			// aapt resource value: 2
			public const int LoadingImageView_circleCrop = 2;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 0
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
			
			public static int[] MoneyButton = new int[] {
                    2130771974};
			
			// aapt resource value: 0
			public const int MoneyButton_type = 0;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
