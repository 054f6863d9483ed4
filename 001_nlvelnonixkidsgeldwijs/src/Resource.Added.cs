#pragma warning disable 1591

namespace nl.velnonix.kidsgeldwijs {
	
	
	public partial class Resource {
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040011
			public const int wiggle = 2130968593;
		}
		
		public partial class Animator {
			
			// aapt resource value: 0x7f0d0000
			public const int avtivated_button_hide = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int avtivated_button_show = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int bottom_in = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int bottom_out = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int card_flip_left_in = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int card_flip_left_out = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int card_flip_right_in = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int card_flip_right_out = 2131558407;
			
			// aapt resource value: 0x7f0d0008
			public const int login_center_right_out = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int login_left_out = 2131558409;
			
			// aapt resource value: 0x7f0d000a
			public const int logout_center_right_in = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int logout_left_in = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int overview_out = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int overview_strip_out = 2131558413;
		}
		
		public partial class Array {
			
			// aapt resource value: 0x7f0c0002
			public const int WeekDays = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int tips_array = 2131492867;
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f090018
			public const int BlauwGrijs = 2131296280;
			
			// aapt resource value: 0x7f090019
			public const int Colors_Green = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int Colors_Red = 2131296282;
			
			// aapt resource value: 0x7f09001b
			public const int Colors_Sand = 2131296283;
			
			// aapt resource value: 0x7f09001c
			public const int GdwItemBorderMembersWithImage = 2131296284;
			
			// aapt resource value: 0x7f09001d
			public const int accent_color = 2131296285;
			
			// aapt resource value: 0x7f09001e
			public const int bgDarkGreen = 2131296286;
			
			// aapt resource value: 0x7f09001f
			public const int black_kidsg = 2131296287;
			
			// aapt resource value: 0x7f090020
			public const int black_text = 2131296288;
			
			// aapt resource value: 0x7f090021
			public const int blue = 2131296289;
			
			// aapt resource value: 0x7f090022
			public const int border_white = 2131296290;
			
			// aapt resource value: 0x7f090023
			public const int color_d5_light_grey = 2131296291;
			
			// aapt resource value: 0x7f090024
			public const int jarGeld = 2131296292;
			
			// aapt resource value: 0x7f090025
			public const int jarGroep = 2131296293;
			
			// aapt resource value: 0x7f090026
			public const int kidsgeldwijs_red = 2131296294;
			
			// aapt resource value: 0x7f090027
			public const int kidsgeldwijs_yellow = 2131296295;
			
			// aapt resource value: 0x7f090028
			public const int orange = 2131296296;
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f0b000f
			public const int height_overlay_billcheck = 2131427343;
			
			// aapt resource value: 0x7f0b0010
			public const int height_overlay_explanation = 2131427344;
			
			// aapt resource value: 0x7f0b0011
			public const int popup_width = 2131427345;
			
			// aapt resource value: 0x7f0b0012
			public const int width_overlay_billcheck = 2131427346;
			
			// aapt resource value: 0x7f0b0013
			public const int width_overlay_explanation = 2131427347;
			
			// aapt resource value: 0x7f0b0014
			public const int zakgeld_periodiek_height = 2131427348;
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f0200e6
			public const int CameraIcon = 2130837734;
			
			// aapt resource value: 0x7f0200e7
			public const int Cirkel = 2130837735;
			
			// aapt resource value: 0x7f0200e8
			public const int Dialer = 2130837736;
			
			// aapt resource value: 0x7f0200e9
			public const int ProfielplaatjeKind = 2130837737;
			
			// aapt resource value: 0x7f0200ea
			public const int _10cent = 2130837738;
			
			// aapt resource value: 0x7f0200eb
			public const int _10euro = 2130837739;
			
			// aapt resource value: 0x7f0200ec
			public const int _1euro = 2130837740;
			
			// aapt resource value: 0x7f0200ed
			public const int _20cent = 2130837741;
			
			// aapt resource value: 0x7f0200ee
			public const int _20euro = 2130837742;
			
			// aapt resource value: 0x7f0200ef
			public const int _2euro = 2130837743;
			
			// aapt resource value: 0x7f0200f0
			public const int _50cent = 2130837744;
			
			// aapt resource value: 0x7f0200f1
			public const int _50euro = 2130837745;
			
			// aapt resource value: 0x7f0200f2
			public const int _5cent = 2130837746;
			
			// aapt resource value: 0x7f0200f3
			public const int _5euro = 2130837747;
			
			// aapt resource value: 0x7f0200f4
			public const int avatar_1 = 2130837748;
			
			// aapt resource value: 0x7f0200f5
			public const int avatar_2 = 2130837749;
			
			// aapt resource value: 0x7f0200f6
			public const int avatar_3 = 2130837750;
			
			// aapt resource value: 0x7f0200f7
			public const int avatar_4 = 2130837751;
			
			// aapt resource value: 0x7f0200f8
			public const int avatar_5 = 2130837752;
			
			// aapt resource value: 0x7f0200f9
			public const int avatar_6 = 2130837753;
			
			// aapt resource value: 0x7f0200fa
			public const int avatar_7 = 2130837754;
			
			// aapt resource value: 0x7f0200fb
			public const int avatar_8 = 2130837755;
			
			// aapt resource value: 0x7f0200fc
			public const int avatar_customize_geen = 2130837756;
			
			// aapt resource value: 0x7f0200fd
			public const int barCoinBackground = 2130837757;
			
			// aapt resource value: 0x7f0200fe
			public const int barCoinFill = 2130837758;
			
			// aapt resource value: 0x7f0200ff
			public const int bill_active = 2130837759;
			
			// aapt resource value: 0x7f020100
			public const int bill_pressed = 2130837760;
			
