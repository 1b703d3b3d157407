/*
 * Relays AnimationComplete calls to a single delegate, which AnimatedElement assigns.
 */
using UnityEngine;

public class AnimationListener : MonoBehaviour {
	public delegate void AnimationEventListener();

	public AnimationEventListener listener;

	public AnimationListener() {
	}

	public void AnimationComplete() {
		if(listener != null) listener();
	}
}
