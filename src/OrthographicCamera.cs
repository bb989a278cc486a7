using UnityEngine;

public class OrthographicCamera : MonoBehaviour
{

	public Camera uicamera;
	void OnEnable()
	{
		//use orthographic camera to place scenes of different aspects
		float orthographicSize = uicamera.orthographicSize * 2.0f;
		float targetAspect=orthographicSize * Screen.width / Screen.height;
		
		transform.localScale = new Vector3(targetAspect, orthographicSize, 0.1f);
	}
}
