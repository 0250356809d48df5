using System;
using UnityEngine;

public class IAPPanel : MonoBehaviour {

    public event Action<string> ItemPurchased;

    // Bound to the panel's buy buttons; only a paid answer from the store unlocks the item.
    public void Buy(string item){
        Billing.Store.Buy(item, (paid) => {
            if (!paid) return;
            GameData.instance.AddItem(item);
            GameData.instance.MadeAPurchase = true;
            if (ItemPurchased != null) ItemPurchased(item);
            gameObject.SetActive(false);
        });
    }
}
