/*
 * Slider callbacks. One maps a slider to the main camera's field of view and shows the rounded
 * value. The other two give the fisheye equal X and Y strengths, positive or negative.
 */
using UnityEngine;

public class SliderContro : MonoBehaviour {
	public UISlider camUiSlider;
	public UISlider fishyeSilder;
	public Camera mainCamera;
	public UILabel cameraText;
	public UILabel cmtext;
	public UnityStandardAssets.ImageEffects.Fisheye fisheye;
	public void SetCameraField()
	{
		// Maps slider 0..1 to a field of view of 45..165, so 0.5 shows 105.
		mainCamera.fieldOfView = 45f + camUiSlider.value * 120f;
		cameraText.text = Mathf.RoundToInt(mainCamera.fieldOfView).ToString();
	}
	public void SetFishYe()
	{
		fisheye.strengthX = fishyeSilder.value;
		fisheye.strengthY = fisheye.strengthX;
	}
	public void SetFishYefu()
	{
		// Maps slider 0..1 to a strength of 0 to -1.5, so 0.4 gives -0.6, which the label also
		// shows.
		fisheye.strengthX = -fishyeSilder.value*1.5f;
		fisheye.strengthY = fisheye.strengthX;
		cmtext.text = (-fishyeSilder.value*1.5f).ToString();
	}

}
