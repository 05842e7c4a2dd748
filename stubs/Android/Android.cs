// Stand-in for the Android framework (Mono.Android): only the members that the app, its phone and tests call.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android
{
	public static class Resource
	{
		public static class Id
		{
			public const int Content = 16908290;
		}
	}
}

namespace Android.App
{
	public class ActivityAttribute : Attribute
	{
		public string Label, Theme;
		public bool MainLauncher;
	}

	public class Activity : Context
	{
		public static Activity Top;

		internal View content;
		LayoutInflater inflater;

		public LayoutInflater LayoutInflater => inflater ??= new LayoutInflater(this);
		public FragmentManager FragmentManager => new FragmentManager { activity = this };
		public string Screen => string.Join("\n", content.Lines());

		protected internal virtual void OnCreate(Bundle savedInstanceState) { }
		public void SetContentView(int layoutResID) => content = LayoutInflater.Inflate(layoutResID, null);
		public T FindViewById<T>(int id) where T : View => content.FindViewById<T>(id);
	}

	public class Fragment
	{
		public Activity Activity;
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public void StartActivity(Intent intent) => Activity.StartActivity(intent);
	}

	public class FragmentManager
	{
		internal Activity activity;
		Fragment fragment;

		public FragmentManager BeginTransaction() => this;

		public FragmentManager Replace(int containerViewId, Fragment fragment)
		{
			this.fragment = fragment;
			return this;
		}

		/// <summary>
		/// Commit builds the fragment's view at once here, while in Android a commit is only
		/// scheduled and runs later on the main thread.
		/// </summary>
		public void Commit()
		{
			fragment.Activity = activity;
			activity.content = fragment.OnCreateView(activity.LayoutInflater, null, null);
		}
	}

	public class AlertDialog
	{
		public bool IsShowing;
		public void SetTitle(string title) { }
		public void Show() => IsShowing = true;
		public void Dismiss() => IsShowing = false;

		public class Builder
		{
			public Builder(Context context) { }
			public AlertDialog Create() => new AlertDialog();
		}
	}
}

namespace Android.Content
{
	public class Context
	{
		/// <summary>
		/// The activity is made and OnCreate runs at once, with a null Bundle; Android starts
		/// activities asynchronously and also runs the later lifecycle steps.
		/// </summary>
		public void StartActivity(Intent intent)
		{
			Activity.Top = (Activity)Activator.CreateInstance(intent.type);
			Activity.Top.OnCreate(null);
		}
	}

	public class Intent
	{
		internal Type type;
		public Intent(Context packageContext, Type type) => this.type = type;
		/// <summary>
		/// PutExtra and AddFlags drop their arguments here, so the started activity can't read
		/// them; Android stores extras and flags in the intent.
		/// </summary>
		public Intent PutExtra(string name, int value) => this;
		public Intent AddFlags(ActivityFlags flags) => this;
	}

	public enum ActivityFlags { NewTask = 0x10000000 }
}

namespace Android.OS
{
	public class Bundle { }

	// The main thread: Run calls start, then the work posted to it until no async void operation is left.
	public class MainThread : SynchronizationContext
	{
		readonly BlockingCollection<Action> work = new();
		int operations;

		public override void Post(SendOrPostCallback d, object state) => work.Add(() => d(state));
		public override void OperationStarted() => operations++;
		public override void OperationCompleted() => Post(_ => operations--, null);

		public static void Run(Action start)
		{
			var previous = Current;
			var thread = new MainThread();
			SetSynchronizationContext(thread);
			try
			{
				start();
				while (thread.operations > 0 || thread.work.Count > 0)
				{
					thread.work.Take()();
				}
			}
			finally
			{
				SetSynchronizationContext(previous);
			}
		}
	}
}

namespace Android.Views
{
	public class View
	{
		public int Id;
		public readonly List<View> Children = new();

		public T FindViewById<T>(int id) where T : View =>
			(T)(Id == id ? this : Children.Select(child => child.FindViewById<View>(id)).FirstOrDefault(view => view != null));

		// The text that the view shows, a line each.
		public virtual IEnumerable<string> Lines() => Children.SelectMany(child => child.Lines());
	}

	public class ViewGroup : View { }

	public class LayoutInflater
	{
		readonly Type resource;

		internal LayoutInflater(Context context) => resource = context.GetType().Assembly.GetTypes().Single(type => type.Name == "Resource");

		public View Inflate(int resource, ViewGroup root, bool attachToRoot = true)
		{
			var name = this.resource.GetNestedType("Layout").GetFields().Single(field => (int)field.GetValue(null) == resource).Name;
			return Make(XElement.Load(AppContext.BaseDirectory + "Resources/layout/" + name + ".axml"));
		}

		View Make(XElement element)
		{
			var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName));
			var id = (string)element.Attribute("{http://schemas.android.com/apk/res/android}id");
			if (id != null)
			{
				view.Id = (int)resource.GetNestedType("Id").GetField(id.Replace("@+id/", "")).GetValue(null);
			}
			view.Children.AddRange(element.Elements().Select(Make));
			return view;
		}
	}
}

namespace Android.Widget
{
	public class TextView : View
	{
		public string Text;
		public override IEnumerable<string> Lines() => new[] { Text };
	}

	public class LinearLayout : ViewGroup { }

	public class ListView : ViewGroup
	{
		public BaseAdapter Adapter;
		public event EventHandler<ItemClickEventArgs> ItemClick;

		public void PerformItemClick(int position) => ItemClick(this, new ItemClickEventArgs { Position = position });

		public override IEnumerable<string> Lines() =>
			Enumerable.Range(0, Adapter.Count).Select(position => string.Join(" - ", Adapter.GetView(position, null, this).Lines()));

		public class ItemClickEventArgs : EventArgs
		{
			public int Position;
		}
	}

	public abstract class BaseAdapter
	{
		public abstract int Count { get; }
		public abstract View GetView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	public class Toast
	{
		string text;
		/// <summary>
		/// The context and duration are ignored, and Show writes the text to the console rather
		/// than showing a popup as Android does.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
		public void Show() => Console.WriteLine(text);
	}

	public enum ToastLength { Short, Long }
}

namespace Android.Content.Res { class Empty { } }
namespace Android.Runtime { class Empty { } }
namespace Android.Webkit { class Empty { } }
namespace Android.Graphics { class Empty { } }
namespace Android.Util { class Empty { } }
namespace Android.Provider { class Empty { } }
namespace Android.InputMethodServices { class Empty { } }
