// Stands in for the Unity engine's player loop and its display and input: the scene's root objects, the
// script lifecycle, coroutines, end-of-frame destroys, and a frame loop with a fixed frame time that reads
// typed commands, one a line, between frames:
//   click PATH        clicks the Button (onClick) or Toggle (isOn flips) at PATH
//   type PATH TEXT    sets an InputField's text, then ends the edit (onEndEdit); sets a Slider's value to the
//                     number TEXT; with neither there, sets the Text's text
//   show [PATH]       prints every active, non-empty text under PATH (or all roots) with its path
//   wait SECONDS      runs frames for that much game time
//   drag FROM TO      presses on the object at FROM, holds and moves, lets go over the object at TO
// PATH is a hierarchy path from a root object, e.g. "Canvas/StartScreen/PlayBtn"; one holding spaces
// may be put in double quotes. After each click, type or drag, frames run until no coroutine is at work,
// no scene load is pending and no running script waits for its Start, for at least two frames and at
// most five seconds of game time; one counting down a timed wait of two seconds or more (a message's
// time on the screen, a poll, a timeout) is not waited for, so the next command sees what such a wait
// still shows. The end of input ends the run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static partial class Host
	{
		public const float FrameTime = 1f / 30f;
		const double SettleSeconds = 5.0;
		// A timed wait this long or longer is a timer that goes on by itself: a message's time on the
		// screen, a poll, a timeout. Shorter ones are a command's pauses, animations and loading steps.
		const float TimerSeconds = 2f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		internal static double now;
		internal static int frameCount;
		internal static bool quitRequested;
		static bool inFrame;
		static bool inEndOfFrame;
		static TextWriter output = Console.Out;

		internal static TextWriter Output
		{
			get { return output; }
		}

		// Runs the game: frames to let the scene start, then the commands read from input until it ends
		// or the game quits.
		public static void Run(TextReader input, TextWriter screen)
		{
			output = screen;
			Settle();
			string line;
			while (!quitRequested && (line = input.ReadLine()) != null)
			{
				Command(line.Trim());
				output.Flush();
			}
			output.Flush();
		}

		static void Command(string line)
		{
			if (line.Length == 0)
			{
				return;
			}
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
			switch (verb)
			{
				case "click":
					Click(Unquote(rest));
					break;
				case "type":
					string path = rest;
					string text = string.Empty;
					int end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) + 1 : rest.IndexOf(' ');
					if (end > 0)
					{
						path = rest.Substring(0, end);
						text = rest.Substring(end).TrimStart();
					}
					TypeText(Unquote(path), text);
					break;
				case "show":
					Show(Unquote(rest));
					break;
				case "drag":
					Drag(rest);
					break;
				case "wait":
					if (double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds) && seconds >= 0)
					{
						RunFor(seconds);
					}
					else
					{
						output.WriteLine("error: wait needs a number of seconds");
					}
					break;
				default:
					output.WriteLine("error: unknown command '" + verb + "' (click, type, show, wait, drag)");
					break;
			}
		}

		static string Unquote(string text)
		{
			return text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;
		}

		// Finds an existing object by path from the roots; an active one is taken before an inactive
		// one of the same name. Nothing is supplied.
		static GameObject Resolve(string path)
		{
			string[] parts = path.Split('/');
			GameObject found = null;
			foreach (GameObject root in roots)
			{
				if (root.name == parts[0] && (found is null || (!found.ActiveInScene && root.ActiveInScene)))
				{
					found = root;
				}
			}
			for (int i = 1; i < parts.Length && found is not null; i++)
			{
				GameObject next = null;
				foreach (Transform child in found.rectTransform.children)
				{
					if (child.owner.name == parts[i] && (next is null || (!next.ActiveInScene && child.owner.ActiveInScene)))
					{
						next = child.owner;
					}
				}
				found = next;
			}
			return found;
		}

		// The active object at path, or null after printing why not.
		static GameObject Target(string path)
		{
			GameObject target = Resolve(path);
			if (target is null)
			{
				output.WriteLine("error: no object at " + path);
				return null;
			}
			if (!target.ActiveInScene)
			{
				output.WriteLine("error: " + path + " is not active");
				return null;
			}
			return target;
		}

		static T Control<T>(GameObject target) where T : Component
		{
			foreach (Component component in target.components)
			{
				if (component is T control && !control.destroyed)
				{
					return control;
				}
			}
			return null;
		}

		static bool Usable(UI.Selectable control, string path)
		{
			if (control.enabled && control.interactable)
			{
				return true;
			}
			output.WriteLine("error: " + path + " is not interactable");
			return false;
		}

		static void Click(string path)
		{
			GameObject target = Target(path);
			if (target is null)
			{
				return;
			}
			UI.Button button = Control<UI.Button>(target);
			UI.Toggle toggle = Control<UI.Toggle>(target);
			if (button is null && toggle is null)
			{
				output.WriteLine("error: no Button or Toggle at " + path);
				return;
			}
			if (!Usable((UI.Selectable)button ?? toggle, path))
			{
				return;
			}
			Guard(() =>
			{
				if (button is not null)
				{
					button.onClick.Invoke();
				}
				else
				{
					toggle.isOn = !toggle.isOn;
				}
			});
			Settle();
		}

		static void TypeText(string path, string text)
		{
			GameObject target = Target(path);
			if (target is null)
			{
				return;
			}
			UI.InputField field = Control<UI.InputField>(target);
			UI.Slider slider = Control<UI.Slider>(target);
			if (field is null && slider is not null)
			{
				if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
				{
					output.WriteLine("error: a Slider takes a number");
				}
				else if (Usable(slider, path))
				{
					Guard(() => slider.value = number);
					Settle();
				}
				return;
			}
			UI.Text label = Control<UI.Text>(target);
			if (field is null && label is not null)
			{
				label.text = text;
				Settle();
				return;
			}
			if (field is null)
			{
				output.WriteLine("error: no InputField or Text at " + path);
				return;
			}
			if (!Usable(field, path))
			{
				return;
			}
			Guard(() =>
			{
				field.text = text;
				field.onEndEdit.Invoke(text);
			});
			Settle();
		}

		static void Show(string path)
		{
			List<GameObject> starts = new List<GameObject>();
			if (path.Length == 0)
			{
				starts.AddRange(roots);
			}
			else if (Resolve(path) is GameObject target)
			{
				starts.Add(target);
			}
			else
			{
				output.WriteLine("error: no object at " + path);
				return;
			}
			foreach (GameObject start in starts)
			{
				ShowTree(start, PathOf(start));
			}
		}

		static void ShowTree(GameObject node, string path)
		{
			if (!node.ActiveInScene)
			{
				return;
			}
			foreach (Component component in node.components)
			{
				string text = null;
				if (component is UI.Text uiText && uiText.enabled)
				{
					text = uiText.text;
				}
				else if (component is TMPro.TMP_Text tmpText && tmpText.enabled)
				{
					text = tmpText.text;
				}
				if (!string.IsNullOrWhiteSpace(text) && !component.destroyed)
				{
					output.WriteLine(path + ": " + text.Replace("\r", string.Empty).Replace("\n", "\\n"));
				}
			}
			foreach (Transform child in node.rectTransform.children.ToArray())
			{
				ShowTree(child.owner, path + "/" + child.owner.name);
			}
		}

		static string PathOf(GameObject node)
		{
			string path = node.name;
			for (Transform up = node.rectTransform.parentTransform; up is not null; up = up.parentTransform)
			{
				path = up.owner.name + "/" + path;
			}
			return path;
		}

		// Frames run until no coroutine is at work, no scene load is pending and every running script has
		// had its Start, at least two and at most SettleSeconds of game time.
		static void Settle()
		{
			double until = now + SettleSeconds;
			Frame();
			Frame();
			while (!quitRequested && now < until && (coroutines.Exists(AtWork) || AsyncOperationRunner.Loading || behaviours.Exists(Unstarted)))
			{
				Frame();
			}
		}

		// A coroutine is at work until it ends, except while it counts down a timer or waits for one
		// that does.
		static bool AtWork(Coroutine coroutine)
		{
			if (coroutine.done || (coroutine.wait == Coroutine.Wait.Seconds && coroutine.timer))
			{
				return false;
			}
			return coroutine.wait != Coroutine.Wait.Routine || coroutine.waitingFor.done || AtWork(coroutine.waitingFor);
		}

		static bool Unstarted(MonoBehaviour script)
		{
			return !script.started && script.awoken && Running(script);
		}

		static void RunFor(double seconds)
		{
			double until = now + seconds - 1e-6;
			while (!quitRequested && now < until)
			{
				Frame();
			}
		}

		// One frame: Start for new scripts, Update, coroutines, end-of-frame coroutines, then destroys.
		// Time moves on by the fixed frame time at the start of each frame after the first.
		static void Frame()
		{
			if (frameCount > 0)
			{
				now += FrameTime;
			}
			frameCount++;
			inFrame = true;
			behaviours.RemoveAll(script => script.IsDestroyed());
			foreach (MonoBehaviour script in behaviours.ToArray())
			{
				if (Unstarted(script))
				{
					script.started = true;
					if (Call(script, "Start") is IEnumerator routine)
					{
						script.StartCoroutine(routine);
					}
				}
			}
			foreach (MonoBehaviour script in behaviours.ToArray())
			{
				if (script.started && Running(script))
				{
					Call(script, "Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (Alive(coroutine) && Ready(coroutine))
				{
					Step(coroutine);
				}
			}
			inEndOfFrame = true;
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (Alive(coroutine) && coroutine.wait == Coroutine.Wait.EndOfFrame && coroutine.readyFrame <= frameCount)
				{
					Step(coroutine);
				}
			}
			DestroyQueued();
			coroutines.RemoveAll(c => c.done);
			inEndOfFrame = false;
			inFrame = false;
		}

		static bool Running(MonoBehaviour script)
		{
			return !script.IsDestroyed() && script.enabledState && script.owner is not null && script.owner.ActiveInScene;
		}

		static bool Alive(Coroutine coroutine)
		{
			MonoBehaviour script = coroutine.owner;
			if (!coroutine.done && (script.IsDestroyed() || (script.owner is not null && !script.owner.ActiveInScene)))
			{
				coroutine.done = true;
			}
			return !coroutine.done;
		}

		static bool Ready(Coroutine coroutine)
		{
			switch (coroutine.wait)
			{
				case Coroutine.Wait.Frame:
					return coroutine.readyFrame <= frameCount;
				case Coroutine.Wait.Seconds:
					return now + 1e-6 >= coroutine.resumeAt;
				case Coroutine.Wait.Routine:
					return coroutine.waitingFor.done;
				default:
					return false;
			}
		}

		// Runs a coroutine on to its next wait. A yielded IEnumerator runs inside it to its end.
		internal static void Step(Coroutine coroutine)
		{
			while (!coroutine.done)
			{
				if (coroutine.routines.Count == 0)
				{
					coroutine.done = true;
					return;
				}
				IEnumerator top = coroutine.routines.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
					coroutine.done = true;
					return;
				}
				if (!more)
				{
					coroutine.routines.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is WaitForSeconds delay && delay.seconds > 0)
				{
					coroutine.wait = Coroutine.Wait.Seconds;
					coroutine.resumeAt = now + delay.seconds;
					coroutine.timer = delay.seconds >= TimerSeconds;
					return;
				}
				if (yielded is WaitForEndOfFrame)
				{
					coroutine.wait = Coroutine.Wait.EndOfFrame;
					coroutine.readyFrame = inFrame && !inEndOfFrame ? frameCount : frameCount + 1;
					return;
				}
				if (yielded is Coroutine other)
				{
					if (other.done)
					{
						continue;
					}
					coroutine.wait = Coroutine.Wait.Routine;
					coroutine.waitingFor = other;
					return;
				}
				if (yielded is IEnumerator inner)
				{
					coroutine.routines.Push(inner);
					continue;
				}
				coroutine.wait = Coroutine.Wait.Frame;
				coroutine.readyFrame = frameCount + 1;
				return;
			}
		}
	}
}
