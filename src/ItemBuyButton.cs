using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;

public class ItemBuyButton : MonoBehaviour {

	public Image icon;
	public Text priceText;

	public GDEItemData itemData;
	public GDETrashmasterData carData;
	/// <summary>
	/// For a vehicle: its index among the Trashmaster keys, and the index of the one in use.
	/// </summary>
	public int carIndex = -1;
	public int nowcar = -1;

	void Start () {
		Button button = GetComponent<Button>();
		if (button != null) {
			button.onClick.AddListener(OnClick);
		}
	}

	public void LoadData(GDEItemData data) {
		itemData = data;
		carData = null;
		ShowData();
	}

	public void LoadData(GDETrashmasterData data, int nowcar) {
		itemData = null;
		carData = data;
		carIndex = Main.Sington().GetKeysBySchema("Trashmaster").IndexOf(data.Key);
		this.nowcar = nowcar;
		ShowData();
	}

	bool IsUnlocked() {
		return carData != null ? carData.isunlcok : itemData.isunlcok;
	}

	int Price() {
		return carData != null ? carData.money : itemData.money;
	}

	void ShowData() {
		if (icon != null) {
			Sprite sprite = Resources.Load<Sprite>(carData != null ? carData.icon : itemData.icon);
			if (sprite != null) {
				icon.sprite = sprite;
			}
		}
		if (priceText != null) {
			if (!IsUnlocked()) {
				priceText.text = Price().ToString();
			}
			else if (carData != null && carIndex == nowcar) {
				priceText.text = "in use";
			}
			else {
				priceText.text = "owned";
			}
		}
	}

	/// <summary>
	/// Buys a locked entry when the player has enough coins (nothing changes otherwise); an
	/// unlocked vehicle, bought now or before, becomes the player's nowcar.
	/// </summary>
	public void OnClick() {
		GDEUserDataData user = Main.Sington().GetUserData();
		if (!IsUnlocked()) {
			if (user.money < Price()) {
				return;
			}
			user.money -= Price();
			if (carData != null) {
				carData.isunlcok = true;
			}
			else {
				itemData.isunlcok = true;
			}
			MasterAudio.PlaySound("Buy");
		}
		if (carData != null) {
			user.nowcar = carIndex.ToString();
			// The other vehicle rows of the list show the change of the one in use.
			if (transform.parent != null) {
				foreach (ItemBuyButton row in transform.parent.gameObject.GetComponentsInChildren<ItemBuyButton>()) {
					row.nowcar = carIndex;
					row.ShowData();
				}
			}
		}
		ShowData();
	}
}
