/*
 * Tests drive the game the way a player at the terminal would, through Program.Build and
 * Program.Command. They read three things: the screen text those calls return, the console output
 * captured in the constructor (sounds, ads, leaderboard) and the saved PlayerPrefs. They also
 * search the scene for letters: the one active letter tagged "right" and the active ones tagged
 * "wrong". Each test saves the values it depends on before Build, because PlayerPrefs is one file
 * that carries over from test to test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the stand-in's one scene and PlayerPrefs file, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class GameTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so each test collects only its own sound, ad and
	/// leaderboard lines here; these lines never appear in the returned screens.
	/// </summary>
	readonly StringWriter printed=new StringWriter();

	public GameTests(){
		System.Console.SetOut(printed);
	}

	/// <summary>Starts a mode as the start does, with the given saved values first.</summary>
	static string Start(int mode,params (string key,int value)[] saved){
		// Saved before Build so the game reads them in its first frame; a key not saved here keeps
		// whatever an earlier test left.
		foreach(var (key,value) in saved)
			PlayerPrefs.SetInt(key,value);
		return Program.Build(mode);
	}

	static string Tap(GameObject letter){
		return Program.Command("tap "+letter.transform.position.x+" "+letter.transform.position.y);
	}

	static GameObject Different(){
		return GameObject.FindGameObjectWithTag("right");
	}

	static int Mirrored(){
		return Common().Count(g=>g.GetComponent<SpriteRenderer>().flipX);
	}

	static GameObject[] Common(){
		// The SpriteRenderer check drops the WrongTouchDetector, which carries the "wrong" tag
		// too.
		return GameObject.FindGameObjectsWithTag("wrong").Where(g=>g.GetComponent<SpriteRenderer>()!=null).ToArray();
	}

	[Fact]
	public void FirstRoundFindsTheDifferentLetter(){
		string screen=Start(0,("bestScoreEasy",0));
		Assert.Contains("timer: 0:30\nscore: 0\nbest: 0\n",screen);
		// 8 common letters plus the different one fill a 3 by 3 grid; after one find the grid is 4
		// by 4, giving 15 common letters in 4 rows.
		Assert.Equal(3,screen.Split('\n').Count(l=>l.StartsWith("y=")));
		Assert.Equal(8,Common().Length);

		screen=Tap(Different());
		Assert.Contains("score: 1\nbest: 1\n",screen);
		Assert.Equal(1,PlayerPrefs.GetInt("bestScoreEasy"));
		Assert.Contains("sound: tapRight",printed.ToString());
		Assert.Equal(4,screen.Split('\n').Count(l=>l.StartsWith("y=")));
		Assert.Equal(15,Common().Length);
	}

	[Fact]
	public void WrongTapEndsTheRoundAndTheAdCycleAlternates(){
		Start(0,("adCounter",0),("bestScoreEasy",0));
		Tap(Different());
		string screen=Tap(Common()[0]);
		Assert.Contains("notification: Wrong One!",screen);
		Assert.Contains("sound: tapWrong",printed.ToString());
		Assert.Contains("Leaderboard: posted 1",printed.ToString());
		Assert.Contains("score: 1\n",Tap(Different()));

		// 1.8 s is 36 frames, and the round is still running; 4 more frames bring a screen holding
		// only the game-over panel.
		screen=Program.Command("wait 1.8");
		Assert.Empty(Common());
		Assert.DoesNotContain("GAME OVER",screen);
		screen=Program.Command("wait 0.2");
		Assert.Equal("GAME OVER\nscore: 1\nbest: 1\n\n",screen);
		Assert.Contains("Ad: interstitial loaded",printed.ToString());
		// adCounter goes from 0 to 1 with an ad loaded; the next game over shows the ad and sets
		// the counter back to 0.
		Assert.Equal(1,PlayerPrefs.GetInt("adCounter"));

		Start(0);
		Tap(Common()[0]);
		Program.Command("wait 2");
		Assert.Contains("Ad: interstitial shown",printed.ToString());
		Assert.Equal(0,PlayerPrefs.GetInt("adCounter"));
	}

	[Fact]
	public void ClockRunsFromTheFirstFindAndTimeUpEndsTheRoundOnce(){
		Start(0,("adCounter",0));
		// The clock stays at 0:30 until the first find.
		Assert.Contains("timer: 0:30",Program.Command("wait 2"));
		Tap(Different());
		Assert.Contains("timer: 0:29",Program.Command("wait 1"));
		Assert.Contains("timer: 0:09",Program.Command("wait 20"));
		Tap(Different());
		string screen=Tap(Different());
		Assert.Contains("timer: 0:10\nscore: 3\n",screen);
		Assert.Contains("increment: + 1",screen);
		// 0.35 s is 7 frames, by which time the increment text has been hidden again.
		Assert.DoesNotContain("increment",Program.Command("wait 0.35"));

		screen=Program.Command("wait 11");
		Assert.Contains("timer: 0:00\n",screen);
		Assert.Contains("notification: Time's up!",screen);
		// Once time is up, a find no longer scores.
		Assert.Contains("score: 3\n",Tap(Different()));
		Assert.StartsWith("GAME OVER\nscore: 3\n",Program.Command("wait 5"));
		// The counter started at 0, so 1 means the game-over path ran just once.
		Assert.Equal(1,PlayerPrefs.GetInt("adCounter"));
	}

	[Fact]
	public void BestScoreIsSavedOnlyWhenBeaten(){
		Assert.Contains("best: 2\n",Start(0,("bestScoreEasy",2)));
		Assert.Contains("score: 1\nbest: 2\n",Tap(Different()));
		Tap(Different());
		Assert.Contains("score: 3\nbest: 3\n",Tap(Different()));
		Assert.Equal(3,PlayerPrefs.GetInt("bestScoreEasy"));
		Assert.Contains("best: 3\n",Start(0));
	}

	[Fact]
	public void PracticeHasNoClockAndSkipKeepsTheScore(){
		string screen=Start(2,("practiceScore",4));
		// The common letters plus the different one make side squared, as 63 + 1 = 64 gives side
		// 8; the camera size is side + 1.
		int side=(int)System.Math.Sqrt(Common().Length+1);
		Assert.InRange(side,7,14);
		Assert.Equal(side+1,Camera.main.orthographicSize);
		Assert.DoesNotContain("timer",screen);
		Assert.Contains("score: 4\n",screen);
		Assert.Contains("skip button\n",screen);

		Assert.Contains("score: 5\n",Tap(Different()));
		Assert.Equal(5,PlayerPrefs.GetInt("practiceScore"));
		Assert.Equal((int)System.Math.Sqrt(Common().Length+1)+1,Camera.main.orthographicSize);
		Assert.Contains("notification: Wrong One!",Tap(Common()[0]));
		Assert.DoesNotContain("Wrong One!",Program.Command("wait 1"));

		GameObject different=Different();
		Assert.Contains("score: 5\n",Program.Command("skip"));
		// The first argument is read before the assignment, so the old letter is compared with the
		// new one, and the variable then holds the new one.
		Assert.NotSame(different,different=Different());
		// A skip straight after a skip finds the button disabled and keeps the same letter; after
		// 0.5 s a skip works again.
		Assert.Contains("skip button (disabled)",Program.Command("skip"));
		Assert.Same(different,Different());
		Program.Command("wait 0.5");
		Program.Command("skip");
		Assert.NotSame(different,Different());
		Assert.Equal(5,PlayerPrefs.GetInt("practiceScore"));
	}

	[Fact]
	public void MediumGrowsTheGridAndMirrorsOneWrongLetterASecond(){
		Assert.Contains("padding: yellowPadding",Start(1,("bestScoreMedium",0)));
		// 63 + 1 = 64 letters make 8 by 8 with camera size 9; one find gives 80 + 1 = 81, which is
		// 9 by 9.
		Assert.Equal(63,Common().Length);
		Assert.Equal(9,Camera.main.orthographicSize);
		Tap(Different());
		Assert.Equal(80,Common().Length);
		Program.Command("wait 1.9");
		Assert.Equal(0,Mirrored());
		Program.Command("wait 1.2");
		Assert.InRange(Mirrored(),1,2);

		Tap(Different());
		Program.Command("wait 5.1");
		Assert.InRange(Mirrored(),3,4);
		Assert.Equal(2,PlayerPrefs.GetInt("bestScoreMedium"));
	}

	[Fact]
	public void HardTintsEachGridWithANewColour(){
		Color[] colours={new Color32(73,189,184,255),new Color32(60,140,60,255),new Color32(170,200,30,255),new Color32(225,0,30,255)};
		string[] paddings={"padding: bluePadding","padding: greenPadding","padding: yellowPadding","padding: redPadding"};
		string screen=Start(3,("bestScoreHard",0));
		int colour=-1;
		for(int find=0;find<4;find++){
			int last=colour;
			// Finds which padding the screen names; NotEqual checks that each grid's colour
			// differs from the previous one.
			colour=System.Array.FindIndex(paddings,screen.Contains);
			Assert.NotEqual(last,colour);
			Assert.All(Common(),g=>Assert.Equal(colours[colour],g.GetComponent<SpriteRenderer>().color));
			Tap(Different());
			screen=Program.Command("wait 0.05");
		}
		Assert.Equal(4,PlayerPrefs.GetInt("bestScoreHard"));
	}

	[Fact]
	public void MusicObjectOutlivesASceneReload(){
		Start(0);
		GameObject music=GameObject.FindGameObjectWithTag("music");
		Start(0);
		// Single requires exactly one active object tagged "music", and Same requires it to be the
		// one from the first Build.
		Assert.Same(music,Assert.Single(GameObject.FindGameObjectsWithTag("music")));
	}
}
