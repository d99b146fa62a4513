/*
 * Generic class restricted to IComparable types, with only an empty constructor.
 */
using UnityEngine;
using System;

public class TestWhere<T> where T : IComparable  {
    
	public TestWhere () {
	}
}
