using UnityEngine;

// Class for car customization//
[System.Serializable]
public class CarCustomizationData : MonoBehaviour {
public string CarName;
public string DisplayName;
public int CarIndex;
public GameObject creditManager;

//Main body//
[Header ("Colors Settings")]
public Color[] Colors;
public int BodyColorIndex;
public int StockColorIndex = 20;
public int RimColorIndex;
public bool isRimMatte;
public Material BodyMaterial;
public bool isBodyMatte;

//Rims//
[Header ("Rims Settings")]
public GameObject[] FL_Rims;
public GameObject[] FR_Rims;
public GameObject[] BL_Rims;
public GameObject[] BR_Rims;
public Material[] RimMaterials;
public int SelectedRim;
public GameObject RimModsMenu;

//Hood//
[Header ("Hood Settings")]
public bool HaveHood = true;
public GameObject[] Hoods;
public int SelectedHood;
public GameObject HoodModsMenu;

//Headlights//
[Header ("Headlight Settings")]
public bool HaveHeadlight = true;
public GameObject[] Headlights;
public int SelectedHeadlight;
public GameObject HeadlightModsMenu;

//Roof Scoops//
[Header ("RoofScoop Settings")]
public bool HaveRoofScoop;
public GameObject[] Scoops;
public int SelectedScoop;
public GameObject ScoopModsMenu;

//Money//
int TotalMoney;
// Mod Points //
int ModPoints;
//Gold//
int TotalGold;

//BodySpoiler//
[Header ("Spoilers Settings")]
public bool HaveSpoiler = true;
public GameObject[] Spoilers;
public int SelectedSpoiler;
public GameObject SpoilerModsMenu;

//BodyRoof Spoiler//
[Header ("Roof Spoiler Settings")]
public bool HasRSpoiler;
public GameObject[] RSpoilers;
public int SelectedRSpoiler;
public GameObject RSpoilerModsMenu;

//BodyKit//
[Header ("Body Kits Settings")]
public int SelectedBodyKit;
public bool isKitSelected;
public GameObject[] FrontBumpers;
public GameObject[] RearBumpers;
public GameObject[] Exhausts;
public GameObject[] SideSkirts;
public GameObject[] WheelArchs;
public Transform Body;
public Transform[] WheelTransforms;
public BodyKits[] KitSetup;
public GameObject BodyKitModsMenu;

// Pop Ups//
[Header ("Pop Ups")]
public GameObject PurchasePopUp;
public GameObject PurchaseContinue;
public GameObject ErrorPopUp;
public GameObject ErrorContinue;

// Identify Main Menu//
public bool isGameplay = false;
public bool isEnemy = false;


/// <summary>
/// Player cars restore their saved look each time they are enabled, and enemy cars get a new random
/// look each time.
/// </summary>
public virtual void OnEnable() {
if (!isGameplay) {
creditManager = GameObject.Find("CreditManager");
}
// isEnemy must be set before enabling, because this branch decides whether PlayerPrefs is read at
// all.
if (isEnemy) {
ReadEnemyData();
} else {
ReadCustomizationData();
}
}

public virtual void Start() {
if (!isGameplay) {
creditManager = GameObject.Find("CreditManager");
}
}

//--------------------------------//
//Previews for body and rim colors//
//--------------------------------//
public virtual void ShowBodyColor(bool matte, int ColorIndex) {
isBodyMatte = matte;
if (isBodyMatte == true) {
BodyMaterial.SetFloat("_Reflection",0.01f); // 0-1//
BodyMaterial.SetFloat("_FrezPow",0.15f); // 0-1//
} else {
BodyMaterial.SetFloat("_Reflection",0.125f); // 0-1//
BodyMaterial.SetFloat("_FrezPow",0.85f); // 0-1//
}
BodyColorIndex = ColorIndex;
BodyMaterial.color = Colors[BodyColorIndex];
}

//-------------------------------//
//Saving and applying paint colors//
//-------------------------------//
public virtual void ApplyBodyColor(bool matte, int ColorIndex) {
isBodyMatte = matte;
if (isBodyMatte == true) {
PlayerPrefs.SetInt(CarName+"BodyMatte",1);
BodyMaterial.SetFloat("_Reflection",0.01f);
BodyMaterial.SetFloat("_FrezPow",0.15f);
} else {
PlayerPrefs.SetInt(CarName+"BodyMatte",0);
BodyMaterial.SetFloat("_Reflection",0.125f);
BodyMaterial.SetFloat("_FrezPow",0.85f);
}
BodyColorIndex = ColorIndex; // For current body//
BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
PlayerPrefs.SetInt(CarName+"BodyPaintIndex", BodyColorIndex);
}

//------------------------//
//Rim color preview//
//-----------------------//
public virtual void ShowRimColor(bool matte, int ColorIndex) {
isRimMatte = matte;
if (isRimMatte == true) {
// Rims use a different pair: matte is 0 / 0 and gloss is 0.3 / 0.75. Only the material of
// SelectedRim changes.
RimMaterials[SelectedRim].SetFloat("_Reflection",0);
RimMaterials[SelectedRim].SetFloat("_FrezPow",0);
} else {
RimMaterials[SelectedRim].SetFloat("_Reflection",0.3f);
RimMaterials[SelectedRim].SetFloat("_FrezPow",0.75f);
}
RimColorIndex = ColorIndex;
RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
}

//--------------------------//
//Applying matte and regular// 
//--------------------------//
public virtual void ApplyRimColor(bool matte, int ColorIndex) {
isRimMatte = matte;
if (isRimMatte == true) {
PlayerPrefs.SetInt(CarName+"RimMatte",1);
RimMaterials[SelectedRim].SetFloat("_Reflection",0);
RimMaterials[SelectedRim].SetFloat("_FrezPow",0);
} else {
PlayerPrefs.SetInt(CarName+"RimMatte",0);
RimMaterials[SelectedRim].SetFloat("_Reflection",0.3f);
RimMaterials[SelectedRim].SetFloat("_FrezPow",0.75f);
}
RimColorIndex = ColorIndex;
RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
PlayerPrefs.SetInt(CarName+"RimPaintIndex",RimColorIndex);
}

//---------------//
//Rims PreViewer//
//--------------//
public virtual void ShowRim(int RimToShow) {
for (int i=0; i< FL_Rims.Length; i++) {
//Turn off all rims//
FL_Rims[i].SetActive(false);
FR_Rims[i].SetActive(false);
BL_Rims[i].SetActive(false);
BR_Rims[i].SetActive(false);
}
// RimToShow's material gets the current RimColorIndex, so a rim being previewed shows the colour
// already chosen rather than its last stored colour.
RimMaterials[RimToShow].SetColor("_Color", Colors[RimColorIndex]); // Show current rim color until its confirmed for paint //
FL_Rims[RimToShow].SetActive(true);
FR_Rims[RimToShow].SetActive(true);
BL_Rims[RimToShow].SetActive(true);
BR_Rims[RimToShow].SetActive(true);
}

//-------------//
//Rim purchase//
//------------//
public virtual void RimPurchase(int RimToPurchase, int RimPrice) {
ModPoints = PlayerPrefs.GetInt("ModPoints");
if (ModPoints >= RimPrice) {
PlayerPrefs.SetString(CarName+"Rim"+RimToPurchase, "Unlocked");
PlayerPrefs.SetInt(CarName+"RimIndex", RimToPurchase);
SelectedRim = PlayerPrefs.GetInt(CarName+"RimIndex");
int NewMoney = ModPoints - RimPrice;
PlayerPrefs.SetInt("ModPoints",NewMoney);
RimModsMenu.SetActive(false); // Hide the rim list//
// PopupOkay is told which menu to bring back once the popup is closed, because the list is hidden
// while the popup is shown.
PurchaseContinue.GetComponent<PopupOkay>().BackMenu = RimModsMenu; // Set up to go back to Fliter Menu//
PurchasePopUp.SetActive(true);
// In gameplay scenes OnEnable and Start never look up creditManager, so it is fetched here on
// first need.
if (creditManager == null) {
creditManager = GameObject.Find("CreditManager");
} 
creditManager.GetComponent<CreditManager>().UpdateCredits();
} else {
RimModsMenu.SetActive(false); // Hide the rim list//
ErrorContinue.GetComponent<PopupOkay>().BackMenu = RimModsMenu; // Set up to go back to Fliter Menu//
ErrorPopUp.SetActive(true);
}
}

//-----------//
//Rim Apply//
//---------//
public virtual void ApplyRim(int RimToApply) {
PlayerPrefs.SetInt(CarName+"RimIndex", RimToApply);
SelectedRim = PlayerPrefs.GetInt(CarName+"RimIndex");
// Turning the menu off and back on makes its OnEnable handlers run again, so the list redraws with
// the new selection.
RimModsMenu.SetActive(false);
RimModsMenu.SetActive(true);
}


//------------//
//Hood Viewer//
//-----------//
public virtual void ShowHood(int HoodToShow) {
for (int i=0; i < Hoods.Length; i++) {
//Turn off all Hoods//
Hoods[i].SetActive(false);
}
Hoods[HoodToShow].SetActive(true);
}

//-------------//
//Hood purchase//
//------------//
public virtual void HoodPurchase(int HoodToPurchase, int HoodPrice) {
ModPoints = PlayerPrefs.GetInt("ModPoints");
if (ModPoints >= HoodPrice) {
PlayerPrefs.SetString(CarName+"Hood"+HoodToPurchase, "Unlocked");
PlayerPrefs.SetInt(CarName+"HoodIndex", HoodToPurchase);
SelectedHood = PlayerPrefs.GetInt(CarName+"HoodIndex");
int NewMoney = ModPoints - HoodPrice;
PlayerPrefs.SetInt("ModPoints",NewMoney);
HoodModsMenu.SetActive(false); // Hide the Hood list//
PurchaseContinue.GetComponent<PopupOkay>().BackMenu = HoodModsMenu; // Set up to go back to Fliter Menu//
PurchasePopUp.SetActive(true);
if (creditManager == null) {
creditManager = GameObject.Find("CreditManager");
} 
creditManager.GetComponent<CreditManager>().UpdateCredits();
} else {
HoodModsMenu.SetActive(false); // Hide the Hood list//
ErrorContinue.GetComponent<PopupOkay>().BackMenu = HoodModsMenu; // Set up to go back to Fliter Menu//
ErrorPopUp.SetActive(true);
}
}

//-----------//
//Hood Apply//
//---------//
public virtual void ApplyHood(int HoodToApply) {
PlayerPrefs.SetInt(CarName+"HoodIndex", HoodToApply);
SelectedHood = PlayerPrefs.GetInt(CarName+"HoodIndex");
HoodModsMenu.SetActive(false);
HoodModsMenu.SetActive(true);
}

//----------------//
//Headlight Viewer//
//---------------//
public virtual void ShowHeadlight(int HeadlightToShow) {
for (int i=0; i < Headlights.Length; i++) {
//Turn off all Headlights//
Headlights[i].SetActive(false);
}
Headlights[HeadlightToShow].SetActive(true);
}

//-------------------//
//Headlight purchase//
//------------------//
public virtual void HeadlightPurchase(int HeadlightToPurchase, int HeadlightPrice) {
ModPoints = PlayerPrefs.GetInt("ModPoints");
if (ModPoints >= HeadlightPrice) {
PlayerPrefs.SetString(CarName+"Headlight"+HeadlightToPurchase, "Unlocked");
PlayerPrefs.SetInt(CarName+"HeadlightIndex", HeadlightToPurchase);
SelectedHeadlight = PlayerPrefs.GetInt(CarName+"HeadlightIndex");

int NewMoney = ModPoints - HeadlightPrice;
PlayerPrefs.SetInt("ModPoints",NewMoney);
HeadlightModsMenu.SetActive(false); // Hide the Headlight list//
PurchaseContinue.GetComponent<PopupOkay>().BackMenu = HeadlightModsMenu; // Set up to go back to Fliter Menu//
PurchasePopUp.SetActive(true);
if (creditManager == null) {
creditManager = GameObject.Find("CreditManager");
} 
creditManager.GetComponent<CreditManager>().UpdateCredits();
} else {
HeadlightModsMenu.SetActive(false); // Hide the Headlight list//
ErrorContinue.GetComponent<PopupOkay>().BackMenu = HeadlightModsMenu; // Set up to go back to Fliter Menu//
ErrorPopUp.SetActive(true);
}
}

//-----------------//
//Headlight Apply//
//----------------//
public virtual void ApplyHeadlight(int HeadlightToApply) {
PlayerPrefs.SetInt(CarName+"HeadlightIndex", HeadlightToApply);
SelectedHeadlight = PlayerPrefs.GetInt(CarName+"HeadlightIndex");
HeadlightModsMenu.SetActive(false);
HeadlightModsMenu.SetActive(true);
}

//----------------//
//Roof Scoop Viewer//
//---------------//
public virtual void ShowScoop(int ScoopToShow) {
for (int i=0; i < Scoops.Length; i++) {
//Turn off all Scoops//
Scoops[i].SetActive(false);
}
Scoops[ScoopToShow].SetActive(true);
}

//-------------------//
//Roof Scoop purchase//
//------------------//
public virtual void ScoopPurchase(int ScoopToPurchase, int ScoopPrice) {
ModPoints = PlayerPrefs.GetInt("ModPoints");
if (ModPoints >= ScoopPrice) {
PlayerPrefs.SetString(CarName+"Scoop"+ScoopToPurchase, "Unlocked");
PlayerPrefs.SetInt(CarName+"ScoopIndex", ScoopToPurchase);
SelectedScoop = PlayerPrefs.GetInt(CarName+"ScoopIndex");
int NewMoney = ModPoints - ScoopPrice;
PlayerPrefs.SetInt("ModPoints",NewMoney);
ScoopModsMenu.SetActive(false); // Hide the Scoop list//
PurchaseContinue.GetComponent<PopupOkay>().BackMenu = ScoopModsMenu; // Set up to go back to Fliter Menu//
PurchasePopUp.SetActive(true);
if (creditManager == null) {
creditManager = GameObject.Find("CreditManager");
} 
creditManager.GetComponent<CreditManager>().UpdateCredits();
} else {
ScoopModsMenu.SetActive(false); // Hide the Scoop list//
ErrorContinue.GetComponent<PopupOkay>().BackMenu = ScoopModsMenu; // Set up to go back to Fliter Menu//
ErrorPopUp.SetActive(true);
}
}

//-----------------//
//Roof Scoop Apply//
//----------------//
public virtual void ApplyScoop(int ScoopToApply) {
PlayerPrefs.SetInt(CarName+"ScoopIndex", ScoopToApply);
SelectedScoop = PlayerPrefs.GetInt(CarName+"ScoopIndex");
ScoopModsMenu.SetActive(false);
ScoopModsMenu.SetActive(true);
}

//----------------//
//Spoiler Viewer//
//---------------//
public virtual void ShowSpoiler(int SpoilerToShow) {
for (int i=0; i < Spoilers.Length; i++) {
//Turn off all Spoilers//
Spoilers[i].SetActive(false);
}
Spoilers[SpoilerToShow].SetActive(true);
}

//-------------------//
//Spoiler purchase//
//------------------//
public virtual void SpoilerPurchase(int SpoilerToPurchase, int SpoilerPrice) {
ModPoints = PlayerPrefs.GetInt("ModPoints");
if (ModPoints >= SpoilerPrice) {
PlayerPrefs.SetString(CarName+"Spoiler"+SpoilerToPurchase, "Unlocked");
PlayerPrefs.SetInt(CarName+"SpoilerIndex", SpoilerToPurchase);
SelectedSpoiler = PlayerPrefs.GetInt(CarName+"SpoilerIndex");
int NewMoney = ModPoints - SpoilerPrice;
PlayerPrefs.SetInt("ModPoints",NewMoney);
SpoilerModsMenu.SetActive(false); // Hide the Spoiler list//
PurchaseContinue.GetComponent<PopupOkay>().BackMenu = SpoilerModsMenu; // Set up to go back to Fliter Menu//
PurchasePopUp.SetActive(true);
if (creditManager == null) {
creditManager = GameObject.Find("CreditManager");
} 
creditManager.GetComponent<CreditManager>().UpdateCredits();
} else {
SpoilerModsMenu.SetActive(false); // Hide the Spoiler list//
ErrorContinue.GetComponent<PopupOkay>().BackMenu = SpoilerModsMenu; // Set up to go back to Fliter Menu//
ErrorPopUp.SetActive(true);
}
}

//-----------------//
//Spoiler Apply//
//----------------//
public virtual void ApplySpoiler(int SpoilerToApply) {
PlayerPrefs.SetInt(CarName+"SpoilerIndex", SpoilerToApply);
SelectedSpoiler = PlayerPrefs.GetInt(CarName+"SpoilerIndex");
SpoilerModsMenu.SetActive(false);
SpoilerModsMenu.SetActive(true);
}


//----------------//
//RSpoiler Viewer//
//---------------//
public virtual void ShowRSpoiler(int RSpoilerToShow) {
for (int i=0; i < RSpoilers.Length; i++) {
//Turn off all Roof Spoilers//
RSpoilers[i].SetActive(false);
}
RSpoilers[RSpoilerToShow].SetActive(true);
}

//-------------------//
//RSpoiler purchase//
//------------------//
public virtual void RSpoilerPurchase(int RSpoilerToPurchase, int RSpoilerPrice) {
ModPoints = PlayerPrefs.GetInt("ModPoints");
if (ModPoints >= RSpoilerPrice) {
PlayerPrefs.SetString(CarName+"RSpoiler"+RSpoilerToPurchase, "Unlocked");
PlayerPrefs.SetInt(CarName+"RSpoilerIndex", RSpoilerToPurchase);
SelectedRSpoiler = PlayerPrefs.GetInt(CarName+"RSpoilerIndex");
int NewMoney = ModPoints - RSpoilerPrice;
PlayerPrefs.SetInt("ModPoints",NewMoney);
RSpoilerModsMenu.SetActive(false); // Hide the RSpoiler list//
PurchaseContinue.GetComponent<PopupOkay>().BackMenu = RSpoilerModsMenu; // Set up to go back to Fliter Menu//
PurchasePopUp.SetActive(true);
if (creditManager == null) {
creditManager = GameObject.Find("CreditManager");
} 
creditManager.GetComponent<CreditManager>().UpdateCredits();
} else {
RSpoilerModsMenu.SetActive(false); // Hide the RSpoiler list//
ErrorContinue.GetComponent<PopupOkay>().BackMenu = RSpoilerModsMenu; // Set up to go back to Fliter Menu//
ErrorPopUp.SetActive(true);
}
}

//-----------------//
//RSpoiler Apply//
//----------------//
public virtual void ApplyRSpoiler(int RSpoilerToApply) {
PlayerPrefs.SetInt(CarName+"RSpoilerIndex", RSpoilerToApply);
SelectedRSpoiler = PlayerPrefs.GetInt(CarName+"RSpoilerIndex");
RSpoilerModsMenu.SetActive(false);
RSpoilerModsMenu.SetActive(true);
}

//-------------//
//BodyKit Show//
//------------//
public virtual void ShowBodyKit(int BodyKitToShow) {
// Turn off all Parts of the BodyKt//
for (int i=0; i< FrontBumpers.Length; i++) { FrontBumpers[i].SetActive(false); }
for (int i=0; i< RearBumpers.Length; i++) { RearBumpers[i].SetActive(false); }
for (int i=0; i< Exhausts.Length; i++) { Exhausts[i].SetActive(false); }
for (int i=0; i< WheelArchs.Length; i++) { WheelArchs[i].SetActive(false); }
for (int i=0; i< SideSkirts.Length; i++) { SideSkirts[i].SetActive(false); }
// Turn on designated kit pieces//
for (int i=0; i < KitSetup[BodyKitToShow].Kits.Length; i++) KitSetup[BodyKitToShow].Kits[i].SetActive(true);
Body.localPosition = KitSetup[BodyKitToShow].BodyPos;
WheelTransforms[0].localPosition = KitSetup[BodyKitToShow].RimPos[0];
WheelTransforms[1].localPosition = KitSetup[BodyKitToShow].RimPos[1];
WheelTransforms[2].localPosition = KitSetup[BodyKitToShow].RimPos[2];
WheelTransforms[3].localPosition = KitSetup[BodyKitToShow].RimPos[3];

}

//-------------//
//BodyKit purchase//
//------------------//
public virtual void BodyKitPurchase(int KitToPurchase, int KitPrice) {
ModPoints = PlayerPrefs.GetInt("ModPoints");
if (ModPoints >= KitPrice) {
PlayerPrefs.SetString(CarName+"BodyKit"+KitToPurchase, "Unlocked");
PlayerPrefs.SetInt(CarName+"BodyKitIndex", KitToPurchase);
SelectedBodyKit = PlayerPrefs.GetInt(CarName+"BodyKitIndex");
PlayerPrefs.SetString(CarName+"HasBodyKit", "Yes");
int NewMoney = ModPoints - KitPrice;
PlayerPrefs.SetInt("ModPoints",NewMoney);
BodyKitModsMenu.SetActive(false); // Hide the BodyKit list//
PurchaseContinue.GetComponent<PopupOkay>().BackMenu = BodyKitModsMenu; // Set up to go back to Fliter Menu//
PurchasePopUp.SetActive(true);
if (creditManager == null) {
creditManager = GameObject.Find("CreditManager");
} 
creditManager.GetComponent<CreditManager>().UpdateCredits();
} else {
BodyKitModsMenu.SetActive(false); // Hide the BodyKit list//
ErrorContinue.GetComponent<PopupOkay>().BackMenu = BodyKitModsMenu; // Set up to go back to Fliter Menu//
ErrorPopUp.SetActive(true);
}
}
//-----------------//
//BodyKit Apply//
//----------------//
public virtual void ApplyBodyKit(int KitToApply) {
PlayerPrefs.SetInt(CarName+"BodyKitIndex", KitToApply);
SelectedBodyKit = PlayerPrefs.GetInt(CarName+"BodyKitIndex");
BodyKitModsMenu.SetActive(false);
BodyKitModsMenu.SetActive(true);
// Any kit applied first marks the car as having a kit; index 0 is then switched back to "No"
// below, so kit 0 counts as the stock setup.
PlayerPrefs.SetString(CarName+"HasBodyKit", "Yes");

if (KitToApply == 0) {
PlayerPrefs.SetString(CarName+"HasBodyKit","No");
ReadCustomizationData();
}
}


//-----------------------//
//Applying everything//
//-----------------------//
public virtual void ReadCustomizationData() {
//Main body color//
if (PlayerPrefs.HasKey(CarName+"BodyPaintIndex")) {
BodyColorIndex = PlayerPrefs.GetInt(CarName+"BodyPaintIndex");
BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
Debug.Log(BodyColorIndex+" Prefs");
} else {
// The first run stores StockColorIndex, which defaults to 20, so Colors must hold at least 21
// entries or this line throws. BodyColorIndex takes it too, as the body is painted again with that
// field below and the paint swatches compare against it.
BodyColorIndex = StockColorIndex;
PlayerPrefs.SetInt(CarName+"BodyPaintIndex", StockColorIndex);
BodyMaterial.SetColor("_Color", Colors[StockColorIndex]);
Debug.Log(BodyColorIndex+" Set");
}

//Main body Reflection//
if (PlayerPrefs.HasKey(CarName+"BodyMatte")) {
if (PlayerPrefs.GetInt(CarName+"BodyMatte") == 1 ) {
isBodyMatte = true;   //Sets color preview flag//
BodyMaterial.SetFloat("_Reflection",0.01f); // 0-1//
BodyMaterial.SetFloat("_FrezPow",0.15f); // 0-1//
}
else
{
BodyMaterial.SetFloat("_Reflection",0.125f); // 0-1//
BodyMaterial.SetFloat("_FrezPow",0.85f); // 0-1//
isBodyMatte = false;  //Sets color preview flag//
}
} else {
PlayerPrefs.SetInt(CarName+"BodyMatte",0);
BodyMaterial.SetFloat("_Reflection",0.125f); // 0-1//
BodyMaterial.SetFloat("_FrezPow",0.85f); // 0-1//
isBodyMatte = false;  //Sets color preview flag//
}

//Rim color, reflection & Active rim//
// The saved rim (0 when none is saved yet) is taken first, so its material gets the colour and finish.
SelectedRim = PlayerPrefs.GetInt(CarName+"RimIndex");
if (PlayerPrefs.HasKey(CarName+"RimPaintIndex")) {
RimColorIndex = PlayerPrefs.GetInt(CarName+"RimPaintIndex");
RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
} else {
// With no saved key, the rim colour index from the Inspector is stored as the default.
PlayerPrefs.SetInt(CarName+"RimPaintIndex", RimColorIndex);
RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
}

if (PlayerPrefs.HasKey(CarName+"RimMatte")) {
if (PlayerPrefs.GetInt(CarName+"RimMatte") == 1 ) {
isRimMatte = true;   //Sets color preview flag//
RimMaterials[SelectedRim].SetFloat("_Reflection",0);
RimMaterials[SelectedRim].SetFloat("_FrezPow",0);
} else {
isRimMatte = false;  //Sets color preview flag//
RimMaterials[SelectedRim].SetFloat("_Reflection",0.3f);
RimMaterials[SelectedRim].SetFloat("_FrezPow",0.75f);
}
} else {
PlayerPrefs.SetInt(CarName+"RimMatte",0);
isRimMatte = false;  //Sets color preview flag//
RimMaterials[SelectedRim].SetFloat("_Reflection",0.3f);
RimMaterials[SelectedRim].SetFloat("_FrezPow",0.75f);
}

if (PlayerPrefs.HasKey(CarName+"RimIndex")) {
SelectedRim = PlayerPrefs.GetInt(CarName+"RimIndex");
// Part 0 of each category is always marked "Unlocked" on read, so every car owns its stock rim,
// headlight, scoop, spoiler, hood and kit.
PlayerPrefs.SetString(CarName+"Rim"+0, "Unlocked");
} else {
PlayerPrefs.SetInt(CarName+"RimIndex", 0);
PlayerPrefs.SetString(CarName+"Rim"+0, "Unlocked");
}

// FL_Rims sets the loop length; the FR, BL and BR arrays must have at least as many entries, and
// index i must be the same design on all four.
for (int i=0; i< FL_Rims.Length; i++) {
//Turn off all rims//
FL_Rims[i].SetActive(false);
FR_Rims[i].SetActive(false);
BL_Rims[i].SetActive(false);
BR_Rims[i].SetActive(false);
}
FL_Rims[SelectedRim].SetActive(true);
FR_Rims[SelectedRim].SetActive(true);
BL_Rims[SelectedRim].SetActive(true);
BR_Rims[SelectedRim].SetActive(true);
// Colours are set again once the saved rim is shown.
RimMaterials[SelectedRim].SetColor("_Color",Colors[RimColorIndex]);
BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);

//check for particular body kit//
if (PlayerPrefs.HasKey(CarName+"HasBodyKit")) {
if (PlayerPrefs.GetString(CarName+"HasBodyKit") == "Yes") {
isKitSelected = true;
} else {
isKitSelected = false;
}
} else {
isKitSelected = false;
PlayerPrefs.SetString(CarName+"HasBodyKit", "No");
}


//Guarding against Null Object Ref errors//
if (HaveHeadlight) {
//Headlights//
if (PlayerPrefs.HasKey(CarName+"HeadlightIndex")) {
SelectedHeadlight = PlayerPrefs.GetInt(CarName+"HeadlightIndex");
PlayerPrefs.SetString(CarName+"Headlight"+0, "Unlocked");
} else {
PlayerPrefs.SetInt(CarName+"HeadlightIndex", 0);
PlayerPrefs.SetString(CarName+"Headlight"+0, "Unlocked");
SelectedHeadlight = PlayerPrefs.GetInt(CarName+"HeadlightIndex");
}
for (int i=0; i < Headlights.Length; i++) Headlights[i].SetActive(false);
// The stored index is used without a range check, so it must be lower than Headlights.Length.
Headlights[SelectedHeadlight].SetActive(true);
} 

//Guarding against Null Object Ref errors//
if (HaveRoofScoop) {
//Roof Scoops//
if (PlayerPrefs.HasKey(CarName+"ScoopIndex")) {
SelectedScoop = PlayerPrefs.GetInt(CarName+"ScoopIndex");
PlayerPrefs.SetString(CarName+"Scoop"+0, "Unlocked");
} else {
PlayerPrefs.SetInt(CarName+"ScoopIndex", 0);
PlayerPrefs.SetString(CarName+"Scoop"+0, "Unlocked");
SelectedScoop = PlayerPrefs.GetInt(CarName+"ScoopIndex");
}
for (int i=0; i < Scoops.Length; i++) Scoops[i].SetActive(false);
Scoops[SelectedScoop].SetActive(true);
} 


//Guarding against Null Object Ref errors//
if (HasRSpoiler) {
//Roof Spoilers//
if (PlayerPrefs.HasKey(CarName+"RSpoilerIndex")) {
SelectedRSpoiler = PlayerPrefs.GetInt(CarName+"RSpoilerIndex");
PlayerPrefs.SetString(CarName+"RSpoiler"+0, "Unlocked");
} else {
PlayerPrefs.SetInt(CarName+"RSpoilerIndex", 0);
PlayerPrefs.SetString(CarName+"RSpoiler"+0, "Unlocked");
SelectedRSpoiler = PlayerPrefs.GetInt(CarName+"RSpoilerIndex");
}
for (int i=0; i < RSpoilers.Length; i++) RSpoilers[i].SetActive(false);
RSpoilers[SelectedRSpoiler].SetActive(true);
} 

//Apply body kits//
if (PlayerPrefs.HasKey(CarName+"BodyKitIndex")) {
SelectedBodyKit = PlayerPrefs.GetInt(CarName+"BodyKitIndex");
PlayerPrefs.SetString(CarName+"BodyKit"+0, "Unlocked");
}
else {
PlayerPrefs.SetInt(CarName+"BodyKitIndex", 0);
PlayerPrefs.SetString(CarName+"BodyKit"+0, "Unlocked");
SelectedBodyKit = PlayerPrefs.GetInt(CarName+"BodyKitIndex");
}
// The kit is applied before the spoiler and hood blocks on purpose: ApplyBodyKitData turns every
// spoiler and hood off, and the blocks below turn the saved ones back on.
ApplyBodyKitData(SelectedBodyKit);

//Guarding against Null Object Ref errors//
if (HaveSpoiler) {
//Spoiler//
if (PlayerPrefs.HasKey(CarName+"SpoilerIndex")) {
SelectedSpoiler = PlayerPrefs.GetInt(CarName+"SpoilerIndex");
PlayerPrefs.SetString(CarName+"Spoiler"+0, "Unlocked");
} else {
PlayerPrefs.SetInt(CarName+"SpoilerIndex", 0);
PlayerPrefs.SetString(CarName+"Spoiler"+0, "Unlocked");
SelectedSpoiler = PlayerPrefs.GetInt(CarName+"SpoilerIndex");
}
for (int i=0; i < Spoilers.Length; i++) Spoilers[i].SetActive(false);
Spoilers[SelectedSpoiler].SetActive(true);
}


//Guarding against Null Object Ref errors//
if (HaveHood) {
//Hood//
if (PlayerPrefs.HasKey(CarName+"HoodIndex")) {
SelectedHood = PlayerPrefs.GetInt(CarName+"HoodIndex");
PlayerPrefs.SetString(CarName+"Hood"+0, "Unlocked");
} else {
PlayerPrefs.SetInt(CarName+"HoodIndex", 0);
PlayerPrefs.SetString(CarName+"Hood"+0, "Unlocked");
SelectedHood = PlayerPrefs.GetInt(CarName+"HoodIndex");
}
for (int i=0; i < Hoods.Length; i++) Hoods[i].SetActive(false);
Hoods[SelectedHood].SetActive(true);
}
}


