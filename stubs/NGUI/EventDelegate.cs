// Stand-in for NGUI's EventDelegate: a callback kept in a widget's list and run in order.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback callback;

	EventDelegate(Callback call) { callback = call; }

	public static void Set(List<EventDelegate> list, Callback call) { list.Clear(); list.Add(new EventDelegate(call)); }

	// Like NGUI, a callback already in the list is not added twice.
	public static void Add(List<EventDelegate> list, Callback call) { if (!list.Exists(d => d.callback == call)) list.Add(new EventDelegate(call)); }

	// Runs a copy, so a callback may Set the list it is in.
	public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.callback(); }
}
