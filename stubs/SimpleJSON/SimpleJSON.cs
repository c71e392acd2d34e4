// Stands in for SimpleJSON: JSON.Parse and the JSONNode the game reads server replies with.
// Parsing is System.Text.Json's. A key that is absent, a JSON null and text that does not parse
// all give a node that equals null, reads as false / 0 and converts to a null string.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			try
			{
				return new JSONNode(string.IsNullOrEmpty(text) ? null : JsonNode.Parse(text));
			}
			catch (JsonException)
			{
				return new JSONNode(null);
			}
		}
	}

	public class JSONNode
	{
		readonly JsonNode node;

		internal JSONNode(JsonNode node)
		{
			this.node = node;
		}

		public JSONNode this[string key]
		{
			get
			{
				JsonObject obj = node as JsonObject;
				JsonNode child;
				return new JSONNode(obj != null && obj.TryGetPropertyValue(key, out child) ? child : null);
			}
		}

		/// <summary>JSON true, a string "true", or a non-zero number.</summary>
		public bool AsBool
		{
			get
			{
				JsonValue value = node as JsonValue;
				if (value == null)
					return false;
				bool b;
				if (value.TryGetValue(out b))
					return b;
				string s = (string)this;
				if (bool.TryParse(s, out b))
					return b;
				double d;
				return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != 0;
			}
		}

		/// <summary>A number, or a string holding one; anything else is 0.</summary>
		public int AsInt
		{
			get
			{
				double d;
				return double.TryParse((string)this, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		/// <summary>A string's text; other values as their JSON text; null when there is no value.</summary>
		public static implicit operator string(JSONNode n)
		{
			if (n == null)
				return null;
			JsonValue value = n.node as JsonValue;
			string s;
			if (value != null && value.TryGetValue(out s))
				return s;
			return n.node == null ? null : n.node.ToJsonString();
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.node == null;
			if (b == null)
				return aNull;
			JSONNode other = b as JSONNode;
			if (other != null)
				return aNull ? other.node == null : !ReferenceEquals(other, null) && JsonNode.DeepEquals(a.node, other.node);
			return !aNull && Equals((string)a, b as string);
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
			return node == null ? 0 : node.ToJsonString().GetHashCode();
		}

		public override string ToString()
		{
			return node == null ? "null" : node.ToJsonString();
		}
	}
}
