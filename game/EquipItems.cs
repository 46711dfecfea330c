using UnityEngine;

/// <summary>
/// Attaching this script to an object will cause it to automatically equip all the specified items and destroy itself.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour {
  public int[] itemIDs;


  /// <summary>
  /// Equips every listed ID on this object and adds InvEquipment if it is missing. Afterwards only
  /// this component is removed, even when the list is empty.
  /// </summary>
  void Start() {
    if (itemIDs != null && itemIDs.Length > 0) {
      // Retrieve the equipment component
      InvEquipment eq = GetComponent<InvEquipment>();
      if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

      int qualityChance = 12;

      // Create each item in the list and equip it
      for (int i = 0, imax = itemIDs.Length; i < imax; ++i) {
        int id = itemIDs[i];
        InvBaseItem item = InvDatabase.FindByID(id);

        // Unknown IDs are logged and skipped.
        if (item != null) {
          InvGameItem gi = new InvGameItem(id, item);
          // The integer Random.Range excludes its upper bound, so quality runs from 0 to 11.
          gi.quality = (InvGameItem.Quality)Random.Range(0, qualityChance);
          gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
          eq.Equip(gi);
        } else Debug.LogWarning("Can't resolve the item ID of " + id);
      }
    }
    Destroy(this);
  }
}
