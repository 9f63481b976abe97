/*
 * Stores values under two or three keys by nesting dictionaries. The two-key type maps its first
 * key to an inner Dictionary, and the three-key type maps its first key to a two-key instance. Add
 * creates missing inner levels on demand. Each Remove drops an outer entry once its inner level
 * would become empty, so removals never leave an empty inner level behind.
 */
using UnityEngine;
using System.Collections.Generic;

///<sammary>
///	multi key to one dictionary
///</sammary>
public class MultiKeyDictionary<K1,K2,V> {
	public Dictionary<K1, Dictionary<K2, V>> DIC = new Dictionary<K1, Dictionary<K2, V>>();
		
	public MultiKeyDictionary() {}

	public Dictionary<K1,Dictionary<K2,V>>.KeyCollection Keys {
		get { return DIC.Keys; }
	}
	public Dictionary<K1,Dictionary<K2,V>>.ValueCollection Values {
		get { return DIC.Values; }
	}

	public Dictionary<K2,V> this[K1 key1] {
		get { return DIC[key1]; }
		set { DIC[key1] = value; }
	}
	public V this[K1 key1, K2 key2] {
		// Indexers do not create levels: a missing key at either level throws
		// KeyNotFoundException, even on set.
		get { return DIC[key1][key2]; }
		set { DIC[key1][key2] = value; }
	}

	public void Add(K1 key1, K2 key2, V value) {
		if (!DIC.ContainsKey(key1)) {
			DIC.Add(key1, new Dictionary<K2, V>());
		}
		// Dictionary.Add throws ArgumentException if key2 already exists under key1.
		DIC[key1].Add(key2, value);
	}
	public void Remove(K1 key1) {
		if (ContainsKey(key1)) {
			DIC.Remove(key1);
		}
	}
	public void Remove(K1 key1, K2 key2) {
		if (!ContainsKey(key1, key2)) return;
		// Removing the last inner entry drops key1 as well, rather than leaving an empty inner
		// dictionary.
		if (DIC[key1].Count == 1) {
			DIC.Remove(key1);
		} else {
			DIC[key1].Remove(key2);
		}
	}
	public bool ContainsKey(K1 key1) {
		return DIC.ContainsKey(key1);
	}
	public bool ContainsKey(K1 key1, K2 key2) {
		return DIC.ContainsKey(key1) && DIC[key1].ContainsKey(key2);
	}

	public void Clear() {
		DIC.Clear();
	}

	public List<V> GetList() {
		List<V> list = new List<V>();
		
		foreach(Dictionary<K2,V> dic in Values) {
			// Dictionary enumeration order is not guaranteed, so callers should not rely on the
			// order of the list.
			foreach(V v in dic.Values) list.Add(v);
		}
		return list;
	}
}

public class MultiKeyDictionary<K1,K2,K3,V> {

	public Dictionary<K1,MultiKeyDictionary<K2,K3,V>> DIC = new Dictionary<K1,MultiKeyDictionary<K2, K3, V>>();

	public MultiKeyDictionary() {}

	public MultiKeyDictionary<K2,K3,V> this[K1 key1] { 
		get { return DIC[key1]; }
		set { DIC[key1] = value; }
	}
	public Dictionary<K3,V> this[K1 key1, K2 key2] {
		get { return DIC[key1][key2]; }
		set { DIC[key1][key2] = value; }
	}
	public V this[K1 key1, K2 key2, K3 key3] {
		get { return DIC[key1][key2][key3]; }
		set { DIC[key1][key2][key3] = value; }
	}

	public void Add(K1 key1, K2 key2, K3 key3, V value) {
		if (!DIC.ContainsKey(key1)) {
			DIC.Add(key1, new MultiKeyDictionary<K2, K3, V>());
		}
		DIC[key1].Add(key2, key3, value);
	}
	public void Remove(K1 key1) {
		if (ContainsKey(key1)) {
			DIC.Remove(key1);
		}
	}
	public void Remove(K1 key1, K2 key2) {
		if (!ContainsKey(key1, key2)) return;
		// Counts the key2 entries under key1; with one left, the whole key1 entry goes.
		if (DIC[key1].DIC.Count <= 1) {
			DIC.Remove(key1);
		} else {
			DIC[key1].Remove(key2);
		}
	}
	public void Remove(K1 key1, K2 key2, K3 key3) {
		if (!ContainsKey(key1, key2, key3)) return;
		// If key3 is the last entry under key2, removal moves up a level, which can in turn remove
		// key1.
		if (this[key1, key2].Count <= 1) {
			Remove(key1, key2);
		} else {
			DIC[key1].Remove(key2, key3);
		}
	}
	public bool ContainsKey(K1 key1) {
		return DIC.ContainsKey(key1);
	}
	public bool ContainsKey(K1 key1, K2 key2) {
		return DIC.ContainsKey(key1) && DIC[key1].ContainsKey(key2);
	}
	public bool ContainsKey(K1 key1, K2 key2, K3 key3) {
		return DIC.ContainsKey(key1) && DIC[key1].ContainsKey(key2, key3);
	}

	public void Clear() {
		DIC.Clear();
	}
}
