// Stand-in for Lean Touch (outside code): turns the touches that end 50 px or more from where they began into swipes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
	public class LeanFinger
	{
		public Vector2 StartScreenPosition;
		public Vector2 SwipeScreenDelta;
	}

	public class LeanTouch : MonoBehaviour
	{
		public bool RecordFingers = true;

		public static event Action<LeanFinger> OnFingerSwipe;

		const float SwipeThreshold = 50;

		// Where each finger (by fingerId) began.
		Dictionary<int, Vector2> starts = new Dictionary<int, Vector2>();

		void Update()
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
					starts[touch.fingerId] = touch.position;

				if (touch.phase != TouchPhase.Ended || !starts.ContainsKey(touch.fingerId))
					continue;

				Vector2 start = starts[touch.fingerId];
				starts.Remove(touch.fingerId);
				Vector2 delta = touch.position - start;
				if (RecordFingers && delta.magnitude >= SwipeThreshold && OnFingerSwipe != null)
				{
					LeanFinger finger = new LeanFinger();
					finger.StartScreenPosition = start;
					finger.SwipeScreenDelta = delta;
					OnFingerSwipe(finger);
				}
			}
		}
	}
}
