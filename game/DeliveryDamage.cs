/*
 * Tracks a delivery's condition from 100 down. Only in the "Delivery" game type, each hit lowers
 * it, updates the label and bar and shows a damage notice.
 */
using UnityEngine;

[System.Serializable]
public class DeliveryDamage : MonoBehaviour{
    public int Damage;
    public UILabel DamageLabel;
    public UISprite bar;
    public float percent;
    public ShowNotification NotificationManager;
	
    public DeliveryDamage (){
        Damage = 100;
        percent = 1f;
    }
    
    public virtual void GetDamage (float damage){
        if (GameManager.GameType == "Delivery"){
            // The result is truncated: 100 minus 12.7 gives 87, so the bar fill becomes 0.87.
            Damage = (int) (Damage - damage);
            DamageLabel.text = Damage + " %";
            percent = Damage / 100f;
			Debug.Log(Damage/100f);
            this.bar.fillAmount = percent;
            StartCoroutine(NotificationManager.ShowDamage((int) (damage)));
        }
    }
}