			// aapt resource value: 0x7f020101
			public const int bill_thumb = 2130837761;
			
			// aapt resource value: 0x7f020102
			public const int btn_KleurplaatSpaarpot = 2130837762;
			
			// aapt resource value: 0x7f02012d
			public const int buttonAddItem = 2130837805;
			
			// aapt resource value: 0x7f020103
			public const int chore_default_1 = 2130837763;
			
			// aapt resource value: 0x7f020104
			public const int chore_default_2 = 2130837764;
			
			// aapt resource value: 0x7f020105
			public const int chore_default_3 = 2130837765;
			
			// aapt resource value: 0x7f020106
			public const int chore_default_4 = 2130837766;
			
			// aapt resource value: 0x7f020107
			public const int chore_default_5 = 2130837767;
			
			// aapt resource value: 0x7f020108
			public const int chore_default_6 = 2130837768;
			
			// aapt resource value: 0x7f020109
			public const int chore_default_7 = 2130837769;
			
			// aapt resource value: 0x7f02010a
			public const int chore_default_8 = 2130837770;
			
			// aapt resource value: 0x7f02010b
			public const int default_avatar_fish = 2130837771;
			
			// aapt resource value: 0x7f02010c
			public const int edittext_error = 2130837772;
			
			// aapt resource value: 0x7f02010d
			public const int field_border_rejected = 2130837773;
			
			// aapt resource value: 0x7f02010e
			public const int iconPig = 2130837774;
			
			// aapt resource value: 0x7f02010f
			public const int image_placeholder_white = 2130837775;
			
			// aapt resource value: 0x7f020110
			public const int imageitem_shoes = 2130837776;
			
			// aapt resource value: 0x7f020111
			public const int imagepicker_camera = 2130837777;
			
			// aapt resource value: 0x7f020112
			public const int imagepicker_choose = 2130837778;
			
			// aapt resource value: 0x7f020113
			public const int imagepicker_gallery = 2130837779;
			
			// aapt resource value: 0x7f02012e
			public const int info = 2130837806;
			
			// aapt resource value: 0x7f020114
			public const int input_field_error = 2130837780;
			
			// aapt resource value: 0x7f020115
			public const int jeugdsparen_logo = 2130837781;
			
			// aapt resource value: 0x7f020116
			public const int key = 2130837782;
			
			// aapt resource value: 0x7f020117
			public const int overlay_button_make_photo = 2130837783;
			
			// aapt resource value: 0x7f020118
			public const int overlay_button_take_from_gallery = 2130837784;
			
			// aapt resource value: 0x7f020119
			public const int overlay_shape_square_rounded_attention = 2130837785;
			
			// aapt resource value: 0x7f02011a
			public const int overview_no_child_selected = 2130837786;
			
			// aapt resource value: 0x7f02012f
			public const int periodiekActiefImage = 2130837807;
			
			// aapt resource value: 0x7f02011b
			public const int pictogram_avatar = 2130837787;
			
			// aapt resource value: 0x7f02011c
			public const int pictogram_gallery = 2130837788;
			
			// aapt resource value: 0x7f02011d
			public const int pictogram_photo = 2130837789;
			
			// aapt resource value: 0x7f020130
			public const int potlood = 2130837808;
			
			// aapt resource value: 0x7f02011e
			public const int rectangle_input_errorstate = 2130837790;
			
			// aapt resource value: 0x7f02011f
			public const int saving_goal_opened_bg = 2130837791;
			
			// aapt resource value: 0x7f020120
			public const int savings_default_1 = 2130837792;
			
			// aapt resource value: 0x7f020121
			public const int savings_default_2 = 2130837793;
			
			// aapt resource value: 0x7f020122
			public const int savings_default_3 = 2130837794;
			
			// aapt resource value: 0x7f020123
			public const int savings_default_4 = 2130837795;
			
			// aapt resource value: 0x7f020124
			public const int savings_default_5 = 2130837796;
			
			// aapt resource value: 0x7f020125
			public const int savings_default_6 = 2130837797;
			
			// aapt resource value: 0x7f020126
			public const int savings_default_7 = 2130837798;
			
			// aapt resource value: 0x7f020127
			public const int savings_default_8 = 2130837799;
			
			// aapt resource value: 0x7f020128
			public const int skip_button = 2130837800;
			
			// aapt resource value: 0x7f020129
			public const int switch_off = 2130837801;
			
			// aapt resource value: 0x7f02012a
			public const int switch_on = 2130837802;
			
			// aapt resource value: 0x7f02012b
			public const int vault_button_check_off = 2130837803;
			
			// aapt resource value: 0x7f02012c
			public const int vault_button_check_on = 2130837804;
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f080131
			public const int AboutVersion = 2131231025;
			
			// aapt resource value: 0x7f080132
			public const int ChildLists = 2131231026;
			
			// aapt resource value: 0x7f080133
			public const int ChildListsChoresButton = 2131231027;
			
			// aapt resource value: 0x7f080134
			public const int ChildListsSavingsButton = 2131231028;
			
			// aapt resource value: 0x7f080135
			public const int ChildListsTransactionsButton = 2131231029;
			
			// aapt resource value: 0x7f080136
			public const int ChoreContainerChild = 2131231030;
			
			// aapt resource value: 0x7f080137
			public const int ChoreContainerParent = 2131231031;
			
			// aapt resource value: 0x7f080138
			public const int ChoreHeaderText = 2131231032;
			
			// aapt resource value: 0x7f080139
			public const int IdidItWith = 2131231033;
			
			// aapt resource value: 0x7f08013a
			public const int ImageViewFragmentProfileProfilePicture = 2131231034;
			
			// aapt resource value: 0x7f08013b
			public const int KarweiBereikt = 2131231035;
			
