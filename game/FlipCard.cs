/*
 * A card the player taps to claim a black market supply. After a short button effect, the card
 * asks its manager for a common or rare supply at its own index and then hides itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlipCard : MonoBehaviour
{
    public int myIndex;
    public BlackMarketManager blackMarketManager;
    public GameObject ButtonEffect;

    public bool isFlipable;
    public bool isRare;

    public void OnEnable()
    {
        isFlipable = true;
    }
	
    public IEnumerator OnClick()
    {
        ButtonEffect.SetActive(true);
        // The wait is one sixth of the "ButtonEffect" clip's length, so the effect starts before
        // the card reacts.
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);

        // isFlipable is reset to true on every enable, so a card that was hidden and shown again
        // can be claimed again.
        if (isFlipable)
        {
            if (!isRare)
                blackMarketManager.GetCommonSupply(myIndex);
            else
                blackMarketManager.GetRareSupply(myIndex);
            gameObject.SetActive(false);
        }
    }
}
