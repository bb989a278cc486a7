// The start: plays Unity's part through the engine stand-in, and no more. It builds the two scenes (the menu and
// "Demo", the run), loads the menu, runs frames and passes typed keys and button clicks on.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;

public class Program
{
	public static void Main(string[] args)
	{
		// With exactly two arguments, survey-server and a port, the port is parsed as an int and
		// SurveyServer serves on it. A port that is not a number throws before anything runs. The
		// game loop never starts.
		if(args.Length==2 && args[0]=="survey-server")
		{
			new SurveyServer(int.Parse(args[1])).Serve();
			return;
		}
		// Scenes must be registered first, because LoadLevel only records index 0 and the first
		// Frame builds the menu at its end. That frame gives the new objects Awake and OnEnable,
		// while their Start and first Update wait for the next Frame.
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Frame();
		Console.WriteLine("Type RightArrow, LeftArrow or Space; OBJECT METHOD [ARG] to click; wait SECONDS; show OBJECT.");
		string line;
		while((line=Console.ReadLine())!=null)
		{
			string[] words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if(words.Length==0)
					continue;
				if(words[0]=="wait")
				{
					// Each second is 30 frames and the bound is read again on each pass. For
					// example, wait 0.5 loops while i<15, so it runs 15 frames, about half a
					// second of game clock, sleeping 33 ms each.
					for(int i=0;i<float.Parse(words[1])*30f;i++)
					{
						Engine.Frame();
						Thread.Sleep(33);
					}
				}
				else if(words[0]=="show")
					Show(Find(words[1]));
				else
				{
					// A word naming a KeyCode queues that key. The single Frame below moves it
					// into the set Input.GetKeyDown reads, so scripts see it only in that frame's
					// Update.
					if(Enum.TryParse(words[0],out KeyCode key))
						Engine.Press(key);
					else
						Click(words);
					Engine.Frame();
				}
			}
			catch(Exception e)
			{
				// Any failure, such as an unknown object, a missing word, a bad number or an
				// exception thrown inside a script's method, is printed, and the loop goes on to
				// the next line.
				Console.WriteLine("error: "+e.Message);
			}
		}
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no object "+name);
	}

	// A button click: SendMessage, the argument made into the method's parameter type.
	static void Click(string[] words)
	{
		GameObject target=Find(words[0]);
		object value=null;
		// Only a third word is converted. Every component with a public method of that name gives
		// its first parameter's type, and the last one found decides. A GameObject parameter takes
		// the object of that name; anything else goes through Convert.ChangeType, so 3 becomes int
		// 3 for an int parameter.
		if(words.Length>2)
			foreach(Component c in target.components)
			{
				MethodInfo m=c.GetType().GetMethod(words[1]);
				if(m==null)
					continue;
				Type type=m.GetParameters()[0].ParameterType;
				value=type==typeof(GameObject)?Find(words[2]):Convert.ChangeType(words[2],type);
			}
		target.SendMessage(words[1],value);
	}

	// As the Inspector would: the position and the components' public fields.
	static void Show(GameObject target)
	{
		Console.WriteLine(target.name+" at "+target.transform.position+(target.activeSelf?"":", hidden"));
		foreach(Component c in target.components)
			foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
				Console.WriteLine("  "+c.GetType().Name+"."+f.Name+" = "+f.GetValue(c));
	}
}

public static class Scenes
{
	public static void Register()
	{
		// The registration order sets the indexes LoadLevel uses: Menu is 0 and Demo is 1.
		Engine.AddScene("Menu",MenuScene);
		Engine.AddScene("Demo",DemoScene);
	}

	static GameObject Make(string name, bool shown=true, GameObject parent=null)
	{
		GameObject o=new GameObject(name);
		o.SetActive(shown);
		if(parent!=null)
			o.transform.parent=parent.transform;
		return o;
	}

	static AudioSource Sound(string name, GameObject parent)
	{
		AudioSource source=Make(name,true,parent).AddComponent<AudioSource>();
		source.clip=new AudioClip{name=name};
		return source;
	}