			// aapt resource value: 0x7f08013c
			public const int KidsSafeOverlayFrame = 2131231036;
			
			// aapt resource value: 0x7f08013d
			public const int LayoutEmptyPicture = 2131231037;
			
			// aapt resource value: 0x7f08013e
			public const int LayoutFragmentKeyLayoutSafe = 2131231038;
			
			// aapt resource value: 0x7f08013f
			public const int Layout_spaardoelPicture = 2131231039;
			
			// aapt resource value: 0x7f080140
			public const int LoginParentButton = 2131231040;
			
			// aapt resource value: 0x7f080142
			public const int MoneyAmount = 2131231042;
			
			// aapt resource value: 0x7f080143
			public const int OverlayFragment = 2131231043;
			
			// aapt resource value: 0x7f080144
			public const int RelativeLayoutNewMessagesCounter = 2131231044;
			
			// aapt resource value: 0x7f080145
			public const int ShowGoalButton = 2131231045;
			
			// aapt resource value: 0x7f080146
			public const int SkipTutorialButton = 2131231046;
			
			// aapt resource value: 0x7f080147
			public const int TutorialFragementOverLay = 2131231047;
			
			// aapt resource value: 0x7f080148
			public const int addedPocketMoneyText = 2131231048;
			
			// aapt resource value: 0x7f080149
			public const int autograph1SignatureView = 2131231049;
			
			// aapt resource value: 0x7f08014a
			public const int autograph2SignatureView = 2131231050;
			
			// aapt resource value: 0x7f08014b
			public const int autographCloseOverlayImageButton = 2131231051;
			
			// aapt resource value: 0x7f08014c
			public const int autographOne = 2131231052;
			
			// aapt resource value: 0x7f08014d
			public const int autographTwo = 2131231053;
			
			// aapt resource value: 0x7f08014e
			public const int avatarCircle = 2131231054;
			
			// aapt resource value: 0x7f08014f
			public const int barCoinLayout = 2131231055;
			
			// aapt resource value: 0x7f080150
			public const int bill_flip = 2131231056;
			
			// aapt resource value: 0x7f080151
			public const int browseGalleryImageButton = 2131231057;
			
			// aapt resource value: 0x7f080152
			public const int browseImageButton = 2131231058;
			
			// aapt resource value: 0x7f080153
			public const int btnNo = 2131231059;
			
			// aapt resource value: 0x7f080154
			public const int btnPeriodiek = 2131231060;
			
			// aapt resource value: 0x7f080155
			public const int btnStorting = 2131231061;
			
			// aapt resource value: 0x7f080156
			public const int btnSwapCamera = 2131231062;
			
			// aapt resource value: 0x7f080157
			public const int btnTakePhoto = 2131231063;
			
			// aapt resource value: 0x7f080158
			public const int btnTurnKeypad = 2131231064;
			
			// aapt resource value: 0x7f080159
			public const int btnYes = 2131231065;
			
			// aapt resource value: 0x7f08015a
			public const int btn_ConfirmRepeatDeposit = 2131231066;
			
			// aapt resource value: 0x7f08015b
			public const int btn_DeleteButton = 2131231067;
			
			// aapt resource value: 0x7f08015c
			public const int btn_edit_goalButton = 2131231068;
			
			// aapt resource value: 0x7f08015d
			public const int btn_reset_goalButton = 2131231069;
			
			// aapt resource value: 0x7f08015e
			public const int buttonClearOverlay = 2131231070;
			
			// aapt resource value: 0x7f08015f
			public const int button_10_cent = 2131231071;
			
			// aapt resource value: 0x7f080160
			public const int button_10_euro = 2131231072;
			
			// aapt resource value: 0x7f080161
			public const int button_1_euro = 2131231073;
			
			// aapt resource value: 0x7f080162
			public const int button_20_cent = 2131231074;
			
			// aapt resource value: 0x7f080163
			public const int button_20_euro = 2131231075;
			
			// aapt resource value: 0x7f080164
			public const int button_2_euro = 2131231076;
			
			// aapt resource value: 0x7f080165
			public const int button_50_cent = 2131231077;
			
			// aapt resource value: 0x7f080166
			public const int button_50_euro = 2131231078;
			
			// aapt resource value: 0x7f080167
			public const int button_5_cent = 2131231079;
			
			// aapt resource value: 0x7f080168
			public const int button_5_euro = 2131231080;
			
			// aapt resource value: 0x7f080169
			public const int button_about = 2131231081;
			
			// aapt resource value: 0x7f08016a
			public const int button_billcheck = 2131231082;
			
			// aapt resource value: 0x7f08016b
			public const int button_chores = 2131231083;
			
			// aapt resource value: 0x7f08016c
			public const int button_edit = 2131231084;
			
			// aapt resource value: 0x7f08016d
			public const int button_explanation = 2131231085;
			
			// aapt resource value: 0x7f08016e
			public const int button_kleiner_maken = 2131231086;
			
			// aapt resource value: 0x7f08016f
			public const int button_logout = 2131231087;
			
			// aapt resource value: 0x7f080170
			public const int button_messages = 2131231088;
			
			// aapt resource value: 0x7f080171
			public const int button_new_profile = 2131231089;
			
			// aapt resource value: 0x7f080172
			public const int button_savings = 2131231090;
			
			// aapt resource value: 0x7f080173
			public const int buttonlayout_save_saving_goal = 2131231091;
			
			// aapt resource value: 0x7f080174
			public const int cents = 2131231092;
			
			// aapt resource value: 0x7f080175
			public const int choosegallery = 2131231093;
			
			// aapt resource value: 0x7f080176
			public const int chooseimage = 2131231094;
			
