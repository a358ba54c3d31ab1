/*
 * Drives one shop button for a single product. Start finds the "price" and "unlocked" children and
 * takes prices and menus from a ProductCheckerReference in a parent. CheckProduct then shows
 * either the price or the unlocked state from that product's PlayerPrefs flag. A click runs
 * BuyProduct, which spends the points record if it covers the price, marks the product owned,
 * flags the odometer and starts a sync. If the record is too low, it swaps the shop menu for the
 * no-money menu.
 */
using UnityEngine;

public class CheckProductAndBuy : MonoBehaviour 
{
	/// <summary>
	/// Selects the PlayerPrefs key and price used; a value outside the three switch cases leaves
	/// the button untouched.
	/// </summary>
	public ShopProductType product;
	GameObject price;
	GameObject unlocked;

	int productStatus;

	int record;
	int newrecord;

	int slowmotionPrice;
	int nitroPrice;
	int freeridePrice;

	GameObject noMoneyMenu;
	GameObject shopMenu;

	/// <summary>
	/// Turned off once the product is owned and on while it is for sale.
	/// </summary>
	BoxCollider thisButton;

	ProductCheckerReference productChecker;
	
	UILabel elementPrice;
	
	public void Start()
	{
		thisButton = GetComponent<BoxCollider>();

		price = transform.Find("price").gameObject;
		elementPrice = price.GetComponent<UILabel>();

		unlocked = transform.Find("unlocked").gameObject;

		productChecker = GetComponentInParent<ProductCheckerReference>();

		slowmotionPrice = productChecker.slowmotionPrice;
		nitroPrice = productChecker.nitroPrice;
		freeridePrice = productChecker.freeridePrice;

		noMoneyMenu = productChecker.noMoneyMenu;
		shopMenu = productChecker.shopMenu;

		// Must run after the child lookups and price reads above, since it uses all of them.
		CheckProduct();
	}
	
	void CheckProduct()
	{
		switch(product)
		{
		case ShopProductType.slowmotion:
			productStatus = PlayerPrefs.GetInt("slowmotion");
			// Any value above 0 counts as owned; a key that was never set reads 0, so the product
			// shows its price.
			if(productStatus>0)
			{
				thisButton.enabled = false;
				price.SetActive(false);
				unlocked.SetActive(true);
			}
			else
			{
				elementPrice.text = slowmotionPrice.ToString();
				
				thisButton.enabled = true;
				price.SetActive(true);
				unlocked.SetActive(false);
			}
			break;
		case ShopProductType.nitro:
			productStatus = PlayerPrefs.GetInt("nitro");
			if(productStatus>0)
			{
				thisButton.enabled = false;
				price.SetActive(false);
				unlocked.SetActive(true);
			}
			else
			{
				elementPrice.text = nitroPrice.ToString();

				thisButton.enabled = true;
				price.SetActive(true);
				unlocked.SetActive(false);
			}
			break;
		case ShopProductType.freeride:
			productStatus = PlayerPrefs.GetInt("freeride");
			if(productStatus>0)
			{
				thisButton.enabled = false;
				price.SetActive(false);
				unlocked.SetActive(true);
			}
			else
			{
				elementPrice.text = freeridePrice.ToString();

				thisButton.enabled = true;
				price.SetActive(true);
				unlocked.SetActive(false);
			}
			break;
		}
	}
	
	void OnClick()
	{
		BuyProduct();
	}
	
	void BuyProduct()
	{
		// Read fresh on every click, so points changed elsewhere since Start are taken into
		// account.
		record = PlayerPrefs.GetInt("highwayracer_record");
		newrecord = 0;
		
		switch(product)
		{
		case ShopProductType.slowmotion:
			// An equal record is enough: a record of 500 against a price of 500 leaves 0.
			if(record>=slowmotionPrice)
			{
				PlayerPrefs.SetInt("slowmotion",1);

				newrecord = record - slowmotionPrice;
				PlayerPrefs.SetInt("highwayracer_record",newrecord);

				thisButton.enabled = false;
				price.SetActive(false);
				unlocked.SetActive(true);

                FlatOdometer.needUpdatePoints = true;

                // Runs only after both preference writes, so the sync sees the new flag and
                // balance.
                SynchronizationManager.obj.StartSyncronize();
			}
			else
			{
				// The not-enough path leaves all preferences unchanged.
				noMoneyMenu.SetActive(true);
				shopMenu.SetActive(false);
			}
		break;
		case ShopProductType.nitro:
			if(record>=nitroPrice)
			{
				PlayerPrefs.SetInt("nitro",1);
				
				newrecord = record - nitroPrice;
				PlayerPrefs.SetInt("highwayracer_record",newrecord);
				
				thisButton.enabled = false;
				price.SetActive(false);
				unlocked.SetActive(true);

                FlatOdometer.needUpdatePoints = true;

                SynchronizationManager.obj.StartSyncronize();
            }
			else
			{
				noMoneyMenu.SetActive(true);
				shopMenu.SetActive(false);
			}
		break;
		case ShopProductType.freeride:
                Debug.Log(record);
			if(record>=freeridePrice)
			{
				PlayerPrefs.SetInt("freeride",1);
				
				newrecord = record - freeridePrice;
				PlayerPrefs.SetInt("highwayracer_record",newrecord);
				
				thisButton.enabled = false;
				price.SetActive(false);
				unlocked.SetActive(true);

                FlatOdometer.needUpdatePoints = true;

                SynchronizationManager.obj.StartSyncronize();
            }
			else
			{
				noMoneyMenu.SetActive(true);
				shopMenu.SetActive(false);
			}
		break;
		}
	}
}
