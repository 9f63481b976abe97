/*
 * Recycles objects by keeping them in two places: an active dictionary keyed by ID and a list of
 * idle objects. Callers register in-use objects with AddActive, park them with SetEmpty, and take
 * one back with GetEmpty, which returns null when none is idle. GameObjects are deactivated when
 * parked and reactivated when taken.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EmptyObjectPool<TVal> where TVal : class
{
	public List<TVal> m_listEmpty = new List<TVal>();

	public int Count { get { return m_listEmpty.Count; } } 

	public void Clear() {
		m_listEmpty.Clear();
	}

	public TVal GetEmpty() {
		if( m_listEmpty.Count <= 0 ) {
			return null;
		}

		// Takes the object parked earliest, so reuse follows the order of return.
		TVal returnVal = m_listEmpty[0];
		m_listEmpty.Remove(returnVal);

		GameObject obj = returnVal as GameObject;
		if( obj != null ) {
			obj.SetActive(true);
		}

		return returnVal;
	}

	public void AddEmpty( TVal t ) {
		GameObject obj = t as GameObject;
		if( obj != null ) {
			obj.SetActive(false);
		}
		m_listEmpty.Add(t);
	}
};

public class ObjectPool<TKey, TVal> where TKey : struct where TVal : class {
	public EmptyObjectPool<TVal> m_emptyObjectPool = new EmptyObjectPool<TVal>();
	public Dictionary<TKey, TVal> m_listActivePool = new Dictionary<TKey, TVal>();

	public void Clear() {
		m_emptyObjectPool.Clear();
		m_listActivePool.Clear();
	}

	public TVal GetEmpty() {
		return m_emptyObjectPool.GetEmpty();
	}

	public void AddEmpty(TVal val) {
		m_emptyObjectPool.AddEmpty(val);
	}

	public int GetEmptyCount() {
		return m_emptyObjectPool.Count;
	}
	public int GetActiveCount() {
		return m_listActivePool.Count;
	}

	public bool AddActive( TKey id, TVal val) {
		// An ID already in use is refused and the pool is left unchanged.
		if( m_listActivePool.ContainsKey(id) == true ) {
			return false;
		}
		m_listActivePool.Add( id, val );
		return true;
	}
	public TVal RemoveActive( TKey id ) {
		if( m_listActivePool.ContainsKey(id) == false ) {
			return null;
		}
		TVal returnVal = m_listActivePool[ id ];
		m_listActivePool.Remove( id );

		return returnVal;
	}

	public TVal GetActive( TKey id ) {
		if( m_listActivePool.ContainsKey(id) == false ) {
			return null;
		}
		return m_listActivePool[ id ];
	}

	public bool SetEmpty( TKey id ) {
		TVal value = RemoveActive( id );
		// An unknown ID gives null, so nothing is parked and false is returned.
		if( value == null ) {
			return false;
		}

		m_emptyObjectPool.AddEmpty( value );
		return true;
	}
};
