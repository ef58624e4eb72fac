/*
 * Shows and hides the shop's panels. Three store categories are shown one at a time, and item
 * tablets are opened by their buttons and hidden together by Close. The object persists across
 * scene loads as a single instance.
 */
using UnityEngine;

public class RootmenuController : MonoBehaviour 
{
	public GameObject Weapons;
	public GameObject Underpants;
	public GameObject Wedding;
	public GameObject BatTablet;
	public GameObject AxeTablet;
	public GameObject KatanaTablet;
	public GameObject Pants_1;
	public GameObject Pants_2;
	public GameObject Pants_3;
	public GameObject RingsPanel;
	public GameObject DressWeddingPanel;
	public GameObject TuxedoPanel;
	public GameObject FlowersPanel;

	
	public static RootmenuController Root; 
	
	PlayerController PController;
	
	
	/// <summary>
	/// Keeps the first instance across loads and destroys later copies, so Root points at the
	/// survivor.
	/// </summary>
	void Awake()
	{
		if(Root == null)
		{
			DontDestroyOnLoad(transform.gameObject);
			Root = this;
		}
		else if(Root != this)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// The three categories and the weapon and pants tablets start hidden until a store button
	/// opens one.
	/// </summary>
	void Start()
	{
		DontDestroyOnLoad(transform.gameObject);
		
		Wedding.SetActive (false);
		
		Weapons.SetActive (false);
		
		Underpants.SetActive (false);
		
		BatTablet.SetActive (false);
		AxeTablet.SetActive (false);
		KatanaTablet.SetActive (false);
		
		Pants_1.SetActive (false);
		Pants_2.SetActive (false);
		Pants_3.SetActive (false);
	}
	
	
	/// <summary>
	/// Each store method shows its own category and hides the other two, so only one category is
	/// visible at a time.
	/// </summary>
	public void WeaponStores()
	{
		Wedding.SetActive (false);
		
		Weapons.SetActive (true);
		
		Underpants.SetActive (false);
	}
	
	public void UnderpantsStore()
	{
		Wedding.SetActive (false);
		
		Weapons.SetActive (false);
		
		Underpants.SetActive (true);
	}
	
	public void WeddingStore()
	{
		Wedding.SetActive (true);
		
		Weapons.SetActive (false);
		
		Underpants.SetActive (false);
	}
	
	//Tablets
	
	public void BuyBatBut()
	{
		BatTablet.SetActive(true);
	}
	
	public void BuyAxeBut()
	{
		AxeTablet.SetActive(true);
	}
	
	public void BuyKatanaBut()
	{
		KatanaTablet.SetActive(true);
	}
	
	public void BuyPants1But()
	{
		Pants_1.SetActive(true);
	}
	
	public void BuyPants2But()
	{
		Pants_2.SetActive(true);
	}

	public void BuyPants3But()
	{
		Pants_3.SetActive(true);
	}
	
	// Wedding Items
	
	public void BuyRings()
	{
		RingsPanel.SetActive(true);
	}
	
	public void BuyDress()
	{
		DressWeddingPanel.SetActive(true);
	}
	
	public void BuyTuxedo()
	{
		TuxedoPanel.SetActive(true);
	}
	
	public void BuyFlowers()
	{
		FlowersPanel.SetActive(true);
	}

	
	/// <summary>
	/// Hides every item tablet at once, whichever one was opened.
	/// </summary>
	public void Close()
	{
		BatTablet.SetActive(false);
		AxeTablet.SetActive(false);
		KatanaTablet.SetActive(false);
		
		Pants_1.SetActive(false);
		Pants_2.SetActive(false);
		Pants_3.SetActive(false);
		
		RingsPanel.SetActive(false);
		DressWeddingPanel.SetActive(false);
		TuxedoPanel.SetActive(false);
		FlowersPanel.SetActive(false);
	}
}