			// aapt resource value: 0x7f080177
			public const int choreButton = 2131231095;
			
			// aapt resource value: 0x7f080178
			public const int choreCents = 2131231096;
			
			// aapt resource value: 0x7f080179
			public const int choreDesc = 2131231097;
			
			// aapt resource value: 0x7f08017a
			public const int choreDescription = 2131231098;
			
			// aapt resource value: 0x7f08017b
			public const int choreDuckats = 2131231099;
			
			// aapt resource value: 0x7f08017c
			public const int choreForWho = 2131231100;
			
			// aapt resource value: 0x7f08017d
			public const int choreImage = 2131231101;
			
			// aapt resource value: 0x7f08017e
			public const int chorePicture = 2131231102;
			
			// aapt resource value: 0x7f08017f
			public const int chosenImageText = 2131231103;
			
			// aapt resource value: 0x7f080180
			public const int clearAutograph1ImageButton = 2131231104;
			
			// aapt resource value: 0x7f080181
			public const int clearAutograph2ImageButton = 2131231105;
			
			// aapt resource value: 0x7f080182
			public const int clear_overlay_layout = 2131231106;
			
			// aapt resource value: 0x7f080183
			public const int close = 2131231107;
			
			// aapt resource value: 0x7f080184
			public const int close_img = 2131231108;
			
			// aapt resource value: 0x7f080185
			public const int content_frame = 2131231109;
			
			// aapt resource value: 0x7f080186
			public const int cropImageView = 2131231110;
			
			// aapt resource value: 0x7f080187
			public const int deleteChore = 2131231111;
			
			// aapt resource value: 0x7f080188
			public const int deleteprofile = 2131231112;
			
			// aapt resource value: 0x7f080189
			public const int deleteprofile_text = 2131231113;
			
			// aapt resource value: 0x7f08018a
			public const int depositaf = 2131231114;
			
			// aapt resource value: 0x7f08018b
			public const int depositbij = 2131231115;
			
			// aapt resource value: 0x7f08018c
			public const int depositmessage = 2131231116;
			
			// aapt resource value: 0x7f08018d
			public const int depositradiogroup = 2131231117;
			
			// aapt resource value: 0x7f08018e
			public const int dialer = 2131231118;
			
			// aapt resource value: 0x7f08018f
			public const int disallow = 2131231119;
			
			// aapt resource value: 0x7f080190
			public const int editImageButton = 2131231120;
			
			// aapt resource value: 0x7f080191
			public const int effect_popup = 2131231121;
			
			// aapt resource value: 0x7f080192
			public const int et_value_cents = 2131231122;
			
			// aapt resource value: 0x7f080193
			public const int et_value_euro = 2131231123;
			
			// aapt resource value: 0x7f080194
			public const int euros = 2131231124;
			
			// aapt resource value: 0x7f080195
			public const int flOverlayFragment = 2131231125;
			
			// aapt resource value: 0x7f080196
			public const int fl_CreateRepeatDeposit_Overlay = 2131231126;
			
			// aapt resource value: 0x7f080197
			public const int fos_bnt_save = 2131231127;
			
			// aapt resource value: 0x7f080198
			public const int fos_button_take_from_avatar = 2131231128;
			
			// aapt resource value: 0x7f080199
			public const int fos_button_take_from_gallery = 2131231129;
			
			// aapt resource value: 0x7f08019a
			public const int fos_button_take_photo = 2131231130;
			
			// aapt resource value: 0x7f08019b
			public const int fos_etxt_payment_1 = 2131231131;
			
			// aapt resource value: 0x7f08019c
			public const int fos_etxt_payment_2 = 2131231132;
			
			// aapt resource value: 0x7f08019d
			public const int fos_etxt_title = 2131231133;
			
			// aapt resource value: 0x7f08019e
			public const int fragment_container = 2131231134;
			
			// aapt resource value: 0x7f08019f
			public const int fragment_meer_opties_ga_naar_galerij_label = 2131231135;
			
			// aapt resource value: 0x7f0801a0
			public const int fragment_meer_opties_kies_avatar_label = 2131231136;
			
			// aapt resource value: 0x7f0801a1
			public const int fragment_meer_opties_maak_zelf_foto_label = 2131231137;
			
			// aapt resource value: 0x7f0801a2
			public const int fragment_overview = 2131231138;
			
			// aapt resource value: 0x7f0801a3
			public const int gridviewImages = 2131231139;
			
			// aapt resource value: 0x7f0801a4
			public const int home_content = 2131231140;
			
			// aapt resource value: 0x7f0801a5
			public const int imageButton = 2131231141;
			
			// aapt resource value: 0x7f0801a6
			public const int imageButton_CloseButton = 2131231142;
			
			// aapt resource value: 0x7f0801a7
			public const int imageButton_CloseButton_Fragment_SafeFor = 2131231143;
			
			// aapt resource value: 0x7f0801a8
			public const int imageCheckmark = 2131231144;
			
			// aapt resource value: 0x7f0801a9
			public const int imagePickerLayout = 2131231145;
			
			// aapt resource value: 0x7f0801aa
			public const int imagesLayout = 2131231146;
			
			// aapt resource value: 0x7f0801ab
			public const int imgActivePeriodiekButton = 2131231147;
			
			// aapt resource value: 0x7f0801ac
			public const int imgbtn_pin_0 = 2131231148;
			
			// aapt resource value: 0x7f0801ad
			public const int imgbtn_pin_1 = 2131231149;
			
			// aapt resource value: 0x7f0801ae
			public const int imgbtn_pin_2 = 2131231150;
			
			// aapt resource value: 0x7f0801af
			public const int imgbtn_pin_3 = 2131231151;
			
			// aapt resource value: 0x7f0801b0
			public const int imgbtn_pin_4 = 2131231152;
			
