/*
 * Fits the game view to a 9:16 portrait area at startup. Awake stores this instance in the static
 * 매니저 field and calls UpdateResolution once. When the screen is off 9:16, the viewport of each
 * camera in Camera.allCameras is squeezed into a centred 9:16 band, and two instances of 카메라프리펩
 * fill the spare bars.
 */
using UnityEngine;

public class CameraInitManager : MonoBehaviour {

	public static CameraInitManager 매니저;

	public GameObject 카메라프리펩;

	void Awake()
	{
		매니저 = this;

		UpdateResolution();
	}

	private void UpdateResolution()
	{
		// This list is captured before the bar cameras are instantiated, so the loops below do not
		// remap the bar cameras.
		Camera[] LR = Camera.allCameras;

		// Each side is divided by its share of 9:16, and the larger quotient marks the side with
		// spare room. A 1080x1920 screen gives 120 and 120, so it takes the empty else branch and
		// nothing changes.
		float aspectX = Screen.width/9f;
		float aspectY = Screen.height/16f;

		if (aspectX > aspectY)
		{
			// value is the fraction of the width each side bar takes. For 1440x1920, aspectX is
			// 160 and aspectY is 120, so value = 20/160 = 0.125. That leaves a 0.75 band of 1080
			// pixels, which is 9/16 of 1920.
			float value = ((aspectX - aspectY) * 0.5f);
			value = value / aspectX;

			foreach(Camera c in LR)
			{
				// (Screen.width*value)/Screen.width is just value. A full-screen rect becomes
				// (0.125, y, 0.75, h) in the example.
				c.rect = new Rect( (((Screen.width * value)/Screen.width)+(c.rect.x*(1-(2*value)))),c.rect.y,c.rect.width*(1-(2*value)),c.rect.height);
			}

			GameObject Left = Instantiate(카메라프리펩) as GameObject;
			Left.GetComponent<Camera>().rect = new Rect(0,0,((Screen.width * value)/Screen.width),1); 

			GameObject Right = Instantiate(카메라프리펩) as GameObject;
			Right.GetComponent<Camera>().rect = new Rect(((Screen.width - (Screen.width * value))/Screen.width),0,((Screen.width * value)/Screen.width),1);

		}else if (aspectX < aspectY)
		{
			float value = ((aspectY - aspectX) * 0.5f);
			value = value / aspectY;

			foreach(Camera c in LR)
			{
				// The vertical case works the same way: y is offset by value, and y and height are
				// scaled by 1-2*value.
				c.rect = new Rect(c.rect.x,(((Screen.height * value)/Screen.height)+(c.rect.y*(1-(2*value)))),c.rect.width,c.rect.height*(1-(2*value)));
			}

			GameObject Bottom = Instantiate(카메라프리펩) as GameObject;
			Bottom.GetComponent<Camera>().rect = new Rect(0,0,1,((Screen.height * value)/Screen.height)); 

			GameObject Top = Instantiate(카메라프리펩) as GameObject;
			Top.GetComponent<Camera>().rect = new Rect(0,((Screen.height - (Screen.height * value))/Screen.height),1,((Screen.height * value)/Screen.height));
		}
		else
		{
		}
	}
}
