/*
 * Lets the player step a menu camera between four bike stations and records the choice in
 * Main.CURRENT_BIKE_INDEX. Start builds one camera target per bike. The click handlers set a
 * one-shot direction flag, step the mode through CameraSwitchmode, then clear the flag. Update
 * eases the pivot toward the target that the mode selects. The mode is the only selection state:
 * TargetPosition, BikeIndex and the bikeindex copy are all derived from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public enum SLIDEMODE
{
	ONE,
	TWO,
	THREE,
	FOUR
}


public class Menu : MonoBehaviour
{
	public List<Transform> bikes;
	/// <summary>
	/// Rebuilt in Start from each bike's x and y plus the camera's starting z, so the pivot slides
	/// without changing depth. Mode FOUR reads index 3, so at least four bikes are needed.
	/// </summary>
	public List<Vector3> bikepositions;
	public Vector3 CamerainitialPosition;
	public SLIDEMODE slidemode=SLIDEMODE.ONE;

	public bool isForward;
	public bool isbackward=false;
	public Transform cameraPivot;

	public float slidingspeed=1f;

	public int bikeindex= 0;
	/// <summary>
	/// Lerp weight. It is set to 0 whenever the mode changes and then grows toward 1, where the
	/// pivot lands on the target.
	/// </summary>
	public float dt = 0f;
	// Use this for initialization
	void Start()
	{
		CamerainitialPosition=cameraPivot.position;
		bikepositions=new List<Vector3>();
		slidemode=SLIDEMODE.ONE;
		for(int i=0;i<bikes.Count;i++)
		{
			Vector3 pos=bikes[i].position;
			pos=new Vector3(pos.x,pos.y,CamerainitialPosition.z);
			bikepositions.Add(pos);
		}
		bikeindex=0;
		SoundManager.instance.PlayMenuBackGround();
		SoundManager.instance.StopGamePlayBackGround();
	}
	
	// Update is called once per frame
	void Update()
	{
		CameraMovement();
	}

	private void CameraMovement()
	{

		if(dt<1f)
		{
			dt+=Time.deltaTime*slidingspeed;
		}
		// Each frame moves a growing fraction of the remaining distance. With slidingspeed 1 at 60
		// fps, dt is about 0.017 after one frame and reaches 1 after about a second.
		cameraPivot.position=Vector3.Lerp(cameraPivot.position,TargetPosition,dt);	
	}
	/// <summary>
	/// Forward steps ONE, TWO, THREE, FOUR and backward steps back. Both ends hold. dt is reset
	/// only on a real change, so a click at an end does not restart the slide.
	/// </summary>
	private SLIDEMODE CameraSwitchmode(SLIDEMODE mode)
	{
		switch(mode)
		{
		case SLIDEMODE.ONE:
			if(isForward)
			{
				dt=0f;
				return SLIDEMODE.TWO;

			}
			else{
				return mode;
			}

		case SLIDEMODE.TWO:
			if(isbackward)
			{
				dt=0f;
				return SLIDEMODE.ONE;
			}
			else {if(isForward)
				{ dt=0f;
					return SLIDEMODE.THREE;
				}
				else{
					return mode;
				}
			}

		case SLIDEMODE.THREE:
			if(isbackward)
			{
				dt=0f;
				return SLIDEMODE.TWO;
			}
			else  {
				if(isForward)
				{
					dt=0f;
					return SLIDEMODE.FOUR;
				}
				else{
					return mode;
				}
			}
		case SLIDEMODE.FOUR:
			if(isbackward)
			{
				dt=0f;
				return SLIDEMODE.THREE;
			}
			else
			{return mode;}
		}
		return mode;
	}

	public Vector3 TargetPosition
	{
		get
		{
			if(slidemode==SLIDEMODE.ONE)
				return bikepositions[0];
			else if(slidemode==SLIDEMODE.TWO)
				return bikepositions[1];
			else if(slidemode==SLIDEMODE.THREE)
				return bikepositions[2];
			else if(slidemode==SLIDEMODE.FOUR)
				return bikepositions[3];
			else return bikepositions[0];
		}
	}
	public int BikeIndex
	{
		get
		{
			if(slidemode==SLIDEMODE.ONE)
				return 0;
			else if(slidemode==SLIDEMODE.TWO)
				return 1;
			else if(slidemode==SLIDEMODE.THREE)
				return 2;
			else if(slidemode==SLIDEMODE.FOUR)
				return 3;
			else return 0;
		
		}
	}

	public void OnUIRightClick()
	{

	
		// The right button steps backward. The flags are cleared afterwards so the next click
		// carries no leftover direction.
		isbackward=true;
		
		slidemode=CameraSwitchmode(slidemode);
		bikeindex=BikeIndex;
		isForward = isbackward = false;

		Main.CURRENT_BIKE_INDEX=BikeIndex;
		SoundManager.instance.PlayButton();

	}

	public void OnUILeftClick()
	{

		isForward=true;

		slidemode=CameraSwitchmode(slidemode);
		bikeindex=BikeIndex;
		isForward = isbackward = false;
		Main.CURRENT_BIKE_INDEX=BikeIndex;
		SoundManager.instance.PlayButton();

	}

	public void SwitchScene()
	{	
		SoundManager.instance.PlayButtonTapSound();
		StartCoroutine(WaitAndLoadScene());
	}
		
	IEnumerator WaitAndLoadScene()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(1);

	}
}
