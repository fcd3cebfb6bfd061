using UnityEngine;

/// <summary>
/// The map's drag area. MapController only looks it up; nothing calls a member.
/// </summary>
public class VerticalDrag : MonoBehaviour {
}
