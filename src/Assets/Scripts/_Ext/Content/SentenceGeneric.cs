/*
 * Holds a sentence's duration, DEFAULT_DURATION (2) unless one is given, plus an optional callback
 * to run with it.
 */
using System;
using UnityEngine;

public class SentenceGeneric {
	public static float DEFAULT_DURATION = 2;
	
	public SentenceGeneric() { }
	public SentenceGeneric( float d ) { duration = d; }
	public SentenceGeneric( float d, Action a ) {
		Call = a;
		duration = d;
	}
	
	public Action Call { get; set; }
	public float duration = DEFAULT_DURATION;
}
