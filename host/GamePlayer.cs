// The host's part of the Unity player: starts a scene, runs the frame loop, turns commands into
// input and prints the active dialogs. The tests drive the game through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class GamePlayer
{
	public const float FrameTime = 1f / 30f;
	readonly TextWriter m_out;

	public GamePlayer(string dataPath, TextWriter output)
	{
		m_out = output;
		StandInLog.output = line => m_out.WriteLine("> " + line);
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
	}

	public bool Quit { get { return Application.isQuitting; } }

	public void Start(string scene)
	{
		UnityEngine.SceneManagement.SceneManager.LoadSceneNow(scene);
		Frame();
	}

	public void Frame()
	{
		PlayerLoop.Tick(FrameTime);
		Input.EndFrame();
	}

	public void Wait(float seconds)
	{
		for (float t = 0; t < seconds && !Quit; t += FrameTime) Frame();
	}

	/// <summary>Runs one command line; false for an unknown command.</summary>
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return true;
			case "show": m_out.Write(Show()); return true;
			case "back": Input.PressKey(KeyCode.Escape); Frame(); break;
			case "swipe": Swipe(arg); break;
			case "click": Send(arg, "OnClick", null); break;
			case "press": Send(arg, "OnPress", true); Frame(); Send(arg, "OnPress", false); break;
			case "type":
				{
					// A path may hold spaces ("UI Root/..."): the longest start of the line that names an object is the path.
					GameObject go = null;
					int cut = arg.Length;
					for (; cut > 0; cut = arg.LastIndexOf(' ', cut - 1))
						if ((go = Find(arg.Substring(0, cut))) != null) break;
					if (go == null) return FindObject(arg) != null;
					string text = cut < arg.Length ? arg.Substring(cut + 1) : "";
					// A slider is dragged to a value, a popup list picks an item, an input gets the text.
					if (go.GetComponent<UISlider>() != null) go.GetComponent<UISlider>().value = float.Parse(text, CultureInfo.InvariantCulture);
					else if (go.GetComponent<UIPopupList>() != null) go.GetComponent<UIPopupList>().value = text;
					else go.GetComponent<UIInput>().value = text;
					break;
				}
			default: m_out.WriteLine("unknown command: " + words[0]); return false;
		}
		Wait(0.1f);
		return true;
	}

	void Swipe(string direction)
	{
		Vector3 d;
		switch (direction)
		{
			// The board lies diagonally on screen: each of its directions is a diagonal drag.
			case "left": d = new Vector3(1, -1, 0); break;
			case "right": d = new Vector3(-1, 1, 0); break;
			case "up": d = new Vector3(-1, -1, 0); break;
			case "down": d = new Vector3(1, 1, 0); break;
			default: m_out.WriteLine("swipe left|right|up|down"); return;
		}
		Vector3 start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Input.SetMouse(start, true); Frame();
		Input.SetMouse(start + d * 150, true); Frame();
		Input.SetMouse(start + d * 300, false); Frame();
	}

	void Send(string path, string message, object value)
	{
		GameObject go = FindObject(path);
		if (go != null) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>An active object by its full path, or by the end of its path, as PathOf writes them.</summary>
	public GameObject FindObject(string path)
	{
		GameObject go = Find(path);
		if (go == null) m_out.WriteLine("no active object " + path);
		return go;
	}

	static GameObject Find(string path)
	{
		return AllActive().FirstOrDefault(g => PathOf(g) == path) ?? AllActive().FirstOrDefault(g => PathOf(g).EndsWith("/" + path));
	}

	static IEnumerable<GameObject> AllActive()
	{
		return PlayerLoop.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
	}

	public static string PathOf(GameObject go)
	{
		string path = NameOf(go.transform);
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = NameOf(t) + "/" + path;
		return path;
	}

	/// <summary>The object's name; the nth of same-named siblings (n > 1) gets "#n" (`ShopSubList(Clone)#2`).</summary>
	static string NameOf(Transform t)
	{
		IEnumerable<Transform> siblings = t.parent != null ? t.parent.Cast<Transform>() : PlayerLoop.Roots().Select(g => g.transform);
		int before = siblings.TakeWhile(s => s != t).Count(s => s.name == t.name);
		return before == 0 ? t.name : t.name + "#" + (before + 1);
	}

	/// <summary>
	/// The active dialogs: each with its active labels' text, its active buttons and inputs, by path; then the notices
	/// (MessageManager's labels under TopDlgManager) and the jump-and-run's runner.
	/// </summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (DlgBase dlg in AllActive().SelectMany(g => g.GetComponents<DlgBase>()))
		{
			sb.AppendLine("[" + PathOf(dlg.gameObject) + "]");
			foreach (Transform t in dlg.GetComponentsInChildren<Transform>())
			{
				if (OwnerDlg(t) != dlg) continue;
				UILabel label = t.GetComponent<UILabel>();
				if (label != null && !string.IsNullOrEmpty(label.text))
					sb.AppendLine("  " + PathOf(t.gameObject) + " = " + label.text.Replace("\n", " / "));
				if (t.GetComponent<UIButton>() != null || t.GetComponent<BoxCollider>() != null)
					sb.AppendLine("  " + PathOf(t.gameObject) + " (button)");
				if (t.GetComponent<UIInput>() != null || t.GetComponent<UISlider>() != null || t.GetComponent<UIPopupList>() != null)
					sb.AppendLine("  " + PathOf(t.gameObject) + " (input)");
			}
		}
		foreach (GameObject go in AllActive().Where(g => g.transform.parent != null && g.transform.parent.name == "TopDlgManager"))
			if (go.GetComponent<DlgBase>() == null && go.GetComponent<UILabel>() != null)
				sb.AppendLine("notice: " + go.GetComponent<UILabel>().text);
		foreach (JumpRunPlayer runner in AllActive().SelectMany(g => g.GetComponents<JumpRunPlayer>()))
		{
			Spine.TrackEntry animation = runner.m_animation.state != null ? runner.m_animation.state.GetCurrent(0) : null;
			string state = animation != null && animation.animationName == "die1" ? "dead"
				: !StageManager.Instance.m_isStart ? "stopped"
				: runner.GetComponent<Rigidbody>().velocity.y != 0 ? "in the air" : "runs";
			Vector3 at = runner.transform.localPosition;
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "runner: {0:0}, {1:0} {2}", at.x, at.y, state));
		}
		return sb.ToString();
	}

	static DlgBase OwnerDlg(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			DlgBase d = t.GetComponent<DlgBase>();
			if (d != null) return d;
		}
		return null;
	}
}
