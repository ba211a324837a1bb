/*
 * Defines four keyed data records, each of which mirrors its fields into GDEDataManager under
 * composite keys made of the record key, an underscore and the field name. A record gets its
 * values through LoadFromDict, which copies entries from a dictionary and then calls
 * LoadFromSavedData so that saved-data reads run over them. Property setters write back to the
 * manager only when the value changes. The per-field Reset methods and ResetAll ask the manager to
 * restore defaults and then reload from the dictionary it returns. All four classes extend the
 * abstract IGDEData and use its protected _key.
 */
#region Generated Code
namespace GameDataEditor
{
	using System.Collections.Generic;
	using UnityEngine;
	using System;

	/// <summary>
	/// Scene record of sixteen fields: an unlock flag, two ints, a float and twelve strings. It is
	/// Serializable and each private field carries SerializeField, so Unity can store the values in
	/// a serialized object. The fields can also be filled from the GDE dictionary and from the
	/// manager's saved data.
	/// </summary>
	[System.Serializable]
	public class GDESceneDataData : IGDEData
	{
		/// <summary>
		/// The loaders and Reset methods write these backing fields directly, by assignment or
		/// through out arguments. That bypasses the property setters, so loading or resetting a
		/// value does not go through the Set calls in the setters.
		/// </summary>
		[SerializeField]
		private bool			_isunlcok;
		[SerializeField]
		private int			_money;
		[SerializeField]
		private int			_itemSkin;
		[SerializeField]
		private float			_light;
		[SerializeField]
		private string			_sceneName;
		[SerializeField]
		private string			_usd;
		[SerializeField]
		private string			_paykey;
		[SerializeField]
		private string			_viewImage;
		[SerializeField]
		private string			_roadTexture;
		[SerializeField]
		private string			_cliffTexture;
		[SerializeField]
		private string			_groundTexture;
		[SerializeField]
		private string			_twoTexture;
		[SerializeField]
		private string			_bottomTexture;
		[SerializeField]
		private string			_dustTexture;
		[SerializeField]
		private string 			_info;
		[SerializeField]
		private string			_sceneShowName;
	    #region Constructors
        #pragma warning disable 612, 618
        /// <summary>
        /// The key is left empty, so a setter called before any load stores under a key that begins
        /// with the underscore, such as "_money". LoadFromDict or LoadFromSavedData later replaces
        /// the key.
        /// </summary>
        public GDESceneDataData() : base()
        {
			_key = string.Empty;
        }
        #pragma warning restore 612, 618
        // Use this when creating objects in code
        public GDESceneDataData(string key) : base()
        {
			// Only the key is stored here. The fields stay at their type defaults (false, 0, 0f,
			// null) until LoadFromDict or LoadFromSavedData reads values for it.
			_key = key;
        }
        #endregion
	
		#region Keys
		/// <summary>
		/// Each name is used in two ways: as the entry name in the dictionary passed to
		/// LoadFromDict or returned by GDEDataManager.Get, and as the suffix of the saved-data key.
		/// Renaming one moves where that field is looked up and where it is stored.
		/// </summary>
		private static string isunlcokKey = "isunlcok";
		private static string moneyKey = "money";
		private static string itemSkinKey = "itemSkin";
		private static string lightKey = "light";
		private static string sceneNameKey = "sceneName";
		private static string usdKey = "usd";
		private static string paykeyKey = "paykey";
		private static string viewImageKey = "viewImage";
		private static string roadTextureKey = "roadTexture";
		private static string cliffTextureKey = "cliffTexture";
		private static string groundTextureKey = "groundTexture";
		private static string twoTextureKey = "twoTexture";
		private static string bottomTextureKey = "bottomTexture";
		private static string dustTextureKey = "dustTexture";
		private static string infoKey = "info";
		private static string sceneShowNameKey = "sceneShowName";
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
		        // The setter stores only on a change, so assigning the current value again makes
		        // no manager call. With key "A", setting true writes the bool under "A_isunlcok".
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

