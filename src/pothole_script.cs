using UnityEngine;

public class pothole_script : MonoBehaviour {

	Main mm;
	// Use this for initialization
	void Start () {
		mm=GameObject.Find("Main").GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(Main.instance.gamemode==GAMEMODE.RUNING)
		{
			if(other.transform.tag=="Player")
			{
	
				mm.skidsave();

			}	
		}
	}


}
