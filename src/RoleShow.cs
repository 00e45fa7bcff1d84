/*
 * Runs one buyable role card in the shop. Buying spends saved gold, refreshes both gold displays
 * and swaps the buy button for a use button. Using the role records it as the chosen one.
 */
using UnityEngine;

public class RoleShow : MonoBehaviour {

	private Menu menu;
	private ShopFace shopFace;

	private UIButton getBtn;
	public UIButton useBtn;
	public UILabel label;

	public string roleName;

	void Awake() {
		getBtn = transform.Find ("getBtn").GetComponent <UIButton>();
		useBtn = transform.Find ("useBtn").GetComponent <UIButton>();

		getBtn.onClick.Add (new EventDelegate (this, "OnGetClick"));
		useBtn.onClick.Add (new EventDelegate (this, "OnUseClick"));

		label = getBtn.transform.Find ("Label").GetComponent <UILabel>();
		shopFace = transform.parent.parent.parent.GetComponent <ShopFace>();
		menu = shopFace.transform.parent.Find ("menuFace").GetComponent <Menu>();
	}

	void OnGetClick() {
		Menu.BtnSoundManager (getBtn);
		int gold = PlayerPrefs.GetInt ("gold");
		// The price is read from the buy button's label; with too little gold nothing happens.
		if (gold >= int.Parse (label.text)) {
			gold -= int.Parse (label.text);
			PlayerPrefs.SetInt ("gold", gold);
			menu.UpdateGoldShow ();
			shopFace.UpdateGoldShow ();
			getBtn.gameObject.SetActive (false);
			useBtn.gameObject.SetActive (true);
			// Ownership is stored under the role's own name as the key.
			PlayerPrefs.SetInt (roleName, 1);
		}
	}

	void OnUseClick() {
		Menu.BtnSoundManager (useBtn);
		PlayerPrefs.SetString ("useRole", roleName);
		// Shows the use button of the previously chosen role again before this card's button
		// becomes the tracked one.
		shopFace.useRoleBtn.SetActive (true);
		useBtn.gameObject.SetActive (false);
		shopFace.useRoleBtn = useBtn.gameObject;
	}

	public void CloseGetBtn() {
		getBtn.gameObject.SetActive (false);
		useBtn.gameObject.SetActive (true);
	}
}
