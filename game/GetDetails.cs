/*
 * Each time it is enabled, it copies the static race title and description from GameManager into
 * two labels.
 */
using UnityEngine;

[System.Serializable]
public class GetDetails : MonoBehaviour 
{
    public UILabel TitleLabel;
    public UILabel DetailLabel;

    public void OnEnable()
    {
        TitleLabel.text = GameManager.RaceTitle;
        DetailLabel.text = GameManager.RaceDetail;
    }
}
