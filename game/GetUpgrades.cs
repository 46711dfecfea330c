/*
 * Runs when a race car wakes. It raises the player's top speed by how far the car's saved
 * performance rating is above stock. It then decides the race outcome against the chosen enemy by
 * setting the enemy's top speed relative to the player. A rating strictly above the enemy's, or
 * the "Welcome" game type, gives a win. Any other case gives a faster enemy.
 */
using UnityEngine;

[System.Serializable]
public class GetUpgrades : MonoBehaviour 
{
    public string CarName;
    public int NosLvl;
    public int CarPR;
    public int StockPR;
    public int CarSpeed;
    public bool isWin;
    int WinStatus;

    public RCC_CarControllerV3 Enemy;
    int EnemySpeed;
    public CarActivator EnemyActivator;
    public int EnemyPR;

    public void Awake()
    {
        // The enemy is the car in EnemyActivator.Cars at the shared static
        // CarActivator.EnemyIndex.
        Enemy = EnemyActivator.Cars[CarActivator.EnemyIndex].GetComponent<RCC_CarControllerV3>();
        EnemyPR = GameManager.EnemyPR;

        if (PlayerPrefs.HasKey(CarName + "NitroLvl"))
        {
            NosLvl = PlayerPrefs.GetInt(CarName + "NitroLvl");
            CarPR = PlayerPrefs.GetInt(CarName + "CarPR");
        }

        if (PlayerPrefs.HasKey(CarName + "CarPR"))
            CarPR = PlayerPrefs.GetInt(CarName + "CarPR");
        else
            CarPR = StockPR;

        // The speed bonus equals the rating gain. For example, stock 300, rating 340 and maxspeed
        // 200 give 240.
        int prOverStock = CarPR - StockPR;
        CarSpeed = (int)GetComponent<RCC_CarControllerV3>().maxspeed;
        CarSpeed += prOverStock;

        GetComponent<RCC_CarControllerV3>().maxspeed = CarSpeed;

        // Only the values 2 and 0 are assigned. A rating equal to the enemy's gives 0, which is a
        // loss.
        if (GameManager.GameType == "Welcome")
            WinStatus = 2;
        else if (CarPR > EnemyPR)
            WinStatus = 2;
        else
            WinStatus = 0;

        if (WinStatus == 0 || WinStatus == 4 || WinStatus == 7 || WinStatus == 8 ||
            WinStatus == 13 || WinStatus == 18 || WinStatus == 22 || WinStatus == 25)
        {
            isWin = false;
            // In a loss, the enemy gets 80 to 119 more top speed and a fixed torque of 2200.
            EnemySpeed = CarSpeed + Random.Range(80, 120);

            Enemy.GetComponent<RCC_CarControllerV3>().engineTorque = 2200;
            Enemy.GetComponent<RCC_CarControllerV3>().maxspeed = EnemySpeed;
        }
        else
        {
            isWin = true;
            if (GameManager.GameType == "Welcome")
                EnemySpeed = CarSpeed - 80;
            else
                EnemySpeed = CarSpeed - Random.Range(7, 15);

            Enemy.GetComponent<RCC_CarControllerV3>().maxspeed = EnemySpeed;
        }
    }
}
