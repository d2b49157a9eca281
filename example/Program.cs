// The start: does the engine's part so the game plays from a terminal. It builds in code the scene
// that the Unity scene would hold, runs frames of a fixed length, hands the player's taps in and
// prints the screen as text. Commands, one a line: tap X Y, wait S, skip.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Seconds per simulated frame; "wait S" runs S divided by this, rounded, so wait 1 is 20
	/// frames.
	/// </summary>
	const float frame=0.05f;
	/// <summary>
	/// Set by Build and read by Command and Show, so Build must run before either of them.
	/// </summary>
	static GameObject HUDpanel,gameOverPanel,skipButton,topPadding;
	static Text[] hudTexts,gameOverTexts;
	static scriptGameManager manager;

	public static void Main(string[] args){
		// The optional first argument picks the mode (0 when absent); each input line is one
		// command, and its screen is printed after it.
		Console.Write(Build(args.Length>0?int.Parse(args[0]):0));
		string line;
		while((line=Console.ReadLine())!=null)
			Console.Write(Command(line));
	}

	/// <summary>Loads the scene anew in the given mode, runs its first frame and shows it.</summary>
	public static string Build(int mode){
		// Makes '.' the decimal mark, both for parsing tap and wait numbers and for the
		// coordinates Show prints.
		CultureInfo.CurrentCulture=CultureInfo.InvariantCulture;
		// Saved before any object exists, so a Start that reads "mode" in the first frame sees the
		// new value.
		PlayerPrefs.SetInt("mode",mode);
		// Clears every object not kept by DontDestroyOnLoad, so a second Build starts over instead
		// of adding a second game to the first.
		Application.LoadLevel(0);
		Screen.width=360;
		Screen.height=640;

		GameObject camera=new GameObject("Main Camera"){tag="MainCamera"};
		camera.transform.position=new Vector3(0,0,-10);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<scriptCameraRaycast>();
		scriptPlaySound sound=camera.AddComponent<scriptPlaySound>();
		new GameObject("Music"){tag="music"}.AddComponent<scriptBgMusic>();
		new GameObject("Ads").AddComponent<scriptAdManager>();
		new GameObject("Leaderboard").AddComponent<scriptLeaderboard>();
		GameObject wrongTouchDetector=new GameObject("WrongTouchDetector"){tag="wrong"};
		wrongTouchDetector.AddComponent<BoxCollider2D>();

		HUDpanel=new GameObject("HUDpanel");
		GameObject timerIncrement=new GameObject("increment");
		// Order matters: the manager's text fields are taken from these indexes below, and Show
		// prints the texts in this order.
		hudTexts=new[]{Label("timer"),Label("score"),Label("best"),Label("notification"),timerIncrement.AddComponent<Text>()};
		skipButton=new GameObject("skipButton");
		skipButton.AddComponent<Button>();
		topPadding=new GameObject("topPadding");
		topPadding.AddComponent<Image>();
		GameObject bottomPadding=new GameObject("bottomPadding");
		bottomPadding.AddComponent<Image>();
		GameObject scoreContainer=new GameObject("scoreContainer");
		scoreContainer.AddComponent<RectTransform>();
		gameOverPanel=new GameObject("gameOverPanel");
		gameOverTexts=new[]{Label("score"),Label("best")};

		GameObject handler=new GameObject("handler"){tag="handler"};
		scriptAlphabetSpawner spawner=handler.AddComponent<scriptAlphabetSpawner>();
		manager=handler.AddComponent<scriptGameManager>();
		scriptUIManager ui=handler.AddComponent<scriptUIManager>();
		handler.AddComponent<AudioSource>();

		// The inspector's part: every field is filled from the scene, private [SerializeField] ones too.
		GameObject gridHouse=new GameObject("GridHouse");
		// Even indexes become the wrong group (O, E, P) and odd ones the right group (Q, F, R), so
		// entry k of each group forms a pair such as O and Q.
		string[] pairs={"O","Q","E","F","P","R"};
		spawner.GridHouse=gridHouse;
		spawner.wrongLetterGroup=pairs.Where((l,i)=>i%2==0).Select(l=>Letter(l,"wrong")).ToArray();
		spawner.rightLetterGroup=pairs.Where((l,i)=>i%2==1).Select(l=>Letter(l,"right")).ToArray();
		Set(spawner,"wrongTouchGameObject",wrongTouchDetector);
		Set(manager,"GridHouse",gridHouse);
		Set(manager,"WrongTouchDetector",wrongTouchDetector);
		Set(manager,"scoreContainer",scoreContainer);
		Set(manager,"gameOverPanel",gameOverPanel);
		Set(manager,"HUDpanel",HUDpanel);
		foreach(string name in new[]{"timeContainer","myParticle","pauseButton"})
			Set(manager,name,new GameObject(name));
		foreach(string name in new[]{"redPadding","yellowPadding","bluePadding","greenPadding","yellowPauseButton","redPauseButton"})
			Set(manager,name,new Sprite{name=name});
		foreach(string name in new[]{"tapRight","tapWrong"}){
			AudioClip clip=new AudioClip{name=name};
			Set(manager,name,clip);
			Set(sound,name,clip);
		}
		manager.timerText=hudTexts[0];
		manager.scoreText=hudTexts[1];
		manager.bestScoreText=hudTexts[2];
		manager.notification=hudTexts[3];
		manager.timerIncrementText=hudTexts[4];
		manager.timerIncrement=timerIncrement;
		manager.skipButton=skipButton;
		manager.topPadding=topPadding;
		manager.bottomPadding=bottomPadding;
		ui.gameOverScoreText=gameOverTexts[0];
		ui.gameOverBestScoreText=gameOverTexts[1];

		// The first frame starts every behaviour on an active object and then updates it, so the
		// first screen already shows a grid.
		Engine.Frame(frame);
		return Show();
	}

	/// <summary>Runs one command and shows the screen after it.</summary>
	public static string Command(string line){
		string[] words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
		if(words.Length==3 && words[0]=="tap"){
			// The touch screen: the world point turned into pixels through the camera.
			Camera camera=Camera.main;
			// Read on every tap because the game can resize the camera; a size of 5 with a height
			// of 640 gives 64 pixels a unit.
			float pixelsPerUnit=Screen.height/(2*camera.orthographicSize);
			Vector3 centre=camera.transform.position;
			// Inverse of Camera.ScreenToWorldPoint: with the camera at the origin and 64 pixels a
			// unit, tap 1 2 becomes pixel (244, 448). The next frame sees the tap, and that frame
			// also clears it.
			Input.Tap(new Vector3(Screen.width/2f+(float.Parse(words[1])-centre.x)*pixelsPerUnit,Screen.height/2f+(float.Parse(words[2])-centre.y)*pixelsPerUnit,0));
			Engine.Frame(frame);
		}
		else if(words.Length==2 && words[0]=="wait"){
			// A wait of zero or less runs no frame but still shows the screen.
			for(int i=(int)Math.Round(float.Parse(words[1])/frame);i>0;i--)
				Engine.Frame(frame);
		}
		else if(words.Length==1 && words[0]=="skip"){
			// A skip on a hidden or disabled button does nothing except pass one frame.
			if(skipButton.activeSelf && skipButton.GetComponent<Button>().interactable)
				manager.Skip();
			Engine.Frame(frame);
		}
		else
			return "commands: tap X Y, wait S, skip\n";
		return Show();
	}

	static string Show(){
		StringBuilder screen=new StringBuilder();
		if(HUDpanel.activeSelf){
			foreach(Text text in hudTexts)
				if(text.enabled && text.gameObject.activeSelf)
					screen.AppendLine(text.gameObject.name+": "+text.text);
			Sprite padding=topPadding.GetComponent<Image>().overrideSprite;
			if(padding!=null)
				screen.AppendLine("padding: "+padding.name);
			if(skipButton.activeSelf)
				screen.AppendLine("skip button"+(skipButton.GetComponent<Button>().interactable?"":" (disabled)"));
		}
		if(gameOverPanel.activeSelf){
			screen.AppendLine("GAME OVER");
			foreach(Text text in gameOverTexts)
				screen.AppendLine(text.gameObject.name+": "+text.text);
		}
		// Tag search passes over inactive objects, which keeps the letter prefabs out; the
		// SpriteRenderer check drops the WrongTouchDetector.
		var letters=GameObject.FindGameObjectsWithTag("wrong").Concat(GameObject.FindGameObjectsWithTag("right")).Where(g=>g.GetComponent<SpriteRenderer>()!=null);
		// Rows are grouped by exact y, top row first; each line gives the row's y, the x of its
		// leftmost letter and the names from left to right, with a mirrored letter in lower case.
		foreach(var row in letters.GroupBy(g=>g.transform.position.y).OrderByDescending(r=>r.Key)){
			var cells=row.OrderBy(g=>g.transform.position.x).ToList();
			screen.AppendLine("y="+row.Key+" x="+cells[0].transform.position.x+": "+string.Join(" ",cells.Select(g=>g.GetComponent<SpriteRenderer>().flipX?g.name.ToLower():g.name)));
		}
		// The blank line closes each screen; the tests match text that ends with it.
		return screen.AppendLine().ToString();
	}

	static Text Label(string name){
		return new GameObject(name).AddComponent<Text>();
	}

	/// <summary>A letter prefab, kept inactive; its art is its name.</summary>
	static GameObject Letter(string name,string tag){
		// Kept inactive, so tag searches and the frame loop skip it; only wrong letters get the
		// mirroring script.
		GameObject letter=new GameObject(name){tag=tag};
		letter.AddComponent<SpriteRenderer>();
		letter.AddComponent<BoxCollider2D>();
		letter.AddComponent<scriptAlphabets>();
		if(tag=="wrong")
			letter.AddComponent<scriptWrongAlphabetsExpertMode>();
		letter.SetActive(false);
		return letter;
	}

	static void Set(object target,string field,object value){
		// Looks up an instance field, public or private, on the object's own type; a name that
		// matches nothing makes GetField return null, and the call then throws.
		target.GetType().GetField(field,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic).SetValue(target,value);
	}
}
