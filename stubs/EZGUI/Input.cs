// Replacement of the EZGUI plug-in: pointer input (POINTER_INFO, INPUT_EVENT), IUIObject, EZInputDelegate, EZTransition.
using UnityEngine;

/// <summary>What a pointer did to a control. A tap is delivered as PRESS then TAP.</summary>
public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }

	public INPUT_EVENT evt;
	/// <summary>The control the event is for; OnInput fills it with itself when left null.</summary>
	public IUIObject targetObj;
}

/// <summary>A control that takes pointer input.</summary>
public interface IUIObject
{
	object Data { get; set; }
	void OnInput(ref POINTER_INFO ptr);
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

/// <summary>A panel transition; src only names the type.</summary>
public class EZTransition
{
}