			// aapt resource value: 0x7f0801b1
			public const int imgbtn_pin_5 = 2131231153;
			
			// aapt resource value: 0x7f0801b2
			public const int imgbtn_pin_6 = 2131231154;
			
			// aapt resource value: 0x7f0801b3
			public const int imgbtn_pin_7 = 2131231155;
			
			// aapt resource value: 0x7f0801b4
			public const int imgbtn_pin_8 = 2131231156;
			
			// aapt resource value: 0x7f0801b5
			public const int imgbtn_pin_9 = 2131231157;
			
			// aapt resource value: 0x7f0801b6
			public const int imgbtn_pin_backspace = 2131231158;
			
			// aapt resource value: 0x7f0801b7
			public const int imgbtn_pin_enter = 2131231159;
			
			// aapt resource value: 0x7f0801b8
			public const int info = 2131231160;
			
			// aapt resource value: 0x7f0801b9
			public const int itemEditButton = 2131231161;
			
			// aapt resource value: 0x7f0801ba
			public const int itemImage = 2131231162;
			
			// aapt resource value: 0x7f0801bb
			public const int itemJar = 2131231163;
			
			// aapt resource value: 0x7f0801bc
			public const int itemName = 2131231164;
			
			// aapt resource value: 0x7f0801bd
			public const int itemObject = 2131231165;
			
			// aapt resource value: 0x7f0801be
			public const int itemSaving = 2131231166;
			
			// aapt resource value: 0x7f0801bf
			public const int iv_CloseButtonOverlay = 2131231167;
			
			// aapt resource value: 0x7f0801c0
			public const int iv_OverlayAvatar = 2131231168;
			
			// aapt resource value: 0x7f0801c1
			public const int iv_partner_avatar_picture = 2131231169;
			
			// aapt resource value: 0x7f0801c2
			public const int karweiPocketMoney = 2131231170;
			
			// aapt resource value: 0x7f0801c3
			public const int layout_keypad = 2131231171;
			
			// aapt resource value: 0x7f0801c4
			public const int layout_parent = 2131231172;
			
			// aapt resource value: 0x7f0801c5
			public const int layout_pin_display = 2131231173;
			
			// aapt resource value: 0x7f0801c6
			public const int layout_pin_numpad = 2131231174;
			
			// aapt resource value: 0x7f0801c7
			public const int layout_profile_list = 2131231175;
			
			// aapt resource value: 0x7f0801c8
			public const int layout_toggle_safe_bottom = 2131231176;
			
			// aapt resource value: 0x7f0801c9
			public const int layout_toggle_safe_center_right = 2131231177;
			
			// aapt resource value: 0x7f0801ca
			public const int layout_toggle_safe_front = 2131231178;
			
			// aapt resource value: 0x7f0801cb
			public const int layout_toggle_safe_left = 2131231179;
			
			// aapt resource value: 0x7f0801cc
			public const int layout_toggle_safe_right = 2131231180;
			
			// aapt resource value: 0x7f0801ce
			public const int layover_holder = 2131231182;
			
			// aapt resource value: 0x7f0801cf
			public const int makephoto = 2131231183;
			
			// aapt resource value: 0x7f0801d0
			public const int middleLayout = 2131231184;
			
			// aapt resource value: 0x7f0801d1
			public const int money = 2131231185;
			
			// aapt resource value: 0x7f0801d2
			public const int newKarweiButton = 2131231186;
			
			// aapt resource value: 0x7f0801d3
			public const int new_bills = 2131231187;
			
			// aapt resource value: 0x7f0801d4
			public const int number_of_messages = 2131231188;
			
			// aapt resource value: 0x7f0801d5
			public const int old_bills = 2131231189;
			
			// aapt resource value: 0x7f0801d6
			public const int overlayImage = 2131231190;
			
			// aapt resource value: 0x7f0801d7
			public const int overlay_fragment = 2131231191;
			
			// aapt resource value: 0x7f0801d8
			public const int photoButton = 2131231192;
			
			// aapt resource value: 0x7f0801d9
			public const int popup = 2131231193;
			
			// aapt resource value: 0x7f0801da
			public const int popup_arrow = 2131231194;
			
			// aapt resource value: 0x7f0801db
			public const int popup_close = 2131231195;
			
			// aapt resource value: 0x7f0801dc
			public const int popup_close_button = 2131231196;
			
			// aapt resource value: 0x7f0801dd
			public const int popup_close_button_layout = 2131231197;
			
			// aapt resource value: 0x7f0801de
			public const int popup_desc = 2131231198;
			
			// aapt resource value: 0x7f0801df
			public const int popup_description = 2131231199;
			
			// aapt resource value: 0x7f0801e0
			public const int popup_hide = 2131231200;
			
			// aapt resource value: 0x7f0801e1
			public const int popup_show_again = 2131231201;
			
			// aapt resource value: 0x7f0801e2
			public const int popup_title = 2131231202;
			
			// aapt resource value: 0x7f0801e3
			public const int profile_introheadline = 2131231203;
			
			// aapt resource value: 0x7f0801e4
			public const int proud = 2131231204;
			
			// aapt resource value: 0x7f0801e5
			public const int rlOverlayBackground = 2131231205;
			
			// aapt resource value: 0x7f0801e6
			public const int rlOverlayContentFramer = 2131231206;
			
			// aapt resource value: 0x7f0801e7
			public const int rl_saving_goal_1 = 2131231207;
			
			// aapt resource value: 0x7f0801e8
			public const int rl_saving_goal_2 = 2131231208;
			
			// aapt resource value: 0x7f0801e9
			public const int rl_saving_goal_3 = 2131231209;
			
