/*
 * Drives the game through xUnit without a screen: each test calls Open to destroy each object in
 * Engine.objects, reset the shared statics and load the menu scene, and with run the run scene
 * too. It then steps the engine with Frames, or with Until when another thread must finish, and
 * asserts on components fetched by object name. The Facebook test answers the stub's console
 * prompt through Console.SetIn, and the survey tests point the game at a local port through
 * WWW_SERVER, served by SurveyServer or left unanswered.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The scripts share statics (Main.instance, SoundManager.instance, the engine's scene): one class, run one at a time.
public class GameTests
{
	static GameTests()
	{
		Scenes.Register();
	}

	// The game as the start joins it: the menu, and with run, the run after it.
	static void Open(bool run)
	{
		foreach(GameObject o in Engine.objects.ToArray())
			UnityEngine.Object.Destroy(o);
		// Statics outlive the destroyed objects, so the sound singleton, bike index and time scale
		// are set back by hand; the tests rely on starting at index 0 and timeScale 1.
		SoundManager.instance=null;
		Main.CURRENT_BIKE_INDEX=0;
		Time.timeScale=1f;
		Application.LoadLevel(0);
		Frames(2);
		if(run)
		{
			Application.LoadLevel(1);
			Engine.Frame();
		}
	}

	static void Frames(int count)
	{
		for(int i=0;i<count;i++)
			Engine.Frame();
	}

	static void Until(Func<bool> done)
	{
		// Steps at most 500 frames, 10 ms apart so other threads such as SurveyServer's can
		// progress, about five seconds in all; the last check fails the test if the condition
		// never held.
		for(int i=0;i<500 && !done();i++)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Binding port 0 lets the system pick a free loopback port, which is read and released for the
	/// caller.
	/// </summary>
	static int FreePort()
	{
		TcpListener l=new TcpListener(IPAddress.Loopback,0);
		l.Start();
		int port=((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	[Fact]
	public void MenuClicksSlideTheCameraBetweenBikesAndPlayLoadsTheRun()
	{
		Open(false);
		Menu menu=Get<Menu>("Menu");
		menu.gameObject.SendMessage("OnUILeftClick");
		menu.gameObject.SendMessage("OnUILeftClick");
		// Two left clicks take the bike from 0 to 2, and 40 frames let the camera settle; x of 8,
		// then 4 after one right click, puts the bikes 4 units apart.
		Frames(40);
		Assert.Equal(2,Main.CURRENT_BIKE_INDEX);
		Assert.Equal(8f,menu.cameraPivot.position.x,3);
		menu.gameObject.SendMessage("OnUIRightClick");
		Frames(40);
		Assert.Equal(1,Main.CURRENT_BIKE_INDEX);
		Assert.Equal(4f,menu.cameraPivot.position.x,3);

		menu.gameObject.SendMessage("SwitchScene");
		// The run is expected to load after more than 13 but at most 16 frames from SwitchScene.
		Frames(13);
		Assert.Equal(0,Application.loadedLevel);
		Frames(3);
		Assert.Equal(1,Application.loadedLevel);
	}

	[Fact]
	public void ArrowKeysWrapRoundTheBikesAndSpaceLoadsTheRun()
	{
		Open(false);
		UIm ui=Get<UIm>("UIm");
		int[] chosen=new int[5];
		for(int i=0;i<5;i++)
		{
			Engine.Press(KeyCode.RightArrow);
			Engine.Frame();
			chosen[i]=Main.CURRENT_BIKE_INDEX;
		}
		Assert.Equal(new[]{1,2,1,0,1},chosen);
		Assert.True(ui.bikes[1].activeSelf && ui.bikesdetails[1].activeSelf);
		Assert.False(ui.bikes[0].activeSelf || ui.bikesdetails[0].activeSelf);
		Engine.Press(KeyCode.LeftArrow);
		Engine.Frame();
		Engine.Press(KeyCode.LeftArrow);
		Engine.Frame();
		Assert.Equal(1,Main.CURRENT_BIKE_INDEX);
		Assert.True(ui.bikes[3].activeSelf);
		Assert.Equal(1,ui.bikes.Count(b=>b.activeSelf));

		Engine.Press(KeyCode.Space);
		Frames(2);
		Assert.True(ui.LoadingSliderPanel.gameObject.activeSelf);
		Assert.True(ui.LoadingSliderProgressBar.value>0f);
		Frames(3);
		Assert.Equal(1,Application.loadedLevel);
	}

	[Fact]
	public void MenuMusicPlaysAndOneSoundManagerOutlivesTheScenes()
	{
		Open(false);
		SoundManager first=SoundManager.instance;
		Assert.True(first.menuaudio.isPlaying);
		// The same manager must switch from menu to gameplay music, and back at the menu it must
		// still be the instance and the only SoundManager.
		Application.LoadLevel(1);
		Frames(2);
		Assert.False(first.menuaudio.isPlaying);
		Assert.True(first.gameplaybackground.isPlaying);
		Application.LoadLevel(0);
		Frames(2);
		Assert.Same(first,SoundManager.instance);
		Assert.Single(Engine.objects,o=>o.GetComponent<SoundManager>()!=null);
		Assert.True(first.menuaudio.isPlaying);
	}

	[Fact]
	public void MusicOffMutesTheSourcesAndSilencesButtons()
	{
		Open(false);
		SoundManager sound=SoundManager.instance;
		// Setting PlayMusic mutes the sources at once, so a button tap plays nothing until music
		// is back on.
		sound.PlayMusic=false;
		Assert.True(sound.menuaudio.mute && sound.tapSource.mute && sound.crashSource.mute);
		Get<Menu>("Menu").OnUIRightClick();
		Assert.False(sound.tapSource.isPlaying);
		sound.PlayMusic=true;
		Assert.False(sound.menuaudio.mute || sound.tapSource.mute);
		Get<Menu>("Menu").OnUIRightClick();
		Assert.True(sound.tapSource.isPlaying);
	}

	[Fact]
	public void TheRunShowsTheChosenBikeCountsDownAndIsLostAtZero()
	{
		Open(false);
		Main.CURRENT_BIKE_INDEX=2;
		Application.LoadLevel(1);
		Frames(31);
		Main main=Main.instance;
		Assert.Equal(new[]{false,false,true,false},main.bikes.Select(b=>b.activeSelf));
		Assert.Equal(59f,main.timer,2);
		Assert.Equal(1f,main.score,2);
		// 0.1 is three frames at the 1/30 a frame the bonus test also assumes; the fourth frame
		// passes zero, and the timer must stop at exactly 0 with the run lost.
		main.timer=0.1f;
		Frames(4);
		Assert.Equal(GAMEMODE.GAMELOOSE,main.gamemode);
		Assert.Equal(0f,main.timer);
		Assert.False(SoundManager.instance.gameplaybackground.isPlaying);
	}

	[Fact]
	public void ObstaclesComeOnWhileRunningAndAPlainOneCrashesTheBike()
	{
		Open(true);
		Obstacle barrier=Get<Obstacle>("Barrier");
		float z=barrier.transform.position.z;
		Engine.Frame();
		// One frame brings the barrier 8/30 nearer, 8 units a second at 1/30 s a frame; once
		// crashing it must stay put.
		Assert.Equal(z-8f/30f,barrier.transform.position.z,3);
		Until(()=>Main.instance.gamemode==GAMEMODE.CRASHING);
		Assert.True(barrier.ishit);
		Assert.True(SoundManager.instance.crashSource.isPlaying);
		z=barrier.transform.position.z;
		Frames(10);
		Assert.Equal(z,barrier.transform.position.z);
	}

	[Fact]
	public void BonusItemsHideUntilTheTyreIsBoughtThenBoostAndSpinAway()
	{
		Open(true);
		Main main=Main.instance;
		GameObject player=GameObject.Find("Player");
		Assert.False(GameObject.Find("x2").activeSelf);
		main.tyrenotbought=0;
		// Activating the item and putting it on the player lets a single frame register the
		// pickup.
		void Pick(string name)
		{
			GameObject item=GameObject.Find(name);
			item.SetActive(true);
			item.transform.position=player.transform.position;
			Engine.Frame();
		}
		Pick("x2");
		Assert.Equal(2f,main.multiplier);
		Pick("x3");
		Assert.Equal(3f,main.multiplier);
		float timer=main.timer;
		Pick("Time");
		Assert.Equal(timer+10f-1f/30f,main.timer,3);
		Frames(20);
		Transform x2=GameObject.Find("x2").transform;
		Assert.True(x2.position.y>0.5f);
		Assert.NotEqual(0f,x2.rotation.eulerAngles.y);
		Assert.Equal(GAMEMODE.RUNING,main.gamemode);
	}

	[Fact]
	public void APotholeSkidsTheBikeOnlyWhileRunning()
	{
		Open(true);
		Main main=Main.instance;
		Frames(90);
		Assert.Equal(GAMEMODE.RUNING,main.gamemode);
		// 90 frames at 1/30 take 3 seconds off 60; the further 2 is what the test expects the
		// pothole to cost while running.
		Assert.Equal(60f-3f-2f,main.timer,1);

		// Driving over the piece while crashing, by moving it from z 10 to 0, must change neither
		// mode nor timer.
		main.gamemode=GAMEMODE.CRASHING;
		float timer=main.timer;
		GameObject.Find("RoadPiece").transform.position=new Vector3(0f,0f,10f);
		Engine.Frame();
		GameObject.Find("RoadPiece").transform.position=Vector3.zero;
		Engine.Frame();
		Assert.Equal(GAMEMODE.CRASHING,main.gamemode);
		Assert.Equal(timer,main.timer);
	}

	[Fact]
	public void ObstacleSetTakesItsLengthFromChildMeshesAndPlacesItsObstacles()
	{
		Open(true);
		ObstacleSetProperty set=Get<ObstacleSetProperty>("ObstacleSet1");
		Assert.Equal(40.5f,set.length);
		set.InitObstaclePosition(2f);
		Assert.Equal(5,set.obstacles.Count);
		Assert.Equal(10f+8f,GameObject.Find("RoadPiece").transform.position.z,3);
		Assert.Equal(40f+16f,GameObject.Find("Barrier").transform.position.z,3);

		// Its own mesh counts once, at its own origin, wherever the set stands under its parent;
		// the farthest child mesh is now the Barrier's, at 56.
		set.transform.parent=new GameObject("Road").transform;
		set.transform.localPosition=new Vector3(0f,0f,100f);
		set.gameObject.AddComponent<MeshFilter>().sharedMesh=new Mesh{bounds=new Bounds(Vector3.zero,new Vector3(1f,1f,1f))};
		set.RecalculateBounds();
		// The unit mesh centred on the set reaches only 0.5, and the local z of 100 is not added,
		// so the maximum stays 56.5.
		Assert.Equal(56.5f,set.bounds.max.z);
	}

	[Fact]
	public void BackdropTakesTheCameraHeightAndScreenAspect()
	{
		Open(true);
		Vector3 scale=GameObject.Find("Backdrop").transform.localScale;
		Assert.Equal(10f*1280f/720f,scale.x,3);
		Assert.Equal(10f,scale.y);
	}

	[Fact]
	public void FacebookSignInFillsTheAccountAndACancelShowsThePopup()
	{
		Open(false);
		UIm ui=Get<UIm>("UIm");
		// The blank first line cancels the first sign-in, which shows the popup; the second fbin
		// reads the account.
		Console.SetIn(new StringReader("\nAnn Lee, ann@example.com\n"));
		ui.fbin();
		Assert.True(ui.popup.activeSelf);
		Assert.Equal("No Internet Connection, please try again",ui.popuptext.text);
		Assert.True(ui.fb.activeSelf);

		ui.fbin();
		Assert.False(ui.fb.activeSelf);
		Assert.NotEmpty(Main.uid);
		Assert.Contains("\"id\":\""+Main.uid+"\",\"name\":\"Ann Lee\",\"email\":\"ann@example.com\"",ui.infotext.text);
		// The stub's Login hides the game before its prompt and shows it after, and both calls
		// must appear in that order.
		Assert.Contains("OnHideUnity  no\nOnHideUnity yes",ui.infotext.text);
		Assert.Equal(1f,Time.timeScale);
	}

	[Fact]
	public void SurveyAnswerReachesTheServer()
	{
		int port=FreePort();
		SurveyServer server=new SurveyServer(port);
		Task.Run(server.Serve);
		Environment.SetEnvironmentVariable("WWW_SERVER","http://127.0.0.1:"+port);
		Open(false);
		GameObject.Find("UIm").SendMessage("id_consumer",true);
		Until(()=>!GameObject.Find("SurveyView").activeSelf);
		Assert.Contains("iscustomer=true",Assert.Single(server.entries));
		Assert.False(GameObject.Find("Popup").activeSelf);
	}

	[Fact]
	public void SurveyWithNoServerShowsThePopup()
	{
		// With nothing listening on the freed port the request fails, so the popup must show and
		// the survey stay open.
		Environment.SetEnvironmentVariable("WWW_SERVER","http://127.0.0.1:"+FreePort());
		Open(false);
		GameObject.Find("UIm").SendMessage("id_consumer",false);
		Until(()=>GameObject.Find("Popup").activeSelf);
		Assert.StartsWith("Hey can not contact our servers",Get<UnityEngine.UI.Text>("PopupText").text);
		Assert.True(GameObject.Find("SurveyView").activeSelf);
	}
}
