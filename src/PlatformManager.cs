using UnityEngine;

public class	PlatformManager : CSingleton<PlatformManager> {
	public string android_line_banner_id		= string.Empty;
	public string ios_line_banner_id			= string.Empty;

	public string android_full_banner_id		= string.Empty;
	public string ios_full_banner_id			= string.Empty;

	public string android_banner_resume_quit_id	= string.Empty;
	public string ios_banner_resume_quit_id		= string.Empty;

	public static bool		m_IsUseInternet = true;
	public static eSERVICE_TYPE	m_eServiceType = eSERVICE_TYPE.BRIVENIX_ANDROID_GLOBAL;

	PlatformManager() {
	}
	public bool		Initialize() {
		m_eServiceType = eSERVICE_TYPE.COMMON;
		m_IsUseInternet = true;

		
		android_line_banner_id = VersionInfo.android_line_banner_id;
		ios_line_banner_id = VersionInfo.ios_line_banner_id;
		
		android_full_banner_id = VersionInfo.android_full_banner_id;
		ios_full_banner_id = VersionInfo.ios_full_banner_id;
		
		android_banner_resume_quit_id = VersionInfo.android_banner_resume_quit_id;
		ios_banner_resume_quit_id = VersionInfo.ios_banner_resume_quit_id;


		return true;
	}
	
	public static bool	IsUseInternet() {
		return m_IsUseInternet;
	}

	public static bool	IsDebugBuild() {
		return Debug.isDebugBuild;
	}

	static public bool IsAndroid() {
		#if UNITY_EDITOR
		return false;
		#elif UNITY_ANDROID
		return true;
		#else
		return false;
		#endif
	}
	static public bool IsIPhone() {
		#if UNITY_EDITOR
		return false;
		#else
			#if UNITY_IPHONE
			if( UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPad1Gen || 
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPad2Gen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPad3Gen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPadMini1Gen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPadMini2Gen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPadFiftGen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPadSixthGen) {
				return false;
			}
			return true;
			#else
			return false;
			#endif
		#endif
	}
	static public bool IsIPad() {
		#if UNITY_EDITOR
		return false;
		#else
			#if UNITY_IPHONE
			if( UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPad1Gen || 
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPad2Gen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPad3Gen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPadMini1Gen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPadMini2Gen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPadFiftGen ||
			   UnityEngine.iOS.Device.generation== UnityEngine.iOS.DeviceGeneration.iPadSixthGen) {
				return true;
			}
			return false;
			#else
			return false;
			#endif
		#endif
	}
	static public bool IsEditor() {
		#if UNITY_EDITOR
		return true;
		#else
			#if !UNITY_ANDROID && !UNITY_IPHONE
			if( IsIPhone() == false && IsAndroid() == false )
			{
				return true;
			}
			#endif
		return false;
		#endif
	}
	public eSERVICE_TYPE	GetServiceType() {
		return m_eServiceType;
	}
}
