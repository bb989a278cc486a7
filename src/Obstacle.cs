/*
 * Each obstacle slides along negative z while the game is running. When the tagged player touches
 * it, it acts on Main according to its type: a normal obstacle reports a hit, and the other types
 * trigger a boost and play a rising, spinning pickup animation.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

	public enum type
	{
		normal=0,
		x2,
		x3,
		addtime
	}

	public type objecttype=type.normal;
	public float speed;
	private Main main;
	public Renderer renderer;
	public bool ishit=false;

	private bool isanimate=false;
	private float animatetimer=0.0f;
	void OnEnable()
	{
		// Looks up the object named "Main" on every enable. Boost types hide themselves while
		// Main.tyrenotbought is nonzero.
		main=GameObject.Find("Main").GetComponent<Main>();
    
		//for diactivating tyre in shop
		if(main.tyrenotbought!=0 && objecttype!=type.normal)
		gameObject.SetActive(false);
	
	}
	public void Move(){
		if(Main.instance.gamemode==GAMEMODE.RUNING)
			transform.position-=new Vector3(0.0f,0.0f,Time.deltaTime*speed);
		else if(Main.instance.gamemode==GAMEMODE.CRASHING)
		{
		}
	}
	void Update()
	{
		Move();

		if(isanimate)
		{
			animatetimer+=Time.deltaTime;
			// After a pickup the object rises 1 unit per second and moves 6 units per second along
			// z. It also spins two turns per second, at 720 degrees per second of animatetimer.
			transform.position+=new Vector3(0.0f,Time.deltaTime,Time.deltaTime*6F);
			transform.rotation = Quaternion.Euler(0f,animatetimer * 360 * 2, 0f);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(Main.instance.gamemode==GAMEMODE.RUNING)
		{
			if(other.transform.tag=="Player")
			{
				switch(objecttype)
				{
				case type.normal:
					main.AfterHitObstacle(gameObject);
					break;
				case type.addtime:
					isanimate=true;
					main.timerboost();
					break;
				case type.x2:
					isanimate=true;
					main.x2boost();
					break;
				case type.x3:
					isanimate=true;
					main.x3boost();
					break;
				}
				
			}	
		}
		
	}
}