//-----------------------//
//Applying just Body kits//
//-----------------------//
public virtual void ApplyBodyKitData(int BodyKitToShow) {
// Turn off all Parts of the BodyKt//
for (int i=0; i< FrontBumpers.Length; i++) { FrontBumpers[i].SetActive(false); }
for (int i=0; i< RearBumpers.Length; i++) { RearBumpers[i].SetActive(false); }
for (int i=0; i< Exhausts.Length; i++) { Exhausts[i].SetActive(false); }
// Spoilers and hoods are switched off here as well as kit pieces, so a kit's Kits list may hold a
// spoiler or hood, and any part the caller wants kept must be switched on again after this call.
for (int i=0; i< Spoilers.Length; i++) { Spoilers[i].SetActive(false); }
for (int i=0; i< WheelArchs.Length; i++) { WheelArchs[i].SetActive(false); }
for (int i=0; i< SideSkirts.Length; i++) { SideSkirts[i].SetActive(false); }
for (int i=0; i< Hoods.Length; i++) { Hoods[i].SetActive(false); }
// Turn on designated kit pieces//
for (int i=0; i < KitSetup[BodyKitToShow].Kits.Length; i++) KitSetup[BodyKitToShow].Kits[i].SetActive(true);
Body.localPosition = KitSetup[BodyKitToShow].BodyPos;
WheelTransforms[0].localPosition = KitSetup[BodyKitToShow].RimPos[0];
WheelTransforms[1].localPosition = KitSetup[BodyKitToShow].RimPos[1];
WheelTransforms[2].localPosition = KitSetup[BodyKitToShow].RimPos[2];
WheelTransforms[3].localPosition = KitSetup[BodyKitToShow].RimPos[3];

}

