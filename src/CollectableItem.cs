/*
 * On any 2D trigger entry, reports its quantity and screen position to the collecting effect, then
 * destroys itself.
 */
using UnityEngine;

public class CollectableItem : MonoBehaviour {

	[Tooltip("The amount of item collect")]
	public int _quantity = 1;

    private void OnTriggerEnter2D(Collider2D other)
    {
        
		CollectingEffectController._instance.CollectItemAtPosition (_quantity, 0, Camera.main.WorldToScreenPoint (transform.position));
		Destroy (gameObject);
    }
}
