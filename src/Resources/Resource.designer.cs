#pragma warning disable 1591
// Resource ids of App2, kept by hand in step with Resources/ (Xamarin's build makes this file and cannot run here).

[assembly: global::Android.Runtime.ResourceDesignerAttribute("App2.Resource", IsApplication=true)]

namespace App2
{
	public partial class Resource
	{
		public partial class Array
		{
			public const int armimgs = 2130771968;
			public const int fingerimgs = 2130771969;
			public const int footimgs = 2130771970;
			public const int handimgs = 2130771971;
			public const int imgs = 2130771972;
			public const int imgs_arm = 2130771973;
			public const int imgs_finger = 2130771974;
			public const int imgs_foot = 2130771975;
			public const int imgs_leg = 2130771976;
			public const int legimgs = 2130771977;
		}

		public partial class Drawable
		{
			public const int arm1 = 2130837504;
			public const int arm2 = 2130837505;
			public const int arm3 = 2130837506;
			public const int finger1 = 2130837507;
			public const int finger2 = 2130837508;
			public const int finger3 = 2130837509;
			public const int foot1 = 2130837510;
			public const int foot2 = 2130837511;
			public const int foot3 = 2130837512;
			public const int hand1 = 2130837513;
			public const int hand2 = 2130837514;
			public const int hand3 = 2130837515;
			public const int leg1 = 2130837516;
			public const int leg2 = 2130837517;
			public const int leg3 = 2130837518;
		}

		public partial class Id
		{
			public const int action_rate = 2130903040;
			public const int banner_container = 2130903041;
			public const int cardArm = 2130903042;
			public const int cardFinger = 2130903043;
			public const int cardFoot = 2130903044;
			public const int cardHand = 2130903045;
			public const int cardLeg = 2130903046;
			public const int drawer_layout = 2130903047;
			public const int h_fval = 2130903048;
			public const int imageView = 2130903049;
			public const int myImage = 2130903050;
			public const int nav_view = 2130903051;
			public const int recyclerView2 = 2130903052;
			public const int toolbar = 2130903053;
			public const int toolbar_bottom = 2130903054;
			public const int tvName = 2130903055;
			public const int tvType = 2130903056;
		}

		public partial class Layout
		{
			public const int activity_main = 2130968576;
			public const int activity_main123 = 2130968577;
			public const int activity_main3 = 2130968578;
			public const int row = 2130968579;
		}

		public partial class Menu
		{
			public const int activity_main_drawer = 2131034112;
			public const int menu_main = 2131034113;
			public const int menu_main2 = 2131034114;
			public const int second_menu = 2131034115;
		}

		public partial class String
		{
			public const int app_name = 2131099648;
			public const int navigation_drawer_close = 2131099649;
			public const int navigation_drawer_open = 2131099650;
		}
	}
}
