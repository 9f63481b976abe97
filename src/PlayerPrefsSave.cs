/*
 * Wraps one PlayerPrefs key as a typed, cached value that tells listeners when it changes.
 * EventUIValueChange holds listener objects under integer keys. PlayerPrefsSaveBase loads a
 * string, int, float, double or long on construction and writes through on Set. After each
 * successful load or Set it calls its change delegate, if any, with the value and the listener
 * dictionary. The Int, Long and Float subclasses add arithmetic helpers that can refuse results
 * below zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

///<summary>
///	アプリが持つデータ変数
///</summary>
public class	EventUIValueChange {
	int m_changeObjectlastKey = 0;

	protected Dictionary< int, object > m_changedObject = new Dictionary< int, object >();

	public int AddChangeObject( object obj ) {
	// Skips keys still in use; with keys 0 and 1 taken and the counter at 0, the object goes to
	// key 2, 2 is returned and the counter moves to 3.
	while( m_changedObject.ContainsKey( m_changeObjectlastKey ) ) {
			m_changeObjectlastKey++;
		}
		m_changedObject.Add( m_changeObjectlastKey, obj );
		// Notifies right away with the new key, so a freshly added listener receives the current
		// value.
		CallEventObject( m_changeObjectlastKey );
		return m_changeObjectlastKey++;
	}
	public virtual void CallEventObject( int changedObjListKey ) {
	}
	public void RemoveChangeObject( int changeObjectlastKey ) {
		m_changedObject.Remove(changeObjectlastKey);
	}
	public void RefleshUI() {
		// -1 names no single listener key, unlike the call from AddChangeObject.
		CallEventObject( -1 );
	}
}

public class	PlayerPrefsSaveRoot : EventUIValueChange {
	protected string STR_SAVE = string.Empty;

	public string GetSaveString() {
		return STR_SAVE;
	}
}

public class	PlayerPrefsSaveBase<T> : PlayerPrefsSaveRoot {
	public delegate void ChangeValueDelegate( T value, Dictionary< int, object > listObj, int changedObjectListIndex );
	public delegate void SetValue( T value );
	public delegate bool IsEmptyVaue();
	public delegate bool BeforeCheckChangeValueDelegate( T OrigineValue, T Result );

	T m_value;
	ChangeValueDelegate			m_changeDelegate = null;
	SetValue					m_setValueFunc = null;
	IsEmptyVaue					m_isEmptyValue = null;
	public BeforeCheckChangeValueDelegate	m_beforeCheckChangeValue = null;

	public PlayerPrefsSaveBase( string SaveCode, ChangeValueDelegate dele = null ) {
		// Assigned before Init so the notification at the end of loading reaches the delegate.
		m_changeDelegate = dele;
		Init( SaveCode );
	}

	void Init( string Save ) {
		STR_SAVE = Save;
		System.Type tt = typeof( T );
		if( tt == typeof(string) ) {
			m_value = (T)(object)PlayerPrefs.GetString( STR_SAVE );
			m_setValueFunc = SetString;
			m_isEmptyValue = IsEmptyString;
		}
		else if( tt == typeof(int) ) {
			m_value = (T)(object)PlayerPrefs.GetInt( STR_SAVE );
			m_setValueFunc = SetInt;
			m_isEmptyValue = IsEmptyInt;
		}
		else if( tt == typeof(float) ) {
			m_value = (T)(object)PlayerPrefs.GetFloat( STR_SAVE );
			m_setValueFunc = SetFloat;
			m_isEmptyValue = IsEmptyFloat;
		}
		else if( tt == typeof(double) ) {
			double	dTempValue = 0;
			// double and long are kept as strings; an empty or unparsable string leaves the value
			// 0.
			double.TryParse( PlayerPrefs.GetString( STR_SAVE ), out dTempValue );
			m_value = (T)(object)dTempValue;
			m_setValueFunc = SetDouble;
			m_isEmptyValue = IsEmptyDouble;
		}
		else if( tt == typeof(long) ) {
			long	lTempValue = 0;
			long.TryParse( PlayerPrefs.GetString( STR_SAVE ), out lTempValue );
			m_value = (T)(object)lTempValue;
			m_setValueFunc = SetLong;
			m_isEmptyValue = IsEmptyLong;
		}
		else {
			// The setter and empty-check delegates stay null, so later Set and IsEmpty calls log
			// an error and return false.
			MessageManager.LogError( "PlayerPrefsSave can not use data type" );
			return;
		}
		RefleshUI();
	}

	public override void	CallEventObject( int changedObjListKey ) {
		if( m_changeDelegate != null ) {
			m_changeDelegate( m_value, m_changedObject, changedObjListKey );
		}
	}
	void	SetString( T value ) {
		PlayerPrefs.SetString( STR_SAVE, value.ToString() );
	}
	void	SetInt( T value ) {
		PlayerPrefs.SetInt( STR_SAVE, (int)(object)value );
	}
	void	SetFloat( T value ) {
		PlayerPrefs.SetFloat( STR_SAVE, (float)(object)value );
	}
	void	SetDouble( T value ) {
		PlayerPrefs.SetString( STR_SAVE, value.ToString() );
	}
	void	SetLong( T value ) {
		PlayerPrefs.SetString( STR_SAVE, value.ToString() );
	}
	bool	IsEmptyString() {
		return (string)(object)m_value == string.Empty || (string)(object)m_value == string.Empty;
	}
	bool	IsEmptyInt() {
		return (int)(object)m_value == 0;
	}
	bool	IsEmptyFloat() {
		return (float)(object)m_value == 0;
	}
	bool	IsEmptyDouble() {
		return (double)(object)m_value == 0;
	}
	bool	IsEmptyLong() {
		return (long)(object)m_value == 0;
	}

	/// <summary>
	/// 値が空の状態かどうか
	/// </summary>
	public bool IsEmpty() {
		if( m_isEmptyValue == null ) {
			MessageManager.LogError( "PlayerPrefsSave IsEmpty can not use data type" );
			return false;
		}
		return m_isEmptyValue();
	}

	public virtual bool Set( T value ) {
		if( m_beforeCheckChangeValue != null ) {
			// The check sees the old and proposed values and can veto the change before anything
			// is written.
			if( m_beforeCheckChangeValue( m_value, value ) == false ) {
				return false;
			}
		}
		if( m_setValueFunc != null ) {
			// Written to PlayerPrefs first, then cached, then listeners are notified below.
			m_setValueFunc( value );
			m_value = value;
		}
		else {
			MessageManager.LogError( "PlayerPrefsSave can not use data type" );
			return false;
		}
		RefleshUI();
		return true;
	}

	public T Get() {
		return m_value;
	}

	/// <summary>
	/// セーブデータを消去して、初期化する。
	/// </summary>
	public void Reset() {
		// Deleting the key makes the reload return the type's default, such as 0 or an empty
		// string, and listeners are notified again.
		PlayerPrefs.DeleteKey( STR_SAVE );
		Init(STR_SAVE);
	}
}

///<summary>
///	int Save
///</summary>
public class	PlayerPrefsSaveInt : PlayerPrefsSaveBase<int> {
	bool	m_bIsNotMinus = false;

	public PlayerPrefsSaveInt( string SaveCode, ChangeValueDelegate dele = null, bool isNotMinus = false ) : base( SaveCode, dele ) {
		m_bIsNotMinus = isNotMinus;
	}

	public bool	Add( int value ) {
		if( value == 0 ) {
			// Zero changes nothing and sends no notification.
			return true;
		}

		if( value < 0 && m_bIsNotMinus == true ) {
			// With the value 5, Add(-7) is refused, while Add(-5) brings it to 0.
			if( -value > Get() ) {
				return false;
			}
		}

		Set( value + Get() );
		return true;
	}
	public bool	SetMinus( int value ) {
		return Add( -value );
	}

	public bool SaveLagestNum( int value ) {
		// Only a strictly larger value is stored: with 10 saved, passing 10 returns false.
		if( Get() >= value ) {
			return false;
		}
		
		return Set( value );
	}
}

public class	PlayerPrefsSaveLong : PlayerPrefsSaveBase<long> {
	bool	m_bIsNotMinus = false;

	public PlayerPrefsSaveLong( string SaveCode, ChangeValueDelegate dele = null, bool isNotMinus = false ) : base( SaveCode, dele ) {
		m_bIsNotMinus = isNotMinus;
	}
	
	public bool	Add( long value ) {
		if( value == 0 ) {
			return true;
		}
		if( value < 0 && m_bIsNotMinus == true ) {
			// Same floor rule as the int version, applied to long values.
			if( -value > Get() ) {
				return false;
			}
		}

		Set( value + Get() );
		return true;
	}
	public bool	SetMinus( long value ) {
		return Add( -value );
	}
	
	public bool SaveLagestNum( long value ) {
		if( Get() >= value ) {
			return false;
		}
		
		return Set( value );
	}
}

///<summary>
///	PlayerPrefs Class
///</summary>
public class	PlayerPrefsSaveFloat : PlayerPrefsSaveBase<float> {

	bool	m_bIsNotMinus = false;

	public PlayerPrefsSaveFloat( string SaveCode, ChangeValueDelegate dele = null, bool isNotMinus = false ) : base( SaveCode, dele ) {
		m_bIsNotMinus = isNotMinus;
	}

	public bool	Add( float value ) {
		if( value == 0 ) {
			return true;
		}
		if( value < 0 && m_bIsNotMinus == true ) {
			// Same rule for floats: with 2.5 saved, Add(-3) is refused.
			if( -value > Get() ) {
				return false;
			}
		}

		Set( value + Get() );
		return true;
	}
	public bool	SetMinus( float value ) {
		return Add( -value );
	}

	public bool SaveLagestNum( float value ) {
		// Stores the value only when it exceeds the saved one.
		if( Get() >= value ) {
			return false;
		}
		
		return Set( value );
	}
}
