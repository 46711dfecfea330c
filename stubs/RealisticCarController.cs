// Stand-in for the Realistic Car Controller add-on (RCC_CarControllerV3, RCC_Camera): plain fields
// and the control switches the game calls. No driving physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
	public float maxspeed;
	public float engineTorque;

	public void EnableControls() { canControl = true; }

	public void DisableControls() { canControl = false; }
}

public class RCC_Camera : MonoBehaviour
{
	public Transform playerCar;
}
