/*
 * Keeps the money, gold, mod point and token counts on screen in step with PlayerPrefs. Start and
 * UpdateCredits both read the four saved keys into the fields and then write them to the labels.
 * AddReward changes the saved value first and then calls UpdateCredits, so storage holds the real
 * totals and the fields only mirror it.
 */
using UnityEngine;

[System.Serializable]
public class CreditManager : MonoBehaviour{
		
    public int TotalMoney;
    public UILabel MoneyLabel;
    public int TotalGold;
    public UILabel GoldLabel;
    public int ModPoints;
    public UILabel ModLabel;
    public int TotalToken;
    public UILabel TokenLabel;
    
    public virtual void Start (){
        // A missing key reads as 0, so a fresh save shows all four counts as zero.
        TotalMoney = PlayerPrefs.GetInt("Money");
        TotalGold = PlayerPrefs.GetInt("Gold");
		TotalToken = PlayerPrefs.GetInt("Token");
        ModPoints = PlayerPrefs.GetInt("ModPoints");
        MoneyLabel.text = TotalMoney.ToString();
        GoldLabel.text = TotalGold.ToString();
        ModLabel.text = ModPoints.ToString();
		TokenLabel.text = TotalToken.ToString();
    }
    
    public virtual void UpdateCredits (){
        TotalMoney = PlayerPrefs.GetInt("Money");
        TotalGold = PlayerPrefs.GetInt("Gold");
        ModPoints = PlayerPrefs.GetInt("ModPoints");
		TotalToken = PlayerPrefs.GetInt("Token");
        MoneyLabel.text = TotalMoney.ToString();
        GoldLabel.text = TotalGold.ToString();
        ModLabel.text = ModPoints.ToString();
		TokenLabel.text = TotalToken.ToString();
    }
    
    /// <summary>
    /// A reward adds a fixed 2000 money or 5 gold straight to the saved value, then refreshes every
    /// label from storage.
    /// </summary>
    public virtual void AddReward (bool isGold){
        // For example, a saved balance of 500 money becomes 2500 here, while gold is left
        // untouched.
        if (!isGold){	
			int total = PlayerPrefs.GetInt("Money");
			total += 2000;
			PlayerPrefs.SetInt("Money",total);
        }
        else{
			int total =	PlayerPrefs.GetInt("Gold");
			total += 5;
			PlayerPrefs.SetInt("Gold",total);
		}
        // Reads everything back from storage, so the label shows the new saved total.
        UpdateCredits();
    }
}
