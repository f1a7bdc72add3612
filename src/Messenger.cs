using System.Collections.Generic;

/// <summary>
/// Passes messages from publishers to the handlers subscribed to their channel.
/// </summary>
public class Messenger
{
	public static Messenger instance = new Messenger();

	private Dictionary<string, System.Action<Message>> _handlers = new Dictionary<string, System.Action<Message>>();

	public void Subscribe(string channel, System.Action<Message> handler)
	{
		System.Action<Message> handlers;
		_handlers.TryGetValue(channel, out handlers);
		_handlers[channel] = handlers + handler;
	}

	public void Publish(string channel, Message message)
	{
		System.Action<Message> handlers;
		if (_handlers.TryGetValue(channel, out handlers))
		{
			handlers(message);
		}
	}
}
