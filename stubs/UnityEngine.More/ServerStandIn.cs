// Stands in for the game's server, which WWW (as AjaxRequest posts) would call. No address is called: each
// request is answered here in process and recorded, one JSON line each, in server-requests.log in the
// data folder (Application.persistentDataPath).
// Answers, from what was sent:
// - a request without posted fields (a download, such as an image): a blank placeholder image;
// - "savemanagername": {"success":true}, the name is taken;
// - "getinitialdata": the customer's id (the one sent, or a new one), no credits, no international pass
//   (its expiry "0000-00-00 00:00:00"), the free pack a day away, and the server's clock;
// - every other posted action, purchases ("sync", "buypack") included: {"success":false}. Nothing is
//   ever granted: no pass, no tickets, no credits, no purchase.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class ServerStandIn
	{
		public class Answer
		{
			public string text;
			public byte[] bytes;
		}

		// A 1x1 transparent PNG, the placeholder for every downloaded image.
		static readonly byte[] blankImage =
		{
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
			0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
			0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00,
			0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
			0xAE, 0x42, 0x60, 0x82
		};

		public static Answer Handle(string url, Dictionary<string, string> fields)
		{
			Answer answer = new Answer();
			if (fields == null || fields.Count == 0)
			{
				answer.text = string.Empty;
				answer.bytes = blankImage;
			}
			else
			{
				string action;
				fields.TryGetValue("action", out action);
				bool success = action == "savemanagername";
				answer.text = success ? "{\"success\":true}" : "{\"success\":false}";
				if (action == "getinitialdata")
				{
					string custid;
					fields.TryGetValue("custid", out custid);
					long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
					answer.text = "{\"success\":true,\"st\":" + now + ",\"CustomerSPData\":{\"CustID\":\"" + (string.IsNullOrEmpty(custid) ? NewCustomerId() : custid) + "\",\"Credits\":0,\"InterPassExpire\":\"0000-00-00 00:00:00\",\"FreePackDate\":" + (now + 86400) + "}}";
				}
				answer.bytes = Encoding.UTF8.GetBytes(answer.text);
			}
			Record(url, fields, answer.text);
			return answer;
		}

		// Customer ids are numbered in the data folder, from 1.
		static string NewCustomerId()
		{
			string file = Path.Combine(Application.persistentDataPath, "server-customers.txt");
			int id = File.Exists(file) ? int.Parse(File.ReadAllText(file)) + 1 : 1;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, id.ToString());
			return id.ToString();
		}

		static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static void Record(string url, Dictionary<string, string> fields, string text)
		{
			Dictionary<string, object> entry = new Dictionary<string, object>();
			entry["url"] = url;
			entry["fields"] = fields ?? new Dictionary<string, string>();
			entry["answer"] = text;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.AppendAllText(Path.Combine(Application.persistentDataPath, "server-requests.log"), JsonSerializer.Serialize(entry, plain) + "\n");
		}
	}
}
