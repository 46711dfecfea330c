/*
 * Sells two grades of supply drop and rolls a random reward for each card the player flips.
 * PurchaseCommon and PurchaseRare take the price from the Money or Gold pref, open the purchase
 * popup and turn the supply slots into face-down flip cards. A flip then calls GetCommonSupply or
 * GetRareSupply with that card's index, which rolls a reward, writes it to PlayerPrefs and fills
 * the card's labels. Every counter lives in PlayerPrefs, so each method re-reads it before
 * changing it. OnEnable must run first, since it finds the credit manager the other methods
 * refresh.
 */
using UnityEngine;

[System.Serializable]
public class Cards {
		public GameObject[] myCards;
		public UILabel Title;
		public UILabel Details;
}

[System.Serializable]
public class RareCards {
		public GameObject[] myCards;
		public UILabel Title;
		public UILabel Details;
}

[System.Serializable]
public class BlackMarketManager : MonoBehaviour {
		public GameObject[] SupplyDrops;
		public int SupplyToShow;
		public GameObject creditManager;
		public BackButton backButton;
		private int myTokens = 0;
		
		private int myMoney = 0;
		private int myGold = 0;
		
		public int CommonPrice = 10500;
		public int RarePrice = 20;
		public GameObject PurchasePopUp;
		public GameObject PurchaseDone;
		public GameObject ErrorPopUp;
		public GameObject ErrorContinue;
		public GameObject[] ShowDropDetails;
		public string[] CarNames;
		public string[] CarDisplayName;
		public int[] CarsTotalBP;
		
		public CarManager carManager;
		
		private int ModPoints = 0;
		
		public Cards[] CardSetup;
		public GameObject[] Supply;
		public GameObject[] FlipCards;
		
		public RareCards[] RareCardSetup;
		public GameObject[] RareSupply;
		public GameObject[] RareFlipCards;
		
		public UILabel[] BPAmount_Label;
		
		public void OnEnable () {
			// Hide every drop and detail panel, then show only SupplyToShow, which must be a valid
			// index into SupplyDrops.
			for(int i=0; i<SupplyDrops.Length; i++)SupplyDrops[i].SetActive(false);
			for(int j=0; j<ShowDropDetails.Length; j++)ShowDropDetails[j].SetActive(false);
			
			SupplyDrops[SupplyToShow].SetActive(true);
			// The credit manager is looked up by name here, replacing any inspector value; later
			// UpdateCredits calls depend on this lookup.
			creditManager = GameObject.Find("CreditManager");
			myTokens = PlayerPrefs.GetInt("Token");
			
		}
		
		public void PurchaseCommon () {
			myMoney = PlayerPrefs.GetInt("Money");
			// Money must cover CommonPrice; for example 12000 with a price of 10500 leaves 1500.
			// Otherwise the error popup's continue button returns to SupplyDrops[0].
			if (myMoney >= CommonPrice) {
				int Result = myMoney - CommonPrice;
				PlayerPrefs.SetInt("Money",Result);
				creditManager.GetComponent<CreditManager>().UpdateCredits();
				
				// Closing the purchase popup then lands on the common drop's details panel.
				PurchaseDone.GetComponent<PopupOkay>().BackMenu = ShowDropDetails[0];
				PurchasePopUp.SetActive(true);
				SupplyDrops[0].SetActive(false);
				
				// Supply and FlipCards share an index, so FlipCards needs at least as many entries
				// as Supply.
				for(int i=0; i<Supply.Length; i++) {
					Supply[i].SetActive(false);
					FlipCards[i].SetActive(true);
				}
				backButton.state = myState.atFlip;
			}
			else {
				ErrorContinue.GetComponent<PopupOkay>().BackMenu = SupplyDrops[0];
				ErrorPopUp.SetActive(true);
			}
		}
		
