/*
 * Event data: one type carries the new menu, the other any single read-only value.
 */
using System;

public sealed class MenuEvent : EventArgs {
	public Menus Menu;
}

public sealed class EventArgs<T> : EventArgs {
	public readonly T Value;

	public EventArgs(T value) {
		Value = value;
	}
}
