// Stand-in for the Unity engine: UI and audio components, which hold values (nothing is shown or heard).
using System;
namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour { }
}
namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
	public class AudioMixerGroup : Object { }
}
namespace UnityEngine.UI
{
	public class Graphic : Behaviour { }
	public class Text : Graphic { }
	public class Image : Graphic { }
	public class Slider : Behaviour { }
	public class Button : Behaviour { }
	public class Toggle : Behaviour { }
	public class Canvas : Behaviour { }
}
namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}
