using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the stand-in's one scene and PlayerPrefs file, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class GameTests {

	readonly StringWriter printed=new StringWriter();

	public GameTests(){
		System.Console.SetOut(printed);
	}

	/// <summary>Starts a mode as the start does, with the given saved values first.</summary>
	static string Start(int mode,params (string key,int value)[] saved){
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

	static GameObject[] Common(){
		return GameObject.FindGameObjectsWithTag("wrong").Where(g=>g.GetComponent<SpriteRenderer>()!=null).ToArray();
	}

	[Fact]
	public void FirstRoundFindsTheDifferentLetter(){
		string screen=Start(0,("bestScoreEasy",0));
		Assert.Contains("timer: 0:30\nscore: 0\nbest: 0\n",screen);
		Assert.Equal(3,screen.Split('\n').Count(l=>l.StartsWith("y=")));
		Assert.Equal(8,Common().Length);

		screen=Tap(Different());
		Assert.Contains("score: 1\nbest: 1\n",screen);
		Assert.Equal(1,PlayerPrefs.GetInt("bestScoreEasy"));
		Assert.Contains("sound: tapRight",printed.ToString());
		Assert.Equal(4,screen.Split('\n').Count(l=>l.StartsWith("y=")));
		Assert.Equal(15,Common().Length);
	}
}
