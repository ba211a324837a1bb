/*
 * Holds two public static string fields giving item key names for two-dimensional lists.
 */
#region Generated Code

namespace GameDataEditor
{
	public class GDE2DListItemKeys
	{
		public static string TwoDList_DevItem = "DevItem";
		public static string TwoDListCustom_custom = "custom";
		public GDE2DListItemKeys() 
		{
		}
	}
}
#endregion
