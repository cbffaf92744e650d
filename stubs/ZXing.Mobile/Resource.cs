// Stands in for ZXing.Net.Mobile's generated Resource class: the app's Resource table
// (belreria.Resource.UpdateIdValues) gives it the app's ids.
namespace ZXing.Mobile
{
	public partial class Resource
	{
		public partial class Id
		{
			public static int contentFrame;
		}

		public partial class Layout
		{
			public static int zxingscanneractivitylayout;
			public static int zxingscannerfragmentlayout;
		}
	}
}