					// For key "A" and a new value of 500, this stores 500 under "A_money". It uses
					// SetInt, which matches the GetInt call for this field in LoadFromSavedData.
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		public int itemSkin
		{
			get
			{
				return _itemSkin;
			}
			set
			{
		        if(_itemSkin != value)
				{
					_itemSkin = value;

					GDEDataManager.SetInt(_key + "_" + itemSkinKey, _itemSkin);
				}
			}
		}
		public float light
		{
			get
			{
				return _light;
			}
			set
			{
		        // Float inequality is exact, so going from 0.5f to 0.50001f counts as a change.
		        // NaN compares unequal even to itself, so assigning NaN stores it every time.
		        if(_light != value)
				{
					_light = value;

					GDEDataManager.SetFloat(_key + "_" + lightKey, _light);
				}
			}
		}
		public string sceneName
		{
			get
			{
				return _sceneName;
			}
			set
			{
		        // String != compares contents, so an equal string built elsewhere counts as no
		        // change. Null and the empty string count as different values.
		        if(_sceneName != value)
				{
					_sceneName = value;

					GDEDataManager.SetString(_key + "_" + sceneNameKey, _sceneName);
				}
			}
		}
		public string usd
		{
			get
			{
				return _usd;
			}
			set
			{
		        if(_usd != value)
				{
					_usd = value;

					GDEDataManager.SetString(_key + "_" + usdKey, _usd);
				}
			}
		}
		public string paykey
		{
			get
			{
				return _paykey;
			}
			set
			{
		        if(_paykey != value)
				{
					_paykey = value;

					GDEDataManager.SetString(_key + "_" + paykeyKey, _paykey);
				}
			}
		}
		public string viewImage
		{
			get
			{
				return _viewImage;
			}
			set
			{
		        if(_viewImage != value)
				{
					_viewImage = value;

					GDEDataManager.SetString(_key + "_" + viewImageKey, _viewImage);
				}
			}
		}
		public string roadTexture
		{
			get
			{
				return _roadTexture;
			}
			set
			{
		        if(_roadTexture != value)
				{
					_roadTexture = value;

					GDEDataManager.SetString(_key + "_" + roadTextureKey, _roadTexture);
				}
			}
		}
		public string cliffTexture
		{
			get
			{
				return _cliffTexture;
			}
			set
			{
		        if(_cliffTexture != value)
				{
					_cliffTexture = value;

					GDEDataManager.SetString(_key + "_" + cliffTextureKey, _cliffTexture);
				}
			}
		}
		public string groundTexture
		{
			get
			{
				return _groundTexture;
			}
			set
			{
		        if(_groundTexture != value)
				{
					_groundTexture = value;

					GDEDataManager.SetString(_key + "_" + groundTextureKey, _groundTexture);
				}
			}
		}
		public string twoTexture
		{
			get
			{
				return _twoTexture;
			}
			set
			{
		        if(_twoTexture != value)
				{
					_twoTexture = value;

					GDEDataManager.SetString(_key + "_" + twoTextureKey, _twoTexture);
				}
			}
		}
		public string bottomTexture
		{
			get
			{
				return _bottomTexture;
			}
			set
			{
		        if(_bottomTexture != value)
				{
					_bottomTexture = value;

					GDEDataManager.SetString(_key + "_" + bottomTextureKey, _bottomTexture);
				}
			}
		}
		public string dustTexture
		{
			get
			{
				return _dustTexture;
			}
			set
			{
		        if(_dustTexture != value)
				{
					_dustTexture = value;

					GDEDataManager.SetString(_key + "_" + dustTextureKey, _dustTexture);
				}
			}
		}
		public string info
		{
			get
			{
				return _info;
			}
			set
			{
		        if(_info != value)
				{
					_info = value;

					GDEDataManager.SetString(_key + "_" + infoKey, _info);
				}
			}
		}
		public string sceneShowName
		{
			get
			{
				return _sceneShowName;
			}
			set
			{
		        if(_sceneShowName != value)
				{
					_sceneShowName = value;

					GDEDataManager.SetString(_key + "_" + sceneShowNameKey, _sceneShowName);
				}
			}
		}
		#endregion
		
	
		/// <summary>
		/// Builds the values in two layers: the dictionary entries first, then LoadFromSavedData,
		/// which reads every field again. Trace for money: the dictionary holds 100, so the field
		/// holds 100 when GetInt is called for "A_money" with 100 as its second argument, and the
		/// field ends with whatever GetInt returns.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
	
