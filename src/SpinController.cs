using UnityEngine;

/// <summary>
/// The roulette's wheel, referenced by MapController; nothing calls a member.
/// </summary>
public class SpinController : MonoBehaviour {
}
