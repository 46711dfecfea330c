/*
 * Runs the upgrade screen for the car chosen in carManager. OnEnable loads that car's stats, part
 * levels and star counts from PlayerPrefs, using keys made of CarName plus a suffix and falling
 * back to the CarLocked defaults, then paints the labels, star sprites and maxed markers. Each of
 * the six purchase methods adds its argument to one stat, subtracts Price from the shared "Token"
 * balance, opens the purchase popup and raises its part level toward 2. Reaching 2 grants a car
 * star, and every purchase adds a random amount to CarPR, saving each change at once. The purchase
 * methods work on the CarName and levels that OnEnable last loaded.
 */
using UnityEngine;

[System.Serializable]
public class UpgradesManager : MonoBehaviour{
	
	/// <summary>
	/// Supplies CarIndex and the Cars array whose entry at that index carries the
	/// CarCustomizationData read in OnEnable.
	/// </summary>
	public CarManager carManager;
	private CarCustomizationData carCustomization;
	private CarLocked carLocked;
	public BackButton backButton;
	
	/// <summary>
	/// Part levels run from 0 to 2 in this class; 2 means the part is maxed and lights its maxed
	/// marker.
	/// </summary>
	private int EngineLvl;
	private int GearLvl;
	private int ECULvl;
	private int TurboLvl;
	private int WheelLvl;
	private int NitroLvl;
	
	/// <summary>
	/// Indexed with the same CarIndex as carManager.Cars, so both arrays must list the cars in the
	/// same order.
	/// </summary>
	public GameObject[] GarageCars;
	
	[Header("Car Data")]
	public string CarName;
	public int CarIndex;
	public string CarDisplayName;
	public int CarPR;
	public int TopSpeed;
	public int Accel;
	public int Nitro;
	
	/// <summary>
	/// Overall star count; purchases raise it by one when a part reaches level 2, never past 5.
	/// </summary>
	public int CarStars;
	
	[Header("Display Objects")]
	public UILabel NameLabel;
	public UILabel PRLabel;
	public UILabel SpeedLabel;
	public UILabel AccelLabel;
	public UILabel NitroLabel;
	public GameObject[] Stars;
	public Color StarColor;
	public Color StockColor;
	
	private int Eng_Stars;
	private int Gear_Stars;
	private int Ecu_Stars;
	private int Wheel_Stars;
	private int Nitro_Stars;
	private int Turbo_Stars;
	
	
	
	[Header("Upgrades Buttons")]
	
	public GameObject[] EngineStars;
	public GameObject[] GearBoxStars;
	public GameObject[] ECUStars;
	public GameObject[] TurboStars;
	public GameObject[] WheelsStars;
	public GameObject[] NitroStars;
	
	public GameObject EngineMaxed;
	public GameObject TurboMaxed;
	public GameObject GearBoxMaxed;
	public GameObject WheelMaxed;
	public GameObject ECUMaxed;
	public GameObject NitroMaxed;
	
	/// <summary>
	/// Opened after every purchase, with PurchaseContinue's PopupOkay.BackMenu pointed at Tiles.
	/// </summary>
	public GameObject PurchasePopUp;
	public GameObject PurchaseContinue;
	public GameObject Tiles;
	
