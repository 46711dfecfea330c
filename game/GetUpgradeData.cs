/*
 * Drives one upgrade panel for the car currently open in the upgrades manager. On enable, it reads
 * the car's part levels and token balance. For the part this panel is flagged for, it rolls a
 * bonus and sets a price, then shows the current stat, the bonus and the price. BuyUpgrade spends
 * tokens from PlayerPrefs, hands the same rolled bonus and price to the upgrades manager, and
 * refreshes credits. When the player cannot afford it, it opens the error popup instead.
 */
using UnityEngine;

[System.Serializable]
public class GetUpgradeData : MonoBehaviour 
{
    public UpgradesManager upgradesManager;
    public string CarName;

    int EngineLvl;
    int GearLvl;
    int ECULvl;
    int TurboLvl;
    int WheelLvl;
    int NitroLvl;

    /// <summary>
    /// AddUp and UpgradePrice are set in OnEnable and kept until the next enable, so BuyUpgrade
    /// applies exactly the bonus the player was shown.
    /// </summary>
    int AddUp;
    int UpgradePrice;

    [Header("My Specs")]
    public bool isEngine;
    public bool isGearBox;
    public bool isECU;
    public bool isTurbo;
    public bool isWheel;
    public bool isNitro;

    [Header("Get Car Data")]
    public int TopSpeed;
    public int Accel;
    public int Nitro;
    public int myTokens;

    [Header("Display Data")]
    public UILabel SpeedLabel;
    public UILabel AccelLabel;
    public UILabel NitroLabel;
    public UILabel AddLabel;
    public UILabel TokenLabel;
    public UILabel PurcahseToken;

    public GameObject ErrorPopUp;
    public GameObject ErrorContinue;

    public CreditManager creditManager;
    public SelectCar selectCar;

    public void Start()
    {
        creditManager = GameObject.Find("CreditManager").GetComponent<CreditManager>();
    }

    public void OnEnable()
    {
        CarName = upgradesManager.CarName;

        // Part levels are stored per car as CarName plus the part key, for example CarName +
        // "EngineLvl". A key that is missing reads as 0.
        EngineLvl = PlayerPrefs.GetInt(CarName + "EngineLvl");
        GearLvl = PlayerPrefs.GetInt(CarName + "GearLvl");
        ECULvl = PlayerPrefs.GetInt(CarName + "ECULvl");
        TurboLvl = PlayerPrefs.GetInt(CarName + "TurboLvl");
        WheelLvl = PlayerPrefs.GetInt(CarName + "WheelLvl");
        NitroLvl = PlayerPrefs.GetInt(CarName + "NitroLvl");

        myTokens = PlayerPrefs.GetInt("Token");

        // Each part flag chooses between two tiers. At level 0, the price is 1 token and the roll
        // is lower. At any other level, the price is 3 and the roll is higher. For example, an
        // engine at level 0 rolls 20 to 32, because Random.Range with ints excludes the maximum.
        if (isEngine)
        {
            if (EngineLvl == 0 || EngineLvl == null)
            {
                AddUp = Random.Range(20, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(33, 48);
                UpgradePrice = 3;
            }
            TopSpeed = upgradesManager.TopSpeed;
            SpeedLabel.text = TopSpeed.ToString();
            AddLabel.text = "+ " + AddUp;
            TokenLabel.text = "YOU HAVE[01841DFF] " + myTokens + " [-]AVAILABLE TOKENS";
        }

        // These blocks share AddUp and UpgradePrice. If more than one flag were set, the last
        // block to run would decide the values.
        if (isGearBox)
        {
            if (GearLvl == 0 || GearLvl == null)
            {
                AddUp = Random.Range(21, 38);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 50);
                UpgradePrice = 3;
            }
            Accel = upgradesManager.Accel;
            AccelLabel.text = Accel.ToString();
            AddLabel.text = "+ " + AddUp;
            TokenLabel.text = "YOU HAVE[01841DFF] " + myTokens + " [-]AVAILABLE TOKENS";
        }

        if (isECU)
        {
            if (ECULvl == 0 || ECULvl == null)
            {
                AddUp = Random.Range(21, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 55);
                UpgradePrice = 3;
            }
            // The ECU and Nitro panels both show the nitro stat.
            Nitro = upgradesManager.Nitro;
            NitroLabel.text = Nitro.ToString();
            AddLabel.text = "+ " + AddUp;
            TokenLabel.text = "YOU HAVE[01841DFF] " + myTokens + " [-]AVAILABLE TOKENS";
        }

        if (isTurbo)
        {
            if (TurboLvl == 0 || TurboLvl == null)
            {
                AddUp = Random.Range(20, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 50);
                UpgradePrice = 3;
            }
            TopSpeed = upgradesManager.TopSpeed;
            SpeedLabel.text = TopSpeed.ToString();
            AddLabel.text = "+ " + AddUp;
            TokenLabel.text = "YOU HAVE[01841DFF] " + myTokens + " [-]AVAILABLE TOKENS";
        }

        if (isWheel)
        {
            if (WheelLvl == 0 || WheelLvl == null)
            {
                AddUp = Random.Range(20, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 50);
                UpgradePrice = 3;
            }
            Accel = upgradesManager.Accel;
            AccelLabel.text = Accel.ToString();
            AddLabel.text = "+ " + AddUp;
            TokenLabel.text = "YOU HAVE[01841DFF] " + myTokens + " [-]AVAILABLE TOKENS";
        }

        if (isNitro)
        {
            if (NitroLvl == 0 || NitroLvl == null)
            {
                AddUp = Random.Range(20, 33);
                UpgradePrice = 1;
            }
            else
            { 
                AddUp = Random.Range(34, 50);
                UpgradePrice = 3;
            }
            Nitro = upgradesManager.Nitro;
            NitroLabel.text = Nitro.ToString();
            AddLabel.text = "+ " + AddUp;
            TokenLabel.text = "YOU HAVE[01841DFF] " + myTokens + " [-]AVAILABLE TOKENS";
        }

        // Shows the price from whichever flag block ran. If no flag is set, it shows the value
        // left over from the last enable.
        PurcahseToken.text = UpgradePrice.ToString();
    }

