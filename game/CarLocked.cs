/*
 * Sets up one car card in a garage menu and acts on clicks on it, keeping its state in PlayerPrefs
 * under keys that start with CarName. OnEnable reads the saved "Locked" or "Unlocked" string. For
 * an unlocked car it loads the saved stats and stars, or saves the Inspector values when none
 * exist yet. For a locked car it shows blueprint progress and marks the car buildable once every
 * blueprint is found. OnClick then builds a buildable car, opens customization for a built one,
 * or, with isSelection set, hands the built car to the story screen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarLocked : MonoBehaviour{
    public string CarName;
    public int CarIndex;
    public int TotalBluePrints;
    public int BluePrintsFound;
    public UILabel BluePrintsLabel;
    public bool locked;
    public bool buildable;
    public bool built;
    public UISprite CarIcon;
    public Color LockedColor;
    public UILabel CarLabel;
    public Color LabelColor;
    public GameObject SearchButton;
    public GameObject myPrompt;
    public UISprite ButtonBase;
    public Color FoundColor;
    public Color NotFoundColor;
    public Color BuiltColor;
    public GameObject BuildIcon;
    public int CarPR;
    public int CarTopSpeed;
    public int CarAccel;
    public int CarNitro;
    public UILabel CarPR_Label;
    public GameObject PR_Base;
    public int CarStars;
    public GameObject[] CarStarsSprites;
    public Color StarColor;
    public GameObject ButtonEffect;
    public GameObject CarsMain;
    public GameObject NewCarEffect;
    public CarManager carManager;
    public GameObject CustomizationMain;
    public GameObject GarageMain;
    public BackButton backButton;
    public int SelectedIndex;
    public bool isSelection;
    public GameObject StoryMain;
    public SelectCar SelectButton;
    
	public void OnEnable (){
		// The Inspector total is written under CarName+"TotalBluePrints" on every enable, so the
		// saved value always matches this card.
		PlayerPrefs.SetInt(CarName + "TotalBluePrints",TotalBluePrints);
        // A missing key means the car has never been seen, so it is saved as "Locked". Any other
        // saved string sets neither branch, and locked keeps its serialized value.
        if (PlayerPrefs.HasKey(CarName)){
            if (PlayerPrefs.GetString(CarName) == "Locked")
				locked = true;
            else if(PlayerPrefs.GetString(CarName) == "Unlocked"){
				locked = false;
				built = true;		
                this.ButtonBase.color = this.BuiltColor;
                this.buildable = false;
                PR_Base.SetActive(true);
				// For each stat the saved value wins. If nothing is saved yet, the Inspector value
				// is saved as the starting value.
				if(PlayerPrefs.HasKey(CarName+"CarPR"))
					CarPR = PlayerPrefs.GetInt(CarName+"CarPR");
				else
					PlayerPrefs.SetInt(CarName+"CarPR",CarPR);	
				
				CarPR_Label.text = CarPR.ToString();
				if(PlayerPrefs.HasKey(CarName+"TopSpeed"))
					CarTopSpeed = PlayerPrefs.GetInt(CarName+"TopSpeed");
				else
					PlayerPrefs.SetInt(CarName+"TopSpeed",CarTopSpeed);
				
				if(PlayerPrefs.HasKey(CarName+"Accel"))
					CarAccel = PlayerPrefs.GetInt(CarName+"Accel");
				else
					PlayerPrefs.SetInt(CarName+"Accel",CarAccel);
				
				if(PlayerPrefs.HasKey(CarName+"Nitro"))
					CarNitro = PlayerPrefs.GetInt(CarName+"Nitro");
				else
					PlayerPrefs.SetInt(CarName+"Nitro",CarNitro);	
				
				if(PlayerPrefs.HasKey(CarName+"CarStars"))
					CarStars = PlayerPrefs.GetInt(CarName+"CarStars");
				else
					PlayerPrefs.SetInt(CarName+"CarStars",CarStars);
				// Every star sprite is shown first, then the first CarStars of them are tinted.
				// For example, CarStars 2 with five sprites tints two of them and leaves three
				// untinted.
				for (int i = 0; i < CarStarsSprites.Length; i++)
				{
				CarStarsSprites[i].SetActive(true);
				}
				for (int i = 0; i < CarStars; i++)
				{
				CarStarsSprites[i].GetComponent<UISprite>().color = StarColor;
				}
            }
        }
        else{	
		PlayerPrefs.SetString(CarName, "Locked");
		locked = true;}

        // Locked cards hide the stars and the PR badge and show how many of the blueprints saved
        // under CarName+"BluePrints" have been found.
        if (locked){
            this.CarIcon.color = this.LockedColor;
            this.CarLabel.color = this.LabelColor;
			for (int i = 0; i < CarStarsSprites.Length; i++)
			{
			CarStarsSprites[i].SetActive(false);
			}
            this.BluePrintsLabel.gameObject.SetActive(true);
            this.BluePrintsFound = PlayerPrefs.GetInt(CarName + "BluePrints");
            PR_Base.SetActive(false);
            // With all blueprints found, say 3 of 3, the search button gives way to the build icon
            // and the card becomes buildable, which OnClick needs before it will build.
            if (this.BluePrintsFound == this.TotalBluePrints && !built){
                this.BluePrintsLabel.gameObject.SetActive(true);
                this.BluePrintsLabel.text = "BluePrints " +  this.BluePrintsFound + "/" + this.TotalBluePrints;
                this.ButtonBase.color = FoundColor;
                this.SearchButton.SetActive(false);
                this.buildable = true;
                this.BuildIcon.SetActive(true);
            }
            else if(BluePrintsFound < TotalBluePrints && BluePrintsFound > 0){
				this.BluePrintsLabel.gameObject.SetActive(true);
                this.BluePrintsLabel.text = "BluePrints " +  this.BluePrintsFound + "/" + this.TotalBluePrints;
				this.ButtonBase.color = FoundColor;
                this.SearchButton.SetActive(true);}
            else {
                this.BluePrintsLabel.gameObject.SetActive(true);
                this.SearchButton.SetActive(true);
                this.ButtonBase.color = NotFoundColor;
                this.BluePrintsLabel.text =  "BluePrints " +  this.BluePrintsFound + "/" + this.TotalBluePrints ;   
            }
        }
    }
	
    public virtual IEnumerator OnClick(){
        // Building needs a locked, buildable card outside selection mode. Saving "Unlocked" here
        // makes the next OnEnable take the unlocked branch.
        if (locked && buildable && !isSelection){
			ButtonEffect.SetActive(true);
			// The action waits one sixth of the ButtonEffect clip, so the effect starts before the
			// menu changes.
			yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
			locked = false;
            PlayerPrefs.SetString(CarName, "Unlocked");
			carManager.CarIndex = CarIndex;
            NewCarEffect.SetActive(true);
            this.CarIcon.color = Color.white;
            this.BuildIcon.SetActive(false);
            buildable = false;
            built = true;
			PlayerPrefs.SetString(CarName + "Build","Built");
			backButton.Clickable = true;
			backButton.state = myState.atCustomizationMain;
			CarsMain.SetActive(false);
			// Only building the car named "BRZ" sets the "FirstRun" key to "Done".
			if (CarName == "BRZ")
				PlayerPrefs.SetString("FirstRun","Done");
			
        }
        else if (built){
			if (!isSelection){
				ButtonEffect.SetActive(true);
				yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
				
				// The camera clip is rewound to time 0 with speed 1, so it plays forward from its
				// start whatever state an earlier play left it in.
				Camera.main.GetComponent<Animation>()["CamToCar"].normalizedTime = 0;
				Camera.main.GetComponent<Animation>()["CamToCar"].speed = 1;
				Camera.main.GetComponent<Animation>().Play("CamToCar");
				
				CustomizationMain.SetActive(true);
				carManager.CarIndex = CarIndex;
				carManager.ShowCar();
				backButton.state = myState.atCustomizationMain;
				GarageMain.SetActive(false);
				Debug.Log("ShowCustomizations");
			}else{	
				ButtonEffect.SetActive(true);
				yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
				// In selection mode the car's index is saved as "SelectedIndex", and its index and
				// PR are passed to SelectButton before the story screen opens.
				PlayerPrefs.SetInt("SelectedIndex",CarIndex);
				backButton.state = myState.atStory;
				GarageMain.SetActive(false);
				SelectButton.isClickable = true;
				SelectButton.GetData(CarIndex,CarPR);
				StoryMain.SetActive(true);}
		}
    }
}
