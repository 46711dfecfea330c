using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attaching this script to an object will cause it to equip a random item on the specified equipment when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour {
  public InvEquipment equipment;


  void OnClick() {
    if (equipment == null) return;

    // Items are only ever drawn from the first database list.
    List<InvBaseItem> items = InvDatabase.list[0].items;
    if (items.Count == 0) return;

    int qualityChance = 12;

    // The upper bound is exclusive, so the index is always valid. Quality likewise runs from 0 to
    // 11.
    int index = Random.Range(0, items.Count);
    InvBaseItem bi = items[index];

    InvGameItem gi = new InvGameItem(index, bi);
    gi.quality = (InvGameItem.Quality)Random.Range(0, qualityChance);
    gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
    equipment.Equip(gi);
  }
}
