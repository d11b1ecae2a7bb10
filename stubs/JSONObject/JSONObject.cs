// Stand-in for the JSONObject asset: builds a JSON object or array field by field and prints it as JSON.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
	enum Kind
	{
		Null,
		String,
		Number,
		Bool,
		Object,
		Array
	}

	Kind kind = Kind.Null;
	// The printed form of a number or bool, or the text of a string.
	string scalar;
	List<string> keys;
	List<JSONObject> items;

	// An empty value; the first AddField makes it an object, the first Add an array.
	public JSONObject()
	{
	}

	static JSONObject Scalar(Kind kind, string value)
	{
		JSONObject o = new JSONObject();
		o.kind = value == null ? Kind.Null : kind;
		o.scalar = value;
		return o;
	}

	public void AddField(string name, string val)
	{
		AddField(name, Scalar(Kind.String, val));
	}

	public void AddField(string name, int val)
	{
		AddField(name, Scalar(Kind.Number, val.ToString(CultureInfo.InvariantCulture)));
	}

	public void AddField(string name, long val)
	{
		AddField(name, Scalar(Kind.Number, val.ToString(CultureInfo.InvariantCulture)));
	}

	public void AddField(string name, float val)
	{
		AddField(name, Number(val));
	}

	public void AddField(string name, bool val)
	{
		AddField(name, Scalar(Kind.Bool, val ? "true" : "false"));
	}

	public void AddField(string name, JSONObject obj)
	{
		if (kind != Kind.Object)
		{
			List<string> newKeys = new List<string>();
			if (kind == Kind.Array)
			{
				// An array turned object keeps its items under their indexes.
				for (int i = 0; i < items.Count; i++)
				{
					newKeys.Add(i.ToString(CultureInfo.InvariantCulture));
				}
			}
			else
			{
				items = new List<JSONObject>();
			}
			keys = newKeys;
			kind = Kind.Object;
		}
		keys.Add(name);
		items.Add(obj ?? new JSONObject());
	}

	public void Add(JSONObject obj)
	{
		if (kind != Kind.Array)
		{
			// An object turned array keeps its values, without their names.
			kind = Kind.Array;
			items = items ?? new List<JSONObject>();
			keys = null;
		}
		items.Add(obj ?? new JSONObject());
	}

	// JSON has no NaN or infinity: those print as null.
	static JSONObject Number(float val)
	{
		if (float.IsNaN(val) || float.IsInfinity(val))
		{
			return new JSONObject();
		}
		return Scalar(Kind.Number, val.ToString("R", CultureInfo.InvariantCulture));
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	void Print(StringBuilder sb)
	{
		switch (kind)
		{
			case Kind.String:
				PrintString(sb, scalar);
				break;
			case Kind.Number:
			case Kind.Bool:
				sb.Append(scalar);
				break;
			case Kind.Object:
				sb.Append('{');
				for (int i = 0; i < items.Count; i++)
				{
					if (i > 0)
					{
						sb.Append(',');
					}
					PrintString(sb, keys[i]);
					sb.Append(':');
					items[i].Print(sb);
				}
				sb.Append('}');
				break;
			case Kind.Array:
				sb.Append('[');
				for (int i = 0; i < items.Count; i++)
				{
					if (i > 0)
					{
						sb.Append(',');
					}
					items[i].Print(sb);
				}
				sb.Append(']');
				break;
			default:
				sb.Append("null");
				break;
		}
	}

	static void PrintString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"':
					sb.Append("\\\"");
					break;
				case '\\':
					sb.Append("\\\\");
					break;
				case '\n':
					sb.Append("\\n");
					break;
				case '\r':
					sb.Append("\\r");
					break;
				case '\t':
					sb.Append("\\t");
					break;
				default:
					if (c < ' ')
					{
						sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
					}
					else
					{
						sb.Append(c);
					}
					break;
			}
		}
		sb.Append('"');
	}
}
