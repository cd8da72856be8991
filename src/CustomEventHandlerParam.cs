using System;
using UnityEngine;

// <summary>
// Event arg for customevent handler defined as CustomEventHandlerParam should be passed up while raising event should be one of "Int_param, Vector3_param, float_param" for referencing parameter.
// This is the original Event Argument we should pass the event with any of the handler params for the event.
// </summary>
public class CustomEventHandlerParam : EventArgs
{
	public int Int_param { get; set; }
	public float float_param { get; set; }
	public Vector3 Vector3_param { get; set; }
	public int handled { get; set; }
	/// <summary>
	/// Every constructor chains to the parameterless one, so id is always Time.time at creation.
	/// Params made in the same frame share it.
	/// </summary>
	public float id { get; private set; }
		
	public CustomEventHandlerParam()
	{
		this.id = Time.time;
	}
		
	/// <summary>
	/// Only the given field is set; the others keep their default values.
	/// </summary>
	public CustomEventHandlerParam(int intparam):this()
	{
		this.Int_param = intparam;
	}
	public CustomEventHandlerParam(Vector3 vector3param):this()
	{
		this.Vector3_param = vector3param;
	}
	public CustomEventHandlerParam(float floatparam):this()
	{
		this.float_param = floatparam;
	}
}