	public GameObject TopSpeedIcon;
	
	
	/// <summary>
	/// Runs whenever the panel is enabled; hiding every maxed marker first keeps a previous car's
	/// markers from staying on.
	/// </summary>
	public void OnEnable () {
		
		EngineMaxed.SetActive(false);
		TurboMaxed.SetActive(false);
		GearBoxMaxed.SetActive(false);
		WheelMaxed.SetActive(false);
		ECUMaxed.SetActive(false);
		NitroMaxed.SetActive(false);
		
		CarIndex = carManager.CarIndex;
		carCustomization = carManager.Cars[CarIndex].GetComponent<CarCustomizationData>();
		carLocked = GarageCars[CarIndex].GetComponent<CarLocked>();
		
		CarName = carCustomization.CarName;
		CarDisplayName = carCustomization.DisplayName;
		// The saved stats win over the card's, which are only read when the garage list shows.
		CarPR = PlayerPrefs.GetInt(CarName+"CarPR", carLocked.CarPR);
		CarStars = PlayerPrefs.GetInt(CarName+"CarStars", carLocked.CarStars);
		TopSpeed = PlayerPrefs.GetInt(CarName+"TopSpeed", carLocked.CarTopSpeed);
		Accel = PlayerPrefs.GetInt(CarName+"Accel", carLocked.CarAccel);
		Nitro = PlayerPrefs.GetInt(CarName+"Nitro", carLocked.CarNitro);

		// When a key is missing, the field's current value is written so the key exists for later
		// reads; otherwise the saved value replaces the field.
		if(PlayerPrefs.HasKey(CarName+"EngineStars"))
			Eng_Stars = PlayerPrefs.GetInt(CarName+"EngineStars");
		else
			PlayerPrefs.SetInt(CarName+"EngineStars",Eng_Stars);
			
		if(PlayerPrefs.HasKey(CarName+"GearBoxStars"))
			Gear_Stars = PlayerPrefs.GetInt(CarName+"GearBoxStars");
		else
			PlayerPrefs.SetInt(CarName+"GearBoxStars",Gear_Stars);
			
		if(PlayerPrefs.HasKey(CarName+"ECUStars"))
			Ecu_Stars = PlayerPrefs.GetInt(CarName+"ECUStars");
		else
			PlayerPrefs.SetInt(CarName+"ECUStars",Ecu_Stars);
		
		if(PlayerPrefs.HasKey(CarName+"WheelsStars"))
			Wheel_Stars = PlayerPrefs.GetInt(CarName+"WheelsStars");
		else
			PlayerPrefs.SetInt(CarName+"WheelsStars",Wheel_Stars);
			
		if(PlayerPrefs.HasKey(CarName+"NitroStars"))
			Nitro_Stars = PlayerPrefs.GetInt(CarName+"NitroStars");
		else
			PlayerPrefs.SetInt(CarName+"NitroStars",Nitro_Stars);
			
		if(PlayerPrefs.HasKey(CarName+"TurboStars"))
			Turbo_Stars = PlayerPrefs.GetInt(CarName+"TurboStars");
		else
			PlayerPrefs.SetInt(CarName+"TurboStars",Turbo_Stars);
		
		
		
		// GetInt without a default yields 0 for a missing key, so a part never bought shows no lit
		// stars.
		EngineLvl = PlayerPrefs.GetInt(CarName+"EngineLvl");
		GearLvl = PlayerPrefs.GetInt(CarName+"GearLvl");
		ECULvl = PlayerPrefs.GetInt(CarName+"ECULvl");
		TurboLvl = PlayerPrefs.GetInt(CarName+"TurboLvl");
		WheelLvl = PlayerPrefs.GetInt(CarName+"WheelLvl");
		NitroLvl = PlayerPrefs.GetInt(CarName+"NitroLvl");
		
		//---------OPTION DISPLAY--------------
		NameLabel.text = CarDisplayName;
		PRLabel.text = CarPR.ToString();

		// All stars go back to StockColor before the first CarStars are lit. For example, after a
		// 4-star car a 2-star car shows entries 0 and 1 lit and entries 2 and 3 reset.
		for(int i=0; i<Stars.Length; i++)
			Stars[i].GetComponent<UISprite>().color = StockColor;

		for(int i=0; i<CarStars; i++)
			Stars[i].GetComponent<UISprite>().color = StarColor;
			
		
		SpeedLabel.text = TopSpeed.ToString(); 
		AccelLabel.text = Accel.ToString(); 
		NitroLabel.text = Nitro.ToString(); 
		
		for(int i=0; i<EngineStars.Length; i++)
		{
			EngineStars[i].GetComponent<UISprite>().color = StockColor;
			ECUStars[i].GetComponent<UISprite>().color = StockColor;
			GearBoxStars[i].GetComponent<UISprite>().color = StockColor;
			WheelsStars[i].GetComponent<UISprite>().color = StockColor;
			NitroStars[i].GetComponent<UISprite>().color = StockColor;
			TurboStars[i].GetComponent<UISprite>().color = StockColor;
		}
		
		// For example, EngineLvl 1 lights EngineStars[0] only.
		for(int j=0; j<EngineLvl; j++)
		{
			EngineStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		for(int j=0; j<TurboLvl; j++)
		{
			TurboStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		for(int j=0; j<GearLvl; j++)
		{
			GearBoxStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		for(int j=0; j<WheelLvl; j++)
		{
			WheelsStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		for(int j=0; j<ECULvl; j++)
		{
			ECUStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		for(int j=0; j<NitroLvl; j++)
		{
			NitroStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		// Only level 2 counts as maxed.
		if(EngineLvl == 2)
			EngineMaxed.SetActive(true);
		
		if(TurboLvl == 2)
			TurboMaxed.SetActive(true);
			
		if(GearLvl == 2)
			GearBoxMaxed.SetActive(true);
		
		if(WheelLvl == 2)
			WheelMaxed.SetActive(true);
			
		if(ECULvl == 2)
			ECUMaxed.SetActive(true);
		
		if(NitroLvl == 2)
			NitroMaxed.SetActive(true);

	}

	/// <summary>
	/// Example engine purchase: TopSpeed 200, SpeedAdd 10, Price 500 and Token 1200 give TopSpeed
	/// 210 and Token 700. A level of 1 becomes 2, the maxed marker shows and CarStars goes from 3
	/// to 4.
	/// </summary>
	public void EngineUpgrades (int SpeedAdd, int Price) {
		TopSpeed += SpeedAdd;
		SpeedLabel.text = TopSpeed.ToString();
		
		// Sets the back button's state to the upgrades screen.
		backButton.state = myState.atUpgrades;
		
		
		PlayerPrefs.SetInt(CarName+"TopSpeed",TopSpeed);
		
		
		
		// Token is one balance shared by all cars, so its key carries no CarName prefix.
		int tok = PlayerPrefs.GetInt("Token");
		tok-= Price;
		PlayerPrefs.SetInt("Token",tok);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		// The level stops at 2; the stat, token and PR steps run on each call regardless of the
		// level.
		if(EngineLvl < 2)
		{
			EngineLvl ++;
			PlayerPrefs.SetInt(CarName+"EngineLvl",EngineLvl);
		}
		
		// Reaching level 2 shows the maxed marker and adds one car star up to 5, then repaints the
		// whole Stars row starting from StockColor.
		if(EngineLvl == 2)
		{
			EngineMaxed.SetActive(true);
			
			if(CarStars < 5)
			{
				CarStars ++;
				PlayerPrefs.SetInt(CarName+"CarStars",CarStars);
			
				for(var i=0; i<Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				
				for(var k=0; k<CarStars; k++)
					Stars[k].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		// Only lighting is needed here because the level never drops in this method.
		for(var j=0; j<EngineLvl; j++)
		{
			EngineStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		// Random.Range with int arguments excludes the upper bound, so CarPR gains 5 to 12.
		CarPR += Random.Range(5,13);
		PRLabel.text = CarPR.ToString();
		PlayerPrefs.SetInt(CarName+"CarPR",CarPR);
	}
	
	/// <summary>
	/// Same steps as EngineUpgrades on the turbo level, row and marker; CarPR gains 6 to 9.
	/// </summary>
	public void TurboUpgrades (int SpeedAdd, int Price) {
		TopSpeed += SpeedAdd;
		SpeedLabel.text = TopSpeed.ToString();
		
		backButton.state = myState.atUpgrades;
		
		
		PlayerPrefs.SetInt(CarName+"TopSpeed",TopSpeed);
		
		
		
		int tok = PlayerPrefs.GetInt("Token");
		tok-= Price;
		PlayerPrefs.SetInt("Token",tok);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if(TurboLvl < 2)
		{
			TurboLvl ++;
			PlayerPrefs.SetInt(CarName+"TurboLvl",TurboLvl);
		}
		
		if(TurboLvl == 2)
		{
			TurboMaxed.SetActive(true);
			
			if(CarStars < 5)
			{
				CarStars ++;
				PlayerPrefs.SetInt(CarName+"CarStars",CarStars);
			
				for(var i=0; i<Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				
				for(var k=0; k<CarStars; k++)
					Stars[k].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for(var j=0; j<TurboLvl; j++)
		{
			TurboStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		CarPR += Random.Range(6,10);
		PRLabel.text = CarPR.ToString();
		PlayerPrefs.SetInt(CarName+"CarPR",CarPR);
	}
	
	/// <summary>
	/// Same steps as EngineUpgrades, but SpeedAdd goes into Accel and the gearbox level is raised;
	/// CarPR gains 8 to 11.
	/// </summary>
	public void GearboxUpgrades (int SpeedAdd, int Price) {
		Accel += SpeedAdd;
		AccelLabel.text = Accel.ToString();
		
		backButton.state = myState.atUpgrades;
		
		
		PlayerPrefs.SetInt(CarName+"Accel",Accel);
		
		int tok = PlayerPrefs.GetInt("Token");
		tok-= Price;
		PlayerPrefs.SetInt("Token",tok);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if(GearLvl < 2)
		{
			GearLvl ++;
			PlayerPrefs.SetInt(CarName+"GearLvl",GearLvl);
		}
		
		if(GearLvl == 2)
		{
			GearBoxMaxed.SetActive(true);
			
			if(CarStars < 5)
			{
				CarStars ++;			
				PlayerPrefs.SetInt(CarName+"CarStars",CarStars);
				
				for(var i=0; i<Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				
				for(var k=0; k<CarStars; k++)
					Stars[k].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for(var j=0; j<GearLvl; j++)
		{
			GearBoxStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		CarPR += Random.Range(8,12);
		PRLabel.text = CarPR.ToString();
		PlayerPrefs.SetInt(CarName+"CarPR",CarPR);
	}
	
	/// <summary>
	/// Same as GearboxUpgrades, also raising Accel, on the wheel level; CarPR gains 4 to 14.
	/// </summary>
	public void WheelUpgrades (int SpeedAdd, int Price) {
		Accel += SpeedAdd;
		AccelLabel.text = Accel.ToString();
		
		backButton.state = myState.atUpgrades;
		
		
		PlayerPrefs.SetInt(CarName+"Accel",Accel);
		
		int tok = PlayerPrefs.GetInt("Token");
		tok-= Price;
		PlayerPrefs.SetInt("Token",tok);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if(WheelLvl < 2)
		{
			WheelLvl ++;
			PlayerPrefs.SetInt(CarName+"WheelLvl",WheelLvl);
		}
		
		if(WheelLvl == 2)
		{
			WheelMaxed.SetActive(true);
			
			if(CarStars < 5)
			{
				CarStars ++;
				PlayerPrefs.SetInt(CarName+"CarStars",CarStars);
			
				for(var i=0; i<Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				
				for(var k=0; k<CarStars; k++)
					Stars[k].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for(var j=0; j<WheelLvl; j++)
		{
			WheelsStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		CarPR += Random.Range(4,15);
		PRLabel.text = CarPR.ToString();
		PlayerPrefs.SetInt(CarName+"CarPR",CarPR);
	}
	
	/// <summary>
	/// Same steps, but SpeedAdd raises Nitro, since no separate ECU stat exists here; CarPR gains 7
	/// to 12.
	/// </summary>
	public void ECUUpgrades (int SpeedAdd, int Price) {
		Nitro += SpeedAdd;
		NitroLabel.text = Nitro.ToString();
		
		backButton.state = myState.atUpgrades;
		
		
		PlayerPrefs.SetInt(CarName+"Nitro",Nitro);
		
		int tok = PlayerPrefs.GetInt("Token");
		tok-= Price;
		PlayerPrefs.SetInt("Token",tok);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if(ECULvl < 2)
		{
			ECULvl ++;
			PlayerPrefs.SetInt(CarName+"ECULvl",ECULvl);
		}
		
		if(ECULvl == 2)
		{
			ECUMaxed.SetActive(true);
			
			if(CarStars < 5)
			{
				CarStars ++;
				PlayerPrefs.SetInt(CarName+"CarStars",CarStars);
			
				for(var i=0; i<Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				
				for(var k=0; k<CarStars; k++)
					Stars[k].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for(var j=0; j<ECULvl; j++)
		{
			ECUStars[j].GetComponent<UISprite>().color = StarColor;
		}
		CarPR += Random.Range(7,13);
		PRLabel.text = CarPR.ToString();
		PlayerPrefs.SetInt(CarName+"CarPR",CarPR);
	}
	
	/// <summary>
	/// Same steps on the nitro level, raising Nitro as ECUUpgrades does; CarPR gains 6 to 14.
	/// </summary>
	public void NitroUpgrades (int SpeedAdd, int Price) {
		Nitro += SpeedAdd;
		NitroLabel.text = Nitro.ToString();
		
		backButton.state = myState.atUpgrades;
		
		
		PlayerPrefs.SetInt(CarName+"Nitro",Nitro);
		
		int tok = PlayerPrefs.GetInt("Token");
		tok-= Price;
		PlayerPrefs.SetInt("Token",tok);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if(NitroLvl < 2)
		{
			NitroLvl ++;
			PlayerPrefs.SetInt(CarName+"NitroLvl",NitroLvl);
		}
		
		if(NitroLvl == 2)
		{
			NitroMaxed.SetActive(true);
			
			if(CarStars < 5)
			{
				CarStars ++;
				PlayerPrefs.SetInt(CarName+"CarStars",CarStars);
			
				for(var i=0; i<Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				
				for(var k=0; k<CarStars; k++)
					Stars[k].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for(var j=0; j<NitroLvl; j++)
		{
			NitroStars[j].GetComponent<UISprite>().color = StarColor;
		}
		
		CarPR += Random.Range(6,15);
		PRLabel.text = CarPR.ToString();
		PlayerPrefs.SetInt(CarName+"CarPR",CarPR);
	}
	
	
}