    /// <summary>
    /// The token balance is read again here because it may have changed since the panel was
    /// enabled.
    /// </summary>
    public void BuyUpgrade()
    {
        myTokens = PlayerPrefs.GetInt("Token");
        // The check allows spending down to exactly zero. For example, 3 tokens and a price of 3
        // pass and leave 0.
        if (UpgradePrice <= myTokens)
        {
            // UpgradePR is called both before and after the part upgrade, on each side of the stat
            // change.
            selectCar.UpgradePR();
            if (isEngine)
            {
                upgradesManager.EngineUpgrades(AddUp, UpgradePrice);

                // The new balance is saved at once and the credit display is refreshed, and then
                // the panel closes itself.
                myTokens -= UpgradePrice;
                PlayerPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                gameObject.SetActive(false);
            }
            if (isTurbo)
            {
                upgradesManager.TurboUpgrades(AddUp, UpgradePrice);

                myTokens -= UpgradePrice;
                PlayerPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                gameObject.SetActive(false);
            }
            if (isGearBox)
            {
                upgradesManager.GearboxUpgrades(AddUp, UpgradePrice);

                myTokens -= UpgradePrice;
                PlayerPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                gameObject.SetActive(false);
            }
            if (isWheel)
            {
                upgradesManager.WheelUpgrades(AddUp, UpgradePrice);

                myTokens -= UpgradePrice;
                PlayerPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                gameObject.SetActive(false);
            }
            if (isECU)
            {
                upgradesManager.ECUUpgrades(AddUp, UpgradePrice);

                myTokens -= UpgradePrice;
                PlayerPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                gameObject.SetActive(false);
            }
            if (isNitro)
            {
                upgradesManager.NitroUpgrades(AddUp, UpgradePrice);

                myTokens -= UpgradePrice;
                PlayerPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                gameObject.SetActive(false);
            }
            selectCar.UpgradePR();
        }
        else
        {
            // The popup's continue button is pointed back at this panel so it can return here
            // after the error.
            ErrorContinue.GetComponent<PopupOkay>().BackMenu = gameObject;
            ErrorPopUp.SetActive(true);
        }
    }
}