			// aapt resource value: 0x7f0801ea
			public const int rl_saving_goal_4 = 2131231210;
			
			// aapt resource value: 0x7f0801eb
			public const int save = 2131231211;
			
			// aapt resource value: 0x7f0801ec
			public const int saveAutographImageButton = 2131231212;
			
			// aapt resource value: 0x7f0801ed
			public const int savings = 2131231213;
			
			// aapt resource value: 0x7f0801ee
			public const int savingsFragment = 2131231214;
			
			// aapt resource value: 0x7f0801ef
			public const int savingsFrom = 2131231215;
			
			// aapt resource value: 0x7f0801f0
			public const int settingsButton = 2131231216;
			
			// aapt resource value: 0x7f0801f1
			public const int signatureDescriptionOneTextView = 2131231217;
			
			// aapt resource value: 0x7f0801f2
			public const int signatureDescriptionTwoTextView = 2131231218;
			
			// aapt resource value: 0x7f0801f3
			public const int spinner_schedule_weekday = 2131231219;
			
			// aapt resource value: 0x7f0801f4
			public const int start_tutorial = 2131231220;
			
			// aapt resource value: 0x7f0801f5
			public const int submit = 2131231221;
			
			// aapt resource value: 0x7f0801f6
			public const int surfaceView = 2131231222;
			
			// aapt resource value: 0x7f0801f7
			public const int taakLijstView = 2131231223;
			
			// aapt resource value: 0x7f0801f8
			public const int tekst_gesloten_envelop = 2131231224;
			
			// aapt resource value: 0x7f0801f9
			public const int textNoImagesFound = 2131231225;
			
			// aapt resource value: 0x7f0801fa
			public const int textview_10cent = 2131231226;
			
			// aapt resource value: 0x7f0801fb
			public const int textview_5euro = 2131231227;
			
			// aapt resource value: 0x7f0801fc
			public const int textview_explanation_bill_check = 2131231228;
			
			// aapt resource value: 0x7f0801fd
			public const int textview_explanation_chores = 2131231229;
			
			// aapt resource value: 0x7f0801fe
			public const int textview_explanation_savings = 2131231230;
			
			// aapt resource value: 0x7f0801ff
			public const int textview_inspaarpotjes = 2131231231;
			
			// aapt resource value: 0x7f080200
			public const int textview_kleiner_maken = 2131231232;
			
			// aapt resource value: 0x7f080201
			public const int textview_name = 2131231233;
			
			// aapt resource value: 0x7f080202
			public const int textview_profile_name = 2131231234;
			
			// aapt resource value: 0x7f080203
			public const int textview_spaarpot = 2131231235;
			
			// aapt resource value: 0x7f080204
			public const int tutorialOverlay = 2131231236;
			
			// aapt resource value: 0x7f080205
			public const int tv_OverlayAvatarName = 2131231237;
			
			// aapt resource value: 0x7f080206
			public const int tv_SaveGoalReached = 2131231238;
			
			// aapt resource value: 0x7f080207
			public const int tv_amount = 2131231239;
			
			// aapt resource value: 0x7f080208
			public const int tv_task_name = 2131231240;
			
			// aapt resource value: 0x7f080209
			public const int tv_txreward = 2131231241;
			
			// aapt resource value: 0x7f08020a
			public const int txt_pin1 = 2131231242;
			
			// aapt resource value: 0x7f08020b
			public const int txt_pin2 = 2131231243;
			
			// aapt resource value: 0x7f08020c
			public const int txt_pin3 = 2131231244;
			
			// aapt resource value: 0x7f08020d
			public const int txt_pin4 = 2131231245;
			
			// aapt resource value: 0x7f08020e
			public const int useImageButton = 2131231246;
			
			// aapt resource value: 0x7f08020f
			public const int vaultButton = 2131231247;
			
			// aapt resource value: 0x7f080210
			public const int vaultCode = 2131231248;
			
			// aapt resource value: 0x7f080211
			public const int vault_enabled_hints = 2131231249;
			
			// aapt resource value: 0x7f080212
			public const int vault_imageitem_selected = 2131231250;
			
			// aapt resource value: 0x7f080213
			public const int vault_imageitem_selected_edit = 2131231251;
			
			// aapt resource value: 0x7f080214
			public const int vault_imageitem_selected_text = 2131231252;
			
			// aapt resource value: 0x7f080215
			public const int vault_imageitems_layout = 2131231253;
			
			// aapt resource value: 0x7f080216
			public const int vault_imagepickroot = 2131231254;
			
			// aapt resource value: 0x7f080217
			public const int vault_parent_check = 2131231255;
			
			// aapt resource value: 0x7f080218
			public const int vault_parent_text = 2131231256;
			
			// aapt resource value: 0x7f080219
			public const int vaultcode_four = 2131231257;
			
			// aapt resource value: 0x7f08021a
			public const int vaultcode_one = 2131231258;
			
			// aapt resource value: 0x7f08021b
			public const int vaultcode_three = 2131231259;
			
			// aapt resource value: 0x7f08021c
			public const int vaultcode_two = 2131231260;
			
			// aapt resource value: 0x7f08021d
			public const int vaultinput_birthdate = 2131231261;
			
			// aapt resource value: 0x7f08021e
			public const int vaultinput_name = 2131231262;
			
			// aapt resource value: 0x7f08021f
			public const int versionNumber = 2131231263;
			
			// aapt resource value: 0x7f080220
			public const int view_transaction = 2131231264;
			
			// aapt resource value: 0x7f080221
			public const int wantedChore = 2131231265;
			
			// aapt resource value: 0x7f080222
			public const int wantedPocketMoney = 2131231266;
			
			// aapt resource value: 0x7f080223
			public const int wishItemImage = 2131231267;
			
