/*
 * Shows the item in one slot of an InvEquipment and swaps dropped items into it; with no equipment
 * set it shows nothing and hands the item back.
 */
using UnityEngine;

/// <summary>
/// Inventory slot displaying currently equipped items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot {
  public InvEquipment equipment;
  public InvBaseItem.Slot slot;


  protected override InvGameItem observedItem {
    get {
      return (equipment != null) ? equipment.GetItem(slot) : null;
    }
  }

  protected override InvGameItem Replace(InvGameItem item) {
    return (equipment != null) ? equipment.Replace(slot, item) : item;
  }
}
