/*
 * Coroutine that runs each non-null action in list order, waiting delayTime seconds after each
 * one, the last included.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CoroutinesHelper{
	public static IEnumerator DelayInActionList(float delayTime,List<Action> actions){
		foreach (var action in actions) {
			if (action!=null) {
				action.Invoke();
			}
			yield return new WaitForSeconds(delayTime);
		}
	}
}
