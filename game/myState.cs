/*
 * Menu screens a back button can be in; UpgradesManager sets atUpgrades on each purchase. Unity
 * serializes enums as ints, so reordering these values changes saved selections.
 */
using UnityEngine;

[System.Serializable]
public enum myState  {
	atMain,
    atStory,
    atGarage,
    atGarageFromStory,
    atCustomizationMain,
    atColorType,
    atRimPaint,
    atBodyPaint,
    atSettings,
    atCustomizationSub,
    atRimMods,
    atHoodMods,
    atHeadlightMods,
    atScoopMods,
    atSpoilerMods,
    atRSpoilerMods,
    atBodyKitMods,
    atUpgrades,
    atUpgradesSub,
    atBlackMarketMain,
    atBlackMarketSub,
    atFlip,
    atCarSelection
}