		public void GetCommonSupply (int card) {
			 // Integer Random.Range excludes its maximum, so the roll is 0 to 19: 0-7 (40%) gives
			 // mod points, 8-14 (35%) blueprints and 15-19 (25%) tokens.
			 int selectReward = Random.Range(0,20);
			 Debug.Log(selectReward);
			 if (selectReward <= 7) {
			 	 //MOD REWARD
			 	 Debug.Log("MOD REWARD");
			 	 Supply[card].SetActive(true);
			 	 
			 	 // Hide all three faces and then show the one for this branch: face 0 for mod
			 	 // points, 1 for blueprints, 2 for tokens.
			 	 CardSetup[card].myCards[0].SetActive(false);
			 	 CardSetup[card].myCards[1].SetActive(false);
			 	 CardSetup[card].myCards[2].SetActive(false);
			 	 
			 	 CardSetup[card].myCards[0].SetActive(true);
			 	 
			 	 ModPoints = PlayerPrefs.GetInt("ModPoints");
			 	 ModPoints += 1000;
			 	 PlayerPrefs.SetInt("ModPoints", ModPoints);
			 	 creditManager.GetComponent<CreditManager>().UpdateCredits();
			 	 CardSetup[card].Title.text = "MOD POINTS";
			 	 CardSetup[card].Details.text = "Free Car Mods";
			 	 
			 	 // Once one card is revealed, every flip card still active stops being flippable.
			 	 for(int j=0; j<FlipCards.Length; j++) {
			 	 	if (FlipCards[j].activeSelf == true) FlipCards[j].GetComponent<FlipCard>().isFlipable = false;
			 	 }
			 	 
			 }
			 else if (selectReward > 7 && selectReward <= 14) {
			 
			 	 Debug.Log("BLUE PRINTS");
			 	 // Common blueprints only go to cars 6 to 8, so CarNames and CarDisplayName need
			 	 // at least nine entries.
			 	 int randomCar = Random.Range(6,9);
			 	 int TotalBluePrints = PlayerPrefs.GetInt(CarNames[randomCar] + "TotalBluePrints");
			 	 int CurrentBluePrints = PlayerPrefs.GetInt(CarNames[randomCar] + "BluePrints");
			 	 // A car that already has all its blueprints triggers a full re-roll for the same
			 	 // card through SendMessage.
			 	 if (CurrentBluePrints >= TotalBluePrints) SendMessage("GetCommonSupply", card);
			 	 else {
				 	 Supply[card].SetActive(true);
				 	 
				 	 CardSetup[card].myCards[0].SetActive(false);
				 	 CardSetup[card].myCards[1].SetActive(false);
				 	 CardSetup[card].myCards[2].SetActive(false);
				 	 
				 	 CardSetup[card].myCards[1].SetActive(true);
				 	 // A common drop adds exactly one blueprint.
				 	 CurrentBluePrints++;
				 	 
				 	 PlayerPrefs.SetInt(CarNames[randomCar] + "BluePrints", CurrentBluePrints);
				 	 
				 	 CardSetup[card].Title.text = "BLUE PRINTS";
				 	 CardSetup[card].Details.text = CarDisplayName[randomCar];
				 }
				 
				 for(int k=0; k<FlipCards.Length; k++) {
			 	 	if (FlipCards[k].activeSelf == true) FlipCards[k].GetComponent<FlipCard>().isFlipable = false;
			 	 }
			 }
			 else if (selectReward > 14 && selectReward <= 20) {
			 	 myTokens = PlayerPrefs.GetInt("Token");
			 	 // Tokens are granted only below 12; for example 11 becomes 14. At 12 or more the
			 	 // card is re-rolled.
			 	 if (myTokens < 12) {
			 	 	 
				 	 //TOKEN REWARD
				 	 Debug.Log("TOKEN REWARD");
				 	 Supply[card].SetActive(true);
				 	 
				 	 CardSetup[card].myCards[0].SetActive(false);
				 	 CardSetup[card].myCards[1].SetActive(false);
				 	 CardSetup[card].myCards[2].SetActive(false);
				 	 
				 	 CardSetup[card].myCards[2].SetActive(true);
				 	 myTokens+=3;
				 	 PlayerPrefs.SetInt("Token", myTokens);
				 	 creditManager.GetComponent<CreditManager>().UpdateCredits();
				 	 CardSetup[card].Title.text = "TUNE TOKEN";
				 	 CardSetup[card].Details.text = "FREE UPGRADES";
			 	 
				 	 for(int l=0; l<FlipCards.Length; l++) {
				 	 	if (FlipCards[l].activeSelf == true) FlipCards[l].GetComponent<FlipCard>().isFlipable = false;
				 	 }
			 	 }
			 	 else SendMessage("GetCommonSupply", card);
			 }
		}
		
		public void PurchaseRare () {
			// Works like PurchaseCommon, but it pays RarePrice from Gold and uses drop and details
			// index 1 with RareSupply and RareFlipCards.
			myGold = PlayerPrefs.GetInt("Gold");
			if (myGold >= RarePrice) {
				int Result = myGold - RarePrice;
				PlayerPrefs.SetInt("Gold",Result);
				creditManager.GetComponent<CreditManager>().UpdateCredits();
				
				PurchaseDone.GetComponent<PopupOkay>().BackMenu = ShowDropDetails[1];
				PurchasePopUp.SetActive(true);
				SupplyDrops[1].SetActive(false);
				
				for(int i=0; i<RareSupply.Length; i++) {
					RareSupply[i].SetActive(false);
					RareFlipCards[i].SetActive(true);
				}
				
				backButton.state = myState.atFlip;
			}
			else {
				ErrorContinue.GetComponent<PopupOkay>().BackMenu = SupplyDrops[1];
				ErrorPopUp.SetActive(true);
			}
		}
		
