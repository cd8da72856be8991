/*
 * Acts as a hub of named events: other components call the RaiseEvent_ methods to notify every
 * subscriber, while Update fires Tick on its own about every 1.8 seconds with a counter. Each
 * raise method checks for subscribers first, so raising an event nobody listens to does nothing.
 */
using UnityEngine;
public class EventsRegistry : MonoBehaviour {

	/// <summary>
	/// Seconds since the last Tick; reset to 0 after each tick, so any overshoot past 1.8 is
	/// dropped rather than carried over.
	/// </summary>
	float timervar = 0;
	/// <summary>
	/// Counter sent with Tick; it starts at 0 and is advanced before sending, so the first tick
	/// carries 1.
	/// </summary>
	int index;
	// Use this for initialization
	void Start () {
	}
	public event EventHandlerCustom Tick;
	public event EventHandlerCustom FreezeGasEvent;
	public event EventHandlerCustom PlayerTeleportedEvent;
	public event EventHandlerCustom MineExplodedEvent;
	public event EventHandlerCustom BarrelExplodedEvent;
	public event EventHandlerCustom PlayerWonEvent;
	public event EventHandlerCustom PlayerDiedEvent;
	public event EventHandlerCustom SoundEvent;
	public event EventHandlerCustom KeyPressEvent;
	public event EventHandlerCustom DiamondCollectedEvent;

	// Update is called once per frame
	void Update () {
		timervar += Time.deltaTime;
		if (timervar > 1.8f)
		{
			// Wraps after 3, giving the sequence 1, 2, 3, 0, 1, and each Tick gets a new parameter
			// object stamped with the current time.
			if (index < 3)
				index++;
			else
				index = 0;
			if(Tick != null)
			{
				Tick(this, new CustomEventHandlerParam (index));
			}
			timervar = 0;
		}
	}
	public void RaiseEvent_DiamondCollectedEvent(object sender, CustomEventHandlerParam param)
	{
		if (DiamondCollectedEvent != null) {
			DiamondCollectedEvent (sender, param);
		}
	}
	public void RaiseEvent_PlayerDiedEvent(object sender, CustomEventHandlerParam param)
	{
		if (PlayerDiedEvent != null) {
			PlayerDiedEvent (sender, param);
		}
	}
	public void RaiseEvent_PlayerWonEvent(object sender, CustomEventHandlerParam param)
	{
		if (PlayerWonEvent != null) {
			PlayerWonEvent(sender,param);
		}
	}
	/// <summary>
	/// Unlike the other raise methods it takes no arguments: the registry itself is the sender and
	/// Int_param is 0.
	/// </summary>
	public void RaiseEvent_KeyPressEvent()
	{
		if (KeyPressEvent != null) {
			KeyPressEvent (this, new CustomEventHandlerParam (0));
		}
	}
	public void RaiseEvent_PlayerTeleportedEvent(object sender, CustomEventHandlerParam param)
	{
		if (PlayerTeleportedEvent != null) {
			PlayerTeleportedEvent (sender, param);
		}
	}

	public void RaiseEvent_SoundEvent(object sender, CustomEventHandlerParam param)
	{
		if (SoundEvent != null) {
			SoundEvent (sender, param);
		}
	}
	public void RaiseEvent_MineExplodedEvent(object sender, CustomEventHandlerParam param)
	{
		if (MineExplodedEvent != null) {
			MineExplodedEvent (sender,param);
		}
	}

	internal void RaiseEvent_BarrelExplodedEvent (object sender, CustomEventHandlerParam param)
	{
		if (BarrelExplodedEvent != null) {
			BarrelExplodedEvent (sender, param);
		}
	}
	public void RaiseEvent_FreezeGasEvent (object sender, CustomEventHandlerParam param)
	{
		if (FreezeGasEvent != null) {
			FreezeGasEvent (sender, param);
		}
	}
}
