using UnityEngine;

public class OrthographicCamera : MonoBehaviour
{

	public Camera uicamera;
	void OnEnable()
	{
		//use orthographic camera to place scenes of different aspects
		float viewHeight = uicamera.orthographicSize * 2.0f;
		// The width follows the screen aspect. Size 5 on a 1920x1080 screen gives 10 high and
		// about 17.8 wide.
		float viewWidth=viewHeight * Screen.width / Screen.height;
		
		transform.localScale = new Vector3(viewWidth, viewHeight, 0.1f);
	}
}
