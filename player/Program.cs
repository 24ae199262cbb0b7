// The start: plays the part of the Unity player. It builds the scene, runs the frames and turns
// typed commands into taps and inspector edits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using ZallaDexLogin;
using Object = UnityEngine.Object;

public class Player
{
	/// <summary>
	/// Flags come in pairs: "--seed N" and "--open A,B", the latter a list of component type names
	/// opened in place of scene 0. Each later input line is one command, until end of input, a line
	/// "quit" or Engine.QuitRequested.
	/// </summary>
	static int Main(string[] args)
	{
		int? seed = null;
		string[] open = null;
		// Stopping one short of the end leaves every flag a value, which ++i then steps over; a
		// trailing flag is ignored and a seed that is not an integer throws.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--seed")
				seed = int.Parse(args[++i]);
			else if (args[i] == "--open")
				open = args[++i].Split(',');
		}
		var player = new Player();
		player.Start(seed, open);
		string line;
		while (!Engine.QuitRequested)
		{
			if (!Console.IsInputRedirected)
				Console.Write("> ");
			if ((line = Console.ReadLine()) == null || line.Trim() == "quit")
				break;
			player.Execute(line);
		}
		return 0;
	}

	/// <summary>Builds scene 0, or with open an empty scene holding those screens, as logged in.</summary>
	public void Start(int? seed, string[] open)
	{
		Engine.Reset();
		if (seed.HasValue)
			UnityEngine.Random.InitState(seed.Value);
		Scenes.Register();
		if (open == null)
		{
			Engine.LoadScene(0);
			return;
		}
		// With --open the game logs in directly: the saved name, or "Guest", goes to qlogin, and
		// the server's player info is copied into the save before it is written.
		MjSave.load();
		GameServer.qlogin(MjSave.instance.playerName ?? "Guest", SystemSettings.SettingData.instance.language, GameServer.EmptyCallback);
		// The nick splits on '|': "X|Y" gives name X and title Y, while "X" alone gives title
		// null.
		string[] nick = GameServer.playerInfo.nick.Split('|');
		MjSave.instance.playerName = nick[0];
		MjSave.instance.playerTitle = nick.Length > 1 ? nick[1] : null;
		MjSave.instance.playerID = GameServer.playerInfo.pid;
		MjSave.instance.fbID = GameServer.playerInfo.fbID;
		MjSave.instance.googleID = GameServer.playerInfo.googleID;
		MjSave.UpdateStats(GameServer.playerStats);
		MjSave.save();
		GameServer.SetLang(SystemSettings.SettingData.instance.language);
		GameServer.getLanguage(delegate (string error, string message) { if (error == null) TextLocalization.Language.appendLanguage(message); });
		Engine.Build(delegate
		{
			SceneBuilder b = Scenes.OpenBuilder();
			var message = b.Root<UI_FloatMessage>();
			message.gameObject.SetActive(false);
			message.Init();
			foreach (string type in open)
				b.Root(FindType(type));
		});
		Engine.Flush();
		Engine.Step();
	}

	static Type FindType(string name)
	{
		// Looks in SlotGameControl's assembly for a Component type with exactly this simple name,
		// case included; First throws when none matches.
		return typeof(SlotGameControl).Assembly.GetTypes().First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
	}

	/// <summary>Runs one command line; what the game logs goes to standard output.</summary>
	public void Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Any exception, such as a missing word after "click", prints as "Error: <command>:
		// <message>" and the loop goes on; Flush runs either way, though a blank line returns
		// before it.
		try
		{
			Run(words, line.Trim());
		}
		catch (Exception e)
		{
			Console.WriteLine("Error: " + words[0] + ": " + e.Message);
		}
		Engine.Flush();
	}

	void Run(string[] words, string line)
	{
		switch (words[0])
		{
			case "click":
				Tap(Find(words[1]), false);
				break;
			case "drag":
				Tap(Find(words[1]), true);
				break;
			// onChange is run by hand after the value is set, so listeners such as SendMail's
			// FixID react as they would to typing.
			case "type":
				UIInput input = Find(words[1]).GetComponent<UIInput>();
				input.value = Rest(line, 2);
				EventDelegate.Execute(input.onChange);
				break;
			// Arguments are the words after the method name, so none can hold a space; "set" and
			// "type" take the rest of the line instead.
			case "call":
				Call(Find(words[1]), words[2], words.Skip(3).ToArray());
				break;
			case "set":
				Set(Find(words[1]), words[2], Rest(line, 3));
				break;
			case "active":
				Find(words[1]).SetActive(bool.Parse(words[2]));
				break;
			case "scroll":
				Find(words[1]).GetComponent<UIScrollView>().MoveRelative(new Vector3(0, float.Parse(words[2], CultureInfo.InvariantCulture), 0));
				break;
			// Key names ignore case, so "escape" gives KeyCode.Escape.
			case "key":
				Engine.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Step();
				break;
			case "focus":
				Engine.SendFocus(bool.Parse(words[1]));
				break;
			case "open":
				Engine.Build(delegate { Scenes.OpenBuilder().Root(FindType(words[1])); });
				break;
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show(words.Length > 1 ? words[1] : null);
				break;
			default:
				Console.WriteLine("Error: unknown command " + words[0]);
				break;
		}
	}

	/// <summary>
	/// Drops skipWords words and keeps the rest as typed: Rest("set Label text hello  world", 3)
	/// passes through "Label text hello  world" and "text hello  world" to "hello  world", double
	/// space kept; too few words give an empty string.
	/// </summary>
	static string Rest(string line, int skipWords)
	{
		string rest = line;
		for (int i = 0; i < skipWords; i++)
		{
			int space = rest.IndexOf(' ');
			rest = space < 0 ? string.Empty : rest.Substring(space + 1).TrimStart();
		}
		return rest;
	}

	// ---- finding objects ----

	/// <summary>An object by its path of names from a root; "name@k" is the k-th of siblings sharing a name.</summary>
	public static GameObject Find(string path)
	{
		// Each path part picks a match at the current level, starting from the engine's roots, and
		// the next level is that match's children.
		IEnumerable<Transform> level = Engine.Roots.Select(go => go.transform);
		GameObject found = null;
		foreach (string part in path.Split('/'))
		{
			// Only a suffix after the last '@' that parses as an integer, with '@' not first, is
			// an index: "Item@2" is the third sibling named "Item", hidden ones counted, while
			// "a@b" stays a whole name.
			int at = part.LastIndexOf('@');
			int k = 0;
			string name = part;
			if (at > 0 && int.TryParse(part.Substring(at + 1), out k))
				name = part.Substring(0, at);
			else
				k = 0;
			Transform match = level.Where(t => t.name == name).Skip(k).FirstOrDefault();
			if (match == null)
				throw new ArgumentException("no object at " + path);
			found = match.gameObject;
			level = Children(match);
		}
		return found;
	}

	static Transform[] Children(Transform t)
	{
		return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
	}

	// ---- input ----

	/// <summary>A tap as NGUI's camera makes it: press, release, click; a drag between press and release cancels the click.</summary>
	static void Tap(GameObject go, bool drag)
	{
		if (!go.activeInHierarchy)
		{
			Console.WriteLine("Error: " + go.name + " is not shown");
			return;
		}
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
		{
			Console.WriteLine("Error: " + go.name + " does not take taps");
			return;
		}
		// Press, an optional drag of 20 up, release, then a click only when there was no drag;
		// DontRequireReceiver lets objects without a handler take it silently. An object with no
		// collider at all still takes the tap.
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		if (drag)
			go.SendMessage("OnDrag", new Vector2(0, 20), SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (!drag)
			go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The first public method, across components in order, with this name and argument count whose
	/// arguments all convert is invoked, and the search ends there.
	/// </summary>
	static void Call(GameObject go, string method, string[] args)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != method || ps.Length != args.Length)
					continue;
				object[] values = new object[ps.Length];
				// A FormatException moves on to the next overload; other conversion errors, such
				// as an unknown enum name or a failed Find, reach Execute.
				try
				{
					for (int i = 0; i < ps.Length; i++)
						values[i] = Convert(args[i], ps[i].ParameterType);
				}
				catch (FormatException)
				{
					continue;
				}
				// An exception inside the method is logged with its inner exception and still ends
				// the search, so no "no method" line follows.
				try
				{
					m.Invoke(c, values);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				return;
			}
		}
		Console.WriteLine("Error: no method " + method + " on " + go.name);
	}

	/// <summary>
	/// Sets a serialized field as the inspector does: "Component.field" or a path such as
	/// "a.b[0].c"; a Transform's position, rotation and scale too.
	/// </summary>
	static void Set(GameObject go, string fieldPath, string value)
	{
		// A type name first, as in "UILabel.text", selects that component and is dropped;
		// otherwise the first component with a member of that name is used, as in "text".
		string[] parts = fieldPath.Split('.');
		Component[] components = go.GetComponents<Component>();
		Component target = components.FirstOrDefault(c => c.GetType().Name == parts[0]);
		if (target != null)
			parts = parts.Skip(1).ToArray();
		else
			target = components.First(c => Member(c.GetType(), Name(parts[0])) != null);
		SetPath(target, parts, 0, value);
	}

	/// <summary>Sets the rest of the path in the object and gives the object back, so structs are written back.</summary>
	static object SetPath(object target, string[] parts, int i, string value)
	{
		// Fields come before properties, private ones included. The value is read, changed by
		// recursion and written back: for "position.x" on a Transform the Vector3 arrives boxed, x
		// is set on the box and the box is assigned back to position.
		MemberInfo m = Member(target.GetType(), Name(parts[i]));
		var f = m as FieldInfo;
		var p = m as PropertyInfo;
		Type type = f != null ? f.FieldType : p.PropertyType;
		object current = f != null ? f.GetValue(target) : p.GetValue(target);
		int index = Index(parts[i]);
		bool last = i == parts.Length - 1;
		object next;
		if (index >= 0)
		{
			var array = (Array)current;
			// For "m_Item[2]" the element itself is replaced, with the converted value on the last
			// part or with what recursion returns.
			array.SetValue(last ? Convert(value, type.GetElementType()) : SetPath(array.GetValue(index), parts, i + 1, value), index);
			next = array;
		}
		else
		{
			next = last ? Convert(value, type) : SetPath(current, parts, i + 1, value);
		}
		if (f != null)
			f.SetValue(target, next);
		else
			p.SetValue(target, next);
		return target;
	}

	static MemberInfo Member(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		return (MemberInfo)type.GetField(name, flags) ?? type.GetProperty(name, flags);
	}

	static string Name(string part)
	{
		int bracket = part.IndexOf('[');
		return bracket < 0 ? part : part.Substring(0, bracket);
	}

	static int Index(string part)
	{
		int bracket = part.IndexOf('[');
		// Reads from after '[' to just before the last character: "m_Item[12]" gives 12, and no
		// '[' gives -1.
		return bracket < 0 ? -1 : int.Parse(part.Substring(bracket + 1, part.Length - bracket - 2));
	}

	/// <summary>A typed word: a number, a word, a comma list for arrays and vectors, or a path for objects.</summary>
	static object Convert(string text, Type type)
	{
		// Tried in order: string, enum ignoring case, Vector3 from "x,y,z", comma lists for arrays
		// with empty items dropped, GameObject and components by Find path, types with an explicit
		// conversion from int, then ChangeType with the invariant culture, so "0.5" becomes a
		// float.
		if (type == typeof(string))
			return text;
		if (type.IsEnum)
			return Enum.Parse(type, text, true);
		if (type == typeof(Vector3))
		{
			float[] v = text.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		if (type.IsArray)
		{
			string[] items = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++)
				array.SetValue(Convert(items[i], type.GetElementType()), i);
			return array;
		}
		if (type == typeof(GameObject))
			return Find(text);
		if (typeof(Component).IsAssignableFrom(type))
			return Find(text).GetComponent(type);
		MethodInfo fromInt = type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Explicit" && m.GetParameters()[0].ParameterType == typeof(int));
		if (fromInt != null)
			return fromInt.Invoke(null, new object[] { int.Parse(text) });
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// ---- show ----

	/// <summary>Prints the shown objects under the path, with each label's text, sprite, input, bar and number.</summary>
	static void Show(string path)
	{
		// The transform line is printed only when position, facing or scale differ from zero, +z
		// and one.
		if (path != null)
		{
			GameObject go = Find(path);
			if (go.transform.position != Vector3.zero || go.transform.forward != Vector3.forward || go.transform.localScale != Vector3.one)
				Console.WriteLine(path + " at " + go.transform.position + " facing " + go.transform.forward + " scale " + go.transform.localScale);
			Tree(go, path);
		}
		else
		{
			foreach (GameObject root in Engine.Roots.ToArray())
				Tree(root, root.name);
		}
		if (UITooltip.shownText != null)
			Console.WriteLine("tooltip: " + UITooltip.shownText);
	}

	static void Tree(GameObject go, string path)
	{
		if (!go.activeInHierarchy)
			return;
		Console.WriteLine(path + Describe(go));
		// Sibling names are counted in child order, shown or not, so the printed paths carry the
		// "@k" suffixes Find reads: a second "Item" prints as "Item@1" and can be typed back in.
		var seen = new Dictionary<string, int>();
		foreach (Transform child in Children(go.transform))
		{
			int k;
			seen.TryGetValue(child.name, out k);
			seen[child.name] = k + 1;
			Tree(child.gameObject, path + "/" + child.name + (k > 0 ? "@" + k : string.Empty));
		}
	}

	static string Describe(GameObject go)
	{
		var sb = new StringBuilder();
		UILabel label = go.GetComponent<UILabel>();
		if (label != null)
			sb.Append(" label=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.spriteName.Length > 0)
			sb.Append(" sprite=").Append(sprite.spriteName);
		if (sprite != null && sprite.atlas != null)
			sb.Append(" atlas=").Append(sprite.atlas.name);
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		if (renderer != null && renderer.sprite != null)
			sb.Append(" sprite=").Append(renderer.sprite.name);
		if (renderer != null && renderer.color != Color.white)
			sb.Append(" color=").Append(renderer.color);
		Camera camera = go.GetComponent<Camera>();
		if (camera != null)
			sb.Append(" rect=(").Append(string.Join(", ", new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }.Select(v => v.ToString("0.###", CultureInfo.InvariantCulture)))).Append(") size=").Append(camera.orthographicSize.ToString("0.###", CultureInfo.InvariantCulture)).Append(camera.enabled ? string.Empty : " [off]");
		UIInput input = go.GetComponent<UIInput>();
		if (input != null)
			sb.Append(" input=\"").Append(input.value).Append('"');
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (bar != null)
			sb.Append(" bar=").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture));
		UITextList list = go.GetComponent<UITextList>();
		if (list != null)
			sb.Append(" lines=\"").Append(string.Join(" | ", list.lines)).Append('"');
		SpriteNumber number = go.GetComponent<SpriteNumber>();
		// Only active digits count; the head text is cut from each sprite name and the order
		// reversed, so "Num_3", "Num_2", "Num_1" with head "Num_" print as 123.
		if (number != null && number.m_Number.Any(n => n.spriteName.Length > 0))
			sb.Append(" number=").Append(string.Concat(number.m_Number.Where(n => n.gameObject.activeSelf).Select(n => n.spriteName.Substring(number.m_HeadText.Length)).Reverse()));
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying)
			sb.Append(" playing");
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null && widget.color != Color.white)
			sb.Append(widget.color == Color.grey ? " grey" : " color=" + widget.color);
		if (widget != null && !widget.enabled)
			sb.Append(" [hidden]");
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
			sb.Append(" [no tap]");
		return sb.ToString();
	}
}
