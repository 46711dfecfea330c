/*
 * Shows one random entry of Tips on myLabel at Start; integer Random.Range excludes Tips.Length,
 * so the index stays in range.
 */
using UnityEngine;

[System.Serializable]
public class TipsLoader : MonoBehaviour {
    public UILabel myLabel;
    public string[] Tips;

    public virtual void Start()
    {
        int RandomTip = Random.Range(0, Tips.Length);
        myLabel.text = Tips[RandomTip];
    }
}
