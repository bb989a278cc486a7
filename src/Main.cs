/*
 * Holds the state of one run in the Demo scene: a countdown timer, a score and the game mode. Its
 * public calls crash, boost or resume the run, and sounds go through SoundManager.instance.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	public static Main instance;
	public static int CURRENT_BIKE_INDEX=0;
	public static string uid=string.Empty;

	public GAMEMODE gamemode=GAMEMODE.RUNING;
	//the tyre is bought in the shop: bonus items stay hidden until then
	public int tyrenotbought=1;
	public GameObject[] bikes;

	public float timer=60f;
	public float score=0f;
	public float multiplier=1f;

	void Awake()
	{
		instance=this;
	}

	void Start()
	{
		SoundManager.instance.StopMenuBackground();
		SoundManager.instance.GamePlayBackGround();
		bikes[CURRENT_BIKE_INDEX].SetActive(true);
	}

	void Update()
	{
		if(gamemode==GAMEMODE.RUNING)
		{
			timer-=Time.deltaTime;
			// At 30 frames a second with multiplier 2, score grows by 2 each second while the
			// timer falls by 1. From 60, the run ends after one minute unless timerboost adds
			// time.
			score+=Time.deltaTime*multiplier;
			if(timer<=0f)
			{
				timer=0f;
				gamemode=GAMEMODE.GAMELOOSE;
				SoundManager.instance.StopGamePlayBackGround();
			}
		}
	}

	public void AfterHitObstacle(GameObject obstacle)
	{
		obstacle.GetComponent<Obstacle>().ishit=true;
		gamemode=GAMEMODE.CRASHING;
		SoundManager.instance.PlayCollisionSound();
	}

	public void timerboost()
	{
		timer+=10f;
	}

	public void x2boost()
	{
		multiplier=2f;
	}

	public void x3boost()
	{
		multiplier=3f;
	}

	public void skidsave()
	{
		gamemode=GAMEMODE.RUNING;
		timer-=2f;
	}
}