			if(dict != null) {
                // Each TryGet call takes a field as an out argument, and C# requires the method to
                // assign it. Every field listed here is therefore overwritten, whether or not its
                // entry is in the dictionary.
                dict.TryGetBool(	isunlcokKey, out _isunlcok);
                dict.TryGetInt(	moneyKey, out _money);
                dict.TryGetInt(	itemSkinKey, out _itemSkin);
                dict.TryGetFloat(	lightKey, out _light);
                dict.TryGetString(	sceneNameKey, out _sceneName);
                dict.TryGetString(	usdKey, out _usd);
                dict.TryGetString(	paykeyKey, out _paykey);
                dict.TryGetString(	viewImageKey, out _viewImage);
                dict.TryGetString(	roadTextureKey, out _roadTexture);
                dict.TryGetString(	cliffTextureKey, out _cliffTexture);
                dict.TryGetString(	groundTextureKey, out _groundTexture);
                dict.TryGetString(	twoTextureKey, out _twoTexture);
                dict.TryGetString(	bottomTextureKey, out _bottomTexture);
                dict.TryGetString(	dustTextureKey, out _dustTexture);
                dict.TryGetString(	infoKey, out _info);
                dict.TryGetString(	sceneShowNameKey, out _sceneShowName);
		    	// Called last so the saved-data reads run after the dictionary reads. Moving it
		    	// before the TryGet calls would let the dictionary values overwrite the results of
		    	// the saved-data reads.
		    	LoadFromSavedData(dataKey);
			}
			else
			{			
				// With no dictionary, only the saved-data reads run. Their second arguments are
				// whatever the fields already hold, which are type defaults on a fresh record.
				LoadFromSavedData(dataKey);
			}
		}
		/// <summary>
		/// Reads all sixteen fields under the composite key dataKey + "_" + field name. It can run
		/// alone, as LoadFromDict calls it for a null dictionary, or after the dictionary reads. In
		/// both cases each call's second argument is the value already in the field.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
		    // For dataKey "A" this looks up "A_isunlcok". Each line uses the Get method whose type
		    // matches the Set method in that field's setter (bool, int, float or string).
		    _isunlcok = GDEDataManager.GetBool(  _key + "_" + isunlcokKey, _isunlcok);
		    _money = GDEDataManager.GetInt(  _key + "_" + moneyKey, _money);
		    _itemSkin = GDEDataManager.GetInt(  _key + "_" + itemSkinKey, _itemSkin);
		    _light = GDEDataManager.GetFloat(  _key + "_" + lightKey, _light);
		    _sceneName = GDEDataManager.GetString(  _key + "_" + sceneNameKey, _sceneName);
		    _usd = GDEDataManager.GetString(  _key + "_" + usdKey, _usd);
		    _paykey = GDEDataManager.GetString(  _key + "_" + paykeyKey, _paykey);
		    _viewImage = GDEDataManager.GetString(  _key + "_" + viewImageKey, _viewImage);
		    _roadTexture = GDEDataManager.GetString(  _key + "_" + roadTextureKey, _roadTexture);
		    _cliffTexture = GDEDataManager.GetString(  _key + "_" + cliffTextureKey, _cliffTexture);
		    _groundTexture = GDEDataManager.GetString(  _key + "_" + groundTextureKey, _groundTexture);
		    _twoTexture = GDEDataManager.GetString(  _key + "_" + twoTextureKey, _twoTexture);
		    _bottomTexture = GDEDataManager.GetString(  _key + "_" + bottomTextureKey, _bottomTexture);
		    _dustTexture = GDEDataManager.GetString(  _key + "_" + dustTextureKey, _dustTexture);
		    _info = GDEDataManager.GetString(  _key + "_" + infoKey, _info);
		    _sceneShowName = GDEDataManager.GetString(  _key + "_" + sceneShowNameKey, _sceneShowName);
		}

		#region Resetter

     	/// <summary>
     	/// Resets one field: it asks the manager to restore the default for this key and field,
     	/// fetches the dictionary for _key, and copies only that entry into the field. No
     	/// saved-data read follows, unlike ResetAll, so the field ends with whatever TryGetBool
     	/// assigns from the dictionary.
     	/// </summary>
     	public void Reset_isunlcok()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);

        	Dictionary<string, object> dict;
        	// Fetched after ResetToDefault so the dictionary read sees the state the reset left.
        	GDEDataManager.Get(_key, out dict);

        	// The out argument writes the backing field directly, so the setter's SetBool call is
        	// skipped.
        	dict.TryGetBool(	isunlcokKey, out _isunlcok);
		}
     	public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetInt(	moneyKey, out _money);
		}
     	public void Reset_itemSkin()
		{
			GDEDataManager.ResetToDefault(_key, itemSkinKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetInt(	itemSkinKey, out _itemSkin);
		}
     	/// <summary>
     	/// Same three steps as the other single-field resets, reading the float through
     	/// TryGetFloat.
     	/// </summary>
     	public void Reset_light()
		{
			GDEDataManager.ResetToDefault(_key, lightKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetFloat(	lightKey, out _light);
		}
     	public void Reset_sceneName()
		{
			GDEDataManager.ResetToDefault(_key, sceneNameKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	sceneNameKey, out _sceneName);
		}
     	public void Reset_usd()
		{
			GDEDataManager.ResetToDefault(_key, usdKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	usdKey, out _usd);
		}
     	public void Reset_paykey()
		{
			GDEDataManager.ResetToDefault(_key, paykeyKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	paykeyKey, out _paykey);
		}
     	public void Reset_viewImage()
		{
			GDEDataManager.ResetToDefault(_key, viewImageKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	viewImageKey, out _viewImage);
		}
     	public void Reset_roadTexture()
		{
			GDEDataManager.ResetToDefault(_key, roadTextureKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	roadTextureKey, out _roadTexture);
		}
     	public void Reset_cliffTexture()
		{
			GDEDataManager.ResetToDefault(_key, cliffTextureKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	cliffTextureKey, out _cliffTexture);
		}
     	public void Reset_groundTexture()
		{
			GDEDataManager.ResetToDefault(_key, groundTextureKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	groundTextureKey, out _groundTexture);
		}
     	public void Reset_twoTexture()
		{
			GDEDataManager.ResetToDefault(_key, twoTextureKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	twoTextureKey, out _twoTexture);
		}
     	public void Reset_bottomTexture()
		{
			GDEDataManager.ResetToDefault(_key, bottomTextureKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	bottomTextureKey, out _bottomTexture);
		}
     	public void Reset_dustTexture()
		{
			GDEDataManager.ResetToDefault(_key, dustTextureKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	dustTextureKey, out _dustTexture);
		}
     	public void Reset_info()
		{
			GDEDataManager.ResetToDefault(_key, infoKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	infoKey, out _info);
		}
     	public void Reset_sceneShowName()
		{
			GDEDataManager.ResetToDefault(_key, sceneShowNameKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	sceneShowNameKey, out _sceneShowName);
		}
     
        /// <summary>
        /// Restores the defaults for all sixteen field keys, each once though not in declaration
        /// order, then fetches the dictionary and reloads through LoadFromDict. That last step also
        /// reruns LoadFromSavedData, so unlike the single-field Reset methods, every field is read
        /// from saved data again.
        /// </summary>
        public void ResetAll()
        {
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, sceneNameKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, usdKey);
			GDEDataManager.ResetToDefault(_key, paykeyKey);
			GDEDataManager.ResetToDefault(_key, viewImageKey);
			GDEDataManager.ResetToDefault(_key, roadTextureKey);
			GDEDataManager.ResetToDefault(_key, cliffTextureKey);
			GDEDataManager.ResetToDefault(_key, groundTextureKey);
			GDEDataManager.ResetToDefault(_key, twoTextureKey);
			GDEDataManager.ResetToDefault(_key, bottomTextureKey);
			GDEDataManager.ResetToDefault(_key, dustTextureKey);
			GDEDataManager.ResetToDefault(_key, itemSkinKey);
			GDEDataManager.ResetToDefault(_key, lightKey);
			GDEDataManager.ResetToDefault(_key, infoKey);
			GDEDataManager.ResetToDefault(_key, sceneShowNameKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);
            // Passing _key leaves the key unchanged. If Get returns a null dictionary,
            // LoadFromDict handles it by reading saved data only.
            LoadFromDict(_key, dict);
        }
        #endregion
	}
	

	/// <summary>
	/// Six-field record that follows the same load, store and reset pattern. Unlike the other three
	/// records, it has no Serializable attribute and its fields have no SerializeField, so Unity's
	/// serializer does not store these private values. They come only from the loaders, the Reset
	/// methods and the setters.
	/// </summary>
	public class GDESheet1Data : IGDEData
	{
		private bool			_isunlcok;
		private int			_hp;
		private float			_Time;
		private float			_g3st;
		private float			_g2st;
		private float			_g1st;
	    #region Constructors
        #pragma warning disable 612, 618
        public GDESheet1Data() : base()
        {
			_key = string.Empty;
        }
        #pragma warning restore 612, 618
        // Use this when creating objects in code
        public GDESheet1Data(string key) : base()
        {
			_key = key;
        }
        #endregion
	
		#region Keys
		private static string isunlcokKey = "isunlcok";
		private static string hpKey = "hp";
		/// <summary>
		/// This name is capitalised, unlike the others. A Dictionary&lt;string, object&gt; created
		/// with its default comparer matches keys case-sensitively, so a "time" entry would not
		/// match it.
		/// </summary>
		private static string TimeKey = "Time";
		private static string g3stKey = "g3st";
		private static string g2stKey = "g2st";
		private static string g1stKey = "g1st";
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
		        if(_isunlcok != value)
				{
					_isunlcok = value;

					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		public int hp
		{
			get
			{
				return _hp;
			}
			set
			{
		        if(_hp != value)
				{
					_hp = value;

					GDEDataManager.SetInt(_key + "_" + hpKey, _hp);
				}
			}
		}
		/// <summary>
		/// Inside this class the simple name Time resolves to this property. Code here that needs
		/// Unity's Time class has to write UnityEngine.Time.
		/// </summary>
		public float Time
		{
			get
			{
				return _Time;
			}
			set
			{
		        // Same exact float comparison as the other float setters. For key "A", a new 12.5f
		        // is stored under "A_Time".
		        if(_Time != value)
				{
					_Time = value;

					GDEDataManager.SetFloat(_key + "_" + TimeKey, _Time);
				}
			}
		}
		public float g3st
		{
			get
			{
				return _g3st;
			}
			set
			{
		        if(_g3st != value)
				{
					_g3st = value;

					GDEDataManager.SetFloat(_key + "_" + g3stKey, _g3st);
				}
			}
		}
		public float g2st
		{
			get
			{
				return _g2st;
			}
			set
			{
		        if(_g2st != value)
				{
					_g2st = value;

					GDEDataManager.SetFloat(_key + "_" + g2stKey, _g2st);
				}
			}
		}
		public float g1st
		{
			get
			{
				return _g1st;
			}
			set
			{
		        if(_g1st != value)
				{
					_g1st = value;

					GDEDataManager.SetFloat(_key + "_" + g1stKey, _g1st);
				}
			}
		}
		#endregion
		
	
		/// <summary>
		/// Same two layers as the scene record: six dictionary entries, then LoadFromSavedData over
		/// them. A null dictionary skips straight to the saved-data reads.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
	
			if(dict != null) {
                // As in the other loaders, each out argument must be assigned by the call, so all
                // six fields are overwritten here.
                dict.TryGetBool(	isunlcokKey, out _isunlcok);
                dict.TryGetInt(	hpKey, out _hp);
                dict.TryGetFloat(	TimeKey, out _Time);
                dict.TryGetFloat(	g3stKey, out _g3st);
                dict.TryGetFloat(	g2stKey, out _g2st);
                dict.TryGetFloat(	g1stKey, out _g1st);
		    	LoadFromSavedData(dataKey);
			}
			else
			{			
				LoadFromSavedData(dataKey);
			}
		}
		/// <summary>
		/// For dataKey "A", hp is read from "A_hp" and Time from "A_Time". Each call gets the
		/// field's current value as its second argument.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
		    _isunlcok = GDEDataManager.GetBool(  _key + "_" + isunlcokKey, _isunlcok);
		    _hp = GDEDataManager.GetInt(  _key + "_" + hpKey, _hp);
		    _Time = GDEDataManager.GetFloat(  _key + "_" + TimeKey, _Time);
		    _g3st = GDEDataManager.GetFloat(  _key + "_" + g3stKey, _g3st);
		    _g2st = GDEDataManager.GetFloat(  _key + "_" + g2stKey, _g2st);
		    _g1st = GDEDataManager.GetFloat(  _key + "_" + g1stKey, _g1st);
		}

		#region Resetter

     	/// <summary>
     	/// Single-field reset: it restores the default, fetches the dictionary for _key and copies
     	/// this one entry in. Saved data is not reread.
     	/// </summary>
     	public void Reset_isunlcok()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetBool(	isunlcokKey, out _isunlcok);
		}
     	public void Reset_hp()
		{
			GDEDataManager.ResetToDefault(_key, hpKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetInt(	hpKey, out _hp);
		}
     	public void Reset_Time()
		{
			GDEDataManager.ResetToDefault(_key, TimeKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetFloat(	TimeKey, out _Time);
		}
     	public void Reset_g3st()
		{
			GDEDataManager.ResetToDefault(_key, g3stKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetFloat(	g3stKey, out _g3st);
		}
     	public void Reset_g2st()
		{
			GDEDataManager.ResetToDefault(_key, g2stKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetFloat(	g2stKey, out _g2st);
		}
     	public void Reset_g1st()
		{
			GDEDataManager.ResetToDefault(_key, g1stKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetFloat(	g1stKey, out _g1st);
		}
     
        /// <summary>
        /// Resets all six keys, with hp last, then reloads every field through LoadFromDict, which
        /// runs the saved-data reads again.
        /// </summary>
        public void ResetAll()
        {
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, TimeKey);
			GDEDataManager.ResetToDefault(_key, g3stKey);
			GDEDataManager.ResetToDefault(_key, g2stKey);
			GDEDataManager.ResetToDefault(_key, g1stKey);
			GDEDataManager.ResetToDefault(_key, hpKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
        #endregion
	}
	

	/// <summary>
	/// Five-field record (a flag, an int, a float and two strings) with the same pattern. Like the
	/// scene record, it is Serializable and each field carries SerializeField.
	/// </summary>
	[System.Serializable]
	public class GDETrashmasterData : IGDEData
	{
		[SerializeField]
		private bool			_isunlcok;
		[SerializeField]
		private int			_money;
		[SerializeField]
		private float			_fullCapacity;
		[SerializeField]
		private string			_resouce;
		[SerializeField]
		private string			_icon;
	    #region Constructors
        #pragma warning disable 612, 618
        public GDETrashmasterData() : base()
        {
			_key = string.Empty;
        }
        #pragma warning restore 612, 618
        // Use this when creating objects in code
        public GDETrashmasterData(string key) : base()
        {
			_key = key;
        }
        #endregion
	
		#region Keys
		private static string isunlcokKey = "isunlcok";
		private static string moneyKey = "money";
		private static string fullCapacityKey = "fullCapacity";
		private static string resouceKey = "resouce";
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
		        // The class name is not part of the stored key. A scene record and a Trashmaster
		        // record with the same key "A" would both store money under "A_money".
		        if(_money != value)
				{
					_money = value;

					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		public float fullCapacity
		{
			get
			{
				return _fullCapacity;
			}
			set
			{
		        // Exact float comparison: assigning 0.75f when the field already holds 0.75f
		        // stores nothing.
		        if(_fullCapacity != value)
				{
					_fullCapacity = value;

					GDEDataManager.SetFloat(_key + "_" + fullCapacityKey, _fullCapacity);
				}
			}
		}
		public string resouce
		{
			get
			{
				return _resouce;
			}
			set
			{
		        if(_resouce != value)
				{
					_resouce = value;

					GDEDataManager.SetString(_key + "_" + resouceKey, _resouce);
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
		
	
		/// <summary>
		/// Two-layer load for the five fields. Dictionary entries are read first, then
		/// LoadFromSavedData reads them again.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
	
			if(dict != null) {
                dict.TryGetBool(	isunlcokKey, out _isunlcok);
                dict.TryGetInt(	moneyKey, out _money);
                dict.TryGetFloat(	fullCapacityKey, out _fullCapacity);
                dict.TryGetString(	resouceKey, out _resouce);
                dict.TryGetString(	iconKey, out _icon);
		    	LoadFromSavedData(dataKey);
			}
			else
			{			
				LoadFromSavedData(dataKey);
			}
		}
		/// <summary>
		/// For dataKey "A", fullCapacity comes from "A_fullCapacity" and icon from "A_icon", each
		/// with the current field value as the second argument.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
		    _isunlcok = GDEDataManager.GetBool(  _key + "_" + isunlcokKey, _isunlcok);
		    _money = GDEDataManager.GetInt(  _key + "_" + moneyKey, _money);
		    _fullCapacity = GDEDataManager.GetFloat(  _key + "_" + fullCapacityKey, _fullCapacity);
		    _resouce = GDEDataManager.GetString(  _key + "_" + resouceKey, _resouce);
		    _icon = GDEDataManager.GetString(  _key + "_" + iconKey, _icon);
		}

		#region Resetter

     	/// <summary>
     	/// Single-field reset with the same three steps; the setter is bypassed by the out
     	/// argument.
     	/// </summary>
     	public void Reset_isunlcok()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetBool(	isunlcokKey, out _isunlcok);
		}
     	public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetInt(	moneyKey, out _money);
		}
     	public void Reset_fullCapacity()
		{
			GDEDataManager.ResetToDefault(_key, fullCapacityKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetFloat(	fullCapacityKey, out _fullCapacity);
		}
     	public void Reset_resouce()
		{
			GDEDataManager.ResetToDefault(_key, resouceKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	resouceKey, out _resouce);
		}
     	public void Reset_icon()
		{
			GDEDataManager.ResetToDefault(_key, iconKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	iconKey, out _icon);
		}
     
        /// <summary>
        /// Covers all five keys, then reloads through LoadFromDict, so the saved-data reads run for
        /// every field.
        /// </summary>
        public void ResetAll()
        {
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, fullCapacityKey);
			GDEDataManager.ResetToDefault(_key, resouceKey);
			GDEDataManager.ResetToDefault(_key, iconKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
        #endregion
	}
	

	/// <summary>
	/// Four-field record with two ints and two strings and no unlock flag. It follows the same
	/// pattern and is Serializable, with SerializeField on each field.
	/// </summary>
	[System.Serializable]
	public class GDEUserDataData : IGDEData
	{
		[SerializeField]
		private int			_money;
		[SerializeField]
		private int			_nowlevel;
		[SerializeField]
		private string			_nowcar;
		[SerializeField]
		private string			_nowScene;
	    #region Constructors
        #pragma warning disable 612, 618
        public GDEUserDataData() : base()
        {
			_key = string.Empty;
        }
        #pragma warning restore 612, 618
        // Use this when creating objects in code
        public GDEUserDataData(string key) : base()
        {
			_key = key;
        }
        #endregion
	
		#region Keys
		private static string moneyKey = "money";
		private static string nowlevelKey = "nowlevel";
		private static string nowcarKey = "nowcar";
		private static string nowSceneKey = "nowScene";
		#endregion
	
		#region Properties
		public int money
		{
			get
			{
				return _money;
			}
			set
			{
		        // For key "A", a change to 300 is stored under "A_money". That is the same
		        // composite key a scene or Trashmaster record keyed "A" would use.
		        if(_money != value)
				{
					_money = value;

					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		public int nowlevel
		{
			get
			{
				return _nowlevel;
			}
			set
			{
		        if(_nowlevel != value)
				{
					_nowlevel = value;

					GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
				}
			}
		}
		public string nowcar
		{
			get
			{
				return _nowcar;
			}
			set
			{
		        // Assigning null after a non-null string counts as a change, so SetString is
		        // called with null.
		        if(_nowcar != value)
				{
					_nowcar = value;

					GDEDataManager.SetString(_key + "_" + nowcarKey, _nowcar);
				}
			}
		}
		public string nowScene
		{
			get
			{
				return _nowScene;
			}
			set
			{
		        if(_nowScene != value)
				{
					_nowScene = value;

					GDEDataManager.SetString(_key + "_" + nowSceneKey, _nowScene);
				}
			}
		}
		#endregion
		
	
		/// <summary>
		/// Reads the four dictionary entries, then lets LoadFromSavedData read each field again.
		/// With a null dictionary only the saved-data reads run.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
	
			if(dict != null) {
                dict.TryGetInt(	moneyKey, out _money);
                dict.TryGetInt(	nowlevelKey, out _nowlevel);
                dict.TryGetString(	nowcarKey, out _nowcar);
                dict.TryGetString(	nowSceneKey, out _nowScene);
		    	LoadFromSavedData(dataKey);
			}
			else
			{			
				LoadFromSavedData(dataKey);
			}
		}
		/// <summary>
		/// For dataKey "A" the reads use "A_money", "A_nowlevel", "A_nowcar" and "A_nowScene".
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
		    _money = GDEDataManager.GetInt(  _key + "_" + moneyKey, _money);
		    _nowlevel = GDEDataManager.GetInt(  _key + "_" + nowlevelKey, _nowlevel);
		    _nowcar = GDEDataManager.GetString(  _key + "_" + nowcarKey, _nowcar);
		    _nowScene = GDEDataManager.GetString(  _key + "_" + nowSceneKey, _nowScene);
		}

		#region Resetter

     	/// <summary>
     	/// Restores the default for money and copies only the dictionary's money entry back. The
     	/// other fields are untouched.
     	/// </summary>
     	public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetInt(	moneyKey, out _money);
		}
     	public void Reset_nowlevel()
		{
			GDEDataManager.ResetToDefault(_key, nowlevelKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetInt(	nowlevelKey, out _nowlevel);
		}
     	public void Reset_nowcar()
		{
			GDEDataManager.ResetToDefault(_key, nowcarKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	nowcarKey, out _nowcar);
		}
     	public void Reset_nowScene()
		{
			GDEDataManager.ResetToDefault(_key, nowSceneKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);

        	dict.TryGetString(	nowSceneKey, out _nowScene);
		}
     
        /// <summary>
        /// Resets all four keys, then reloads through LoadFromDict and so through LoadFromSavedData
        /// as well.
        /// </summary>
        public void ResetAll()
        {
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, nowlevelKey);
			GDEDataManager.ResetToDefault(_key, nowcarKey);
			GDEDataManager.ResetToDefault(_key, nowSceneKey);

        	Dictionary<string, object> dict;
        	GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
        #endregion
	}
	
    /// <summary>
    /// Abstract base that the four records extend. It declares the two load methods and holds the
    /// key that prefixes every saved-data lookup.
    /// </summary>
    public abstract class IGDEData
    {
        /// <summary>
        /// Implementations store the key, read the dictionary when it is not null, and then call
        /// LoadFromSavedData.
        /// </summary>
        public abstract void LoadFromDict(string key, Dictionary<string, object> dict);
        /// <summary>
        /// Implementations store the key and read each field from saved data under key + "_" +
        /// field name.
        /// </summary>
        public abstract void LoadFromSavedData(string key);
		
		/// <summary>
		/// Protected so subclasses assign it directly in their constructors and loaders, without
		/// going through Key's private setter.
		/// </summary>
		protected string _key;
        /// <summary>
        /// Read-only outside this class. It returns whatever the last constructor or load call
        /// stored.
        /// </summary>
        public string Key 
        {
            get 
            {
                return _key;
            }
            private set
            {
                _key = value;
            }
        }
		/// <summary>
		/// Protected so only subclasses can construct it. It sets nothing, and each subclass
		/// constructor assigns _key itself.
		/// </summary>
		protected IGDEData() {
		}	
    }
}
#endregion
