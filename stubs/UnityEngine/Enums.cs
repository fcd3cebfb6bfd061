// Stand-in for the Unity engine (UnityEngine): enums and inspector attributes.
using System;

namespace UnityEngine
{
    // Unity's values, only those that some file names.
    public enum SystemLanguage
    {
        English = 10, French = 14, German = 15, Italian = 21, Portuguese = 28, Spanish = 34, Unknown = 42
    }

    public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, LinuxPlayer = 13 }

    public enum TouchPhase { Began, Moved, Ended = 3 }

    public enum TextAnchor { MiddleCenter = 4, MiddleRight = 5 }

    // Inspector attributes: they only mark fields here.
    public class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }
}