	static void MenuScene()
	{
		// The Demo scene builds no SoundManager, so Main.Start's calls through
		// SoundManager.instance rely on this one.
		SoundManager sound=Make("SoundManager").AddComponent<SoundManager>();
		sound.isSound=true;
		sound.menuaudio=Sound("menu music",sound.gameObject);
		sound.gameplaybackground=Sound("game music",sound.gameObject);
		sound.tapSource=Sound("tap",sound.gameObject);
		sound.playsource=Sound("play",sound.gameObject);
		sound.crashSource=Sound("crash",sound.gameObject);

		Menu menu=Make("Menu").AddComponent<Menu>();
		menu.bikes=new List<Transform>();
		for(int i=0;i<4;i++)
		{
			Transform bike=Make("MenuBike"+(i+1)).transform;
			bike.position=new Vector3(i*4f,0f,0f);
			menu.bikes.Add(bike);
		}
		menu.cameraPivot=Make("CameraPivot").transform;
		menu.cameraPivot.position=new Vector3(0f,1f,-6f);

		UIm ui=Make("UIm").AddComponent<UIm>();
		ui.fb=Make("FacebookButton");
		ui.analytics=Make("Analytics").AddComponent<GoogleAnalyticsV3>();
		ui.bikes=new GameObject[4];
		ui.bikesdetails=new GameObject[4];
		for(int i=0;i<4;i++)
		{
			// Only Bike1 and Bike1Details start shown. While Engine.building is set, SetActive
			// prints nothing and wakes nothing, so hidden objects stay asleep until a script shows
			// them.
			ui.bikes[i]=Make("Bike"+(i+1),i==0);
			ui.bikesdetails[i]=Make("Bike"+(i+1)+"Details",i==0);
		}
		ui.popup=Make("Popup",false);
		// PopupText is active itself but inactive in the hierarchy until Popup is shown.
		ui.popuptext=Make("PopupText",true,ui.popup).AddComponent<UnityEngine.UI.Text>();
		ui.is_consumer_view=Make("SurveyView");
		ui.how_to_play=Make("HowToPlay",false);
		ui.how_to_play_app=Make("HowToPlayApp",false);
		ui.LoadingSliderPanel=Make("LoadingPanel",false).AddComponent<RectTransform>();
		ui.LoadingSliderProgressBar=Make("ProgressBar",true,ui.LoadingSliderPanel.gameObject).AddComponent<UnityEngine.UI.Slider>();
		ui.infotext=Make("InfoText").AddComponent<UnityEngine.UI.Text>();
		ui.audio=ui.gameObject.AddComponent<AudioSource>();
		ui.clicksnd=new AudioClip{name="click"};
		ui.playsnd=new AudioClip{name="play"};
	}

	static void DemoScene()
	{
		Main main=Make("Main").AddComponent<Main>();
		main.bikes=new GameObject[4];
		for(int i=0;i<4;i++)
			main.bikes[i]=Make("Bike"+(i+1),false);
		GameObject player=Make("Player");
		// At build time the Player sits at the origin and every collider below sits at z 10 or
		// more. With the default unit boxes, none overlap until a position changes.
		player.tag="Player";
		player.AddComponent<Collider>();

		GameObject set=Make("ObstacleSet1");
		set.AddComponent<ObstacleSetProperty>();
		Obstacle road=Hurdle("RoadPiece",Obstacle.type.normal,10f,4f,set);
		Make("Pothole",true,road.gameObject).AddComponent<pothole_script>().gameObject.AddComponent<Collider>();
		Hurdle("x2",Obstacle.type.x2,15f,4f,set).gameObject.AddComponent<Collider>();
		Hurdle("x3",Obstacle.type.x3,20f,4f,set).gameObject.AddComponent<Collider>();
		Hurdle("Time",Obstacle.type.addtime,25f,4f,set).gameObject.AddComponent<Collider>();
		Hurdle("Barrier",Obstacle.type.normal,40f,8f,set).gameObject.AddComponent<Collider>();

		Make("Backdrop").AddComponent<OrthographicCamera>().uicamera=Make("UICamera").AddComponent<Camera>();
	}

	static Obstacle Hurdle(string name, Obstacle.type type, float z, float speed, GameObject set)
	{
		GameObject o=Make(name,true,set);
		o.transform.localPosition=new Vector3(0f,0f,z);
		o.AddComponent<MeshFilter>().sharedMesh=new Mesh{bounds=new Bounds(Vector3.zero,new Vector3(1f,1f,1f))};
		Obstacle obstacle=o.AddComponent<Obstacle>();
		obstacle.objecttype=type;
		obstacle.speed=speed;
		return obstacle;
	}
}
