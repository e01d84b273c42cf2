/*
 * Static helpers: one logs a list, and one draws distinct random ints.
 */
using UnityEngine;
using System.Collections.Generic;

public class Logicmanager{
	public static void ShowList(List<int> input){
		foreach(int i in input){
			Debug.Log(i);
		}
	}

	/// <summary>
	/// Returns numToGet distinct values in [min, max), since max is excluded. numToGet must not
	/// exceed max - min, or the loop never returns. A value of zero or less still yields one
	/// element, because the count is checked only after an add.
	/// </summary>
	public static List<int> getRamdomList(int min, int max, int numToGet){
		List<int> output = new List<int> ();
		int numGeted = 0;
		while(true){
			int pick = Random.Range(min, max);
			if(!output.Contains(pick)){
				output.Add(pick);
				numGeted++;

				if(numGeted >= numToGet){
					return output;
				}
			}
		}
	}
}
