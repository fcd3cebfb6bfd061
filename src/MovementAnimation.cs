/*
 * Plays one randomly chosen clip from the object's Animation component and destroys the object
 * once nothing is playing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class MovementAnimation : MonoBehaviour {

    protected Animation _Animation;
    protected List<AnimationState> _States;

    void Start() {
        _Animation = GetComponent<Animation>();
        _States = new List<AnimationState>();

        foreach(AnimationState state in _Animation) {
            _States.Add(state);
        }

        PlayRandom();

        // The coroutine runs synchronously until its first yield. If no clip plays, for example
        // because the component has no states, Destroy is called during Start itself.
        StartCoroutine(CheckComplete());
    }

    protected void PlayRandom() {
        if(_States.Count == 0) {
            return;
        }
        int rand = Random.Range(0, _States.Count);
        _Animation.Play(_States[rand].name);
    }

    protected IEnumerator CheckComplete() {
        while(_Animation.isPlaying) {
            yield return null;
        }
        Destroy(gameObject);
    }

}