			// aapt resource value: 0x7f080224
			public const int wishItemText = 2131231268;
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030033
			public const int AboutTemplate = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int ChildHistoryItems = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int ChoreApproval = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int ChoreContainer = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int ChoreFinishContainer = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int ChoreHeader = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int ChoreOverview = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int ChorePrepare = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int DepositFragment = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int FooterTemplate = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int FooterTemplateTutorial = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int Fragment_Keypad = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int Fragment_Overlay = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int Fragment_Pin_Display = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int GridChoreCell = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int ImageCropFragment = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int ImageDefault = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int ImageGallery = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int ImagePhoto = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int ItemSavingView = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int KeyboardFragment = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int NewChore = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int ParentOverviewFragment = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int SaveForDeleteConfirmation = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int Splash = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int activity_login = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int bill_check = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int fragment_AutographOverlay = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int fragment_invisible_tutorial = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int fragment_overlay_savings_saveforitem = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int login_vault_create_changeprofile = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int popup = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int recent_transaction_listitem = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int repeat_deposit_fragment = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int saving_goal_reached_fragment = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int savings_fragment = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int shop_safe_for_fragment = 2130903127;
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f050011
			public const int background_writting_sound = 2131034129;
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f0700f9
			public const int ElveviaKamaAmount = 2131165433;
			
			// aapt resource value: 0x7f0700fa
			public const int EmptyListKarweien = 2131165434;
			
			// aapt resource value: 0x7f0700fb
			public const int EmptyListSpaardoelen = 2131165435;
			
			// aapt resource value: 0x7f0700fc
			public const int EmptyListTransacties = 2131165436;
			
			// aapt resource value: 0x7f0700fd
			public const int FirstTimeParentPopupMessage = 2131165437;
			
			// aapt resource value: 0x7f0700fe
			public const int GeenTaakOpDitMoment = 2131165438;
			
			// aapt resource value: 0x7f0700ff
			public const int Jack_Autograph_Normal = 2131165439;
			
			// aapt resource value: 0x7f070100
			public const int Karwei_Done = 2131165440;
			
			// aapt resource value: 0x7f070101
			public const int Karweien_Todo = 2131165441;
			
			// aapt resource value: 0x7f070102
			public const int PeriodicDepositStartMessageSingular = 2131165442;
			
			// aapt resource value: 0x7f070103
			public const int SaveGoalReachedText = 2131165443;
			
			// aapt resource value: 0x7f070104
			public const int about_version = 2131165444;
			
			// aapt resource value: 0x7f070105
			public const int addmoney_message = 2131165445;
			
			// aapt resource value: 0x7f070106
			public const int amount_is_not_positive = 2131165446;
			
			// aapt resource value: 0x7f070107
			public const int boodschappen_nieuwProfielKind = 2131165447;
			
			// aapt resource value: 0x7f070108
			public const int boodschappen_nieuwProfielOuder = 2131165448;
			
			// aapt resource value: 0x7f070109
			public const int boodschappen_nieuweOuder = 2131165449;
			
			// aapt resource value: 0x7f07010a
			public const int chore_default_1 = 2131165450;
			
			// aapt resource value: 0x7f07010b
			public const int chore_default_2 = 2131165451;
			
			// aapt resource value: 0x7f07010c
			public const int chore_default_3 = 2131165452;
			
			// aapt resource value: 0x7f07010d
			public const int chore_default_4 = 2131165453;
			
			// aapt resource value: 0x7f07010e
			public const int chore_default_5 = 2131165454;
			
			// aapt resource value: 0x7f07010f
			public const int chore_default_6 = 2131165455;
			
			// aapt resource value: 0x7f070110
			public const int chore_default_7 = 2131165456;
			
			// aapt resource value: 0x7f070111
			public const int chore_default_8 = 2131165457;
			
			// aapt resource value: 0x7f070112
			public const int chore_popup_description = 2131165458;
			
			// aapt resource value: 0x7f070113
			public const int chores_desc_empty = 2131165459;
			
			// aapt resource value: 0x7f070114
			public const int createvault_placeholder_name = 2131165460;
			
			// aapt resource value: 0x7f070115
			public const int hint_order_label = 2131165461;
			
			// aapt resource value: 0x7f070116
			public const int hint_order_payment = 2131165462;
			
			// aapt resource value: 0x7f070117
			public const int ik_heb_wat_op_mijn_to_do_lijstje_klaar = 2131165463;
			
			// aapt resource value: 0x7f070118
			public const int izi_0 = 2131165464;
			
			// aapt resource value: 0x7f070119
			public const int message_saving = 2131165465;
			
			// aapt resource value: 0x7f07011a
			public const int money_with_euro = 2131165466;
			
			// aapt resource value: 0x7f07011b
			public const int new_day = 2131165467;
			
			// aapt resource value: 0x7f07011c
			public const int nieuw = 2131165468;
			
			// aapt resource value: 0x7f07011d
			public const int overlay_sign_one_description = 2131165469;
			
			// aapt resource value: 0x7f07011e
			public const int parentoverview_savingsfrom = 2131165470;
			
			// aapt resource value: 0x7f07011f
			public const int parentoverview_vaultcode = 2131165471;
			
			// aapt resource value: 0x7f070120
			public const int periodicdepositerror = 2131165472;
			
			// aapt resource value: 0x7f070121
			public const int pocket_money_added = 2131165473;
			
			// aapt resource value: 0x7f070122
			public const int popup_all_money_used = 2131165474;
			
			// aapt resource value: 0x7f070123
			public const int popup_chores_description = 2131165475;
			
			// aapt resource value: 0x7f070124
			public const int popup_chores_description_for_who = 2131165476;
			
			// aapt resource value: 0x7f070125
			public const int popup_chores_payment = 2131165477;
			