		public void GetRareSupply (int card) {
			 int selectReward = Random.Range(0,20);
			 Debug.Log(selectReward);
			 
			 // Rare split: 0-3 (20%) gives 8000 mod points, 4-15 (60%) blueprints and 16-19 (20%)
			 // tokens.
			 if (selectReward <= 3) {
			 	 //MOD REWARD
			 	 Debug.Log("MOD REWARD");
			 	 RareSupply[card].SetActive(true);
			 	 
			 	 RareCardSetup[card].myCards[0].SetActive(false);
			 	 RareCardSetup[card].myCards[1].SetActive(false);
			 	 RareCardSetup[card].myCards[2].SetActive(false);
			 	 
			 	 RareCardSetup[card].myCards[0].SetActive(true);
			 	 
			 	 ModPoints = PlayerPrefs.GetInt("ModPoints");
			 	 ModPoints += 8000;
			 	 PlayerPrefs.SetInt("ModPoints", ModPoints);
			 	 creditManager.GetComponent<CreditManager>().UpdateCredits();
			 	 RareCardSetup[card].Title.text = "MOD POINTS";
			 	 RareCardSetup[card].Details.text = "Free Car Mods";
			 	 
			 	 for(int j=0; j<RareFlipCards.Length; j++) {
			 	 	if (RareFlipCards[j].activeSelf == true) RareFlipCards[j].GetComponent<FlipCard>().isFlipable = false;
			 	 }
			 	 
			 }
			 else if (selectReward > 3  && selectReward <= 15) {
			 
			 	 Debug.Log("BLUE PRINTS");
			 	 // Rare blueprints go to cars 1 to 4.
			 	 int randomCar = Random.Range(1,5);
			 	 int TotalBluePrints = PlayerPrefs.GetInt(CarNames[randomCar] + "TotalBluePrints");
			 	 int CurrentBluePrints = PlayerPrefs.GetInt(CarNames[randomCar] + "BluePrints");
			 	 if (CurrentBluePrints >= TotalBluePrints) SendMessage("GetRareSupply", card);
			 	 else {
				 	 RareSupply[card].SetActive(true);
				 	 
				 	 RareCardSetup[card].myCards[0].SetActive(false);
				 	 RareCardSetup[card].myCards[1].SetActive(false);
				 	 RareCardSetup[card].myCards[2].SetActive(false);
				 	 
				 	 RareCardSetup[card].myCards[1].SetActive(true);
				 	 
				 	 // With two or more blueprints missing, 1 or 2 are granted, so the total is
				 	 // never passed. For example, total 10 and current 8 can reach 10; current 9
				 	 // gets exactly 1. BPAmount_Label shows how many were granted.
				 	 int BluePrintDifference = TotalBluePrints - CurrentBluePrints;
				 	 if (BluePrintDifference > 1) {
				 	 	int RandomBluePrints = Random.Range(1,3);
				 	 	CurrentBluePrints += RandomBluePrints;
				 	 	BPAmount_Label[card].text = "x " + RandomBluePrints;
				 	 }
				 	 else { CurrentBluePrints++; BPAmount_Label[card].text = "x 1"; }
				 	 
				 	 PlayerPrefs.SetInt(CarNames[randomCar] + "BluePrints", CurrentBluePrints);
				 	 
				 	 RareCardSetup[card].Title.text = "BLUE PRINTS";
				 	 RareCardSetup[card].Details.text = CarDisplayName[randomCar];
				 }
				 
				 for(int k=0; k<RareFlipCards.Length; k++) {
			 	 	if (RareFlipCards[k].activeSelf == true) RareFlipCards[k].GetComponent<FlipCard>().isFlipable = false;
			 	 }
			 }
			 else if (selectReward > 15 && selectReward <= 20) {
			 	 
			 	 myTokens = PlayerPrefs.GetInt("Token");
			 	 // The rare token cap is 20; for example 19 becomes 22.
			 	 if (myTokens < 20) {
			 	 	 
			 	 	 //TOKEN REWARD
			 	 	 Debug.Log("TOKEN REWARD");
			 	 	 RareSupply[card].SetActive(true);
			 	 	 
			 	 	 RareCardSetup[card].myCards[0].SetActive(false);
			 	 	 RareCardSetup[card].myCards[1].SetActive(false);
			 	 	 RareCardSetup[card].myCards[2].SetActive(false);
			 	 	 
			 	 	 RareCardSetup[card].myCards[2].SetActive(true);
			 	 	 myTokens += 3;
			 	 	 PlayerPrefs.SetInt("Token", myTokens);
			 	 	 creditManager.GetComponent<CreditManager>().UpdateCredits();
			 	 	 RareCardSetup[card].Title.text = "TUNE TOKEN";
			 	 	 RareCardSetup[card].Details.text = "FREE UPGRADES";
			 	 }
			 	 else {
			 	 		SendMessage("GetRareSupply", card);
			 	 		
			 	 }
			 	 
			 	 // Here the lock runs after either outcome, including after a re-roll.
			 	 for(int j=0; j<RareFlipCards.Length; j++) {
				 	 	if (RareFlipCards[j].activeSelf == true) RareFlipCards[j].GetComponent<FlipCard>().isFlipable = false;
				 	 }
			 }
		}
}
