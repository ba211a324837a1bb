/*
 * Holds one shop item's unlock flag, price and icon name under a key, and mirrors each field to
 * GDEDataManager's saved values. LoadFromDict takes the data file's values as defaults, and
 * LoadFromSavedData then lets saved values override them. Setters write through to the saved data
 * only on a change, and each Reset method restores a field's default in the manager and rereads it
 * from the dictionary.
 */
#region Generated Code
namespace GameDataEditor
{
	using System.Collections.Generic;
	using UnityEngine;
	using System;

	/// <summary>
	/// Shop item entry data, with unlock state, price and icon name.
	/// </summary>
	[System.Serializable]
	public class GDEItemData : IGDEData
	{
		[SerializeField]
		private bool			_isunlcok;
		[SerializeField]
		private int			_money;
		[SerializeField]
		private string			_icon;
	    #region Constructors
        #pragma warning disable 612, 618
        public GDEItemData() : base()
        {
			_key = string.Empty;
        }
        #pragma warning restore 612, 618
        // Use this when creating objects in code
        public GDEItemData(string key) : base()
        {
			_key = key;
        }
        #endregion
	
		#region Keys
		/// <summary>
		/// Saved values are named key + "_" + field: for key "Item1", the price is saved as
		/// "Item1_money".
		/// </summary>
		private static string isunlcokKey = "isunlcok";
		private static string moneyKey = "money";
		private static string iconKey = "icon";
		#endregion
	
		#region Properties
		public bool isunlcok
		{
			get
			{
				return _isunlcok;
			}
			set
			{
		        // An unchanged value writes nothing, so assigning the same flag again leaves the
		        // saved data alone.
		        if(_isunlcok != value)
				{
					_isunlcok = value;

					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		public int money
		{
			get
			{
				return _money;
			}
			set
			{
		        if(_money != value)
				{
					_money = value;

					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		public string icon
		{
			get
			{
				return _icon;
			}
			set
			{
		        if(_icon != value)
				{
					_icon = value;

					GDEDataManager.SetString(_key + "_" + iconKey, _icon);
				}
			}
		}
		#endregion
		
	
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
	
			// Both branches end in LoadFromSavedData; with no dictionary, the current field values
			// serve as the defaults.
			if(dict != null) {
                dict.TryGetBool(	isunlcokKey, out _isunlcok);
                dict.TryGetInt(	moneyKey, out _money);
                dict.TryGetString(	iconKey, out _icon);
		    	LoadFromSavedData(dataKey);
			}
			else
			{			
				LoadFromSavedData(dataKey);
			}
		}
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
		    // Each field is its own default, so a value never saved keeps the dictionary's value:
		    // money 100 in the dictionary stays 100 unless "Item1_money" was saved, for example as
		    // 80.
		    _isunlcok = GDEDataManager.GetBool(  _key + "_" + isunlcokKey, _isunlcok);
		    _money = GDEDataManager.GetInt(  _key + "_" + moneyKey, _money);
		    _icon = GDEDataManager.GetString(  _key + "_" + iconKey, _icon);
		}

		#region Resetter

     	public void Reset_isunlcok()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	// The field is set directly, not through the setter, so nothing is saved here.
        	dict.TryGetBool(	isunlcokKey, out _isunlcok);
		}
     	public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetInt(	moneyKey, out _money);
		}
     	public void Reset_icon()
		{
			GDEDataManager.ResetToDefault(_key, iconKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	iconKey, out _icon);
		}
        #endregion
	}
}
#endregion
