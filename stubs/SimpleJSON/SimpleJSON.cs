// Replacement for the SimpleJSON parser (no registry serves it): JSON nodes with string and int
// indexers, As* conversions, lazy nodes for missing keys and value equality with strings. Parsing
// is handed to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		/// <summary>
		/// A plain node's indexers give a lazy node that equals null, where SimpleJSON's base node
		/// gives null itself.
		/// </summary>
		public virtual JSONNode this[int index]
		{
			get { return new JSONLazyCreator(this, null); }
			set { }
		}

		public virtual JSONNode this[string key]
		{
			get { return new JSONLazyCreator(this, key); }
			set { }
		}

		public virtual string Value
		{
			get { return string.Empty; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual IEnumerable<string> Keys
		{
			get { yield break; }
		}

		internal virtual void SetNumber(string text)
		{
			Value = text;
		}

		internal virtual void SetBool(bool value)
		{
			Value = value ? "true" : "false";
		}

		public int AsInt
		{
			// Read through AsDouble, so "3.7" gives 3, where SimpleJSON of this JSONClass form
			// parses an int and gives 0 for such text.
			get { return (int)AsDouble; }
			set { SetNumber(value.ToString(CultureInfo.InvariantCulture)); }
		}

		public long AsLong
		{
			get
			{
				long v;
				return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble;
			}
			set { SetNumber(value.ToString(CultureInfo.InvariantCulture)); }
		}

		public float AsFloat
		{
			get { return (float)AsDouble; }
			set { SetNumber(value.ToString("R", CultureInfo.InvariantCulture)); }
		}

		public double AsDouble
		{
			get
			{
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
			}
		}

		public bool AsBool
		{
			get
			{
				bool v;
				// Text that is neither a bool nor a nonzero number gives false, where SimpleJSON
				// gives true for any non-empty text.
				return bool.TryParse(Value, out v) ? v : AsDouble != 0;
			}
			set { SetBool(value); }
		}

		public JSONClass AsObject
		{
			get { return this as JSONClass; }
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}

		public static implicit operator string(JSONNode d)
		{
			return ReferenceEquals(d, null) ? null : d.Value;
		}

		internal virtual bool IsNull
		{
			get { return false; }
		}

		/// <summary>
		/// A missing key (or a JSON null) equals null; against a string the value is compared;
		/// other nodes compare by reference.
		/// </summary>
		public static bool operator ==(JSONNode a, object b)
		{
			// SimpleJSON compares by reference, save a missing key against null, so there a node
			// never equals a string; here it can.
			bool aNull = ReferenceEquals(a, null) || a.IsNull;
			var node = b as JSONNode;
			bool bNull = b == null || (node != null && node.IsNull);
			if (aNull || bNull)
				return aNull && bNull;
			var s = b as string;
			if (s != null)
				return a.Value == s;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal virtual void Write(StringBuilder sb)
		{
			sb.Append("null");
		}

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append(JsonSerializer.Serialize(s));
		}

		public static JSONNode Parse(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				return From(doc.RootElement);
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject())
						obj[p.Name] = From(p.Value);
					return obj;
				case JsonValueKind.Array:
					var arr = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray())
						arr.Add(From(item));
					return arr;
				case JsonValueKind.String:
					return new JSONData(e.GetString());
				case JsonValueKind.Number:
					return new JSONData(e.GetRawText(), JSONData.Kind.Number);
				case JsonValueKind.True:
				case JsonValueKind.False:
					return new JSONData(e.GetRawText(), JSONData.Kind.Bool);
				default:
					return new JSONData(null, JSONData.Kind.Null);
			}
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < m_List.Count ? m_List[index] : new JSONLazyCreator(this, null); }
			set
			{
				if (index >= 0 && index < m_List.Count)
					m_List[index] = value;
				else
					m_List.Add(value);
			}
		}

		public override int Count
		{
			get { return m_List.Count; }
		}

		public void Add(JSONNode item)
		{
			m_List.Add(item);
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				m_List[i].Write(sb);
			}
			sb.Append(']');
		}
	}

	public class JSONClass : JSONNode
	{
		readonly List<string> m_Keys = new List<string>();
		readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				return m_Dict.TryGetValue(key, out node) ? node : new JSONLazyCreator(this, key);
			}
			set
			{
				if (!m_Dict.ContainsKey(key))
					m_Keys.Add(key);
				m_Dict[key] = value;
			}
		}

		public override JSONNode this[int index]
		{
			// An index past the end gives a lazy node, not null as in SimpleJSON; with no setter
			// here, an index write on an object is dropped.
			get { return index >= 0 && index < m_Keys.Count ? m_Dict[m_Keys[index]] : new JSONLazyCreator(this, null); }
		}

		public override int Count
		{
			get { return m_Keys.Count; }
		}

		public override IEnumerable<string> Keys
		{
			get { return m_Keys.ToArray(); }
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < m_Keys.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				WriteString(sb, m_Keys[i]);
				sb.Append(':');
				m_Dict[m_Keys[i]].Write(sb);
			}
			sb.Append('}');
		}
	}

	public class JSONData : JSONNode
	{
		public enum Kind
		{
			String,
			Number,
			Bool,
			Null
		}

		string m_Data;
		Kind m_Kind;

		public JSONData(string value) : this(value, Kind.String)
		{
		}

		public JSONData(string value, Kind kind)
		{
			m_Data = value;
			m_Kind = kind;
		}

		public override string Value
		{
			get { return m_Data; }
			set
			{
				m_Data = value;
				m_Kind = Kind.String;
			}
		}

		internal override void SetNumber(string text)
		{
			m_Data = text;
			m_Kind = Kind.Number;
		}

		internal override void SetBool(bool value)
		{
			m_Data = value ? "true" : "false";
			m_Kind = Kind.Bool;
		}

		internal override bool IsNull
		{
			get { return m_Kind == Kind.Null; }
		}

		internal override void Write(StringBuilder sb)
		{
			// Numbers and bools are written bare here, where SimpleJSON's JSONData quotes every
			// value.
			if (m_Kind == Kind.String)
				WriteString(sb, m_Data ?? string.Empty);
			else
				sb.Append(m_Kind == Kind.Null ? "null" : m_Data);
		}
	}

	/// <summary>What a missing key or index gives: it equals null, and setting a value on it puts the value into its parent.</summary>
	internal class JSONLazyCreator : JSONNode
	{
		readonly JSONNode m_Parent;
		readonly string m_Key;

		public JSONLazyCreator(JSONNode parent, string key)
		{
			m_Parent = parent;
			m_Key = key;
		}

		void Set(JSONNode value)
		{
			if (m_Key == null)
				m_Parent[m_Parent.Count] = value;
			else
				m_Parent[m_Key] = value;
		}

		public override JSONNode this[string key]
		{
			get { return new JSONLazyCreator(this, key); }
			set
			{
				var obj = new JSONClass();
				obj[key] = value;
				Set(obj);
			}
		}

		public override string Value
		{
			get { return string.Empty; }
			set { Set(new JSONData(value)); }
		}

		internal override void SetNumber(string text)
		{
			Set(new JSONData(text, JSONData.Kind.Number));
		}

		internal override void SetBool(bool value)
		{
			Set(new JSONData(value ? "true" : "false", JSONData.Kind.Bool));
		}

		internal override bool IsNull
		{
			get { return true; }
		}
	}
}
