/*
 * Keeps one delegate per event type, combining every listener added for that type, and broadcasts
 * by casting the stored delegate to the expected signature. When the stored delegate's type
 * doesn't match the broadcast, or no listener is left, nothing is invoked and nothing is thrown.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 事件中心：按事件类型添加、移除监听并广播；没有监听的广播什么也不做
/// </summary>
public static class EventCenter {
	private static Dictionary<MyEventType, Delegate> m_EventTable = new Dictionary<MyEventType, Delegate> ();

	public static void AddListener(MyEventType eventType, Action callBack){
		Add (eventType, callBack);
	}
	public static void AddListener<T>(MyEventType eventType, Action<T> callBack){
		Add (eventType, callBack);
	}
	public static void RemoveListener(MyEventType eventType, Action callBack){
		Remove (eventType, callBack);
	}
	public static void RemoveListener<T>(MyEventType eventType, Action<T> callBack){
		Remove (eventType, callBack);
	}
	public static void Broadcast(MyEventType eventType){
		(Get (eventType) as Action)?.Invoke ();
	}
	public static void Broadcast<T>(MyEventType eventType, T arg){
		(Get (eventType) as Action<T>)?.Invoke (arg);
	}
	private static void Add(MyEventType eventType, Delegate callBack){
		// Delegate.Combine with a null first argument returns the callback itself. Adding an
		// Action and an Action<T> under one event type throws ArgumentException.
		m_EventTable [eventType] = Delegate.Combine (Get (eventType), callBack);
	}
	private static void Remove(MyEventType eventType, Delegate callBack){
		// Removing the last listener stores null, so later broadcasts of that type do nothing.
		m_EventTable [eventType] = Delegate.Remove (Get (eventType), callBack);
	}
	private static Delegate Get(MyEventType eventType){
		Delegate d;
		m_EventTable.TryGetValue (eventType, out d);
		return d;
	}
}
