// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): just the members the game's scripts use, and
// Engine, a small host that builds scenes, runs frames and passes keys on. Nothing is drawn or heard: what a
// player would see or hear is printed, one plain line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			// This stub accepts only GameObjects, so a component throws on the cast, and it
			// removes the object at once. Unity also destroys components, and it does so after the
			// current Update loop.
			GameObject o=(GameObject)obj;
			o.destroyed=true;
			Engine.objects.Remove(o);
			foreach(Transform child in o.transform)
				Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).kept=true;
		}
	}

	public class GameObject : Object
	{
		public List<Component> components=new List<Component>();
		public Transform transform;
		public string tag="Untagged";
		public bool activeSelf=true;
		internal bool kept, destroyed;

		public GameObject(string name)
		{
			this.name=name;
			transform=AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get{return activeSelf && !destroyed && (transform.parent==null || transform.parent.gameObject.activeInHierarchy);}
		}

		internal bool Kept
		{
			get{return kept || (transform.parent!=null && transform.parent.gameObject.Kept);}
		}

		public static GameObject Find(string name)
		{
			// This stub also finds inactive objects, unlike Unity's GameObject.Find, which returns
			// only active ones.
			return Engine.objects.Find(o=>o.name==name);
		}

		public void SetActive(bool value)
		{
			if(activeSelf==value)
				return;
			activeSelf=value;
			if(!Engine.building)
			{
				Engine.Print(name+(value?" shown":" hidden"));
				Wake();
			}
		}

		// Awake (once) and OnEnable to this object's behaviours and its children's, when it is active.
		internal void Wake()
		{
			if(!activeInHierarchy)
				return;
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				b.Wake();
			foreach(Transform child in transform)
				child.gameObject.Wake();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			T c=Activator.CreateInstance<T>();
			c.gameObject=this;
			components.Add(c);
			if(!Engine.building && c is MonoBehaviour b)
				b.Wake();
			return c;
		}

		public void SendMessage(string methodName, object value=null)
		{
			// A method that no component has is ignored here, whereas Unity by default logs an
			// error.
			foreach(Component c in components.ToArray())
				c.Send(methodName,value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get{return gameObject.transform;}
		}

		public string tag
		{
			get{return gameObject.tag;}
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found=gameObject.components.OfType<T>().ToList();
			foreach(Transform child in transform)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		// A message by name, private methods too, as Unity sends it.
		internal void Send(string method, object value)
		{
			MethodInfo m=GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			if(m!=null)
				m.Invoke(this,BindingFlags.DoNotWrapExceptions,null,m.GetParameters().Length==0?null:new[]{value},null);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		internal void Wake()
		{
			if(!gameObject.activeInHierarchy)
				return;
			if(!awake)
			{
				awake=true;
				Send("Awake",null);
			}
			if(enabled && gameObject.activeInHierarchy)
				Send("OnEnable",null);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			if(routine.MoveNext())
				Engine.routines.Add(new KeyValuePair<MonoBehaviour,IEnumerator>(this,routine));
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale=new Vector3(1f,1f,1f);
		public Quaternion rotation;
		private Transform up;
		private List<Transform> children=new List<Transform>();

		public Transform parent
		{
			get{return up;}
			set
			{
				if(up!=null)
					up.children.Remove(this);
				up=value;
				if(up!=null)
					up.children.Add(this);
			}
		}

		// World position: the parent's position plus localPosition; parents' rotation and scale are ignored.
		public Vector3 position
		{
			get{return up==null?localPosition:up.position+localPosition;}
			set{localPosition=up==null?value:value-up.position;}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x=x;
			this.y=y;
			this.z=z;
		}

		public static Vector3 zero
		{
			get{return new Vector3(0f,0f,0f);}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t=Math.Clamp(t,0f,1f);
			return new Vector3(a.x+(b.x-a.x)*t,a.y+(b.y-a.y)*t,a.z+(b.z-a.z)*t);
		}

		public override string ToString()
		{
			return "("+x.ToString("0.##")+", "+y.ToString("0.##")+", "+z.ToString("0.##")+")";
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion{eulerAngles=new Vector3(x,y,z)};
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center=center;
			this.size=size;
		}

		public Vector3 min
		{
			get{return new Vector3(center.x-size.x/2f,center.y-size.y/2f,center.z-size.z/2f);}
		}

		public Vector3 max
		{
			get{return new Vector3(center.x+size.x/2f,center.y+size.y/2f,center.z+size.z/2f);}
		}

		public void Encapsulate(Bounds b)
		{
			Vector3 lo=new Vector3(Math.Min(min.x,b.min.x),Math.Min(min.y,b.min.y),Math.Min(min.z,b.min.z));
			Vector3 hi=new Vector3(Math.Max(max.x,b.max.x),Math.Max(max.y,b.max.y),Math.Max(max.z,b.max.z));
			size=hi-lo;
			center=Vector3.Lerp(lo,hi,0.5f);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Abs(int i)
		{
			return Math.Abs(i);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale=1f;
	}

	public static class Screen
	{
		public static int width=1280;
		public static int height=720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize=5f;
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Renderer : Component
	{
	}

	public class Collider : Component
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying;

		public void Play()
		{
			isPlaying=true;
			Say(clip);
		}

		public void Stop()
		{
			isPlaying=false;
		}

		public void PlayOneShot(AudioClip one)
		{
			Say(one);
		}

		private void Say(AudioClip played)
		{
			Engine.Print("sound "+(played!=null?played.name:gameObject.name)+(mute?" (muted)":""));
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			Engine.pending=index;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Engine.loading=new AsyncOperation{scene=Engine.scenes.FindIndex(s=>s.Key==levelName)};
			return Engine.loading;
		}

		public static void OpenURL(string url)
		{
			Engine.Print("open "+url);
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
		internal int scene;
	}

	public class WaitForSeconds
	{
		internal float until;

		public WaitForSeconds(float seconds)
		{
			until=Engine.clock+seconds;
		}
	}

	public enum KeyCode
	{
		Space,
		RightArrow,
		LeftArrow
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.down.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(message+"");
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string,string>> fields=new List<KeyValuePair<string,string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string,string>(fieldName,value));
		}
	}

	// A real HTTP POST of the form. When WWW_SERVER is set (such as http://127.0.0.1:8080), the request goes
	// to that server with the URL's own path.
	public class WWW
	{
		private static HttpClient http=new HttpClient{Timeout=TimeSpan.FromSeconds(10)};
		public string text, error;
		public volatile bool isDone;

		public WWW(string url, WWWForm form)
		{
			string server=Environment.GetEnvironmentVariable("WWW_SERVER");
			if(!string.IsNullOrEmpty(server))
				url=server.TrimEnd('/')+new Uri(url).PathAndQuery;
			Task.Run(async()=>
			{
				try
				{
					HttpResponseMessage answer=await http.PostAsync(url,new FormUrlEncodedContent(form.fields));
					text=await answer.Content.ReadAsStringAsync();
					if(!answer.IsSuccessStatusCode)
						error=(int)answer.StatusCode+" "+answer.ReasonPhrase;
				}
				catch(Exception e)
				{
					error=e.Message;
				}
				isDone=true;
			});
		}
	}

	// The host: what Unity does around the scripts, and the calls a start makes to drive it.
	public static class Engine
	{
		public static List<GameObject> objects=new List<GameObject>();
		internal static List<KeyValuePair<string,Action>> scenes=new List<KeyValuePair<string,Action>>();
		internal static List<KeyValuePair<MonoBehaviour,IEnumerator>> routines=new List<KeyValuePair<MonoBehaviour,IEnumerator>>();
		internal static HashSet<KeyCode> pressed=new HashSet<KeyCode>(), down=new HashSet<KeyCode>();
		private static HashSet<(GameObject,GameObject)> touching=new HashSet<(GameObject,GameObject)>();
		internal static bool building;
		internal static float clock;
		internal static int pending=-1;
		internal static AsyncOperation loading;

		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string,Action>(name,build));
		}

		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		internal static void Print(string line)
		{
			Console.WriteLine(line);
		}

		public static void Frame()
		{
			down=pressed;
			pressed=new HashSet<KeyCode>();
			Time.deltaTime=Time.timeScale/30f;
			clock+=Time.deltaTime;
			KeyValuePair<MonoBehaviour,IEnumerator>[] waiting=routines.ToArray();
			if(loading!=null)
			{
				loading.progress=Math.Min(1f,loading.progress+0.3f);
				if(loading.progress>=1f)
				{
					loading.isDone=true;
					pending=loading.scene;
					loading=null;
				}
			}
			foreach(MonoBehaviour b in objects.SelectMany(o=>o.components.OfType<MonoBehaviour>()).ToArray())
			{
				if(!b.enabled || !b.gameObject.activeInHierarchy)
					continue;
				if(!b.started)
				{
					b.started=true;
					b.Send("Start",null);
				}
				b.Send("Update",null);
			}
			Touch();
			foreach(KeyValuePair<MonoBehaviour,IEnumerator> r in waiting)
				if(r.Key.gameObject.destroyed || Ready(r.Value.Current) && !r.Value.MoveNext())
					routines.Remove(r);
			if(pending>=0)
				Load();
		}

		private static bool Ready(object yielded)
		{
			if(yielded is WaitForSeconds w)
				return clock>=w.until-0.0001f;
			return !(yielded is WWW www) || www.isDone;
		}

		// OnTriggerEnter to both objects when two colliders, boxes of localScale around position, start to overlap.
		private static void Touch()
		{
			HashSet<(GameObject,GameObject)> now=new HashSet<(GameObject,GameObject)>();
			GameObject[] bodies=objects.Where(o=>o.activeInHierarchy && o.GetComponent<Collider>()!=null).ToArray();
			for(int i=0;i<bodies.Length;i++)
				for(int j=i+1;j<bodies.Length;j++)
				{
					GameObject a=bodies[i], b=bodies[j];
					Vector3 d=a.transform.position-b.transform.position, s=a.transform.localScale+b.transform.localScale;
					if(Math.Abs(d.x)*2f>=s.x || Math.Abs(d.y)*2f>=s.y || Math.Abs(d.z)*2f>=s.z)
						continue;
					now.Add((a,b));
					if(touching.Contains((a,b)))
						continue;
					a.SendMessage("OnTriggerEnter",b.GetComponent<Collider>());
					b.SendMessage("OnTriggerEnter",a.GetComponent<Collider>());
				}
			touching=now;
		}

		private static void Load()
		{
			int index=pending;
			pending=-1;
			foreach(GameObject o in objects.ToArray())
				if(!o.Kept)
					Object.Destroy(o);
			Application.loadedLevel=index;
			Print("scene "+scenes[index].Key+" loaded");
			int first=objects.Count;
			building=true;
			scenes[index].Value();
			building=false;
			foreach(GameObject o in objects.Skip(first).ToArray())
				if(o.transform.parent==null)
					o.Wake();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		private string shown="";

		public string text
		{
			get{return shown;}
			set
			{
				shown=value;
				Engine.Print(gameObject.name+": "+value);
			}
		}
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
