/// <summary>
/// Constants and static strings for the build: the service type, whether the build uses the
/// internet, and banner ad ids for Android and iOS.
/// </summary>
public static class VersionInfo
{
	// 기기별 버전정보
	public const eSERVICE_TYPE		eServiceType =	eSERVICE_TYPE.COMMON;
		
	//현재빌드가 인터넷을 사용하는 빌드인지
	public const bool		IsUseInternet		=	true;

	public static string android_line_banner_id	=	"YOUR_ANDROID_LINE_BANNER_ID";
	public static string ios_line_banner_id		=	"";
	
	public static string android_full_banner_id	=	"YOUR_ANDROID_FULL_BANNER_ID";
	public static string ios_full_banner_id		=	"";

	public static string android_banner_resume_quit_id = "";
	public static string ios_banner_resume_quit_id = "";
}
