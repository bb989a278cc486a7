/*
 * Drives the bike selection screen. It also handles optional Facebook login and a consumer survey
 * post. The component stays disabled until the Facebook SDK finishes init, so arrow and space keys
 * do nothing before then. After login, the profile fields are copied into fields that id_consumer
 * later sends. Bike arrays are cycled over four slots, and SwitchScene loads "Demo" asynchronously
 * behind a progress bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NativeDialogModes;

public class UIm : MonoBehaviour
{
	public UnityEngine.UI.Text text;
	public GameObject fb;
	public GoogleAnalyticsV3 analytics;

	private int bikeindext=0;
	private int bikeindex=0;

	public RectTransform LoadingSliderPanel;
	public UnityEngine.UI.Slider LoadingSliderProgressBar;

	public GameObject[] bikes;
	public GameObject[] bikesdetails;
	public AudioSource audio;
	public AudioClip clicksnd;
	public AudioClip playsnd;
	public UnityEngine.UI.Text infotext;
	public float dt;

	private AsyncOperation async;
	
	void Awake()
	{
		// Disabling the component stops Update polling the keys until SetInit turns it back on.
		enabled=false;
		analytics.LogScreen("app opened");
		addinfo("b init");
		FB.Init(SetInit,OnHideUnity, null);
		addinfo("a init");
	}

	private void addinfo(string s)
	{
		// Adds one debug line per call to the on-screen text, so the text keeps growing.
		infotext.text=infotext.text+s+"\n";
	}

	void Start()
	{
	}
	
	private void SetInit()
	{
		addinfo("SetInit");
		enabled=true;
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		addinfo("OnHideUnity "+(isGameShown?"yes":" no"));
		if (!isGameShown)
		{
			// pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}
	
	private string fbname=string.Empty,fbid=string.Empty,fbemail=string.Empty,fball=string.Empty;
	
	public UnityEngine.UI.Text popuptext;
	public GameObject popup;
	
	public GameObject is_consumer_view;
	public GameObject how_to_play;
	public GameObject how_to_play_app;
	
	private void isfblin()
	{
		addinfo("isfblin");
		FB.API("/me?fields=id,name,email", Facebook.HttpMethod.GET, APICallback);
		addinfo("a isfblin");
	}
	
	public void fbin()
	{
		addinfo("fbin");
		if(FB.IsLoggedIn)
		{
			addinfo("Already logged in");
			isfblin();
		}
		else
		{
			addinfo("not already in");
			// On return, LoginCallback checks FB.IsLoggedIn rather than the result text to decide
			// between fetching the profile and the offline popup.
			FB.Login("email,publish_actions",LoginCallback);
		}
		addinfo("a fbin");
	}
	
	private void LoginCallback(FBResult result)
	{
		addinfo("LoginCallback "+result.Text);
		
		if(FB.IsLoggedIn)
		{
			isfblin();
		}
		else
		{
			popuptext.text="No Internet Connection, please try again";
			popup.SetActive(true);
		}
	}
	
	private void APICallback(FBResult result)
	{
		addinfo("APICallback");
		if(result.Error!=null)
		{
			addinfo("error "+result.Error);
			popuptext.text="No Internet Connection,\nCan not connect to Facebook.	";
			popup.SetActive(true);
			return;
		}
		// A missing key leaves that field as it was, so a missing email leaves it empty.
		var dict=Facebook.MiniJSON.Json.Deserialize(result.Text) as IDictionary;
		
		if(dict.Contains("name")){
			fbname=dict["name"].ToString();
		}
		if(dict.Contains("email")){
			fbemail=dict["email"].ToString();
		}
		if(dict.Contains("id")){
			fbid=dict["id"].ToString();
		}
		// The id is written even when the response had no id, which may leave an empty string.
		Main.uid=fbid;
		fball=result.Text;
		
		addinfo("all "+fball);
		
		fb.SetActive(false);
	}
	
	public void object_close(GameObject o)
	{
		o.SetActive(false);
	}
	
	private string isconsumer=string.Empty;
	public void id_consumer(bool isit)
	{
		isconsumer=isit?"true":"false";
		
		// Sends the stored profile fields, the raw response and the yes/no answer as one form
		// post.
		WWWForm form=new WWWForm();
		form.AddField ("name",fbname);
		form.AddField ("email",fbemail);
		form.AddField ("id",fbid);
		form.AddField ("iscustomer",isconsumer);
		form.AddField ("all",fball);
		form.AddField ("device","mobile");
		
		WWW www=new WWW("https://survey-server.example/isconsumer.php",form);
		StartCoroutine(WaitForRequest(www));

	}
	
	public void show_link(string s)
	{
		Application.OpenURL(s);
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www; // Wait until the download is done

		// check for errors
		if (www.error == null && www.text=="Entered data successfully")
		{
			is_consumer_view.SetActive(false);
			// The analytics value is 1 for consumers and 0 otherwise.
			analytics.LogEvent ("FB","logged","is_customer",isconsumer=="true"?1:0);
		} 
		else 
		{
			Debug.Log("WWW Error: "+ www.error);
			popuptext.text="Hey can not contact our servers\nmay be your connection is offline, try again";
			popup.SetActive(true);
		}    
	}
	
	public void how_to_play_show(bool show)
	{
		how_to_play_app.SetActive(show);
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			OnUIRightClick();
		}
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{

			OnUILeftClick();
		}
		if(Input.GetKeyDown(KeyCode.Space))
		{
			SwitchScene();
		}
	}
	public void OnUIRightClick()
	{

		bikes[bikeindext].SetActive(false);
		bikesdetails[bikeindext].SetActive(false);
		bikeindext++;
		// bikeindext wraps over 0 to 3, so a right press at 3 goes to 0. The bike arrays therefore
		// need at least four entries.
		if(bikeindext>3)
		{
			bikeindext=0;
		}
	
		// bikeindex keeps the slot that is shown, and the next left press hides that slot.
		bikeindex=Mathf.Abs(bikeindext % bikes.Length);
		bikes[bikeindext].SetActive(true);
		bikesdetails[bikeindext].SetActive(true);
		Main.CURRENT_BIKE_INDEX=bikeindext;
		if(bikeindext==3)
		{
			// Slot 3 reports bike 1 to Main, so two display slots share one playable bike.
			Main.CURRENT_BIKE_INDEX=1;
		}
		audio.PlayOneShot(clicksnd);
	}

	public void OnUILeftClick()
	{
		bikes[bikeindex].SetActive(false);
		bikesdetails[bikeindex].SetActive(false);
		bikeindext--;		
		if(bikeindext<0)
		{
			// A left press at 0 wraps to slot 3.
			bikeindext=3;
		}
	
		bikeindex=Mathf.Abs(bikeindext % bikes.Length);
		bikes[bikeindext].SetActive(true);
		bikesdetails[bikeindext].SetActive(true);
		Main.CURRENT_BIKE_INDEX=bikeindext;
		if(bikeindext==3)
		{
			Main.CURRENT_BIKE_INDEX=1;
		}
		audio.PlayOneShot(clicksnd);
	}
	
		
	public void SwitchScene()
	{
		LoadingSliderPanel.gameObject.SetActive(true);
		audio.PlayOneShot(playsnd);
		StartCoroutine(LoadALevel("Demo"));	
	}
	
	IEnumerator WaitAndLoadScene()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(1);

		
	}
    IEnumerator LoadALevel(string levelName)
    {
        // Each frame copies the load progress to the slider until the operation finishes and the
        // new scene replaces this one.
        async = Application.LoadLevelAsync(levelName);
        while (!async.isDone)
        {
            //async.progress will tell you the progress of the scene load operation
            LoadingSliderProgressBar.value = async.progress;
            yield return null;
        }
    }
}
