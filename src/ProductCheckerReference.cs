using UnityEngine;

// The shop's prices and menus, read by the CheckProductAndBuy buttons below it.
public class ProductCheckerReference : MonoBehaviour {

	public int slowmotionPrice;
	public int nitroPrice;
	public int freeridePrice;
	public GameObject noMoneyMenu;
	public GameObject shopMenu;
}
