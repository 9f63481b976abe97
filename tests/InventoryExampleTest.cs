/*
 * Exercises the inventory example components on a reset PlayerLoop. The setup is a database with
 * one weapon item, a hero whose EquipItems lists that item's id, and a hand attachment point under
 * the hero. One tick equips the sword, places a clone of its model under the hand and removes
 * EquipItems. Clicking the weapon slot and then the bag slot moves the item into storage and
 * empties the hand. EquipRandomItem then equips the sword again.
 */
using UnityEngine;
using Xunit;

public class InventoryExampleTest
{
	[Fact]
	public void ItemsEquipOntoTheAttachmentPointAndSlotsSwapThemWithTheCursor()
	{
		PlayerLoop.Reset();
		InvDatabase db = new GameObject("Database").AddComponent<InvDatabase>();
		db.items.Add(new InvBaseItem { id16 = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = new GameObject("SwordModel") });
		GameObject hero = new GameObject("Hero");
		InvAttachmentPoint hand = new GameObject("Hand").AddComponent<InvAttachmentPoint>();
		hand.slot = InvBaseItem.Slot.Weapon;
		hand.transform.parent = hero.transform;
		hero.AddComponent<EquipItems>().itemIDs = new[] { 1 };
		PlayerLoop.Tick(0.1f);

		InvEquipment equipment = hero.GetComponent<InvEquipment>();
		Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.Equal("SwordModel(Clone)", hand.transform.GetChild(0).name);
		Assert.Null(hero.GetComponent<EquipItems>());

		UIEquipmentSlot weaponSlot = new GameObject("WeaponSlot").AddComponent<UIEquipmentSlot>();
		weaponSlot.equipment = equipment;
		weaponSlot.slot = InvBaseItem.Slot.Weapon;
		UIStorageSlot bagSlot = new GameObject("BagSlot").AddComponent<UIStorageSlot>();
		bagSlot.storage = bagSlot.gameObject.AddComponent<UIItemStorage>();
		// The first click takes the equipped sword onto the cursor and the second drops it into
		// the bag slot.
		weaponSlot.SendMessage("OnClick");
		bagSlot.SendMessage("OnClick");
		PlayerLoop.Tick(0.1f);
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Equal(0, hand.transform.childCount);
		Assert.Equal("Sword", bagSlot.storage.GetItem(0).baseItem.name);

		EquipRandomItem button = new GameObject("Random").AddComponent<EquipRandomItem>();
		button.equipment = equipment;
		// The database holds only the sword, so the random pick can only equip it.
		button.SendMessage("OnClick");
		Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
	}
}
