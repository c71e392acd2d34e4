// Stands in for Unity's WWW and WWWForm, the game's link to its server. The request is handed to the
// in-process ServerStandIn and completes on the next frame; a coroutine can yield it to wait for it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}
	}

	public class WWW : IEnumerator
	{
		readonly int startFrame = Time.frameCount;
		readonly ServerStandIn.Answer answer;

		public WWW(string url)
		{
			answer = ServerStandIn.Handle(url, null);
		}

		public WWW(string url, WWWForm form)
		{
			answer = ServerStandIn.Handle(url, form.fields);
		}

		public bool isDone
		{
			get
			{
				return Time.frameCount > startFrame;
			}
		}

		// The stand-in server always answers.
		public string error
		{
			get
			{
				return null;
			}
		}

		public string text
		{
			get
			{
				return isDone ? answer.text : string.Empty;
			}
		}

		public byte[] bytes
		{
			get
			{
				return isDone ? answer.bytes : new byte[0];
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return null;
			}
		}

		bool IEnumerator.MoveNext()
		{
			return !isDone;
		}

		void IEnumerator.Reset()
		{
		}
	}
}