//--------------------//
//Reading enemy data//
//--------------------//
public virtual void ReadEnemyData() {
//Set the Body color//
int RandomBody = Random.Range(0, Colors.Length);
BodyMaterial.SetColor("_Color", Colors[RandomBody]);
if (randomBoolean() == true ) {
BodyMaterial.SetFloat("_Reflection",0.01f); // 0-1//
BodyMaterial.SetFloat("_FrezPow",0.15f); // 0-1//
}
else
{
BodyMaterial.SetFloat("_Reflection",0.125f); // 0-1//
BodyMaterial.SetFloat("_FrezPow",0.85f); // 0-1//
}

//Enable set Rim model//
int RandomRim = Random.Range(0, FL_Rims.Length);
for (int i=0; i< FL_Rims.Length; i++) {
//Turn off all rims//
FL_Rims[i].SetActive(false);
FR_Rims[i].SetActive(false);
BL_Rims[i].SetActive(false);
BR_Rims[i].SetActive(false);
}
FL_Rims[RandomRim].SetActive(true);
FR_Rims[RandomRim].SetActive(true);
BL_Rims[RandomRim].SetActive(true);
BR_Rims[RandomRim].SetActive(true);

//Set rim color//
int RandomRimColor = Random.Range(0, Colors.Length);
// Only the chosen rim's material is recoloured, and nothing here is written to PlayerPrefs.
RimMaterials[RandomRim].SetColor("_Color", Colors[RandomRimColor]);

//Set Kit configuration//
int RandomKit = Random.Range(0, KitSetup.Length);
// The kit is applied before the part flags below, because it turns every spoiler and hood off and
// those blocks then pick random ones.
ApplyBodyKitData(RandomKit);

if (HaveHeadlight) {
//Set Headlights//
for (int i=0; i < Headlights.Length; i++) Headlights[i].SetActive(false);
int RandomHeadlight = Random.Range(0, Headlights.Length);
Headlights[RandomHeadlight].SetActive(true);
}

if (HaveRoofScoop) {
//Set Scoops//
for (int i=0; i < Scoops.Length; i++) Scoops[i].SetActive(false);
int RandomScoop = Random.Range(0, Scoops.Length);
Scoops[RandomScoop].SetActive(true);
}


if (HasRSpoiler) {
//Set Roof Spoilers//
for (int i=0; i < RSpoilers.Length; i++) RSpoilers[i].SetActive(false);
int RandomRSpoiler = Random.Range(0, RSpoilers.Length);
RSpoilers[RandomRSpoiler].SetActive(true);
}

if (HaveSpoiler) {
//Set Spoilers//
for (int i=0; i < Spoilers.Length; i++) Spoilers[i].SetActive(false);
int RandomSpoiler = Random.Range(0, Spoilers.Length);
Spoilers[RandomSpoiler].SetActive(true);
}

if (HaveHood) {
//Set Hoods//
for (int i=0; i < Hoods.Length; i++) Hoods[i].SetActive(false);
int RandomHood = Random.Range(0, Hoods.Length);
Hoods[RandomHood].SetActive(true);
}

}



//----------------------------//
//Getting the Random Boolean//
//----------------------------//
public virtual bool randomBoolean() {
// Random.value lies in [0, 1], so true is returned for values of 0.5 and above, an even split in
// practice.
return (Random.value < 0.5f ? false : true);
}
} //EOClass//
