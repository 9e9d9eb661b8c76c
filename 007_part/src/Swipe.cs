/*
 * Data for one touch swipe: whether it is active, plus its start and end points and times.
 */
using UnityEngine;

public class Swipe {
	
	public bool active;
	
	public Vector3 start;
	public Vector3 end;
	
	public float startTime;
	public float endTime;
	
	public Swipe(){}
	
}
