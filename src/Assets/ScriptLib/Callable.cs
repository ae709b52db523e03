/*
 * Wraps an action to run on trigger; Void holds a shared instance that calls UTILS.nothing.
 */
using UnityEngine;

public class Callable
{
	private System.Action a;
	
	public Callable (System.Action action)
	{
		a=action;
	}

	private static System.Action em=() => {UTILS.nothing(); return;};
	public static Callable Void = new Callable(Callable.em);

	
	public void trigger()
	{
		a();
	}
}
