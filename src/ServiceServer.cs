/*
 * Delegate types for input and drag callbacks, and a constant key string for encrypting text
 * resources.
 */
using UnityEngine;

public delegate void InputDelegate();
public delegate void KeyInputDelegate();
public delegate void DragEndDelegate(Vector2 direction);

#region 서버리소스암호화(AES) 적용

public static class EncryptDefine
{
	public const string TextResourceEncKey_AES = "YOUR_KEY";
}
    #endregion
