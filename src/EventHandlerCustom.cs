/// <summary>
/// Signature for scene events: a sender plus a CustomEventHandlerParam payload.
/// </summary>
public delegate void EventHandlerCustom(object sender, CustomEventHandlerParam paral);