			// aapt resource value: 0x7f070126
			public const int popup_chores_payment_too_much = 2131165478;
			
			// aapt resource value: 0x7f070127
			public const int popup_elementje_costs_5euro = 2131165479;
			
			// aapt resource value: 0x7f070128
			public const int popup_savegoal = 2131165480;
			
			// aapt resource value: 0x7f070129
			public const int profile_createprofileheadlinecreatemode = 2131165481;
			
			// aapt resource value: 0x7f07012a
			public const int profile_createprofileheadlineeditmode = 2131165482;
			
			// aapt resource value: 0x7f07012b
			public const int profile_errorbirthdate = 2131165483;
			
			// aapt resource value: 0x7f07012c
			public const int profile_errorname = 2131165484;
			
			// aapt resource value: 0x7f07012d
			public const int profile_errorvaultcode = 2131165485;
			
			// aapt resource value: 0x7f07012e
			public const int safe_kid_help = 2131165486;
			
			// aapt resource value: 0x7f07012f
			public const int safe_parent_settings = 2131165487;
			
			// aapt resource value: 0x7f070130
			public const int saveGoalReachedMessage = 2131165488;
			
			// aapt resource value: 0x7f070131
			public const int savinggoal_reached_list = 2131165489;
			
			// aapt resource value: 0x7f070132
			public const int savinggoal_save_list = 2131165490;
			
			// aapt resource value: 0x7f070133
			public const int savings_category_clothing = 2131165491;
			
			// aapt resource value: 0x7f070134
			public const int savings_category_clothing_placeholder = 2131165492;
			
			// aapt resource value: 0x7f070135
			public const int savings_category_experience = 2131165493;
			
			// aapt resource value: 0x7f070136
			public const int savings_category_experience_placeholder = 2131165494;
			
			// aapt resource value: 0x7f070137
			public const int savings_category_games = 2131165495;
			
			// aapt resource value: 0x7f070138
			public const int savings_category_games_placeholder = 2131165496;
			
			// aapt resource value: 0x7f070139
			public const int savings_category_sport = 2131165497;
			
			// aapt resource value: 0x7f07013a
			public const int savings_category_sport_placeholder = 2131165498;
			
			// aapt resource value: 0x7f07013b
			public const int savings_category_technology = 2131165499;
			
			// aapt resource value: 0x7f07013c
			public const int savings_category_technology_placeholder = 2131165500;
			
			// aapt resource value: 0x7f07013d
			public const int savings_category_toys = 2131165501;
			
			// aapt resource value: 0x7f07013e
			public const int savings_category_toys_placeholder = 2131165502;
			
			// aapt resource value: 0x7f07013f
			public const int savings_category_transport = 2131165503;
			
			// aapt resource value: 0x7f070140
			public const int savings_category_transport_placeholder = 2131165504;
			
			// aapt resource value: 0x7f070141
			public const int savings_category_traveling = 2131165505;
			
			// aapt resource value: 0x7f070142
			public const int savings_category_traveling_placeholder = 2131165506;
			
			// aapt resource value: 0x7f070143
			public const int systemmessage_add_money = 2131165507;
			
			// aapt resource value: 0x7f070144
			public const int systemmessage_remove_money = 2131165508;
			
			// aapt resource value: 0x7f070145
			public const int task_name_added_periodic_deposit = 2131165509;
			
			// aapt resource value: 0x7f070146
			public const int task_name_penalty = 2131165510;
			
			// aapt resource value: 0x7f070147
			public const int task_name_periodic_deposit = 2131165511;
			
			// aapt resource value: 0x7f070148
			public const int task_name_removed_periodic_deposit = 2131165512;
			
			// aapt resource value: 0x7f070149
			public const int total_pocket_money_pay = 2131165513;
			
			// aapt resource value: 0x7f07014a
			public const int tut_start_boodschap = 2131165514;
			
			// aapt resource value: 0x7f07014b
			public const int tutorial_chore_container_chil_contents = 2131165515;
			
			// aapt resource value: 0x7f07014c
			public const int tutorial_chore_container_child_title = 2131165516;
			
			// aapt resource value: 0x7f07014d
			public const int tutorial_chore_container_contents = 2131165517;
			
			// aapt resource value: 0x7f07014e
			public const int tutorial_chore_container_title = 2131165518;
			
			// aapt resource value: 0x7f07014f
			public const int tutorial_chores = 2131165519;
			
			// aapt resource value: 0x7f070150
			public const int tutorial_enough_karweien = 2131165520;
			
			// aapt resource value: 0x7f070151
			public const int tutorial_finished_contents = 2131165521;
			
			// aapt resource value: 0x7f070152
			public const int tutorial_finished_title = 2131165522;
			
			// aapt resource value: 0x7f070153
			public const int tutorial_goal_button_contents = 2131165523;
			
			// aapt resource value: 0x7f070154
			public const int tutorial_goal_button_title = 2131165524;
			
			// aapt resource value: 0x7f070155
			public const int tutorial_money_amount_contents = 2131165525;
			
			// aapt resource value: 0x7f070156
			public const int tutorial_money_amount_title = 2131165526;
			
			// aapt resource value: 0x7f070157
			public const int tutorial_setting_button_contents = 2131165527;
			
			// aapt resource value: 0x7f070158
			public const int tutorial_settings_button_title = 2131165528;
			
			// aapt resource value: 0x7f070159
			public const int tutorial_vault_button_contents = 2131165529;
			
			// aapt resource value: 0x7f07015a
			public const int tutorial_vault_button_title = 2131165530;
			
			// aapt resource value: 0x7f07015b
			public const int with_me_I_did_this = 2131165531;
		}
	}
}
#pragma warning restore 1591
