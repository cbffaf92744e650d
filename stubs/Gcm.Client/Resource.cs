// Stands in for Gcm.Client's generated Resource class: the app's Resource table
// (belreria.Resource.UpdateIdValues) gives it the app's ids.
namespace Gcm.Client
{
	public partial class Resource
	{
		public partial class String
		{
			public static int library_name;
		}
	}
}
