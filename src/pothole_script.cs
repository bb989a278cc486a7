using UnityEngine;

public class pothole_script : MonoBehaviour {

	Main main;
	// Use this for initialization
	void Start () {
		main=GameObject.Find("Main").GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// A pothole only counts while running; main is found by name in Start.
		if(Main.instance.gamemode==GAMEMODE.RUNING)
		{
			if(other.transform.tag=="Player")
			{
	
				main.skidsave();

			}	
		}
	}


}
