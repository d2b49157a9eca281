// A plain stand-in for the UnityEngine members that the scripts call, so they build and run
// outside Unity: it is not Unity. One scene of GameObjects, frames run by Engine.Frame, taps handed
// in by Input.Tap; art is a name, a sound is a printed line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class HideInInspector : Attribute {}
	public class SerializeField : Attribute {}

	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original,Vector3 position,Quaternion rotation){
			// Unlike Unity, the copy keeps the name without "(Clone)" and is active even when the
			// original is not; components are member-wise copies, so their reference fields stay
			// shared.
			GameObject copy=new GameObject(original.name){tag=original.tag};
			copy.transform.position=position;
			foreach(Component c in original.components)
				copy.Add(c.CopyTo(copy));
			return copy;
		}

		public static void Destroy(Object obj,float t=0){
			// Only a GameObject is removed here; Unity's Destroy also removes a component passed
			// to it.
			Engine.destroys.Add((obj as GameObject,Engine.time+t));
		}

		public static void DontDestroyOnLoad(Object obj){
			((GameObject)obj).kept=true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene=new List<GameObject>();
		internal List<Component> components=new List<Component>();
		internal bool kept;
		public string tag="Untagged";
		public Transform transform;
		public bool activeSelf{get;private set;}=true;

		public GameObject(string name){
			this.name=name;
			transform=new Transform{gameObject=this};
			scene.Add(this);
		}

		public void SetActive(bool value){activeSelf=value;}

		public T GetComponent<T>(){return components.OfType<T>().FirstOrDefault();}

		public T AddComponent<T>() where T:Component,new(){
			return (T)Add(new T{gameObject=this});
		}

		internal Component Add(Component c){
			components.Add(c);
			if(c is MonoBehaviour b)
				Engine.behaviours.Add(b);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			// A tag that was never defined gives an empty array here, unlike Unity, which throws.
			return scene.Where(g=>g.activeSelf && g.tag==tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform{get{return gameObject.transform;}}
		public T GetComponent<T>(){return gameObject.GetComponent<T>();}

		internal Component CopyTo(GameObject owner){
			Component c=(Component)MemberwiseClone();
			c.gameObject=owner;
			if(c is MonoBehaviour b)
				b.started=false;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		Transform parent;
		/// <summary>
		/// The parent is only stored: unlike Unity, it moves nothing and has no effect on a child's
		/// active state.
		/// </summary>
		public void SetParent(Transform p){parent=p;}
	}

	public class Behaviour : Component {
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName,float time){
			InvokeRepeating(methodName,time,0);
		}

		public void InvokeRepeating(string methodName,float time,float repeatRate){
			Engine.invokes.Add((this,methodName,Engine.time+time,repeatRate,Engine.calls++));
		}

		public void CancelInvoke(string methodName){
			Engine.invokes.RemoveAll(i=>i.target==this && i.method==methodName);
		}

		public static void print(object message){Console.WriteLine(message);}
	}

	/// <summary>The player loop: the start calls Frame once a frame.</summary>
	public static class Engine {
		internal static double time;
		internal static long calls;
		internal static List<MonoBehaviour> behaviours=new List<MonoBehaviour>();
		internal static List<(MonoBehaviour target,string method,double due,float repeat,long order)> invokes=new();
		internal static List<(GameObject obj,double due)> destroys=new();

		public static void Frame(float seconds){
			time+=seconds;
			for(int i=0;i<behaviours.Count;i++){
				MonoBehaviour b=behaviours[i];
				if(!b.started && b.gameObject.activeSelf){
					b.started=true;
					Call(b,"Start");
				}
			}
			for(int i=0;i<behaviours.Count;i++){
				MonoBehaviour b=behaviours[i];
				if(b.started && b.enabled && b.gameObject.activeSelf)
					Call(b,"Update");
			}
			while(invokes.Any(i=>i.due<=time)){
				var next=invokes.Where(i=>i.due<=time).MinBy(i=>(i.due,i.order));
				invokes.Remove(next);
				if(next.repeat>0)
					invokes.Add((next.target,next.method,next.due+next.repeat,next.repeat,calls++));
				Call(next.target,next.method);
			}
			foreach(var d in destroys.Where(d=>d.due<=time).ToList()){
				destroys.Remove(d);
				Remove(d.obj);
			}
			Input.down=false;
		}

		internal static void Remove(GameObject g){
			GameObject.scene.Remove(g);
			behaviours.RemoveAll(b=>b.gameObject==g);
			invokes.RemoveAll(i=>i.target.gameObject==g);
		}

		static void Call(MonoBehaviour b,string method){
			try{
				b.GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)?.Invoke(b,null);
			}
			catch(TargetInvocationException e){
				Console.WriteLine(e.InnerException.GetType().Name+": "+e.InnerException.Message);
			}
		}
	}

	public struct Vector2 {
		public float x,y;
		public static Vector2 zero=new Vector2(0,0);
		public Vector2(float x,float y){this.x=x;this.y=y;}
		public static implicit operator Vector2(Vector3 v){return new Vector2(v.x,v.y);}
	}

	public struct Vector3 {
		public float x,y,z;
		public Vector3(float x,float y,float z){this.x=x;this.y=y;this.z=z;}
	}

	public struct Quaternion {
		public static Quaternion identity=new Quaternion();
	}

	public struct Color {
		public float r,g,b,a;
		public static Color black=new Color(0,0,0,1);
		public Color(float r,float g,float b,float a){this.r=r;this.g=g;this.b=b;this.a=a;}
	}

	public struct Color32 {
		public byte r,g,b,a;
		public Color32(byte r,byte g,byte b,byte a){this.r=r;this.g=g;this.b=b;this.a=a;}
		public static implicit operator Color(Color32 c){return new Color(c.r/255f,c.g/255f,c.b/255f,c.a/255f);}
	}

	public class Sprite : Object {}
	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip){Console.WriteLine("sound: "+clip.name);}
	}

	public class SpriteRenderer : Component {
		public Color color;
		public bool flipX;
	}

	public class BoxCollider2D : Behaviour {
		public Vector2 size=new Vector2(1,1);
	}

	public class RectTransform : Component {
		public Vector2 anchoredPosition;
	}

	public class Camera : Behaviour {
		public float orthographicSize=5;
		public static Camera main{get{return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();}}

		/// <summary>The screen's centre shows the camera's position; the screen's height spans
		/// twice orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p){
			float unit=2*orthographicSize/Screen.height;
			Vector3 c=transform.position;
			return new Vector3(c.x+(p.x-Screen.width/2f)*unit,c.y+(p.y-Screen.height/2f)*unit,c.z+p.z);
		}
	}

	public static class Screen {
		public static int width,height;
	}

	public static class Input {
		internal static bool down;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button){return button==0 && down;}

		/// <summary>The touch screen: a tap at these pixels, seen in the next frame only.</summary>
		public static void Tap(Vector3 pixels){
			mousePosition=pixels;
			down=true;
		}
	}

	public struct RaycastHit2D {
		public BoxCollider2D collider;
		public static implicit operator bool(RaycastHit2D hit){return hit.collider!=null;}
	}

	public static class Physics2D {
		/// <summary>The box of an active object that holds the point; the smallest z wins, and
		/// at equal z the one created last.</summary>
		public static RaycastHit2D Raycast(Vector2 origin,Vector2 direction){
			RaycastHit2D hit=new RaycastHit2D();
			foreach(GameObject g in GameObject.scene){
				BoxCollider2D box=g.GetComponent<BoxCollider2D>();
				Vector3 p=g.transform.position;
				if(g.activeSelf && box!=null && Math.Abs(origin.x-p.x)<=box.size.x/2 && Math.Abs(origin.y-p.y)<=box.size.y/2
					&& (!hit || p.z<=hit.collider.transform.position.z))
					hit.collider=box;
			}
			return hit;
		}
	}

	public static class PlayerPrefs {
		const string file="PlayerPrefs.txt";
		static Dictionary<string,int> prefs;

		public static int GetInt(string key,int defaultValue=0){
			Load();
			return prefs.TryGetValue(key,out int value)?value:defaultValue;
		}

		public static void SetInt(string key,int value){
			Load();
			prefs[key]=value;
			// Each SetInt rewrites the file at once, unlike Unity, which keeps changes in memory
			// until Save or quit.
			File.WriteAllLines(file,prefs.Select(p=>p.Key+"="+p.Value));
		}

		static void Load(){
			if(prefs==null)
				prefs=File.Exists(file)?File.ReadAllLines(file).Select(l=>l.Split('=')).ToDictionary(l=>l[0],l=>int.Parse(l[1])):new Dictionary<string,int>();
		}
	}

	public static class Random {
		static System.Random random=new System.Random();

		/// <summary>Excludes max.</summary>
		public static int Range(int min,int max){return min<max?random.Next(min,max):min;}

		/// <summary>Includes max.</summary>
		public static float Range(float min,float max){return min+(max-min)*random.Next(0x1000001)/0x1000000;}
	}

	public static class Application {
		public static int targetFrameRate;

		/// <summary>Unloads the scene: every object that DontDestroyOnLoad did not keep is destroyed.</summary>
		public static void LoadLevel(int index){
			foreach(GameObject g in GameObject.scene.Where(g=>!g.kept).ToList())
				Engine.Remove(g);
		}
	}

	public static class Debug {
		public static void Log(object message){Console.WriteLine(message);}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
		public Color color;
	}

	public class Image : Behaviour {
		public Sprite overrideSprite;
	}

	public class Button : Behaviour {
		public bool interactable=true;
	}
}
